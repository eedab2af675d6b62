/*
 * Server messages for item cards, daily rankings, account-binding rewards, friends, the shop,
 * jackpots, player flags and timed rewards are handled here. Handlers either take two integers
 * from a dispatcher or read a FlashResponseBase packet field by field in wire order. They react by
 * publishing events on the subject singletons, by queuing popups on the message manager, or by
 * sending a client action back through cs_net_sender. Some packet readers must read fields they
 * then discard, because later fields such as strings sit after them in the stream. Results such as
 * the level-limit event buffer, player flags, bind token and daily reward data are stored in
 * cs_main fields. The daily-reward notice starts a coroutine that shows popups in a fixed order,
 * polls while each is open, and clears isNewChar at the end.
 */
using UnityEngine;
using TcpNet;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 遊戲的接收端
/// 負責處理來自於遊戲伺服器的訊息
/// </summary>
public partial class cs_main : cs_proc_base
{
    /// <summary>
    /// Reacts only when valueA is 0, publishing CMN_DATERANK_DISABLE with a one-element list
    /// holding the integer 5. Any other valueA does nothing beyond the debug log, and valueB is
    /// never read.
    /// </summary>
    private void OnReqDailyBoardEnable(int valueA, int valueB)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("通知 client : 每日排行榜是否關閉->{0}", valueA));
        }
        if (valueA == 0)
        {
            ArrayList dataList = new ArrayList();
            dataList.Add(5);
            CommonSubject.Instance.SubjectNotify(Define.CommonSubjectEvent.CMN_DATERANK_DISABLE, dataList);
        }
    }

    /// <summary>
    /// Handles the server's reply to an item card request, with valueB carrying a cItemCardError
    /// code; valueA is not read. The success code may move the player to the card's game, and the
    /// error codes each queue a popup. Two popup layouts are built: MSG_1POP takes a numeric string
    /// ID plus false, while MSG_2POP_YN takes literal text or a string built here. Codes not listed
    /// in the switch produce no popup and no event.
    /// </summary>
    private void OnReqItemCard(int valueA, int valueB)
    {
        ArrayList dataList = new ArrayList();
        switch (valueB)
        {
            case (int)cItemCardError.cERROR_ITEMCARD_NONE:
                // 遊戲中
                if (cs_main.getInstance.selectCardIndex != -1)
                {
                    // Reached only when selectCardIndex is not -1. The index must be valid for
                    // itemCardListData, otherwise the List indexer throws. The card's xmlID then
                    // selects its XML row.
                    cs_item_card_data_xml itemCardXML = cs_xml_data.getInstance.getItemCardData(cs_main.getInstance.itemCardListData[cs_main.getInstance.selectCardIndex].xmlID);
                    // A game_id of 0 skips the whole move step, so only the client action after
                    // this block is sent.
                    if (itemCardXML.game_id != 0)
                    {
                        //大廳
                        if (cs_main.getInstance.getPM.scene_name == "_Lobby")
                        {
                            // In the lobby, the card's theme is mapped to a bet ID and the player
                            // joins that game area directly.
                            int betID = cs_xml_data.getInstance.getBetID(itemCardXML.theme_id);
                            GMethod.tryJoinGameArea(betID);
                        }
                        // 遊戲中
                        else if (cs_player_self_data.getInstance.table_Info.getBetID() == cs_xml_data.getInstance.getBetID(itemCardXML.theme_id))
                        {
                            // The player is already at a table with the same bet ID as the card's
                            // theme, so no move is made. Only the jackpot fire effect opens, with
                            // an empty data list.
                            CommonSubject.Instance.SubjectNotify(Define.CommonSubjectEvent.JACKPOT_FIRE_EFFECT_OPEN, dataList);
                        }
                        else
                        {
                            // The player is at a different table. The in-game switch is opened, a
                            // client action is sent, and the card's theme_id is stored in
                            // inGameChangeTableByItemCardID.
                            OpenInGameToInGame(2, 0);
                            cs_net_sender.getInstance.sendClientAction(9, 3, 1);
                            cs_main.getInstance.inGameChangeTableByItemCardID = itemCardXML.theme_id;
                        }
                    }
                }
                // Sent for the success code whether or not a card was selected or moved. The
                // not-found branch sends the same action.
                cs_net_sender.getInstance.sendClientAction(65, 0, 0);
                break;
            case (int)cItemCardError.cERROR_ITEMCARD_NOT_FOUND:
                // 找不到指定ID的卡片
                ArrayList msgArgs = new ArrayList();
                // The second element is literal text for MSG_2POP_YN. The MSG_1POP branches pass a
                // numeric string ID instead.
                msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                msgArgs.Add("找不到指定ID的卡片");
                dataList = msgArgs;
                getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                cs_net_sender.getInstance.sendClientAction(65, 0, 0);
                break;
            // Besides the popup, this code also republishes ITEMCARD_MYCARD_REFRESH with the
            // current card count; for example, 3 owned cards gives a list holding 3.
            case (int)cItemCardError.cERROR_ITEMCARD_NO_EXPIRED:
                //未到達卡片效期
                dataList = new ArrayList();
                dataList.Add((int)Define.MsgMsgType.MSG_1POP);
                dataList.Add(9539);
                dataList.Add(false);
                getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                ArrayList dataClickTheme = new ArrayList();
                dataClickTheme.Add(cs_main.getInstance.itemCardListData.Count);
                CommonSubject.Instance.SubjectNotify(Define.CommonSubjectEvent.ITEMCARD_MYCARD_REFRESH, dataClickTheme);
                break;
            case (int)cItemCardError.cERROR_ITEMCARD_NO_USEING:
                //沒有使用中的道具卡
                msgArgs = new ArrayList();
                msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                msgArgs.Add("沒有使用中的道具卡");
                dataList = msgArgs;
                getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                break;
            case (int)cItemCardError.cERROR_WRONG_THEMEID:
                //指定ID與使用中的道具卡ID不同
                msgArgs = new ArrayList();
                msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                msgArgs.Add("指定ID與使用中的道具卡ID不同");
                dataList = msgArgs;
                getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                break;
            case (int)cItemCardError.cERROR_ITEMCARD_EXPIRED:
                //使用效期已過
                msgArgs = new ArrayList();
                msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                msgArgs.Add("使用效期已過");
                dataList = msgArgs;
                getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                break;
            case (int)cItemCardError.cERROR_ITEMCARD_USEING:
                //使用效期中
                msgArgs = new ArrayList();
                msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                msgArgs.Add("使用效期中");
                dataList = msgArgs;
                getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                break;

            case (int)cItemCardError.cERROR_VIP_LVL_LIMIT:
                {
                    msgArgs = new ArrayList();
                    msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    msgArgs.Add("VIP等級不足");
                    dataList = msgArgs;
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cERROR_WRONG_TABLE:
                {
                    msgArgs = new ArrayList();
                    msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    msgArgs.Add("錯誤機台");
                    dataList = msgArgs;
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cERROR_BET_LVL_LIMIT:
                {
                    //取得用物品卡的ID
                    List<cs_item_card_data> card_data_list = cs_main.getInstance.itemCardListData;
                    // card_xml_id starts at 0. If no owned card has the player's itemCardID, the
                    // XML lookup below runs with ID 0.
                    int card_xml_id = 0;
                    int card_bet_max = 0;
                    // The scan never stops early, so if two entries share the ID, the last one's
                    // xmlID is used.
                    for (int i = 0; i < card_data_list.Count; i++)
                    {
                        if (card_data_list[i].ID == cs_player_self_data.getInstance.itemCardID)
                        {
                            card_xml_id = card_data_list[i].xmlID;
                        }
                    }
                    card_bet_max = cs_xml_data.getInstance.getItemCardData(card_xml_id).bet_max;
                    // String 9540 is a template whose %s markers are all replaced by the card's
                    // bet_max; with bet_max 5000, every %s becomes 5000.
                    string message = cs_xml_data.getInstance.getStr(9540).Replace("%s", card_bet_max.ToString());
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    dataList.Add(message);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }
            case (int)cItemCardError.cERROR_ITEMCARDLINE_NOT_FILL:
                {
                    msgArgs = new ArrayList();
                    msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    msgArgs.Add("沒有滿線");
                    dataList = msgArgs;
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cERROR_ITEM_LIMIT_THEMEID:
                {
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_1POP);
                    dataList.Add(9538);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cDEF_ITEM_CARD_BUY_LIMITE:  // 道具卡購買 此道具依公會等級限制無法購買，公會等級達 1級方可購買
                {
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_1POP);
                    dataList.Add(9541);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cDEF_ITEM_CARD_5X6_WIN_LIMIT:
                {
                    // The popup text is string 2419 followed by the numeric value of this error
                    // code. The three win-limit cases and the random-mega case differ only in the
                    // number appended.
                    string message1 = cs_xml_data.getInstance.getStr(2419) + (int)cItemCardError.cDEF_ITEM_CARD_5X6_WIN_LIMIT;
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    dataList.Add(message1);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cDEF_ITEM_CARD_7X7_WIN_LIMIT:
                {
                    string message2 = cs_xml_data.getInstance.getStr(2419) + (int)cItemCardError.cDEF_ITEM_CARD_7X7_WIN_LIMIT;
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    dataList.Add(message2);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cDEF_ITEM_CARD_10X10_WIN_LIMIT:
                {
                    string message3 = cs_xml_data.getInstance.getStr(2419) + (int)cItemCardError.cDEF_ITEM_CARD_10X10_WIN_LIMIT;
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    dataList.Add(message3);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            //未定義道具功能:獎勵隨機遊戲一定要是自己的遊戲
            case (int)cItemCardError.cDEF_ITEM_CARD_RANDOM_MEGA:
                {
                    string message4 = cs_xml_data.getInstance.getStr(2419) + (int)cItemCardError.cDEF_ITEM_CARD_RANDOM_MEGA;
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_2POP_YN);
                    dataList.Add(message4);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                    break;
                }

            case (int)cItemCardError.cERROR_CARD_NOT_CORRECT_TIME:
                {
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_1POP);
                    dataList.Add(9549);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                }
                break;

            case (int)cItemCardError.cERROR_ITEMCARD_UNKNOWN:
                {
                    dataList = new ArrayList();
                    dataList.Add((int)Define.MsgMsgType.MSG_1POP);
                    dataList.Add(41);
                    dataList.Add(false);
                    getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
                }
                break;
        }
        // Besides their popup, these six codes also publish M20X_0014 with no data. The success
        // code and the other errors do not.
        if (valueB == (int)cItemCardError.cERROR_ITEMCARD_NOT_FOUND
            || valueB == (int)cItemCardError.cERROR_VIP_LVL_LIMIT
            || valueB == (int)cItemCardError.cERROR_WRONG_TABLE
            || valueB == (int)cItemCardError.cERROR_BET_LVL_LIMIT
            || valueB == (int)cItemCardError.cERROR_ITEMCARDLINE_NOT_FILL
            || valueB == (int)cItemCardError.cERROR_ITEM_LIMIT_THEMEID)
        {
            GameStateSubject.Instance.SubjectNotify(Define.GameStateSubjectEvent.M20X_0014, null);

        }
    }


    /// <summary>
    /// A valueA of 0 ends here. Otherwise, a valueB of 0 queues a yes/no prompt built from string
    /// 43115 with the text "10,000,000". Only a CONFIRM response sends client action 79,2,0; other
    /// responses and any nonzero valueB do nothing.
    /// </summary>
    void OnReqIsBindPhone(int valueA, int valueB)
    {
        if (valueA == 0)
        {
            return;
        }
        if (valueB == 0)
        {
            ArrayList messageData = new ArrayList();
            messageData.Add(Define.FunType.FUN_MESSAGE_YN_NORMAL);
            messageData.Add(43115);
            getCsMM.AddGenericMessage(messageData, "10,000,000", delegate (MsgUserResponse response)
            {
                if (response == MsgUserResponse.CONFIRM)
                {
                    cs_net_sender.getInstance.sendClientAction(79, 2, 0);
                }
            }
            , null, null, Localization.Get("203"));
        }
    }

    /// <summary>
    /// Logs both values in debug builds. Only a valueA of 0 queues a popup, built as 0, the
    /// bind-phone reward error code and false. A valueA of 1, or any other value, shows nothing.
    /// </summary>
    void OnReqBindPhoneGiftRet(int valueA , int valueB)
    {
        if (GameConfig.DEBUG)
            Debug.Log(string.Format("OnReqBindPhoneGiftRet {0} {1}", valueA, valueB));        
        if(valueA == 1)
        {
        }
        else if(valueA == 0)
        {
            ArrayList dataList = new ArrayList();
            dataList.Add(0);
            dataList.Add((int)cs_error.cERROR_BIND_PHONE_REWARD_ERROR);
            dataList.Add(false);
            getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
        }
    }

    /// <summary>
    /// Same flow as OnReqIsBindPhone, with the text "1,000,000" and client action 85,2,0 on
    /// confirm.
    /// </summary>
    void OnReqIsBindWeChat(int valueA, int valueB)
    {
        if (valueA == 0)
        {
            return;
        }
        if (valueB == 0)
        {
            ArrayList messageData = new ArrayList();
            messageData.Add(Define.FunType.FUN_MESSAGE_YN_NORMAL);
            messageData.Add(43115);
            getCsMM.AddGenericMessage(messageData, "1,000,000", delegate (MsgUserResponse response)
            {
                if (response == MsgUserResponse.CONFIRM)
                {
                    cs_net_sender.getInstance.sendClientAction(85, 2, 0);
                }
            }
            , null, null, Localization.Get("203"));
        }
    }

    /// <summary>
    /// Same handling as OnReqBindPhoneGiftRet, including the same bind-phone error code in the
    /// popup.
    /// </summary>
    void OnReqBindWeChatGiftRet(int valueA, int valueB)
    {
        if (GameConfig.DEBUG)
            Debug.Log(string.Format("OnReqBindWeChatGiftRet {0} {1}", valueA, valueB));
        if (valueA == 1)
        {
        }
        else if (valueA == 0)
        {
            ArrayList dataList = new ArrayList();
            dataList.Add(0);
            dataList.Add((int)cs_error.cERROR_BIND_PHONE_REWARD_ERROR);
            dataList.Add(false);
            getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
        }
    }

    /// <summary>
    /// Same flow as OnReqIsBindPhone, with the text "1,000,000" and client action 86,2,0 on
    /// confirm.
    /// </summary>
    void OnReqIsBindQQ(int valueA, int valueB)
    {
        if (valueA == 0)
        {
            return;
        }
        if (valueB == 0)
        {
            ArrayList messageData = new ArrayList();
            messageData.Add(Define.FunType.FUN_MESSAGE_YN_NORMAL);
            messageData.Add(43115);
            getCsMM.AddGenericMessage(messageData, "1,000,000", delegate (MsgUserResponse response)
            {
                if (response == MsgUserResponse.CONFIRM)
                {
                    cs_net_sender.getInstance.sendClientAction(86, 2, 0);
                }
            }
            , null, null, Localization.Get("203"));
        }
    }

    /// <summary>
    /// Same handling as OnReqBindPhoneGiftRet, including the same bind-phone error code in the
    /// popup.
    /// </summary>
    void OnReqBindQQGiftRet(int valueA, int valueB)
    {
        if (GameConfig.DEBUG)
            Debug.Log(string.Format("OnReqBindQQGiftRet {0} {1}", valueA, valueB));
        if (valueA == 1)
        {
        }
        else if (valueA == 0)
        {
            ArrayList dataList = new ArrayList();
            dataList.Add(0);
            dataList.Add((int)cs_error.cERROR_BIND_PHONE_REWARD_ERROR);
            dataList.Add(false);
            getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
        }
    }

    /// <summary>
    /// Same flow as OnReqIsBindPhone, with the text "1,000,000" and client action 87,2,0 on
    /// confirm.
    /// </summary>
    void OnReqIsBindApple(int valueA, int valueB)
    {
        if (valueA == 0)
        {
            return;
        }
        if (valueB == 0)
        {
            ArrayList messageData = new ArrayList();
            messageData.Add(Define.FunType.FUN_MESSAGE_YN_NORMAL);
            messageData.Add(43115);
            getCsMM.AddGenericMessage(messageData, "1,000,000", delegate (MsgUserResponse response)
            {
                if (response == MsgUserResponse.CONFIRM)
                {
                    cs_net_sender.getInstance.sendClientAction(87, 2, 0);
                }
            }
            , null, null, Localization.Get("203"));
        }
    }

    /// <summary>
    /// Same handling as OnReqBindPhoneGiftRet, including the same bind-phone error code in the
    /// popup.
    /// </summary>
    void OnReqBindAppleGiftRet(int valueA, int valueB)
    {
        if (GameConfig.DEBUG)
            Debug.Log(string.Format("OnReqBindAppleGiftRet {0} {1}", valueA, valueB));
        if (valueA == 1)
        {
        }
        else if (valueA == 0)
        {
            ArrayList dataList = new ArrayList();
            dataList.Add(0);
            dataList.Add((int)cs_error.cERROR_BIND_PHONE_REWARD_ERROR);
            dataList.Add(false);
            getInstance.getCsMM.addMessage(Define.FunType.FUN_GM_MESSAGE, dataList, MsgUniqueType.NORMAL, null);
        }
    } 

    /// <summary>
    /// Shows the yes/no prompt from string 5202 only when the activity manager allows it; valueA
    /// and valueB are not read. ReqShowBindPhoneCallBack handles the answer.
    /// </summary>
    void OnReqShowBindPhone(int valueA, int valueB)
    {
        if (_activityMng.IsCanShowBindMsg())
        {
            ArrayList msgArgs = new ArrayList();
            msgArgs.Add((int)Define.MsgMsgType.MSG_2POP_YN);
            msgArgs.Add(cs_xml_data.getInstance.getStr(5202));
            msgArgs.Add(false);
            getInstance.getCsMM.addMessage(Define.FunType.FUN_MESSAGE_YN_NORMAL, msgArgs, MsgUniqueType.NORMAL, ReqShowBindPhoneCallBack);
        }
    }

    /// <summary>
    /// Runs only on CONFIRM. It first runs the close delegate of each active purchase panel. It
    /// then publishes LoginSubject event 1003 with the active login UI's phone number, false, and
    /// the login type.
    /// </summary>
    private void ReqShowBindPhoneCallBack(MsgUserResponse Response)
    {        
        if (Response != MsgUserResponse.CONFIRM)
        {
            return;
        }
        // The keys are copied into a list before the loop, so a close delegate can change
        // _closePurchases without breaking the iteration.
        List<cs_ngui_base> keys = new List<cs_ngui_base>(_closePurchases.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            cs_ngui_base key = keys[i];
            // Rechecked because an earlier delegate in this loop may have removed this key.
            if (_closePurchases.ContainsKey(key))
            {
                DelegateClosePurchase _closePurchase = _closePurchases[key];
                // Skipped when the panel's panelGameObj is inactive or the stored delegate is
                // null.
                if (key.panelGameObj.activeSelf && _closePurchase != null)
                {
                    _closePurchase();
                }
            }
        }
        ArrayList args = new ArrayList();
        args.Add(cs_ngui_login.ActiveUI.PhoneNumber);
        args.Add(false);
        args.Add(cs_ngui_login.ActiveUI.LoginType);
        LoginSubject.Instance.SubjectNotify(1003, args);
    }

    /// <summary>
    /// Dispatches a game control packet. The leading byte only advances the read position; the
    /// controller is chosen by the current table's game_id. The controller receives ctrlID and a
    /// packet positioned at the rest of the payload.
    /// </summary>
    protected void onGameCtrlHead(FlashResponseBase prt)
    {
        int gameID = prt.readUnsignedByte();
        int ctrlID = prt.readShort();

        GameControlBase gameControl = GetGameControl(_cs_player_self_data.table_Info.game_id);
        if (gameControl != null)
        {
            gameControl.OnSvrGameCtrlResponse(ctrlID, prt);
        }
        else
        {
            // With no controller for the current game, the rest of the packet stays unread and
            // only an error is logged.
            Debug.LogError("[onGameCtrlHead] gameControl is null");
        }
    }


    /// <summary>
    /// Builds a cs_friend_share_data from a fixed-layout record. The two string lengths come early,
    /// but the strings follow all the fixed fields. So every field in between must be read, even
    /// the ones that are discarded.
    /// </summary>
    protected void onFriendShareData(FlashResponseBase prt)
    {
        cs_friend_share_data _data = new cs_friend_share_data();
        _data.login_web_type            = prt.readUnsignedShort();
        int loginWebUIDStrLen           = prt.readShort();
        _data.acc_ID                    = prt.readUint();
        int nicknameStrLen              = prt.readShort();
        _data.main_exp                  = prt.readDouble();
        _data.money                     = prt.readDouble();
        _data.ach_points                = prt.readUint();
        _data.logout_time               = prt.readDouble();
        // Read and discarded so that later fields stay aligned.
        prt.readDouble();
        _data.profileImage                = prt.readUnsignedByte();
        _data.AvaterFrameId = prt._TestReadAvaterID();

        // Twenty unsigned shorts (40 bytes) and then one byte are skipped without being stored.
        for (int i = 0; i < 20; i++)
        {
            prt.readUnsignedShort();
        }
        prt.readUnsignedByte();

        // Skips 10 fixed records of short, byte, short and double (13 bytes each, 130 bytes in
        // all). None of them are kept, but they must still be read to reach the strings.
        for (int i = 0; i < 10; i++)
        {
            prt.readUnsignedShort();
            prt.readUnsignedByte();
            prt.readUnsignedShort();
            prt.readDouble();
        }


        // Read with the lengths captured earlier, login UID first and nickname second, matching
        // their order at the end of the record.
        _data.login_web_UID                = prt.readUTFBytes(loginWebUIDStrLen);
        _data.nickname                     = prt.readUTFBytes(nicknameStrLen);

        // Forwarded only when _cs_game_social tests true; otherwise the parsed record is dropped.
        if (_cs_game_social)
        {
            _cs_game_social.onSvrFriendShareData(_data);
        }
    }

    /// <summary>
    /// Reads the account ID, the login web type and a length-prefixed login UID, in that order. The
    /// result is passed to the social component when it is present.
    /// </summary>
    protected void onLoadFriendShareFailed(FlashResponseBase prt)
    {
        cs_web_UID_info _data       = new cs_web_UID_info();
        _data.acc_id                = prt.readUint();
        _data.login_web_type        = prt.readShort();
        _data.strLenForRead_LoginWebUID = prt.readShort();
        _data.login_web_UID = prt.readUTFBytes(_data.strLenForRead_LoginWebUID);

        if (_cs_game_social)
        {
            _cs_game_social.onSvrLoadFriendShareFailed(_data);
        }
    }

    /// <summary>
    /// Reads nothing from the packet. It only marks the full item update as received on the login
    /// checker.
    /// </summary>
    protected void onUpdateAllItem(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("更新全部道具");
        _login_receive_checker.receiveDoneUPDATE_ALL_ITEM();

    }

    /// <summary>
    /// Reads a count followed by that many friend records, each parsed by
    /// readPacket_friendOnlineData. A null record is skipped. A game_table_id of uint.MaxValue goes
    /// to updateFriendOnlineData with false; any other value goes with true.
    /// </summary>
    protected void onFriendOnlineUpdate(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("收到更新的線上好友資訊");
        int count = prt.readUnsignedShort();
        for (int i = 0;i < count; i++)
        {
            cs_friend_online_info _info = null;
            _info = readPacket_friendOnlineData(prt);
            if(_info != null)
            {
                if(_info.game_table_id == uint.MaxValue)
                {
                    _cs_game_social.updateFriendOnlineData(false, _info);
                }
                else
                {
                    _cs_game_social.updateFriendOnlineData(true, _info);
                }
            }
        }

    }

    /// <summary>
    /// The shop container parses the whole packet itself.
    /// </summary>
    protected void onShopItemInfo(FlashResponseBase prt)
    {
        _ShopItemContainer.receiveAllDataFromServer(prt);
    }

    /// <summary>
    /// The leading double is read and discarded. Only open_type 0 publishes M20X_0003 and fires
    /// discount trigger Trigger_8; any other type is ignored.
    /// </summary>
    protected void onOpenBuyIn(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("開啟buyin視窗");
        prt.readDouble();
        int open_type       = prt.readUnsignedByte();

        if (open_type == 0)
        {
            GameStateSubject.Instance.SubjectNotify(Define.GameStateSubjectEvent.M20X_0003, null);
            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);
        }
    }

    /// <summary>
    /// Reads nothing; the result is only logged in debug builds.
    /// </summary>
    protected void onBuyInResult(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("回傳buyin結果");
    }

    /// <summary>
    /// The control ID selects the gift response, and the gift system reads the rest of the packet.
    /// </summary>
    protected void onGiftHead(FlashResponseBase prt)
    {
        int ctrl_id = prt.readShort();

        _gift_system.onSvrGiftResponse(ctrl_id, prt);
    }

    /// <summary>
    /// The packet is handed whole to the in-app purchase manager and is ignored when that manager
    /// is null.
    /// </summary>
    protected void onPayment(FlashResponseBase prt)
    {
        if (_cs_InAppPurchase_manager != null)
        {
            _cs_InAppPurchase_manager.onPayment(prt);
        }
    }

    /// <summary>
    /// Reads a game ID byte and a theme type byte, then reads a jackpot double only for the
    /// recognized game IDs. The eight slot types publish the value alone on PlayInfoSubject. LOUNGE
    /// publishes the theme type and the value on LobbyTableSubject. FREE_WHEEL publishes the value
    /// alone as LOBBY_FREE_UPDATE. For any other ID, the double is left unread.
    /// </summary>
    protected void onUpdateJackpotCoins(FlashResponseBase prt)
    {
        int gameID      = prt.readByte();
        int themeType   = prt.readByte();

        // common value for slots, Multi-Bo, Progressive jackpot
        if (gameID == (int)Define.currency_exchange_from_web_game_type.MEGA888_SLOT ||
            gameID == (int)Define.currency_exchange_from_web_game_type.SUPER_ACE_SLOT ||
            gameID == (int)Define.currency_exchange_from_web_game_type.PLAYGO_JACKPOT_SLOT ||
            gameID == (int)Define.currency_exchange_from_web_game_type.PLAYGO_SUPERACE_SLOT ||
            gameID == (int)Define.currency_exchange_from_web_game_type.SUPER_EIGHT_SLOT ||
            gameID == (int)Define.currency_exchange_from_web_game_type.SUPER_TEN_SLOT ||
            gameID == (int)Define.currency_exchange_from_web_game_type.VOLCANO_TSUNAMI_SLOT ||
            gameID == (int)Define.currency_exchange_from_web_game_type.UNCHARTED_SEAS_SLOT)
        {
            double currentValue = prt.readDouble();
            ArrayList dataList = new ArrayList();
            dataList.Add(currentValue);
            PlayInfoSubject.Instance.SubjectNotify(Define.PlayInfoSubjectEvent.JACKPOT_COINS_UPDATE, dataList);
        }
        // for lounge jacpot
        else if (gameID == (int)Define.currency_exchange_from_web_game_type.LOUNGE)
        {
            double currentValue = prt.readDouble();
            ArrayList dataList = new ArrayList();
            dataList.Add((int)themeType);
            dataList.Add(currentValue);
            LobbyTableSubject.Instance.SubjectNotify(Define.LobbyTableSubjectEvent.LOBBY_JACKPOT_UPDATE, dataList);
        }
        // for Free jackpot
        else if (gameID == (int)Define.currency_exchange_from_web_game_type.FREE_WHEEL)
        {
            double currentValue = prt.readDouble();
            ArrayList dataList = new ArrayList();
            dataList.Add(currentValue);
            LobbyTableSubject.Instance.SubjectNotify(Define.LobbyTableSubjectEvent.LOBBY_FREE_UPDATE, dataList);
        }
    }

    /// <summary>
    /// Rebuilds the level-limited slots event buffer. A count of 0 keeps the previous buffer and
    /// publishes nothing. Otherwise a new array is made, each record is read and given a bet ID,
    /// and CAN_ENTER_THE_TABLE is published after the loop.
    /// </summary>
    protected void onSlotsEventLvLimit(FlashResponseBase prt)
    {
        int count                       = prt.readByte();

        if (count != 0)
        {
            _slot_event_data_buf        = new cs_slots_event_data_lv_limit[count];
            if(GameConfig.DEBUG)
                Debug.LogWarning("通知 client slots 限等活動: 數量 ="+count);

            for (int i = 0; i < count; i++)
            {
                cs_slots_event_data_lv_limit data = new cs_slots_event_data_lv_limit();
                int cGameID                     = prt.readByte();
                // The unsigned theme ID is cast to int, so values above int.MaxValue become
                // negative and, like 0, end the loop below.
                int dwThemeID                   = (int)prt.readUint();

                // Leaving here keeps this slot and all later slots null, and leaves this record's
                // level and icon fields unread.
                if (dwThemeID <= 0)
                {
                    break;
                }
                data.cGameID = cGameID;
                data.dwThemeID = dwThemeID;
                data.dwLvLimit = (int)prt.readUint();
                data.dwIconID = (int)prt.readUint();

                data.nBetID = 0;
                // Ordinary slots take their bet ID from the slot XML for the theme and keep 0 when
                // no XML row exists. PLAYGO_SUPERACE_SLOT derives its bet ID from the theme ID
                // instead.
                if (cGameID != (int)Define.currency_exchange_from_web_game_type.PLAYGO_SUPERACE_SLOT)
                {
                    cs_slots_data_xml xml = cs_xml_data.getInstance.getSlotData(data.dwThemeID);
                    if (xml != null)
                        data.nBetID = xml.getBet;
                }
                else
                {
                    // The bet ID is the theme ID added to SuperAce_BET_00_1; theme 2 gives
                    // SuperAce_BET_00_1 + 2.
                    data.nBetID = dwThemeID + (int)Define.SuperACEBetID.SuperAce_BET_00_1;
                }
                
                _slot_event_data_buf[i] = data;
                if (GameConfig.DEBUG)
                    Debug.LogWarning("通知 client slots 限等活動: "
                                        +" gameID = "+cGameID
                                        +" dwThemeID = "+data.dwThemeID + " LV: "+data.dwLvLimit
                                        +" Icon: "+data.dwIconID +" Bet ID: "+data.nBetID);
            }
            LobbyTableSubject.Instance.SubjectNotify(Define.LobbyTableSubjectEvent.CAN_ENTER_THE_TABLE, null);
        }
    }

    /// <summary>
    /// An ack of 0 stores the 64-bit token on the player data and publishes
    /// GET_BINDING_TOKEN_SUCESS. Any other ack queues the binding-token error popup and leaves
    /// BindToken unchanged.
    /// </summary>
    protected void onGetBindToken(FlashResponseBase prt)
    {
        int cAck                = prt.readByte();
        long token              = prt.readC_DWORDLONG();
        if (GameConfig.DEBUG)
            Debug.Log("取得綁定token cAck: " + cAck + " token: "+token);
        if (cAck == 0)
        {
            _cs_player_self_data.BindToken = token;

            LoginSubject.Instance.SubjectNotify(Define.LoginSubjectEvent.GET_BINDING_TOKEN_SUCESS, null);
        }else
        {
            ArrayList msgArgs = new ArrayList();
            msgArgs.Add(0);
            msgArgs.Add((int)cs_error.cERROR_GET_BINDING_TOKEN_FAILED);
            msgArgs.Add(false);
            _cs_g_message_manager.addMessage(Define.FunType.FUN_GM_MESSAGE, msgArgs, MsgUniqueType.NORMAL, null);
        }
    }

    /// <summary>
    /// Reads nothing from the packet; it only logs in debug builds.
    /// </summary>
    protected void onSystemSay(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("系統訊息 (不處理)");
    }

    /// <summary>
    /// The loader parses the packet into the player data. A null result, or one with no
    /// achievement_info, publishes nothing. Only the player's own achievements mark the login
    /// checker, while any loaded info goes to the lobby info panel.
    /// </summary>
    protected void onAchievementData(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("成就資訊 ");
        cs_loader_result_achievement result = _net_obj_loader.loadAchievementInfo(_cs_player_self_data, prt);
        if (result != null && result.achievement_info != null)
        {
            if(result.is_self_achievement == true)
            {
                _login_receive_checker.receiveDoneACHIEVEMENT_DATA();
            }
            ArrayList dataList = new ArrayList();
            dataList.Add(1); //type for cs_ngui_lobby_panel_info
            dataList.Add(result.achievement_info);
            CommonSubject.Instance.SubjectNotify(Define.CommonSubjectEvent.NGUI_PANEL_INFO_SETVALUE, dataList);
        }
    }
    /// <summary>
    /// Reads a length byte, then one byte per flag; a byte of 1 becomes true and any other value
    /// false. The slot at _PLAYER_EXFLAG_POINT_WAGER_AUTO_COUNT holds a count instead, stored in
    /// _playerEXSuperEightWager, and that array entry stays false. The flags then set chat muting,
    /// the per-table isAutoSpinSkip entries and wagerAutoCount.
    /// </summary>
    public void onPlayerExFlagsData(FlashResponseBase prt)
    {
        //( 0 ) Transfers , ( 1 ) Gift , ( 2 ) IAP , ( 3 ) Chat。
        int Length = prt.readC_BYTE();
        _playerEXFlagData = new bool[Length];
        if (_playerEXFlagData!=null)
        {
            for (int i = 0; i < _playerEXFlagData.Length; i++)
            {
                if(i== (int)cs_player_exflag_server_type._PLAYER_EXFLAG_POINT_WAGER_AUTO_COUNT)
                {
                    _playerEXSuperEightWager = prt.readC_BYTE();
                    continue;
                }
                _playerEXFlagData[i] = (prt.readC_BYTE()==1)?true:false;
            }
                       
        }

        // 聊天開啟時=關: 不用禁言 
        // 聊天開啟時=開: 禁言 
        _cs_chat_manager.IsStopChat = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_STOP_CHAT];

        //[1]mega 
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.MEGA] = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_RESTART];

        //[4]自由轉盤free 
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.FREE_WHEEL] = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_EXTRA_WHEEL];

        //[5]拉霸4段機 lounge 
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.CLASSIC_SLOT]             = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_EXTRA_SLOTS];
        //[6]拉霸5段機 playgo,SPE 
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.MEGAJACKPOT_SLOT]        = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_EXTRA_SLOTS];

        // playgo & SA
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.PlAYGO_MEGAJACKPOT_SLOT] = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_EXTRA_SLOTS];
        // PLAYGO_SUPERACE_SLOT and SUPERACE_SLOT each read their own flag. The classic,
        // mega-jackpot and PlayGo mega-jackpot tables above all share the EXTRA_SLOTS flag.
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.PlAYGO_SUPERACE_SLOT] = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_PLAYGO_SUPERACE];
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.SUPERACE_SLOT]         = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_SUPERACE];
        
        // Super Eight
        if(_playerEXFlagData.Length>=15)
        {
            // Read only when the server sent at least 15 flags; with fewer, the Super Eight
            // auto-spin skip is set to false.
            _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.SuperEight_SLOT]      = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_SUPER_EIGHT]; //[11]8结账 super eight 
        }else
        {
            _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.SuperEight_SLOT] = false;
        }
        // Super Ten
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.SuperTen_SLOT]            = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_SUPER_TEN];        //[12]10结账 super ten 
        // VOLCANO TSUNAMI
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.VolcanoTsunami_SLOT]     = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_VOLCANO_TSUNAMI];
        // UNCHARTED SEAS
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.UnchartedSeas_SLOT]       = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_UNCHARTED_SEAS];
        _cs_game_control.isAutoSpinSkip[(int)Define.TableFunctionSubject.TableID.NEW_SLOT]                 = _playerEXFlagData[(int)cs_player_exflag_server_type._PLAYER_EXFLAG_AUTOSPIN_NEW_SLOT];

        //更換額度=>設置每次投注額度換掉時,對固定額度活動的檢查
        _cs_game_control.wagerAutoCount = _playerEXSuperEightWager;
    }

    /// <summary>
    /// 生存封包回覆
    /// </summary>
    /// <param name="prt"></param>
    public void onLifePacket(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("server回傳存活封包");
        // Hands the keep-alive reply to the net agent; the packet body is not read.
        TcpNet.cs_net_agent.getInstance.recvLifePacket();
    }

    /// <summary>
    /// Reads min, max, reward and a color flag, but publishes only reward, converted to double, as
    /// SHOW_COIN_REWARD. The other three values appear only in the debug log.
    /// </summary>
    private void onDisplayShareReward(FlashResponseBase prt)
    {
        int min = prt.readInt();
        int max = prt.readInt();
        int reward = prt.readInt();
        bool _isDiffColor = Convert.ToBoolean(prt.readC_BYTE() == 1);

        if (GameConfig.DEBUG)
            Debug.Log(string.Format("顯示分享獎勵 {0}/{1}/{2}/{3}", min, max, reward, _isDiffColor));

        PlayInfoSubject.Instance.SubjectNotify(Define.PlayInfoSubjectEvent.SHOW_COIN_REWARD, new ArrayList { (double)reward });
    }


    /// <summary>
    /// Reads a flag, then both string lengths, then both strings, and passes the flag and strings
    /// to the GM publish panel.
    /// </summary>
    private void onListReservationData(FlashResponseBase prt)
    {
        int flag            = prt.readShort();
        List<int> length    = new List<int>(2);
        List<string> str    = new List<string>(2);


        // Inserting at index 0 and then 1 on an empty list appends in read order, so length[0] is
        // the first length.
        length.Insert(0, prt.readShort());
        length.Insert(1, prt.readShort());

        str.Insert(0, prt.readUTFBytes(length[0]));
        str.Insert(1, prt.readUTFBytes(length[1]));

        // Both strings are already read by this point, so the packet is fully consumed even when
        // the panel is absent.
        if (_cs_ngui_gm_publish == null)
            return;

        _cs_ngui_gm_publish.outputWaterResult(flag, str[0], str[1]);
    }


    /// <summary>
    /// Reads the daily login reward breakdown field by field, in the server's order and with its
    /// types. Each call replaces _day_reward_data, which is then published as
    /// CMN_DAILY_REWARD_DATA.
    /// </summary>
    protected void onDayRewardResult(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("收到每日登入獎勵的結果");

        _day_reward_data = new cs_day_reward_data();
        _day_reward_data.running_days                   = prt.readByte();
        _day_reward_data.friend_num                     = prt.readByte();
        _day_reward_data.active_friend_num              = prt.readByte();
        _day_reward_data.cClubLevel                     = prt.readByte();
        _day_reward_data.dwReputation                   = prt.readC_DWORD();
        _day_reward_data.days_multiply                  = prt.readByte();
        _day_reward_data.friend_multiply                = prt.readByte();
        _day_reward_data.active_friend_multiply         = prt.readByte();
        _day_reward_data.cClubBonusMultiply             = prt.readByte();
        _day_reward_data.days_bonus_base                = prt.readUint();
        _day_reward_data.friend_bonus_base              = prt.readUint();
        _day_reward_data.active_friend_bonus_base       = prt.readUint();
        _day_reward_data.dwClubLevelReward              = prt.readC_DWORD();
        _day_reward_data.dwReputaionReward              = prt.readC_DWORD();
        _day_reward_data.total_coins                    = prt.readUint();
        // A byte of 1 sets fan_bonus; any other value clears it.
        _day_reward_data.fan_bonus = (prt.readByte() == 1) ? true : false;
        _day_reward_data.total_coins_with_fan_bonus     = prt.readUint();
        // The trailing array is a 32-bit count followed by that many ints; a count of 0 gives an
        // empty array.
        int extra_multiplications_length                = prt.readInt();
        _day_reward_data.extra_multiplications          = new int[extra_multiplications_length];


        for (int i = 0; i < extra_multiplications_length; i++)
        {
            _day_reward_data.extra_multiplications[i]   = prt.readInt();
        }

        ArrayList args = new ArrayList();
        args.Add(_day_reward_data);
        CommonSubject.Instance.SubjectNotify(Define.CommonSubjectEvent.CMN_DAILY_REWARD_DATA, args);
    }
    /// <summary>
    /// Only starts ShowInformation, which shows the popups that follow this notice in a fixed
    /// order.
    /// </summary>
    protected void onGetDayReward(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("收到成功領取每日登入獎勵的通知");

        StartCoroutine(ShowInformation());
    }

    /// <summary>
    /// Each step waits for the previous one: the union battle pick, the discount panel when not a
    /// new character, the gift query, and the beginner bonus window. Then come the new-character
    /// activity windows, the queued messages, the payment prompt and the lucky star message.
    /// isNewChar is read at three points and reset only at the end.
    /// </summary>
    private IEnumerator ShowInformation()
    {
        yield return CoroutineV2.Single(ShowUnionsbattleCardInformation()).Start();
        if (!isNewChar) //資料採用是先做事 所以要拿isNewChar做判斷
        {
            yield return CoroutineV2.Single(DiscountPurchaseDatas.OpenPanel(DatasManager.Get<DiscountPurchaseDatas>().GetAliveDatas())).Start();
        }
        _gift_system.sendQueryGift();
        //大逃殺特效開啟中需關閉儲值
        bool isOpenPaymentUI = true;
        // Decided before any waiting, so an activity that starts or ends during the waits does not
        // change whether the payment prompt is shown.
        if (ActivityData.GetActStateFromID((int)Define.Activity_id.LOGIN_BONUS) || ActivityData.GetActStateFromID((int)Define.Activity_id.BATTLE_ROYALE))
        {
            isOpenPaymentUI = false;
        }
        GetLoginBonusManager.PlayerLoginAutoOpenBeginnerWnd();
        //等Bonus開啟
        while (GetLoginBonusManager.IsBeginnerWorking())
        {
            // Polls every 0.25 seconds with no timeout; the loop ends only when IsBeginnerWorking
            // returns false.
            yield return new WaitForSeconds(0.25f);
        }
        // For a new character, the battle royale window opens first, and the lucky star tournament
        // window opens after it finishes.
        if (isNewChar)
        {
            yield return CoroutineV2.Single(_activityMng.NewCharToOpenActUI((int)Define.Activity_id.BATTLE_ROYALE)).Start();
        }
        if (isNewChar)
        {
            yield return CoroutineV2.Single(_activityMng.NewCharToOpenActUI((int)Define.Activity_id.TOURNAMENT_LUCKY_STAR)).Start();
        }
        // Shows the queued messages, then polls every 0.25 seconds until the manager reports none
        // working.
        _cs_g_message_manager.showMessage();
        while (_cs_g_message_manager.isWorkMsg())
        {
            yield return new WaitForSeconds(0.25f);
        }
        // Payment is requested only when no discount purchase data is alive and neither blocking
        // activity was active.
        if (!DatasManager.Get<DiscountPurchaseDatas>().HaveAliveData() && isOpenPaymentUI)
        {
            _cs_InAppPurchase_manager.requestPayment();
        }
        callTournamentLuckyStarMessage();

        // Reset only here, after every check above has read it.
        isNewChar = false;
    }

    /// <summary>
    /// When isShowPick is set, waits for the union battle bundle download, queues the pick window
    /// and clears isShowPick, so it is queued once. isCheckUpdate is set true in every case.
    /// </summary>
    private IEnumerator ShowUnionsbattleCardInformation()
    {
        if (_cs_unionsbattle_control.isShowPick)
        {
            // The download must finish before the message is queued.
            yield return getActivityMng.DownloadBundle((int)Define.Activity_id.UNIONSBATTLE);
            ArrayList scenArgs = new ArrayList();
            scenArgs.Add(true);
            cs_main.getInstance.getCsMM.addMessage((int)Define.FunType.FUN_UNIONSBATTLE, scenArgs, MsgUniqueType.UNIONSBATTLE, null);
            _cs_unionsbattle_control.isShowPick = false;
        }
        _cs_unionsbattle_control.isCheckUpdate = true;
    }

    /// <summary>
    /// Passes the server's remaining seconds straight to setRemainSec.
    /// </summary>
    protected void onTimeRewardRemainTime(FlashResponseBase prt)
    {
        int remain_sec = prt.readInt();
        if (GameConfig.DEBUG)
            Debug.Log("收到定時獎勵的剩於時間 " + remain_sec);

        setRemainSec(remain_sec);
    }

    /// <summary>
    /// Reads two coin parts and a remaining time, shows their sum as a coin reward, then restarts
    /// the timer from the VIP table or the default interval.
    /// </summary>
    protected void onGetTimeReward(FlashResponseBase prt)
    {
        uint value1 = prt.readUint();
        uint value2 = prt.readUint();
        uint remain_sec = prt.readUint();
        // The reward is the sum of both parts; 1200 and 800 give 2000.
        uint coins = value1 + value2;
        if (GameConfig.DEBUG)
            Debug.Log("收到成功領取定時獎勵的通知 :" + value1 + " / " + value2 + " / " + remain_sec);
        
        CollectBonusSubject.Instance.SubjectNotify(Define.CollectBonusSubjectEvent.GET_BONUS, null);
        // remain_sec from the packet is only shown in this event; it does not set the timer.
        PlayInfoSubject.Instance.SubjectNotify(Define.PlayInfoSubjectEvent.SHOW_COIN_REWARD, new ArrayList { (double)coins, (double)remain_sec });

        int vipLevel = _cs_player_self_data.vip_level;

        int remain_sec_vip = -1;

        // VIP timer minutes become seconds; a TimeRewardTime of 30 gives 1800.
        if (cs_xml_data.getInstance.getVipData(vipLevel) != null)
        {
            remain_sec_vip = cs_xml_data.getInstance.getVipData(vipLevel).TimeRewardTime * 60;
        }

        // VIP level 0, a missing VIP row, or a non-positive time falls back to
        // GameConfig.TIME_REWARD_INTERVAL_SEC.
        if (vipLevel > 0 && remain_sec_vip > 0)
        {
            setRemainSec(remain_sec_vip);
        }
        else
        {
            setRemainSec(GameConfig.TIME_REWARD_INTERVAL_SEC);
        }
    }

    /// <summary>
    /// Reads one double and queues it as a FUN_GETCOINTOWIINBACK message.
    /// </summary>
    protected void onGetCoinsToWinBack(FlashResponseBase prt)
    {
        double coins = prt.readDouble();
        ArrayList dataList = new ArrayList();
        dataList.Add(coins);
        _cs_g_message_manager.addMessage(Define.FunType.FUN_GETCOINTOWIINBACK, dataList, MsgUniqueType.NORMAL, null);
    }
}
