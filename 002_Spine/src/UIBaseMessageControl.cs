/*
 * Base for message boxes, always placed under the MessageBox anchor. It fills a label from a
 * packed ArrayList and routes confirm and cancel to game actions chosen by the kind code in that
 * list. Escape and the five-second countdown both close through CloseMsg, which hides and only
 * then clears the message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBaseMessageControl : UIBasePanelControl
{
    /// <summary>
    /// The base gets true for isMsg, so GetAnchor resolves the MessageBox path; bundle and
    /// sourcePrefab pass through for using a supplied prefab instead of loading one by name.
    /// </summary>
    public UIBaseMessageControl(bool bundle = false, GameObject sourcePrefab = null)
        : base(true, bundle, sourcePrefab)
    {
    }

    protected virtual void CloseMsg()
    {
        CoroutineV2.Single(HideThenClearMessage()).Start();
    }

    /// <summary>
    /// Yielding Hide's result waits for the hide animation when there is one, or one frame when
    /// Hide returns null. So the message manager is cleared only after the box has finished
    /// animating out.
    /// </summary>
    private IEnumerator HideThenClearMessage()
    {
        yield return Hide();
        cs_main.getInstance.getCsMM.clearMessage();
    }

    /// <summary>
    /// The callback gets 5, 4, 3, 2, 1, one second apart, and then the message closes. A null
    /// callback only skips the ticks.
    /// </summary>
    protected IEnumerator DelayCancel(Action<int> callback)
    {
        int sec = 5;

        while (sec > 0)
        {
            if (callback != null)
            {
                callback(sec);
            }

            yield return new WaitForSeconds(1);
            sec--;
        }

        CloseMsg();
    }

    public override void EscapeHandle()
    {
        CloseMsg();
    }

    /// <summary>
    /// Expects content[0] as an int type, then either an int id or a string in content[1], a bool
    /// "needs format" in content[2] and an object[] of arguments in content[3]. The label is
    /// cleared first, so an unknown type leaves it empty.
    /// </summary>
    protected void LoadMsgContent(UILabel label, ArrayList content)
    {
        label.text = string.Empty;
        int type = (int)content[0];

        if (type == 0)            //一般常見訊息
        {
            // For example, id 123 becomes the key "123" for the localized lookup.
            string c_str_id = string.Empty + (int)content[1];
            label.text = GMethod.getLocalizeString(c_str_id);

            // need format 
            if ((bool)content[2])
            {
                object[] context = (object[]) content[3];
                label.text = String.Format(label.text, context);
            }
        }
        else if (type == 1)       //只求id的string
        {
            int c_str_id = (int)content[1];
            string c_gamexml_str = cs_xml_data.getInstance.getStr(c_str_id);

            // A missing entry shows the bare id; formatting below still runs on it when requested.
            if (string.IsNullOrEmpty(c_gamexml_str))
            {
                Debug.LogError("未知的string id " + c_str_id);
                label.text = string.Empty + c_str_id;
            }
            else
            {
                // Converts the table's markup to .NET format syntax, and the order matters. Real
                // and literal "\n" are stripped, so only "#n" makes a line break, and "%s1"/"%s2"
                // go before bare "%s", which would otherwise leave "{0}1". Example: "Win %s1 of
                // %s2#nOK" becomes "Win {0} of {1}", then a newline, then "OK".
                c_gamexml_str = c_gamexml_str.Replace(@"\n", string.Empty);
                c_gamexml_str = c_gamexml_str.Replace("\n", string.Empty);
                c_gamexml_str = c_gamexml_str.Replace(@"%s1", @"{0}");
                c_gamexml_str = c_gamexml_str.Replace(@"%s2", @"{1}");
                c_gamexml_str = c_gamexml_str.Replace(@"%s", @"{0}");
                c_gamexml_str = c_gamexml_str.Replace("#n", "\n");
                label.text = c_gamexml_str;
            }

            // need format 
            if ((bool)content[2])
            {
                // PostProcessParam may replace the arguments for particular ids before
                // String.Format fills the placeholders.
                var context = PostProcessParam(c_str_id, (object[])content[3]);
                label.text = String.Format(label.text, context);
            }
        }
        else if (type == 2)       //只要求顯示字串物件
        {
            label.text = (string)content[1];
        }

        if (GameConfig.DEBUG)
            Debug.Log(label.text);
    }
    /// <summary>
    /// 由於這個部分是後端加入WebGL平台相關的狀況, 自己讀xml作運算
    /// </summary>
    protected object[] PostProcessParam(int id, object[] content)
    {
        // Only id 76 swaps its arguments for a single built string; every other id keeps them
        // unchanged.
        if (id == 76)
        {
            string c_WebGL_vip_info = string.Empty;
            int c_freeChipsRecord = (int)content[0];
            double c_freeChipsRate = 0d;
            double c_freeChipsVip = 0d;

            cs_vip_factor_data_xml dataVip = cs_xml_data.getInstance.getVipData
                (cs_player_self_data.getInstance.vip_level);

            // FreeChipsScale is added to 100 and divided by 100. A scale of 20 gives 1.2, and a
            // recorded 500 gives 600, so the argument reads "500 X 1.2 = 600 (VIP)".
            c_freeChipsRate = (dataVip.FreeChipsScale + 100) / 100d;
            c_freeChipsVip = c_freeChipsRate * c_freeChipsRecord;

            c_WebGL_vip_info = c_freeChipsRecord + " X " + c_freeChipsRate + " = " + c_freeChipsVip + " (VIP)";

            return new object[] { c_WebGL_vip_info };
        }
        else
        {
            return content;
        }
    }

    /// <summary>
    /// content[0] picks the group (1 or 0) and content[1] the kind; unlisted kinds do nothing.
    /// Branches that check isNetConnected send nothing while offline.
    /// </summary>
    protected void EnterMsgCallback(ArrayList content)
    {
        int type = (int)content[0];

        if (type == 1)    // show kind
        {
            int kind = (int)content[1];

            switch (kind)
            {
                case 41:
                    ((Subject)DailyQuestSubject.Instance).SubjectNotify(1005, null);
                    break;
                case 60:
                    break;
                case 553:
                    if (cs_net_sender.getInstance.isNetConnected())
                    {
                        cs_net_sender.getInstance.sendClientAction(9, 3, 1);
                    }
                    break;
                case 7015:
                    if (cs_net_sender.getInstance.isNetConnected())
                    {
                    }

                    break;
                case 7268:     //每日撲滿儲值
                case 7254:     //儲值撲滿儲值             
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("=================執行撲滿儲值=================");
                    }

                    // content[4] indexes the coin bank data and content[5] is the product id for
                    // the purchase.
                    int coinBankNumId = (int)content[4];
                    int pid = (int)content[5];

                    // A positive NowResetNum takes the free server request; zero or less goes to
                    // in-app purchase with pid.
                    bool isChargePigBankFree = cs_main.getInstance.getCsCBManager.getCoinBankData[coinBankNumId].NowResetNum > 0 ? true : false;
                    if(isChargePigBankFree)
                    {
                        cs_net_sender.getInstance.sendCoinBankFree(coinBankNumId); 
                    }
                    else
                    {
                        cs_main.getInstance.getCsIAP.Purchase(pid);
                    }                   
                    break;
                case 7265:     //活動撲滿儲值
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("=================執行活動撲滿獎勵=================");
                    }

                    int coinBankNumId2 = (int)content[4];

                    cs_net_sender.getInstance.sendCoinBankFree(coinBankNumId2);

                    break;
                case 9562:    //刮刮樂關閉
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("================= 刮刮樂退出卡片=================");
                    }

                    // Removing the scratch reward message is tied to the connection check as well,
                    // so offline both steps are skipped.
                    if (cs_net_sender.getInstance.isNetConnected())
                    {
                        cs_net_sender.getInstance.sendClientAction(9, 3, 1);
                        cs_main.getInstance.getCsMM.removeScratchRewardMsg();
                    }

                    break;
                default:
                    break;
            }
        }
        else if (type == 0)   // bank kind
        {
            int kind = (int)content[1];

            switch (kind)
            {

                case 472:  // 馬力歐大冒險解鎖整確認
                    {
                        cs_mario_main.getInstance.goMinStake();
                        cs_mario_main.getInstance.onSpin(cs_main.getInstance.getCsMc.isAutoSpin);
                    }
                    break;

                case 1281:
                    //得到奖励提示
                    if (cs_net_sender.getInstance.isNetConnected())
                    {
                        cs_net_sender.getInstance.sendClientAction(9, 3, 1);
                    }

                    break;

                case 2018:  // logout
                    cs_main.getInstance.logout();
                    break;

                case 2019:  // sign out
                    // Unset keys read 0 and map to false; any stored value other than 1 is also
                    // false.
                    bool lastStatusSMSLogin = PlayerPrefs.GetInt("CanSMSLogin", 0) == 1 ? true : false;
                    bool lastStatusChinaPhoneLogin = PlayerPrefs.GetInt("CanChinaLogin", 0) == 1 ? true : false;

                    // Listeners read the flags by position: lastStatusSMSLogin first,
                    // lastStatusChinaPhoneLogin second.
                    ArrayList cs_loginData = new ArrayList();
                    cs_loginData.Add(lastStatusSMSLogin);
                    cs_loginData.Add(lastStatusChinaPhoneLogin);

                    LoginSubject.Instance.SubjectNotify(1006, cs_loginData);

                    cs_net_sender.getInstance.sendClientAction(79, 1);
                    cs_net_sender.getInstance.sendClientAction(85, 1);
                    cs_net_sender.getInstance.sendClientAction(87, 1);
                    cs_net_sender.getInstance.sendClientAction(92);
                    break;

                case 2022:  // 我的連絡資料
                    ((Subject)GiftSubject.Instance).SubjectNotify(1002, null);
                    break;

                case 2023:  // Google Review
                    GMethod.gotoRateUs();
                    break;

                case 2024:  // VIP Login Gift
                    cs_main.getInstance.getCsIAP.BuyingPurchase.onStart();
                    break;

                case 2030:  // onePapayaEnter

                    // The flag is set before requestPayment; a null instance skips only the flag.
                    cs_player_self_data cs_player_data = cs_player_self_data.getInstance;
                    if (cs_player_data != null) 
                    {
                        cs_player_data.isReadyOpenFirstpay = true;
                    }
                    cs_main.getInstance.getCsIAP.requestPayment();

                    break;
                case 2050:  // rate us to earn free chips
                    GMethod.gotoRateUs();
                    break;
                case 2051:  // Like us to earn free chips
                    GMethod.gotoFanPage();
                    break;

                case 9058:   // 加胜场散场
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("=================執行換桌====================");
                        }

                        cs_main.getInstance.getCsBjc.isChangeRoom = true;
                        cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
                    }
                    break;
                case 2006:   // net error
                case 2007:
                    // Confirm zeroes the retry delay, while cancel on the same kinds disables
                    // reconnecting and reinitializes game data.
                    cs_main.getInstance.getReConnectData.retryReConnectSec = 0f;
                    break;
                case 40052:   // 0寄爆
                    cs_pachiSlot_main.getInstance.setBetOpen();
                    break;
                case 45209:    // Enter Lobby From Game
                    {
                        // Clears the game id and queues "_Lobby" as next_scene before runScene
                        // starts "loadScene"; the exit message is sent last.
                        cs_player_self_data.getInstance.table_Info.game_id = 0;
                        cs_main.getInstance.getPM.next_scene = "_Lobby";
                        cs_main.getInstance.getPM.runScene("loadScene");
                        cs_player_self_data.getInstance.LastGameIndex = 90001;
                        var player_data = cs_net_sender_mjbingo.getInstance;
                        player_data.sendExit(3);
                    }
                    break;
                case 2033:  // 評分
                case 2034:  // 粉絲團
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Uses the same content layout as EnterMsgCallback but handles far fewer kinds; any other kind
    /// does nothing.
    /// </summary>
    protected void CancelMsgCallback(ArrayList content)
    {
        int type = (int)content[0];

        if (type == 1)    // show kind
        {
            int kind = (int)content[1];

            switch (kind)
            {
                case 41:
                    ((Subject)DailyQuestSubject.Instance).SubjectNotify(1005, null);
                    break;
            }
        }
        else if (type == 0)   // bank kind
        {
            int kind = (int)content[1];

            switch (kind)
            {
                case 2024:  // VIP Login Gift
                    cs_main.getInstance.getCsIAP.cancelPurchaseProduct();
                    break;
                case 2006:  // net error
                case 2007:
                    cs_main.getInstance.getReConnectData.DisableReConnect();
                    cs_main.getInstance.initGameData(true);
                    break;
            }
        }
    }
}
