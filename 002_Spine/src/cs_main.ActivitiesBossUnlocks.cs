/*
 * Decodes server packets for money rebound, the daily bank, item cards, activities, favorite
 * games, boss fights, monthly cards, account binding, daily purchases and fish lobby settings.
 * Each handler reads fields from the FlashResponseBase in a fixed order, so the reads must stay in
 * step with the packet layout, and a skipped or reordered read shifts every later field. The
 * decoded values are written into shared state (player self data, boss-fight data, activity state,
 * item card list) or packed into ArrayLists whose positions the listeners index, then sent through
 * subject notifications keyed by numeric ids. Monthly card info flows into
 * CheckMontyCardUnlockSlots, which computes an effective level and hands it to CheckSlotUnlock and
 * CheckScratchUnlock to lock or unlock lobby entries.
 */
using System.Collections;
using UnityEngine;
using TcpNet;
using System;
using LitJson;
using System.Collections.Generic;
using Facebook.Unity;
using Firebase.Analytics;

public partial class cs_main : cs_proc_base {
    /// <summary>
    /// Reads the money rebound packet, unpacks the state word into one 2-bit value per index, and
    /// notifies id 1049 with the raw fields plus the unpacked array.
    /// </summary>
    private void OnMoneyReboundInfo(FlashResponseBase prt)
    {
        int showMoneyRebound = prt.readByte(); //是否顯示
        int showID = prt.readInt();
        uint PayCash = prt.readC_DWORD();
        uint remainSec = prt.readC_DWORD();
        uint dwState = prt.readC_DWORD();
        if (GameConfig.DEBUG)
            Debug.LogWarning("是否顯示 = " + showMoneyRebound + ",  nShowID = " + showID + ",  dwPayCash = " + PayCash + ",  dwRemainSec = " + GMethod.getTimeFromSec(remainSec) + ", dwState = " + dwState);

        #region 解釋State 組成
        // 由最小位元開始，每兩個位元表示一個index 的狀態
        string strBinary = Convert.ToString(dwState, 2);
        // The array gets one slot per two binary digits, rounded up. For example, dwState 13 is
        // "1101", 4 digits, so 2 slots; dwState 6 is "110", 3 digits, which rounds up to 2 slots.
        // A zero state is "0", which gives 1 slot, and that slot is left as 0.
        int stateLen = strBinary.Length / 2;
        if (strBinary.Length % 2 != 0)
            stateLen++;
        int[] state = new int[stateLen];
        int stateIndex = 0;
        // Takes the lowest two bits, then shifts them off, so index 0 holds the lowest pair. For
        // 13: 13 % 4 = 1, leaving 3; 3 % 4 = 3, leaving 0; the result is [1, 3]. The loop stops
        // once no set bits remain, so any high slots that are zero keep their default 0.
        while (dwState > 0)
        {
            int stateCheck = (int)dwState % 4;
            dwState = dwState >> 2;
            state[stateIndex] = stateCheck;
            if (GameConfig.DEBUG) Debug.LogWarning("dwState = " + dwState + ", state[" + stateIndex + "] = " + stateCheck);
            stateIndex++;
        }
        #endregion
        // Listeners read this payload by position: show flag, show id, pay cash, remaining
        // seconds, state array.
        ArrayList data = new ArrayList();
        data.Add(showMoneyRebound);
        data.Add(showID);
        data.Add(PayCash);
        data.Add(remainSec);
        data.Add(state);
        CommonSubject.Instance.SubjectNotify(1049, data);
    }

    /// <summary>
    /// The daily bank's or the level fund's state, in the order their windows read it: the bank's seconds left (the
    /// fund's level), buy state, reward group, the seven rewards' states and the VIP level.
    /// </summary>
    private void OnDailyBankInfo(FlashResponseBase prt)
    {
        int cType = prt.readByte(); // EDailyBankTypeDef
        uint dwValue = prt.readC_DWORD();
        int cBuyState = prt.readByte();
        int nShowID = prt.readInt();
        int[] wState = new int[7];
        for (int i = 0; i < wState.Length; i++)
            wState[i] = prt.readC_WORD();
        int nPlayerVipLevel = prt.readInt();

        ArrayList data = new ArrayList() { dwValue, cBuyState, nShowID, wState, nPlayerVipLevel };
        // Both kinds get the identical payload. Only the fund-UI type goes to the level bank
        // notification, and every other type value goes to the daily bank one.
        if (cType == (int)EDailyBankTypeDef.EDAILYBANK_OPEN_FUND_UI)
            CommonSubject.Instance.SubjectNotify(CommonSubject.NotifyKind_SaveLevelBankData, data);
        else
            CommonSubject.Instance.SubjectNotify(CommonSubject.NotifyKind_SaveDailyBankData, data);
    }

    /// <summary>
    /// Rebuilds the cached item card list from a count-prefixed packet and notifies id 1053 with
    /// only the count.
    /// </summary>
    private void OnGetItemCardList(FlashResponseBase prt)
    {
        // The count is a single byte, so it is 0 to 255. A zero count skips all record reads and
        // just empties the cache.
        int listCount = prt.readByte();
        if (listCount != 0)
        {
            List<cs_item_card_data> cardItemListData = new List<cs_item_card_data>();
            for (int index = 0; index < listCount; index++)
            {
                cs_item_card_data baseData = new cs_item_card_data();
                baseData.ID = prt.readC_DWORD();
                baseData.xmlID = prt.readC_WORD();
                baseData.count = prt.readC_WORD();
                baseData.isTimeOut = prt.readByte() == 0 ? false : true;
                cardItemListData.Add(baseData);
            }
            // The old list is cleared before the field is pointed at the new list. Any code still
            // holding the old reference therefore sees it empty rather than stale.
            getInstance.itemCardListData.Clear();
            getInstance.itemCardListData = cardItemListData;
        }
        else
        {
            getInstance.itemCardListData.Clear();
        }
        ArrayList data = new ArrayList();
        data.Add(listCount);
        CommonSubject.Instance.SubjectNotify(1053, data);
    }

    /// <summary>
    /// Decodes one item card's details and its reward list, then passes them in read order to id
    /// 1054.
    /// </summary>
    private void OnGetItemCardInfo(FlashResponseBase prt)
    {
        uint ID = prt.readC_DWORD();
        int XmlID = prt.readC_WORD();
        int count = prt.readC_WORD();
        bool isTimeOut = prt.readByte() == 0 ? false : true;
        uint duration = prt.readC_DWORD();
        int rewardNum = prt.readByte();
        // Each reward is a type byte followed by a 32-bit value. The same layout is decoded in the
        // use-result and synthesis-table handlers.
        cs_reward_info_data[] rewardList = new cs_reward_info_data[rewardNum];
        for (int index = 0; index < rewardNum; ++index)
        {
            rewardList[index] = new cs_reward_info_data();
            rewardList[index].rewardType = prt.readByte();
            rewardList[index].rewardValue = prt.readC_DWORD();
        }

        ArrayList data = new ArrayList();
        data.Add(ID);
        data.Add(XmlID);
        data.Add(count);
        data.Add(isTimeOut);
        data.Add(duration);
        data.Add(rewardNum);
        data.Add(rewardList);
        CommonSubject.Instance.SubjectNotify(1054, data);
    }

    /// <summary>
    /// Decodes the rewards from using an item card and turns them into one text message, shown
    /// through the message manager.
    /// </summary>
    private void OnGetItemUseResult(FlashResponseBase prt)
    {
        uint ID = prt.readC_DWORD();
        int Num = prt.readByte();
        cs_reward_info_data[] rewardList = new cs_reward_info_data[Num];
        string str = string.Empty;
        for (int index = 0; index < Num; ++index)
        {
            rewardList[index] = new cs_reward_info_data();
            rewardList[index].rewardType = prt.readByte();
            rewardList[index].rewardValue = prt.readC_DWORD();

            // Only reward types 1, 2, 5 and 11 add text. Any other type adds nothing, but the
            // newline between entries is still appended, which leaves an empty line for that
            // entry.
            switch (rewardList[index].rewardType)
            {
                case 1: //台幣
                    str += string.Format(cs_xml_data.getInstance.getStr(2205).Replace("%s", rewardList[index].rewardValue.ToString()));
                    break;
                case 2: //gift
                    str += string.Format(cs_xml_data.getInstance.getStr(1416).Replace("%gift", string.Format(cs_xml_data.getInstance.getStr(807).Replace("%msg + %s1", rewardList[index].rewardValue.ToString()))));
                    break;
                case 5: //道具卡
                    string name = string.Empty;
                    // Item card values 1 to 3 map to fixed text ids. Any other value is looked up
                    // as an item card record, and that record's name id gives the text.
                    switch (rewardList[index].rewardValue)
                    {
                        case 1: name = cs_xml_data.getInstance.getStr(10031); break;
                        case 2: name = cs_xml_data.getInstance.getStr(10033); break;
                        case 3: name = cs_xml_data.getInstance.getStr(10035); break;
                        default: name = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getItemCardData((int)rewardList[index].rewardValue).name_id); break;
                    }
                    str += string.Format(cs_xml_data.getInstance.getStr(1416).Replace("%gift", name));
                    break;
                case 11: //公用資源
                    IResourceItem item = ResourceManager.GetResourceItemFromXml(cs_xml_data.getInstance.GetCommonResourceData((int)rewardList[index].rewardValue).Item);
                    str += string.Format(cs_xml_data.getInstance.getStr(1416).Replace("%gift", item.GetItemDescription));
                    break;
            }

            // A newline goes after every entry except the last, so N rewards are joined by N-1
            // line breaks with none at the end.
            if ((index + 1) != Num)
            {
                str += "\n";
            }
        }

        ArrayList args = new ArrayList();
        // Uses the same two-element layout as the monthly card success message: 2, then the text,
        // queued under message kind 1.
        args.Add(2);
        args.Add(str);
        getInstance.getCsMM.addMessage(1, args);
    }

    /// <summary>
    /// Does nothing when the GM publish window is absent or the text is null or empty.
    /// </summary>
    private void printGMMsgForPublish(string data)
    {
        if (_cs_ngui_gm_publish == null) return;
        if (string.IsNullOrEmpty(data)) return;
        _cs_ngui_gm_publish.printPublishLog(data);
    }


    //取得合成表
    private void OnGetItemCardXmlInfo(FlashResponseBase prt)
    {
        // Only the xml id and the reward list are read. The reward count is forwarded too, so the
        // receiver can size its loop.
        int xmlID = prt.readC_WORD();
        int rewardNum = prt.readByte();
        cs_reward_info_data[] rewardList = new cs_reward_info_data[rewardNum];
        for (int index = 0; index < rewardNum; ++index)
        {
            rewardList[index] = new cs_reward_info_data();
            rewardList[index].rewardType = prt.readByte();
            rewardList[index].rewardValue = prt.readC_DWORD();
        }


        ArrayList data = new ArrayList();
        data.Add(xmlID);
        data.Add(rewardNum);
        data.Add(rewardList);
        // Unlike most handlers here, this result goes to the message manager with kind 104 instead
        // of a subject.
        getInstance.getCsMM.addMessage(104, data);
    }

    private void OnGetLuckyBoxInfo(FlashResponseBase prt)
    {
        // The score is read as a 64-bit value and the remaining BC count as a single byte. The
        // payload order passed to id 1059 matches the read order.
        int LV = prt.readInt(); //寶箱等級
        double point = prt.readC_DWORDLONG(); //目前積分
        int count = prt.readByte(); //寶箱剩餘 BC 數量
        uint remainTime = prt.readC_DWORD();//剩餘時間
        if (GameConfig.DEBUG) Debug.Log("寶箱等級 = " + LV + ", 目前積分 = " + point + ", BC數量 = " + count + ", 剩餘時間 = " + remainTime);
        ArrayList data = new ArrayList();
        data.Add(LV);
        data.Add(point);
        data.Add(count);
        data.Add(remainTime);
        CommonSubject.Instance.SubjectNotify(1059, data);
    }

    private void OnSetFireOpenAppData(FlashResponseBase prt) //如果開啟有貢獻金額，幫玩家打開紅點
    {
        int isHave = prt.readByte();
        if (isHave > 0)
        {
            // The preference key includes the account id, so each account on the device keeps its
            // own flag. It is written only when the value is positive, and nothing here clears it.
            string keyName = "FirstOpenApplicationIn" + _cs_player_self_data.full_show_info.accID.ToString();
            PlayerPrefs.SetInt(keyName, isHave);
        }
    }

    //取得活動資料--不同活動含有各自不同的 UI 更新 ID.
    private void OnGetActivityInfo(FlashResponseBase prt)
    {
        // Decodes the count-prefixed activity list, updates the stored state for each activity,
        // manages the special-case hints, and then refreshes the UI once for the whole batch.
        ActivityStateObj state = null;
        bool isShowChange = false;
        bool isTagChange = false;
        int count = prt.readC_int();
        for (int index = 0; index < count; index++)
        {
            int actID = prt.readC_int();//活動ID
            bool isShow = (prt.readByte() == 0 ? false : true);//是否顯示
            // This byte must still be read to keep the following fields aligned, even though its
            // value is discarded.
            prt.readByte();//活動功能(前端不需使用)
            int isHaveNewTag = prt.readC_int();//是否有提示紅點(數字顯示)
            bool isHaveRedDot = (isHaveNewTag == 0 ? false : true);
            // Both change flags stay set once raised. After the first entry that differs, every
            // later entry in the same packet also gets a new state object, even if that entry
            // itself is unchanged.
            if (ActivityData.GetActivityState[actID].bShow != isShow)
                isShowChange = true;
            if (ActivityData.GetActivityState[actID].bRedDotEnable != isHaveRedDot)
                isTagChange = true;

            //特例，銀行、商城、兌獎中心
            if (actID == 10 || actID == 4 || actID == 3)
                if (isHaveRedDot) HintManager.AddHint(NoticeHint.Default(actID, 594));
                else HintManager.RemoveHint(NoticeHint.Default(actID, 1));
            //特例，快遞
            if (actID == 11)
                if (isHaveRedDot) HintManager.AddHint(NoticeHint.Default(11, 10652));
                else HintManager.RemoveHint(NoticeHint.Default(11, 1));

            if (isShowChange || isTagChange)
            {
                state = new ActivityStateObj(actID, isShow, isHaveNewTag);
                ActivityData.GetActivityState[actID] = state;
            }
        }

        // The UI refreshes run after the loop, so at most one refresh of each kind is sent however
        // many activities changed.
        if (isShowChange)
        {
            ActivityDataRegister.Instance.Invoke(0); //更新UI
        }
        if (isTagChange)
        {
            ActivityDataRegister.Instance.Invoke(1); //更新UI
        }

        if (isShowChange) getSideBarMng.OnUpdateData(3);
        if (isTagChange) getSideBarMng.OnUpdateData(1); //更新側邊欄 新紅點提示公告

        // This is set even when the count is zero, which marks that at least one activity packet
        // has arrived.
        ActivityData.isGetActivityInfo = true;
    }

    private void OnGetFavoriteGameInfo(FlashResponseBase prt)
    {
        int dataCount = prt.readC_int();

        // The whole favorites array is replaced with a new one of the packet's size. A zero count
        // leaves an empty array, which is still sent to id 1017.
        _favoriteGameData = new cs_favorite_game_data[dataCount];

        for (int i = 0; i < dataCount; i++)
        {
            cs_favorite_game_data favoriteData = new cs_favorite_game_data(); ;
            favoriteData.AccID = prt.readC_DWORD(); //玩家 Acc ID
            favoriteData.SortID = prt.readC_DWORD(); //排序 ID
            favoriteData.GameID = prt.readC_DWORD(); //遊戲還是彩卷類型
            favoriteData.ThemeID = prt.readC_DWORD(); //機台 or 彩卷編號

            _favoriteGameData[i] = favoriteData;

            if (GameConfig.DEBUG)
                Debug.Log("Favorite Game Info [" + i + "] :   nAccID  : " + _favoriteGameData[i].AccID + "  nSortID  : " + _favoriteGameData[i].SortID + "  nGameID  : " + _favoriteGameData[i].GameID + "  nThemeID  : " + _favoriteGameData[i].ThemeID);
        }

        ArrayList data = new ArrayList();
        data.Add(_favoriteGameData);
        LobbyTableSubject.Instance.SubjectNotify(1017, data);
    }

    /// <summary>
    /// Stores the global boss settings first, then each boss record keyed by session id, and
    /// finally notifies id 1002 with the session ids in packet order.
    /// </summary>
    private void OnGetBossSetting(FlashResponseBase prt)
    {
        int count = prt.readByte(); // 王場數, 1 ~ 5
        int bossLevel = prt.readByte(); // 最低進入等級門檻
        int feeRange = prt.readByte(); // 入場費倍率範圍判斷, 0 ~ 5: 5以下, 6, 7, 8: 8以下, 9: 全部
        int openDay = prt.readByte();
        int listCount = prt.readByte(); // boss data 數量
        // The settings are applied before the per-boss records are read, so SetCurBossData calls
        // in the loop happen after the new settings are in place.
        _cs_bossfight_data.SetBossSetting(count, bossLevel, feeRange, openDay, listCount);
        int[] showUpBossSession = new int[listCount];
        for (int index = 0; index < listCount; index++)
        {
            int sessionId = prt.readInt(); // session id, 遊戲分類 / 機台 id
            int initHeart = prt.readInt(); // HP
            double prize = prt.readC_DWORDLONG(); // 獎金
            int leftTime = prt.readInt(); // 倒數時間
            int state = prt.readByte(); // 狀態
            int totalPrize = prt.readInt(); // 總獎金
            int topPlayer = prt.readInt(); // 總保障名額
            showUpBossSession[index] = sessionId;
            _cs_bossfight_data.SetCurBossData(sessionId, initHeart, prize, leftTime, state, totalPrize, topPlayer);
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新BOSS index =" + index + ", 場次ID = " + sessionId + ", BOSS心數 = " + initHeart + ", 獎金 = " + prize + ", 剩餘時間 = " + leftTime + ", 狀態 = " + state + ", 過關獎金數量 = " + totalPrize + ", 保障名額 = " + topPlayer);
            }
        }
        ArrayList data = new ArrayList();
        data.Add(showUpBossSession);
        BossFightSubject.Instance.SubjectNotify(1002, data);
    }

    /// <summary>
    /// Dispatches on a message type byte that follows the session id, and each case reads its own
    /// field layout. An unknown type reads nothing more and sends no notification.
    /// </summary>
    public void OnGetBossGame(FlashResponseBase prt)
    {
        int msgType = prt.readByte();
        int session = prt.readInt();

        ArrayList recvData = new ArrayList();
        switch (msgType)
        {
            case 0:
                int state = prt.readByte();
                int remainTime = prt.readInt();

                InGameBossData inGameBossData = _cs_bossfight_data.InGameBossData;
                inGameBossData.SessionId = session;
                inGameBossData.State = state;
                inGameBossData.RemainTime = remainTime;
                // The local receive time is stored in ticks next to RemainTime, which records when
                // the countdown value was received.
                inGameBossData.RecvTime = System.DateTime.Now.Ticks;
                if (GameConfig.DEBUG) Debug.Log("OnGetBossGame, 王狀態 sessionId = " + session + ", state = " + state + ", 剩餘時間 = " + remainTime);
                BossFightSubject.Instance.SubjectNotify(1005, null);
                break;

            case 1:
                int type = prt.readByte();
                double value = prt.readC_DWORDLONG();

                if (GameConfig.DEBUG) Debug.Log("OnGetBossGame, 玩家(自己)攻擊 sessionId = " + session + ", type = " + type + ", value = " + value);
                recvData.Add(type);
                recvData.Add(value);
                BossFightSubject.Instance.SubjectNotify(1006, recvData);
                break;

            case 2:
                int curHeart = prt.readByte();

                _cs_bossfight_data.InGameBossData.CurHeart = curHeart;
                BossFightSubject.Instance.SubjectNotify(1007, null);
                if (GameConfig.DEBUG) Debug.Log("OnGetBossGame, 王血量 sessionId = " + session + ", heart = " + curHeart);
                break;

            case 3:
            case 4:
                int messageType = prt.readByte();
                double getScore = prt.readC_DWORDLONG();
                uint acc = prt.readC_DWORD();
                ushort nameLen = prt.readUnsignedShort();
                string name = prt.readUTFBytes(nameLen);
                name = name.Replace("\0", string.Empty);
                PlayerData playerData = new PlayerData(acc, name);

                BossInGameNews inGameNews = new BossInGameNews();
                inGameNews.SessionId = session;
                inGameNews.Type = messageType;
                inGameNews.Value = getScore;
                inGameNews.Player = playerData;
                inGameNews.MsgType = msgType;

                // The news list is capped at 15 with the newest entry at index 0. When it is full,
                // the last (oldest) entry is removed before the insert. For example, with 15
                // entries, index 14 is dropped and the new item goes to 0, so the count stays 15.
                if (_cs_bossfight_data.BossInGameNewsList.Count >= 15)
                {
                    _cs_bossfight_data.BossInGameNewsList.RemoveAt(_cs_bossfight_data.BossInGameNewsList.Count - 1);
                }
                _cs_bossfight_data.BossInGameNewsList.Insert(0, inGameNews);

                BossFightSubject.Instance.SubjectNotify(1008, null);
                if (GameConfig.DEBUG) Debug.Log("OnGetBossGame, 遊戲內訊息  訊息類型 = " + (msgType == 3 ? "攻擊廣播" : "獎勵廣播") + ", sessionId = " + session + ", type = " + messageType + ", value = " + getScore + ", accid = " + acc + ", name = " + name);
                break;

            case 5:
                int receiveType = prt.readByte();
                double receiveValue = prt.readC_DWORDLONG();
                // The gambling count is always read to consume its bytes, but it is only forwarded
                // on the non-zero reward path.
                int gamblingCount = prt.readC_int();
                // Type 0 is reported at once to the boss UI and, with its value, to play info.
                // Other types are bundled and handed to checkMessageDelay with 2 through a
                // coroutine.
                if (receiveType == 0)
                {
                    BossFightSubject.Instance.SubjectNotify(1009, null);
                    PlayInfoSubject.Instance.SubjectNotify(1002,
                        new ArrayList() { receiveValue });
                }
                else
                {
                    recvData.Add(receiveType);
                    recvData.Add(receiveValue);
                    recvData.Add(gamblingCount);
                    StartCoroutine(checkMessageDelay(recvData, 2));
                }
                if (GameConfig.DEBUG) Debug.Log("OnGetBossGame, 獎勵通知 sessionId = " + session + ", type = " + receiveType + ", value = " + receiveValue);
                break;

            case 6:
                int rankListCount = prt.readByte();
                // The rank list is cleared before filling, so it holds exactly this packet's
                // entries. It is then sorted before listeners are told through id 1015.
                _cs_bossfight_data.ClearInGameRankData();
                for (int index = 0; index < rankListCount; ++index)
                {
                    InGameRankData inGameRankData = new InGameRankData();
                    inGameRankData.Score = prt.readC_DWORDLONG();

                    ushort rankNameLen = prt.readUnsignedShort();
                    string rankName = prt.readUTFBytes(rankNameLen);
                    inGameRankData.Name = rankName.Replace("\0", string.Empty);
                    _cs_bossfight_data.InGameRankData.Add(inGameRankData);

                    if (GameConfig.DEBUG) Debug.Log("player rank, name = " + inGameRankData.Name + ", score = " + inGameRankData.Score);
                }
                _cs_bossfight_data.SortInGameRank();
                BossFightSubject.Instance.SubjectNotify(1015, null);
                break;

            case 7:
                int newBossHp = prt.readInt();
                double newBossPrize = prt.readC_DWORDLONG();
                int newTimeLeft = prt.readInt();
                int newState = prt.readByte();
                int newTotalPrize = prt.readInt();
                int newTopPlayer = prt.readInt();
                // A full refresh: the overall boss record and the in-game boss data are both
                // updated from the same fields, and then three notifications are sent: state/time
                // 1005, heart 1007 and 1014.
                _cs_bossfight_data.SetCurBossData(session, newBossHp, newBossPrize, newTimeLeft, newState, newTotalPrize, newTopPlayer);
                if (GameConfig.DEBUG)
                {
                    Debug.Log("更新BOSS 場次ID = " + session + ", BOSS心數 = " + newBossHp + ", 獎金 = " + newBossPrize + ", 剩餘時間 = " + newTimeLeft + ", 狀態 = " + newState + ", 過關獎金數量 = " + newTotalPrize + ", 保障名額 = " + newTopPlayer);
                }
                InGameBossData inGameData = _cs_bossfight_data.InGameBossData;
                inGameData.SessionId = session;
                inGameData.State = newState;
                inGameData.CurHeart = newBossHp;
                inGameData.RemainTime = newTimeLeft;
                inGameData.TotalPrize = newTotalPrize;
                inGameData.TopPlayer = newTopPlayer;
                inGameData.RecvTime = System.DateTime.Now.Ticks;

                BossFightSubject.Instance.SubjectNotify(1005, null);
                BossFightSubject.Instance.SubjectNotify(1007, null);
                BossFightSubject.Instance.SubjectNotify(1014, null);
                break;
        }
    }

    /// <summary>
    /// Decodes the boss overall ranking header and its entries, then notifies id 1010 with the
    /// version, own rank, time left, count and entry array, in that order.
    /// </summary>
    public void OnGetBossOverallRank(FlashResponseBase prt)
    {
        int selfRank = prt.readC_int();
        int leftTime = prt.readC_int();
        int rankCount = prt.readC_int();
        int dataVerision = prt.readC_int();
        if (GameConfig.DEBUG) Debug.Log("OnGetBossOverallRank, 周排行資料  自己的名次 = " + selfRank + ", 剩於時間 = " + leftTime + ", 資料總數 = " + rankCount + ", 資料版號 = " + dataVerision);

        BossOverallRankData[] overall = new BossOverallRankData[rankCount];
        for (int index = 0; index < rankCount; index++)
        {
            overall[index] = new BossOverallRankData();
            overall[index].Score = prt.readC_DWORDLONG();
            overall[index].Rank = prt.readC_int();

            uint memeberAccoutID = prt.readC_DWORD();
            int memeberVipTitle = prt.readC_WORD();
            // The VIP name is a fixed 129-byte field. The member name that follows is
            // length-prefixed, and its terminating zero characters are stripped after reading.
            string memeberVipName = prt.readUTFBytesCheckZero(129);
            int accountSex = prt.readUnsignedByte();
            int avaterId = prt._TestReadAvaterID();
            ushort nameLen = prt.readUnsignedShort();
            string memberName = prt.readUTFBytes(nameLen);
            memberName = memberName.Replace("\0", string.Empty);
            overall[index].PersonData = new cs_tournament_person_data(memeberAccoutID, memeberVipTitle, memeberVipName, accountSex, avaterId, nameLen, memberName);
        }
        ArrayList data = new ArrayList();
        data.Add(dataVerision);
        data.Add(selfRank);
        data.Add(leftTime);
        data.Add(rankCount);
        data.Add(overall);
        BossFightSubject.Instance.SubjectNotify(1010, data);
    }

    /// <summary>
    /// Looks up the boss setting by id and posts a boss hint built by formatting text 10547 with
    /// the boss name. An unknown id only logs a warning.
    /// </summary>
    public void OnGetBossShowUp(FlashResponseBase prt)
    {
        int id = prt.readInt();
        cs_boss_setting_data_xml boss = cs_xml_data.getInstance.getBossSetting(id);
        if (boss != null)
        {
            string bossName = boss.getName;
            string bossShowUpMsg = string.Format(cs_xml_data.getInstance.getStr(10547), bossName);
            HintManager.AddHint(NoticeHint.Boss(bossShowUpMsg));
            if (GameConfig.DEBUG) Debug.Log("boss 預告, content = " + bossShowUpMsg);
        }
        else
        {
            Debug.LogWarning("OnGetBossShowUp xml 不存在, session id = " + id);
        }
    }

    //取得機台大獎資訊
    private void OnGetMachineJackpotInfo(TcpNet.FlashResponseBase prt)
    {
        // The four fields are passed to lobby id 1018 in read order, with the displayed amount
        // read as a double.
        int type = prt.readByte();
        int bigWinCount = prt.readByte();
        int winCount = prt.readByte();
        double showMoney = prt.readDouble();

        ArrayList data = new ArrayList();
        data.Add(type);
        data.Add(bigWinCount);
        data.Add(winCount);
        data.Add(showMoney);

        LobbyTableSubject.Instance.SubjectNotify(1018, data);
    }

    /// <summary>
    /// A header of count and activity kind selects one of three monthly card layouts. An unknown
    /// kind reads nothing beyond the header.
    /// </summary>
    private void OnSetActivity(FlashResponseBase prt)
    {
        int count = prt.readByte();
        int activity = prt.readByte();

        if (GameConfig.DEBUG) Debug.Log("月卡資料， 資料筆數 = " + count + ", 活動資料 = " + activity);
        switch (activity)
        {
            #region 月卡 Info
            case 1:
                for (int index = 0; index < count; ++index)
                {
                    //UI.KEY1
                    int ack = prt.readC_WORD();
                    //UI.KEY2
                    int cardType = prt.readByte();
                    cs_monthly_card_info monthlyCardInfo = new cs_monthly_card_info();
                    //UI.VALUE1
                    monthlyCardInfo.ReceivedRewardCount = prt.readByte();
                    //UI.VALUE2
                    monthlyCardInfo.RemainRewardCount = prt.readByte();
                    //UI.VALUE3
                    monthlyCardInfo.SlotLvLimitOff = prt.readC_WORD();
                    //UI.VALUE4
                    monthlyCardInfo.SlotSpinCount = prt.readC_WORD();

                    if (GameConfig.DEBUG) Debug.Log("==收到封包== , 月卡資料，Ack = " + ack + ", 月卡種類 = " + cardType + ", 已領取獎勵 = " + monthlyCardInfo.ReceivedRewardCount + ", 玩家剩餘獎勵數 = " + monthlyCardInfo.RemainRewardCount + ", 玩家機台等級解鎖到幾級 = " + monthlyCardInfo.SlotLvLimitOff + ", 玩家機台自動旋轉次數 = " + monthlyCardInfo.SlotSpinCount);

                    // An ack of 2 also queues a purchase success message built from texts 10603
                    // and 10604 joined by a blank line.
                    if (ack == 2)
                    {
                        if (GameConfig.DEBUG) Debug.LogWarning("跳月卡購買成功訊息");
                        string title = cs_xml_data.getInstance.getStr(10603);
                        string whereCanCashed = cs_xml_data.getInstance.getStr(10604);
                        string msg = string.Format("{0}\n\n{1}", title, whereCanCashed);
                        ArrayList args = new ArrayList()
                        {
                            2,
                            msg
                        };
                        getInstance.getCsMM.addMessage(1, args);
                    }

                    // Upsert by card type: an existing entry is replaced, and a new type is added.
                    if (_cs_player_self_data.MCardInfoDic.ContainsKey(cardType))
                    {
                        _cs_player_self_data.MCardInfoDic[cardType] = monthlyCardInfo;
                    }
                    else
                    {
                        _cs_player_self_data.MCardInfoDic.Add(cardType, monthlyCardInfo);
                    }
                }
                // The unlock check runs once after all cards are stored, and it runs even when the
                // count is zero.
                CheckMontyCardUnlockSlots();
                CommonSubject.Instance.SubjectNotify(1066, null);
                break;
            #endregion

            #region 月卡 對UI介接的資訊
            case 2:
                for (int index = 0; index < count; ++index)
                {
                    cs_monthly_card_ui_info monthlyCardUIInfo = new cs_monthly_card_ui_info();
                    //UI.KEY
                    monthlyCardUIInfo.CardType = prt.readByte();

                    //UI.VALUE1
                    monthlyCardUIInfo.SlotLevelLimitOff = prt.readC_WORD();
                    //UI.VALUE2
                    monthlyCardUIInfo.SlotSpinCount = prt.readC_WORD();
                    //UI.VALUE3
                    monthlyCardUIInfo.BuyMoney = prt.readC_DWORDLONG();
                    //UI.VALUE4
                    monthlyCardUIInfo.RawMoney = prt.readC_DWORDLONG();
                    //UI.VALUE5
                    monthlyCardUIInfo.VipRateForMoney = prt.readC_WORD();

                    //UI.VALUE6
                    monthlyCardUIInfo.DayLoginReward = prt.readC_DWORDLONG();
                    //UI.VALUE7
                    monthlyCardUIInfo.DayLoginRawReward = prt.readC_DWORDLONG();
                    //UI.VALUE8
                    monthlyCardUIInfo.VipRateForReward = prt.readC_WORD();
                    //UI.VALUE9
                    monthlyCardUIInfo.MaxDays = prt.readC_WORD();
                    if (GameConfig.DEBUG) Debug.Log("==收到封包== , 月卡種類 = " + monthlyCardUIInfo.CardType + ", 機台等級解鎖到幾級 = " + monthlyCardUIInfo.SlotLevelLimitOff + ", 機台自動旋轉次數 = " + monthlyCardUIInfo.SlotSpinCount + ", 購買時直接加的錢 = " + monthlyCardUIInfo.BuyMoney + ", 購買時直接加的錢(初始) = " + monthlyCardUIInfo.VipRateForMoney + ", 儲值Vip加成(%) = " + monthlyCardUIInfo.VipRateForMoney + ", 月卡每日登入的獎勵 = " + monthlyCardUIInfo.DayLoginReward + ", 月卡每日登入的獎勵(初始) = " + monthlyCardUIInfo.DayLoginRawReward + ", 月卡加成(%) = " + monthlyCardUIInfo.VipRateForReward + ", 月卡獎勵最大天數 = " + monthlyCardUIInfo.MaxDays);

                    // Each card's UI info is sent on its own through id 1030, with -1 in the first
                    // slot, so listeners receive one notification per card.
                    ArrayList args = new ArrayList()
                    {
                        -1,
                        monthlyCardUIInfo
                    };
                    ActivitySubject.Instance.SubjectNotify(1030, args);
                }

                break;
            #endregion

            #region 購買月卡 可購買確認
            case 3:
                int monthlyCardType = prt.readByte();
                int ackMonthlyCard = prt.readC_WORD();
                if (GameConfig.DEBUG) Debug.Log("==收到封包== 確認玩家是否可以購買月卡，cardType = " + monthlyCardType + ", ack = " + ackMonthlyCard);
                // Only an ack of 0 forwards the card type to id 1031. Any other ack is just
                // logged.
                if (ackMonthlyCard == 0)
                {
                    ArrayList args = new ArrayList();
                    args.Add(-1);
                    args.Add(monthlyCardType);
                    ActivitySubject.Instance.SubjectNotify(1031, args);
                }
                else
                {
                    Debug.LogWarning("MonthlyCardQualification 確認不可購買月卡，ack = " + ackMonthlyCard);
                }
                break;
            default:
                break;
                #endregion
        }
    }
    private void CheckMontyCardUnlockSlots() // 計算使用月卡後解鎖的機台，並更改前端機台的顯示
    {
        // The effective level starts at the player's main level and is raised by a positive
        // SlotLvLimitOff from card type 1 or 0 when that value is higher. For example, level 20
        // with card 1 at 30 and card 0 at 25 gives 30. Both checks then run with relocking
        // enabled.
        int unlockSlotLV = (int)this._cs_player_self_data.full_show_info.main_level;//玩家目前Level
        cs_monthly_card_info mcInfo = null;

        if (_cs_player_self_data.MCardInfoDic.ContainsKey(1))
        {
            mcInfo = _cs_player_self_data.MCardInfoDic[1];
            if (mcInfo.SlotLvLimitOff > 0 && mcInfo.SlotLvLimitOff > unlockSlotLV)
            {
                unlockSlotLV = mcInfo.SlotLvLimitOff;
            }
        }
        if (_cs_player_self_data.MCardInfoDic.ContainsKey(0))
        {
            mcInfo = _cs_player_self_data.MCardInfoDic[0];
            if (mcInfo.SlotLvLimitOff > 0 && mcInfo.SlotLvLimitOff > unlockSlotLV)
            {
                unlockSlotLV = mcInfo.SlotLvLimitOff;
            }
        }
        CheckSlotUnlock(unlockSlotLV, true);
        CheckScratchUnlock(unlockSlotLV, true);
    }
    private void CheckSlotUnlock(int newLevel, bool needCheckReLock = false)
    {
        // For each server-open machine, takes the level limit from the slot xml. An event buffer
        // entry with game id 0 and a matching theme replaces that limit with the first match,
        // whether the new value is higher or lower.
        cs_xml_data xml_data = cs_xml_data.getInstance;

        for (int index = 0; index < DefSlotID.SERVER_OPEN_MACHINE.Count; index++)
        {
            cs_slots_data_xml slotData = xml_data.getSlotData(DefSlotID.SERVER_OPEN_MACHINE[index]);
            if (slotData != null)
            {
                int nBetLvLimit = slotData.getLevel; //預設 = 7線機台開啟的下注等級

                if (_slot_event_data_buf != null) //有更新時間內， 資料不是 NULL.
                {
                    //讀取遊戲相關的下注等級，找 7線機台的下注等級限制有沒有比較高
                    for (int iCount = _slot_event_data_buf.Length, iIndex = 0; iIndex < iCount; iIndex++)
                    {
                        //如果機台ID 相同(都是7線機台)， 且在此時間內的下注等級 大於原本的等級，就取「遊戲相關下注等級的 ID」.
                        if (_slot_event_data_buf[iIndex].cGameID == 0 && slotData.getID == _slot_event_data_buf[iIndex].dwThemeID)
                        {
                            nBetLvLimit = (int)_slot_event_data_buf[iIndex].dwLvLimit;
                            break; //沒找到，或是已經找到， 直接跳出迴圈
                        }
                    }
                }

                ArrayList data = new ArrayList();
                data.Add(slotData.getBet);
                // Sends [bet, false] to unlock when the level reaches the limit. Otherwise, with
                // relocking enabled, it sends [bet, true] only if the player's real main level is
                // also below the limit.
                if (newLevel >= nBetLvLimit) //相同，表示要開放機台
                {
                    data.Add(false);
                    LobbyTableSubject.Instance.SubjectNotify(1002, data);
                }
                else if (needCheckReLock) //重鎖機台
                {
                    // Called from CheckMontyCardUnlockSlots, newLevel is never below the main
                    // level, so reaching this branch means the main level is also under the limit
                    // and the relock is always sent. For example, main 20, lifted to 30, limit 35:
                    // 30 < 35 and 20 < 35, so it relocks.
                    if (nBetLvLimit > (long)_cs_player_self_data.full_show_info.main_level)//新等級比機台開啟的等級低，要重鎖
                    {
                        data.Add(true);
                        LobbyTableSubject.Instance.SubjectNotify(1002, data);
                    }
                }
            }
        }
    }
    private void CheckScratchUnlock(int newLevel, bool needCheckReLock = false)
    {
        cs_xml_data xml_data = cs_xml_data.getInstance;
        // Only serial-free scratch entries are checked. An event buffer entry with game id 15 and
        // a matching theme overrides the xml level limit with its first match.
        for (int i = 0; i < xml_data.XmlScratchIDList.Count; i++)
        {
            int scratchID = xml_data.XmlScratchIDList[i];
            cs_scratch_data_xml sData = xml_data.getScratchData(scratchID);
            if (sData != null && sData.getAction == (int)DefScratchMode.SERIAL_FREE)
            {
                int limitLv = sData.getLevel;

                //讀取遊戲相關的下注等級.
                if (_slot_event_data_buf != null)
                {
                    for (int iCount = _slot_event_data_buf.Length, iIndex = 0; iIndex < iCount; iIndex++)
                    {
                        if (_slot_event_data_buf[iIndex].cGameID == 15 && scratchID == _slot_event_data_buf[iIndex].dwThemeID)
                        {
                            limitLv = (int)_slot_event_data_buf[iIndex].dwLvLimit;
                            break; //沒找到，或是已經找到， 直接跳出迴圈
                        }
                    }
                }

                // Scratch entries are keyed by id plus 70000 in the same 1002 notification that
                // slots use. For example, scratch 5 is sent as 70005.
                ArrayList recdata = new ArrayList() { scratchID + 70000 };
                // Scratch games unlock when the new level is at or above the limit, like slots;
                // below it, the relock check applies.
                if (newLevel >= limitLv)
                {
                    recdata.Add(false);
                    LobbyTableSubject.Instance.SubjectNotify(1002, recdata);
                }
                else if (needCheckReLock) //重鎖機台
                {
                    if (limitLv > (long)_cs_player_self_data.full_show_info.main_level)//新等級比機台開啟的等級低，要重鎖
                    {
                        recdata.Add(true);
                        LobbyTableSubject.Instance.SubjectNotify(1002, recdata);
                    }
                }
            }
        }
    }
    public void OnGetMJBingoControl(FlashResponseBase prt)
    {
        // Reads a 16-bit command and passes it, together with the rest of the packet, to the game
        // controller, which reads the remaining fields.
        int command = prt.readShort();
        _cs_mjbingo_control.OnSvrGameCtrlResponse(command, prt);
    }
    public void OnGetXiangqiMJControl(FlashResponseBase prt)
    {
        int command = prt.readShort();
        _cs_xiangqimj_control.OnSvrGameCtrlResponse(command, prt);
    }
    private void OnGiftAndFriendSwitch(FlashResponseBase prt)
    {
        var data = prt.readInt();
        // Any positive value enables the one-click-all status. Zero or a negative value disables
        // it.
        _gift_system.OneClickAllStatus = data > 0 ? true : false;
    }
    private void OnAccBindData(FlashResponseBase prt)
    {
        cs_player_self_data playerdata = cs_player_self_data.getInstance;

        // Reads the guest account and a count, then five length-prefixed strings that are stored
        // in bind slots 0, 3, 4, 5 and 6.
        var guestAccount = prt.readC_DWORDLONG();
        var length = prt.readC_WORD();
        playerdata.UpdateBindData(0, prt.readC_String_Null(prt.readC_StringLen()));
        playerdata.UpdateBindData(3, prt.readC_String_Null(prt.readC_StringLen()));
        playerdata.UpdateBindData(4, prt.readC_String_Null(prt.readC_StringLen()));
        playerdata.UpdateBindData(5, prt.readC_String_Null(prt.readC_StringLen()));
        playerdata.UpdateBindData(6, prt.readC_String_Null(prt.readC_StringLen()));

        // The count check happens after the five strings have already been stored. A count other
        // than 5 throws, so the login checker is never told that bind data arrived.
        if (length != 5)
        {
            throw new Exception("上面程式碼麻煩更新一下");
        }
        _login_receive_checker.receiveDoneACCBIND_DATA();
        if (GameConfig.DEBUG) Debug.Log("guestAccount: " + guestAccount);
    }
    public void HandleBind(int loginType, ArrayList args, bool usePELMEVOToken = false)
    {
        // Only login type 3 (phone) is handled, and args[0] selects the step. GetSMSCode expects
        // the phone number in args[1]. LoginWithSMSCode expects the phone number in args[1] and
        // the code in args[2]. Any other type or step does nothing.
        if (loginType == 3)
        {
            cs_ngui_phone_login.PhoneInputVerfyFunctionality functionality =
                    (cs_ngui_phone_login.PhoneInputVerfyFunctionality)args[0];

            if (functionality == cs_ngui_phone_login.PhoneInputVerfyFunctionality.GetSMSCode)
            {
                string phoneNumber = (string)args[1];
                ((cs_web_service)getInstance.getCsWS).StartGetSMSCode(phoneNumber);
            }
            else if (functionality == cs_ngui_phone_login.PhoneInputVerfyFunctionality.LoginWithSMSCode)
            {
                string phoneNumber = (string)args[1];
                string smsCode = (string)args[2];
                Int64 bindToken = cs_player_self_data.getInstance.BindToken;
                ((cs_web_service)getInstance.getCsWS).StartSMSBind(phoneNumber, smsCode);
            }

        }
    }
    private void OnQueryDailyPurchaseAllInfo(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG) Debug.LogWarning("[DailyPurchase] OnQueryDailyPurchaseAllInfo from PRT_DAILYPURCHASELIMIT_ALL_INFO " );
        // Stops if the manager rejects the query data. If the payment request then cannot start,
        // it hides the loading page and closes the purchase window so the UI is not left waiting.
        if (!_dailyPurchaseMgr.OnReceiveQueryData(prt)) return;
        if (!getCsIAP.requestDailyPurchasePayment())
        {
            _cs_ngui_load_page.hideLoadPage();
            _dailyPurchaseMgr.DestoryWindow();
            return;
        }
    }

    private void OnDailyPurchaseBuyItem(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG) Debug.LogWarning("[DailyPurchase] OnDailyPurchaseBuyItem ");
        _dailyPurchaseMgr.OnDailyPurchaseBuyItem(prt);
    }

    private void OnDailyPurchaseGetState(FlashResponseBase prt)
    {
        _dailyPurchaseMgr.OnDailyPurchaseState(prt);
    }

    public void OnFish2Setting(TcpNet.FlashResponseBase prt) {
        // Rebuilds the fish lobby settings from scratch using the packet's room count, then
        // notifies both the table selection and lobby subjects.
        int nSize = prt.readByte();
        FH2Data.lobbySetting = new FH2LobbySetting[nSize];
        for (int i = 0; i < nSize; i++) {
            int nRoom = prt.readByte();
            int nSkillCount = prt.readByte();
            int[] data = new int[nSkillCount];
            for (int j = 0; j < nSkillCount; j++) {
                int skill = prt.readByte();
                // Skill numbers arrive one-based and are stored zero-based. For example, skill 3
                // becomes index 2, and a 0 on the wire becomes -1.
                data[j] = skill - 1;
            }
            FH2Data.lobbySetting[i] = new FH2LobbySetting(nRoom, data);
        }
        SelectTableCreationSubject.Instance.SubjectNotify(1001, null);
        LobbyTableSubject.Instance.SubjectNotify(1033, null);
    }
}
