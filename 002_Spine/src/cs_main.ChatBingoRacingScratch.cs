/*
 * Handles incoming server packets for chat channels, Bingo, horse-race betting, scratch cards and
 * the daily board, along with logout, URL-launch bonus and fan-page helpers for cs_main. Each
 * handler reads its fields from the FlashResponseBase in a fixed order, because every read
 * advances the packet; reordering or dropping a read shifts every later field. The values then
 * either update shared state (the chat manager, getCsBingo, the GambleData singleton, the
 * RacingData container) or go out in an ArrayList to a subject such as ChatSubject or
 * GameStateSubject, whose listeners rely on the list order. Several Bingo and racing handlers
 * ignore a packet depending on scene, page or player state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;
using Game.Core.Common;
using Game.Gamble;
using Game.Racing;
using Game.Core.Data;

public partial class cs_main : cs_proc_base {

    #region 聊天室

    /// <summary>
    /// Reads an ack code and a channel type, and only types 5 (club) and 9 (language room) carry
    /// more fields. In the type 9 path, the ack code together with the current Status decides
    /// whether the next entry counts as a first entry or a normal one.
    /// </summary>
    protected void onChannelEnter(FlashResponseBase prt)
    {
        #region READ ALL DATAS
        var ACK_Type = prt.readShort();
        var type = prt.readC_BYTE();

        // Club channel: two ints follow, and only the first, the club ID, is passed to the chat
        // manager before the club-channel subject fires.
        if (type == 5)
        {
            var clubID = prt.readInt();
            var club_unionInfo = prt.readInt();

            _cs_chat_manager.onClubChennel(clubID);

            if (GameConfig.DEBUG)
              Debug.LogWarning("俱樂部聊天封包_clubID = " + clubID);

            //俱樂部聊天訊息Subject
            ChatSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Get_6005_ClubChennel, null);
        }
        else if (type == 9)
        {
            // Language-room channel: a language ID and a room ID follow; both are checked before
            // anything is stored.
            var languateID = prt.readInt();
            var roomID = prt.readInt();

            // A negative ID is logged as an error and the handler returns before onSetChennel, so
            // the chat manager keeps its previous channel.
            if (languateID < 0 || roomID < 0)
            {
                Debug.LogError("聊天室封包_回傳頻道錯誤 AckType = " + ACK_Type + "  ,type = " + type + "  ,languateID = " + languateID + "  , roomID = " + roomID);
                return;
            }
            

            _cs_chat_manager.onSetChennel(type, languateID, roomID);

            if (GameConfig.DEBUG)
                Debug.LogWarning("聊天室封包_回傳進入頻道訊息 AckType = " + ACK_Type + "  ,type = " + type + "  ,languateID = " + languateID + "  , roomID = " + roomID);

            //有碰到回傳頻道錯誤,且回報第一次進來
            if (_cs_chat_manager.checkEnterRoomResult(ACK_Type))
            {
                // When checkEnterRoomResult accepts the ack code, Status is forced back to
                // RoomFirst and the error-channel subject fires, so listeners treat the next entry
                // as a first entry.
                _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomFirst;

                //聊天室第一次進來的Subject,如果回傳失敗,第二次進來則進入聊天室的訊息
                ChatSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Set_ERROR_Chennel, null);
            }
            else
            {
                // Otherwise Status advances one step: Default becomes RoomFirst, and RoomFirst or
                // RoomNormal becomes RoomNormal. So the first successful entry after a reset is
                // RoomFirst and every later one is RoomNormal.
                if (_cs_chat_manager.Status == cs_chat_manager.ChatStatus.Default)
                {
                    _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomFirst;
                }
                else
                {
                    _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomNormal;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// All four fields are read on every call, even though only the ack code and the type decide
    /// what happens.
    /// </summary>
    protected void onChannelLeave(FlashResponseBase prt)
    {
        var ACK_Type = prt.readShort();
        var type = prt.readC_BYTE();
        var languateID = prt.readInt();
        var roomID = prt.readInt();

        if (GameConfig.DEBUG)
            Debug.LogWarning("聊天室封包_回傳頻道錯誤/離開俱樂部 AckType = " + ACK_Type + "  ,type = " + type + "  ,param1 = " + languateID + "  , param2 = " + roomID);

        // Only a club channel (type 5) with an ack code that checkEnterRoomResult accepts sends
        // the club-leave subject and clears the icon highlight; other leaves are only logged when
        // debugging.
        if (_cs_chat_manager.checkEnterRoomResult(ACK_Type) && type == 5 )
        {
            //俱樂部傳送房間離開訊息
            ChatSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Set_ClubLeaveSuccess, null);
            _cs_chat_manager.IsIconShine = false;
        }
    }

    /// <summary>
    /// The state bytes are read with roomNum as the count, so each room gets one byte. The result
    /// is sent as [ack, roomNum, byte array] to the room-state subject.
    /// </summary>
    protected void onChannelState(FlashResponseBase prt)
    {
        var ack_Type = prt.readShort();
        var roomNum = prt.readInt();
        var stateLen = prt.readC_StringLen();
        // The count comes from roomNum, not from stateLen; stateLen is read so that the array
        // starts after it.
        var stateArray = prt.readByteArray(roomNum);
        string stateStr = string.Empty;

        // Builds a readable string of the state bytes for the debug log only, for example bytes
        // 1,0 give "1。 0。 ".
        for (int i = 0; i < stateArray.Length; i++)
        {
            stateStr = stateStr + stateArray[i] + "。 ";
        }

        if (GameConfig.DEBUG)
            Debug.LogWarning("聊天室封包_頻道 languateID = " + ack_Type + "  ,roomNum = " + roomNum + "  ,state = " + stateStr);

        ArrayList list = new ArrayList();
        list.Add(ack_Type);
        list.Add(roomNum);
        list.Add(stateArray);

        //聊天室頻道
        ChatSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Get_RoomState, list);
    }

    /// <summary>
    /// The remaining silence time arrives as a DWORD and is cast to int before it is wrapped in a
    /// one-element list for the chat subject.
    /// </summary>
    protected void onSilentTime(FlashResponseBase prt)
    {
        int lastTime = (int)prt.readC_DWORD();

        if (GameConfig.DEBUG)
            Debug.Log("剩餘禁言時間 = " + lastTime);

        ArrayList tempD = new ArrayList();
        tempD.Add(lastTime);
        ChatSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Get_Silent_Time, tempD);
    }

    #endregion

    /// <summary>
    /// Forwards the outside-scene display flag unchanged to the process manager.
    /// </summary>
    public override void isGoOutsideScene(bool display)
    {
        _proc_manager.isGoOutsideScene(display);
    }

    /// <summary>
    /// Tears down the session in a set order: activity and sidebar UI first, then asset-bundle
    /// buffers and download flags, then player data, and the network disconnect last.
    /// </summary>
    public void logout()
    {
        Debug.LogWarning("logout!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        getActivityMng.DestoryActivityUI();
        getSideBarMng.Destroy();
        this._stateShowNetCloseMsgBox = false;
        _cs_g_assetbundle_manager.clearBuffer();
        _cs_g_assetbundle_manager.clearUIAssetbundle();
        _cs_g_assetbundle_manager.resetDownloadFlag();
        // Click counts are saved before ToDefaultValue resets the player data; the other way
        // round, the reset values would be the ones saved.
        _cs_player_self_data.SaveClickCountForStatusIsNew();
        _cs_player_self_data.ToDefaultValue();
        getInstance.isCloseActivityList = false;
        _cs_unionsbattle_control.isShowPick = false;
        _cs_unionsbattle_control.isCheckUpdate = false;
        _cs_web_service.ClearImageCache();
        cs_net_agent.getInstance.disconnect(false);
    }

    /// <summary>
    /// Sends the URL-launch bonus only once per account and bonus string. It does nothing if the
    /// app was not launched by URL, if the "bs" parameter is empty, or if the connection is down.
    /// </summary>
    private void checkUrlBonus() {
        if (_appCustomUrl.isLaunchedByURL) {
            string bonusStr = _appCustomUrl.GetParamByID("bs");
            if (bonusStr.Equals(string.Empty)) {
                Debug.LogWarning("isLaunchByURL but bonusStr is empty.");
                return;
            }
            if (!_cs_net_agent.isConnected()) {
                Debug.LogWarning("isLaunchByURL but connection to server is lost.");
                return;
            }
            uint accID = _cs_player_self_data.full_show_info.accID;
            // IsRepeatData checks the pair of account ID and bonus string; after a successful send
            // the pair is recorded, so relaunching with the same string is only logged.
            if (!_appCustomUrl.IsRepeatData(accID, bonusStr)) {
                cs_net_sender.getInstance.sendGetUrlBonus(bonusStr);
                _appCustomUrl.SendSuccessDataSave(accID, bonusStr);
                Debug.Log("isLaunchByURL, send success, str: " + bonusStr);
            }
            else
            {
                Debug.LogWarning("isLaunchByURL command already sent. str: " + bonusStr);
            }
        }
        else {
            if(GameConfig.DEBUG)
                Debug.LogWarning("[checkUrlBonus] isLaunchByURL false.");
        }
    }

    /// <summary>
    /// Coroutine that must be started with StartCoroutine; it waits howLong seconds (with the
    /// default 0 it still yields once) before running the bonus check.
    /// </summary>
    public IEnumerator delayCheckUrlBonus(float howLong = 0.0f) {
        yield return new WaitForSeconds(howLong);
        checkUrlBonus();
    }

    #region 開啟粉絲專業判斷
    /// <summary>
    /// Starts the delayed fan-page check as a coroutine on this MonoBehaviour.
    /// </summary>
    public void CheckFBAppIsOpen()
    {
        StartCoroutine(delayCheckFBAppIsOpen());
    }

    /// <summary>
    /// After one second the fan page opens only if GMethod.IsGamePasueCallback is still false at
    /// that moment.
    /// </summary>
    public IEnumerator delayCheckFBAppIsOpen()
    {
        yield return new WaitForSeconds(1.0f);

        if (GMethod.IsGamePasueCallback == false)
        {
            GMethod.gotoFanPage();
        }
    }
    #endregion
    #region Bingo Main
    /// <summary>
    /// Reads six fields for one Bingo group. In the lobby, only the group ID and game state are
    /// forwarded. In game, packets for a group other than BetSelection are dropped, and the rest
    /// update getCsBingo.
    /// </summary>
    private void onBingoInfo(FlashResponseBase prt)
    {
        int groupID = prt.readC_BYTE();
        int totalPlayer = prt.readC_int();
        int gameState = prt.readC_BYTE();
        int gameStateParam1 = prt.readC_int();
        int autoTimes = prt.readC_int();
        int autoCD = prt.readC_int();

        if (getInstance.getPM.scene_name == "_Lobby")
        {
            ArrayList list = new ArrayList();
            list.Add(groupID);
            list.Add(gameState);
            GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_Info_Lobby, list);
        }
        else
        {
            if (groupID != getInstance.getCsBingo.BetSelection)
            {
                return;
            }   

            // Compares the stored GameState with the incoming one before the assignments below
            // overwrite it. A change from non-zero to 0 in the Bingo scene shows message 7977 and
            // then either cancels the bought cards or returns to the selection page.
            if (getInstance.getCsBingo.GameState != 0 && gameState == 0)
            {
                if (getInstance.getPM.scene_name == "_InGameBingo")
                {
                    ArrayList list = new ArrayList();
                    list.Add(1);
                    list.Add(7977);
                    list.Add(false);
                    getInstance.getCsMM.addMessage(1, list, MsgUniqueType.NORMAL, null);

                    // With cards held, a buy-cancel request is sent and onBingoCancelCard later
                    // returns to the selection page; with no cards, the page changes right away.
                    if (getInstance.getCsBingo.CardAmount != 0)
                    {
                        cs_net_sender_bingo.getInstance.SendBingoBuyCancel(getInstance.getCsBingo.BetSelection);
                    }
                    else
                    {
                        cs_bingo_main.getInstance.GotoSelectionPage();
                    }
                }
            }

            getInstance.getCsBingo.GroupID = groupID;
            getInstance.getCsBingo.TotalPlayers = totalPlayer;
            getInstance.getCsBingo.GameState = gameState;
            getInstance.getCsBingo.GameStateParam1 = gameStateParam1;
            getInstance.getCsBingo.AutoTimes = autoTimes;
            getInstance.getCsBingo.AutoCD = autoCD;

            // The state is always stored, but the info subject is only notified while CurPage is
            // 0.
            if (getInstance.getCsBingo.CurPage != 0)
            {
                return;
            }
            GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_Info);
        }
    }
    

    /// <summary>
    /// Forwards the buy result byte unchanged as a one-element list.
    /// </summary>
    private void onBingoBuy(FlashResponseBase prt)
    {
        int state = prt.readC_BYTE();

        ArrayList list = new ArrayList();
        list.Add(state);
        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_Buy, list);
    }

    /// <summary>
    /// Only state 0 returns to the selection page and zeroes CardAmount, and only when a
    /// cs_bingo_main instance exists.
    /// </summary>
    private void onBingoCancelCard(FlashResponseBase prt)
    {
        int state = prt.readC_BYTE();

        ArrayList list = new ArrayList();

        if (state == 0)
        {
            if(cs_bingo_main.getInstance != null)
            {
                cs_bingo_main.getInstance.GotoSelectionPage();
                getInstance.getCsBingo.CardAmount = 0;
            }
        }
    }

    /// <summary>
    /// Read order is amount, balance, game ID, card amount, card count, draw count, jackpot, then
    /// the cards, then the draw numbers. The draw count is read early, but its numbers come only
    /// after all card cells.
    /// </summary>
    private void onBingoGetCard(FlashResponseBase prt)
    {
        int amount = prt.readC_int();
        double balance = prt.readC_DWORDLONG();
        getInstance.getCsBingo.PlayCards.Clear();

        int gameID = prt.readC_int();

        int cardAmount = prt.readC_BYTE();
        int cardCount = prt.readC_BYTE();

        int drawNumAmount = prt.readC_BYTE();

        // A non-zero draw count clears DrawNumbers first; DrawNumbers is assigned again further
        // down either way.
        if (drawNumAmount != 0)//歸0
        {
            getInstance.getCsBingo.DrawNumbers = null;
        }

        double jp = prt.readC_DWORDLONG();
        Dictionary<int, cs_bingo_card_data> _cardData = new Dictionary<int, cs_bingo_card_data>();

        // Each card is an ID followed by one (number, itemType) byte pair per cell, and the cell
        // count is the length of bingoCard. Cards are keyed 0 to cardCount-1 in arrival order.
        for (int i = 0; i < cardCount; i++)
        {
            cs_bingo_card_data _card = new cs_bingo_card_data();
            _card.cardID = prt.readC_DWORDLONG();

            for (int j = 0; j < _card.bingoCard.Length; j++)
            {
                _card.bingoCard[j] = new cs_bingo_content_data();
                _card.bingoCard[j].number = prt.readC_BYTE();
                _card.bingoCard[j].itemType = prt.readC_BYTE();
            }

            _cardData.Add(i, _card);
        }

        getInstance.getCsBingo.PlayCards = _cardData;

        ArrayList list = new ArrayList();
        list.Add(amount);
        list.Add(balance);
        list.Add(gameID);
        list.Add(cardAmount);
        list.Add(jp);

        int[] drawNums = new int[drawNumAmount];

        for (int i = 0; i < drawNums.Length; i++)
        {
            drawNums[i] = prt.readC_BYTE();
        }

        // InitGame runs only after both PlayCards and DrawNumbers are replaced, so it sees the new
        // cards and numbers together.
        getInstance.getCsBingo.DrawNumbers = drawNums;
        getInstance.getCsBingo.InitGame();

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_GetNewCard, list); 
    }

    private void onBingoNumberCall(FlashResponseBase prt)
    {
        // Calls that arrive while CurPage is not 1 are dropped before any field is read.
        if (getInstance.getCsBingo.CurPage != 1)
        {
            return;
        }
        int autoTimes = prt.readC_BYTE();
        int nextNumber = prt.readC_BYTE();
        // The called number is added to the Bingo state before the subject fires, so listeners see
        // it already applied.
        getInstance.getCsBingo.AddNewNumber(nextNumber);

        ArrayList list = new ArrayList();
        list.Add(autoTimes);
        list.Add(nextNumber);
        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_NumberCall, list);
    }

    private void onBingoHitResponce(FlashResponseBase prt)
    {
        double balance = prt.readC_DWORDLONG();
        int gameState = prt.readC_BYTE();

        ArrayList list = new ArrayList();
        list.Add(balance);
        list.Add(gameState);

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_Information_After_Hit, list);
    }

    /// <summary>
    /// The name and avatar URL are fixed-width fields of 129 and 33 bytes. The list order differs
    /// from the read order: total prize and jackpot prize are appended last, after the processed
    /// avatar URL.
    /// </summary>
    private void onBingoPlayerRank(FlashResponseBase prt)
    {
        int gameID = prt.readC_int();
        int playerAmount = prt.readC_int();
        double totalPrize = prt.readC_DWORDLONG();
        double jpPrize = prt.readC_DWORDLONG();
        uint accID = prt.readC_DWORD();
        int vipLevel = prt.readC_WORD();
        string name = prt.readUTFBytesCheckZero(128 + 1);
        int balance_level = prt.readC_BYTE();
        int avaterID = prt._TestReadAvaterID();
        string avater_url = prt.readUTFBytes(32 + 1);


        ArrayList list = new ArrayList();
        list.Add(gameID);
        list.Add(playerAmount);
        list.Add(accID);
        list.Add(vipLevel);
        list.Add(name);
        list.Add(balance_level);
        list.Add(GMethod.HorseFy(avater_url));
        list.Add(totalPrize);
        list.Add(jpPrize);

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_PlayerRank, list);
    }

    /// <summary>
    /// Besides forwarding [balance, prize, rank], it adds the rank to the player's rank record and
    /// adds this round's prize to MyTotalPrize.
    /// </summary>
    private void onBingoRoundResult(FlashResponseBase prt)
    {
        double balance = prt.readC_DWORDLONG();
        double prize = prt.readC_DWORDLONG();
        int rank = prt.readC_int();

        ArrayList list = new ArrayList();
        list.Add(balance);
        list.Add(prize);
        list.Add(rank);

        getInstance.getCsBingo.AddToPlayerSelfRank(rank);
        getInstance.getCsBingo.MyTotalPrize += prize;

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_RoundResult, list);
    }

    private void onBingoSlotSpin(FlashResponseBase prt)
    {
        int autoTimes = prt.readC_BYTE();
        double activeReward = prt.readC_DWORDLONG();

        ArrayList list = new ArrayList();
        list.Add(autoTimes);
        list.Add(activeReward);

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_SlotSpin, list);
    }

    /// <summary>
    /// Both counts come before either array, so the layout is count, count, item prices, degree
    /// prices. For example, counts 3 and 2 mean three ints of item prices followed by two ints of
    /// degree prices.
    /// </summary>
    private void onBingoAllItemInfo(FlashResponseBase prt)
    {
        int itemAmount = prt.readC_BYTE();
        int[] itemsPrice = new int[itemAmount];

        int itemDegree = prt.readC_BYTE();
        int[] degreePrice = new int[itemDegree];

        for (int i = 0; i < itemsPrice.Length; i++)
            itemsPrice[i] = prt.readC_int();

        for (int i = 0; i < degreePrice.Length; i++)
            degreePrice[i] = prt.readC_int();

        ArrayList list = new ArrayList();
        list.Add(itemsPrice);
        list.Add(degreePrice);

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_AllItemInfo, list);
    }

    /// <summary>
    /// Error code 1 starts the discount-purchase trigger, 2 and 3 show message 40141 or 40144, and
    /// 0 reads ten item amounts and forwards them with the item type. Any other code does nothing.
    /// </summary>
    private void onBingoBuyItem(FlashResponseBase prt)
    {
        int itemType = prt.readC_BYTE();
        int errorCode = prt.readC_BYTE();
        int[] itemAmounts = new int[10];
        switch (errorCode)
        {
            case 1:
                DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);
                break;
            case 2:
            case 3:
                ArrayList msgList = new ArrayList();
                msgList.Add(0);
                msgList.Add(errorCode == 2 ? 40141 : 40144);
                msgList.Add(false);
                getInstance.getCsMM.addMessage(1, msgList, MsgUniqueType.NORMAL, null);
                break;
            // The ten amounts are present only in the success case, so they are read only here.
            case 0:
                for (int i = 0; i < itemAmounts.Length; i++)
                {
                    itemAmounts[i] = prt.readC_int();
                }
                if (errorCode == 0)
                {
                    ArrayList list = new ArrayList();
                    list.Add(itemType);
                    list.Add(itemAmounts);
                    GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_BuyItem, list);
                }
                break;
        }
    }

    /// <summary>
    /// Stores the next item index in the Bingo state, then sends a notification with no data.
    /// </summary>
    private void onBingoNextItem(FlashResponseBase prt)
    {
        int itemType = prt.readC_BYTE();
        getInstance.getCsBingo.ItemIndex = itemType;

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_NextItem);
    }

    /// <summary>
    /// Each usage starts with a card ID, which is mapped to a local card index, and an item type;
    /// what follows depends on the type.
    /// </summary>
    private void onBingoUseItem(FlashResponseBase prt)
    {
        int usageCount = prt.readC_BYTE();

        for (int i = 0; i < usageCount; i++)
        {
            double cardID = prt.readC_DWORDLONG();
            int cardIndex = getInstance.getCsBingo.GetBingoCardIndexByCardID(cardID);
            int itemType = prt.readC_BYTE();

            // Type 6 carries one extra number. It sets Helper, asks the server for the item index
            // and notifies once, then returns, so no further usages in this packet are read.
            if (itemType == 6)
            {
                int num = prt.readC_BYTE();
                getInstance.getCsBingo.Helper = true;
                cs_net_sender_bingo.getInstance.SendBingoItemIndexRequest(getInstance.getCsBingo.BetSelection);

                ArrayList list = new ArrayList();
                list.Add(cardIndex); 
                list.Add(itemType); 
                list.Add(num);

                GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_UseItem, list);

                getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Remind);
                return;
            }
            else if (itemType == 5)
            {
                getInstance.getCsBingo.ItemsHaveColdDown = false;
                cs_net_sender_bingo.getInstance.SendBingoItemIndexRequest(getInstance.getCsBingo.BetSelection);
                getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Cooling);
                return;
            }
            else
            {
                // Other types carry a count of cell positions, and each position sends its own
                // UseItem notification for that card.
                int numCardDamount = prt.readC_BYTE();
                for (int j = 0; j < numCardDamount; j++)
                {
                    int position = prt.readC_BYTE();

                    ArrayList list = new ArrayList();
                    list.Add(cardIndex);
                    list.Add(itemType);
                    list.Add(position);

                    GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_UseItem, list);
                }
            }
        }
    }

    /// <summary>
    /// Builds a new group list from the packet and replaces Group_Info as a whole, so groups
    /// missing from the packet disappear.
    /// </summary>
    private void onBingoLobbyInfo(FlashResponseBase prt)
    {
        int amount = prt.readC_BYTE();

        List<cs_bingo_group_info> list = new List<cs_bingo_group_info>();
        for (int i = 0; i < amount; i++)
        {
            cs_bingo_group_info info = new cs_bingo_group_info();
            info.GroupID = prt.readC_BYTE();
            info.Players = prt.readC_int();
            info.State = prt.readC_BYTE();
            info.Timer = prt.readC_DWORD();
            list.Add(info);
        }
        getInstance.getCsBingo.Group_Info = list;

        LobbyTableSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_Information_After_EnterScene);
    }

    /// <summary>
    /// Forwards card index, button index and balance in read order.
    /// </summary>
    private void onBingoGetNewPrize(FlashResponseBase prt)
    {
        int cardIndex = prt.readC_int();
        int btnIndex = prt.readC_int();
        double balance = prt.readC_DWORDLONG();

        ArrayList list = new ArrayList();
        list.Add(cardIndex);
        list.Add(btnIndex);
        list.Add(balance);

        GameStateSubject.Instance.SubjectNotify(Bingo_NotifyType.S2C_Bingo_GetNewPrize, list);
    }
    #endregion

    #region HorseRacing Main
    /// <summary>
    /// Error code 0 sends client action 58 with the table type, zeroes the table and game IDs and
    /// loads the lobby, but only while the connection is up. Error code 1 sets playerState to 1,
    /// which OnBetData requires before it accepts bets.
    /// </summary>
    private void OnStartHorseRacing(FlashResponseBase prt) {
        int errorCode = prt.readByte();

        if (errorCode == 0) {
            // 找不到桌號 or 桌已關閉
            if (cs_net_sender.getInstance.isNetConnected()) {
                cs_net_sender.getInstance.sendClientAction(58u,
                    getInstance.getCsHorseRacing.tableType, 0);

                getInstance.getPM.next_scene = "_Lobby";
                cs_player_self_data.getInstance.table_Info.game_table_id = 0;
                cs_player_self_data.getInstance.table_Info.game_id = 0;
                getInstance.getPM.runScene("loadScene");
            }
        }
        else if (errorCode == 1) {
            cs_player_self_data.getInstance.playerState = 1;
            if (cs_horsebet_main.getInstance != null)
                cs_horsebet_main.getInstance.NewGameInit();
        }
    }

    private void OnWHROpenTime(FlashResponseBase prt)
    {
                  
    }
     
    /// <summary>
    /// Clears horseNumber and refills it with exactly six unsigned shorts in display order, then
    /// reloads the horse info if the betting screen exists.
    /// </summary>
    private void OnGambleHorseId(FlashResponseBase prt) {
        SingletonBase<GambleData>.Instance.horseNumber.Clear();

        string horseIndex = string.Empty;
        for (int i = 0; i < 6; i++) {
            //下注表現面的馬匹
            int pos = prt.readUnsignedShort();
            horseIndex = horseIndex + pos + " ,";
            SingletonBase<GambleData>.Instance.horseNumber.Add(pos);
        }
        if (cs_horsebet_main.getInstance != null) {
            //顯示馬匹資訊
            cs_horsebet_main.getInstance.LoadHorseInfo();
        }
    }
     
    /// <summary>
    /// Two bytes are passed to GambleData: the seconds left in betting and the total cycle time.
    /// The betting screen's countdown is started afterwards.
    /// </summary>
    private void OnShowGambleNowTime(FlashResponseBase prt) {
        int reciprocal_sec = prt.readC_BYTE();	//顯示現在距離下注結束的剩餘時間,倒數秒數
        int eventTiTime = prt.readC_BYTE();	//賽馬會一個週期的總時間

        SingletonBase<GambleData>.Instance.SetReciprocalEndTime(reciprocal_sec, eventTiTime);

        cs_horsebet_main _cs_horsebet_main = cs_horsebet_main.getInstance;
        if (_cs_horsebet_main != null) {
            _cs_horsebet_main.StartShowGambleTime();
        }
    }

    private void OnHorseRankHistory(FlashResponseBase prt) {
        //開獎歷史結果
        int rankAmount = 7;
        // Seven history entries, passed to ShowHistory with index 1 to 7, each packed into one
        // decimal number. For example, 30000020015001234 gives to 3, from 2, racing mode 150/100 =
        // 1.5 and preJP 1234/100 = 12.34.
        for (int i = 1; i <= rankAmount; i++) {
            // Kept as the 64-bit integer it is: a double holds only 53 bits, which would change the
            // low digits (the preJP hundredths) of any value with "to" set.
            long origData = prt.readC_DWORDLONG();

            // The digits above 10^16 give "to", the next six digits give "from", and the two
            // lowest five-digit groups are divided by 100 into racingMode and preJP.
            int to = (int)(origData / (long)(System.Math.Pow(10, 16)));
            origData = origData % (long)(System.Math.Pow(10, 16));
            int from = (int)(origData / (long)(System.Math.Pow(10, 10)));
            origData = origData % (long)(System.Math.Pow(10, 10));
            float racingMode = (float)(origData / (long)(System.Math.Pow(10, 5))) / 100;
            origData = origData % (long)(System.Math.Pow(10, 5));
            float preJP = (float)(origData / (long)(System.Math.Pow(10, 0))) / 100;

            cs_horsebet_main _cs_horsebet_main = cs_horsebet_main.getInstance;
            if (_cs_horsebet_main != null) {
                _cs_horsebet_main.ShowHistory(i, to, from, racingMode, preJP);
            }
        }
    }
     
    private void OnGambleOdds(FlashResponseBase prt) {

        // Builds the 21 odds keys in the order the server sends them: "1" to "6" for single
        // horses, then the 15 pairs "1|2" to "5|6" with the lower number first.
        List<string> list = new List<string>();
        //單馬
        for (int i = 0; i < 6; i++) {
            string result = (i + 1).ToString();
            list.Add(result);
        }
        //連碼
        for (int i = 1; i <= 5; i++) {
            for (int j = i + 1; j <= 6; j++) {
                string result = string.Format("{0}|{1}", i, j);
                list.Add(result);
            }
        }
        //取得賠率單馬+連碼總共21個
        for (int i = 0; i < list.Count; i++) {
            // Each odds value is an unsigned short in hundredths, rounded to one decimal: 1234
            // becomes 12.34 and then 12.3.
            int rate_temp = prt.readUnsignedShort();
            double rate = (rate_temp / 100.0f);

            SingletonBase<GambleData>.Instance.odds[list[i]] = System.Math.Round(rate, 1);
        }

        cs_horsebet_main _cs_horsebet_main = cs_horsebet_main.getInstance;
        if (_cs_horsebet_main != null) {
            _cs_horsebet_main.ShowOdds();
            _cs_horsebet_main.ShowHot();
        }
    }

    /// <summary>
    /// Bets are dropped unless playerState is 1. All target bytes come first, then one count byte
    /// per target in the same order.
    /// </summary>
    private void OnBetData(FlashResponseBase prt) {
        if (cs_player_self_data.getInstance.playerState != 1) {
            return;
        }
        int memCount = prt.readByte();
        int betCount = prt.readByte();
        if (betCount <= 0) {
            return;
        }
        string[] _targetStr = new string[betCount];
        for (int i = 0; i < betCount; i++) {
            int target = prt.readByte();
            // A target above 6 is a pair coded as two digits: 25 becomes "2|5", which matches the
            // pair keys built in OnGambleOdds.
            if (target > 6) {
                _targetStr[i] = string.Format("{0}|{1}", target / 10, target % 10);
            } else {
                _targetStr[i] = target.ToString();
            }
        }
        for (int i = 0; i < betCount; i++) {
            // Each count adds that many bet buttons and raises betQuantity by one per bet. The
            // ticket animation plays only when the total reaches exactly 10, and a count of 0 adds
            // nothing.
            int singleCount = prt.readByte();
            if (singleCount == 1) {
                SingletonBase<GambleData>.Instance.AddBetInputButton(_targetStr[i]);
                SingletonBase<GambleData>.Instance.betQuantity += 1;

                if (SingletonBase<GambleData>.Instance.betQuantity == 10 && cs_horsebet_main.getInstance != null) {
                    cs_horsebet_main.getInstance.showTicketAni();
                }
                continue;
            }
            for (int j = 0; j < singleCount; j++) {
                SingletonBase<GambleData>.Instance.AddBetInputButton(_targetStr[i]);
                SingletonBase<GambleData>.Instance.betQuantity += 1;

                if (SingletonBase<GambleData>.Instance.betQuantity == 10 && cs_horsebet_main.getInstance != null) {
                    cs_horsebet_main.getInstance.showTicketAni();
                }
            }
        }

        if (cs_horsebet_main.getInstance != null) {
            cs_horsebet_main.getInstance.ShowAddBetEffect();
        }
    }

    /// <summary>
    /// Read order is will-win, jackpot win, star win, then the jackpot mode int. The values are
    /// stored only if the GambleData instance exists.
    /// </summary>
    private void OnWinMoney(FlashResponseBase prt) {
        long willWinMoney = prt.readC_DWORDLONG();
        long jpWinMoney = prt.readC_DWORDLONG();
        long starWinMoney = prt.readC_DWORDLONG();
        int jpMode = prt.readInt();

        GambleData gambleData = SingletonBase<GambleData>.Instance;
        if (gambleData != null) {
            gambleData.willWinMoney = willWinMoney;
            gambleData.starWinMoney = starWinMoney;
            gambleData.jpWinMoney = jpWinMoney;
            gambleData.SetLotteryType(jpMode);
            if (GameConfig.DEBUG) {
                Debug.Log("--> willWinMoney = " + willWinMoney + ",  starWinMoney = " + starWinMoney + ",  jpWinMoney = " + jpWinMoney + ",  jpMode = " + jpMode);
            }
        }
    }
     
    /// <summary>
    /// Passes the whole packet on to the player's rank object, which reads its own fields.
    /// </summary>
    private void OnRankStData(FlashResponseBase prt) {
        cs_player_self_data.getInstance.PlayerRank.OnRankStData(prt);
    }

    /// <summary>
    /// Clears lotteryNumber, then passes six position bytes to SetInGameRank in order, followed by
    /// a mode byte for SetRacingType.
    /// </summary>
    private void OnGambleJPAndRank(FlashResponseBase prt) {
        GambleData gambleData = SingletonBase<GambleData>.Instance;
        gambleData.lotteryNumber.Clear();

        string rank = string.Empty;
        for (int i = 0; i < 6; i++) {
            int pos = prt.readByte();
            gambleData.SetInGameRank(pos);
            rank = rank + pos + ",";
        }
        int mode = prt.readByte();
        if (GameConfig.DEBUG) {
            Debug.Log("--> Rank(馬序) = " + rank + " Mod = " + mode);
        }

        gambleData.SetRacingType(mode);
    }

    /// <summary>
    /// Each packet carries 10 rounds of 6 horse positions keyed 1 to 6. A roundView of 1 clears the
    /// stored data first, so packets must arrive with roundView 1 first.
    /// </summary>
    private void OnSetRacingData(FlashResponseBase prt) {
        int roundView = prt.readByte();
        if (roundView == 1) {
            SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().InitDiffDatas();
        }

        for (int i = 1; i <= 10; i++) {
            Dictionary<int, int> diffs = new Dictionary<int, int>();
            for (int j = 1; j <= 6; j++) {
                int pos = prt.readByte();
                diffs.Add(j, pos);
            }
            // Round IDs continue across packets: with roundView 2, rounds 1 to 10 of this packet
            // are stored as IDs 11 to 20.
            int diffRoundID = i + (roundView - 1) * 10;
            SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().SetDiffZData(diffRoundID, diffs);
        }
    }

    /// <summary>
    /// Reads the final six horse positions, keyed 1 to 6, into the final data of the racing
    /// container.
    /// </summary>
    private void OnSetRacingFinalData(FlashResponseBase prt) {
        Dictionary<int, int> diffs = new Dictionary<int, int>();
        for (int i = 1; i <= 6; i++) {
            int pos = prt.readByte();
            diffs.Add(i, pos);
        }

        SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().SetFinalDiffZData(diffs);
    }

    private void OnSetRacingAutoData(FlashResponseBase prt) {
    }

    /// <summary>
    /// Passes the session index to the betting screen only when that screen exists.
    /// </summary>
    private void OnSetHorseInfoSessionText(FlashResponseBase prt) {
        uint sessionIndex = prt.readC_DWORD();

        if (cs_horsebet_main.getInstance != null) {
            cs_horsebet_main.getInstance.SetHorseInfoSessionText(sessionIndex);
        }
    }
     
    /// <summary>
    /// Splits the ticket number into decimal digits in myLotteryNumber, then pads it with zeros at
    /// the front to six digits. For example, 4321 becomes [4,3,2,1] and then [0,0,4,3,2,1].
    /// </summary>
    private void OnWhrSerialno(FlashResponseBase prt) { 
        int result = prt.readInt();

        string tmp = result.ToString();
        string[] strs = new string[6];

        SingletonBase<GambleData>.Instance.myLotteryNumber.Clear();
        if (GameConfig.DEBUG) {
            Debug.LogWarning("nSerialNo(馬券號碼): " + result);
        }

        int zeroCount = strs.Length - tmp.Length;
        for (int i = 0; i < tmp.Length; i++) {
            strs[i] = tmp.Substring(i, 1);
            if (SingletonBase<GambleData>.Instance != null) {
                SingletonBase<GambleData>.Instance.myLotteryNumber.Add(int.Parse(strs[i]));
            }

        }
         
        for (int j = 0; j < zeroCount; j++) {
            SingletonBase<GambleData>.Instance.myLotteryNumber.Insert(0, 0);
        }
    }
     
    /// <summary>
    /// Same six-digit split and zero padding as OnWhrSerialno, but into lotteryNumber. The padded
    /// list is then passed to the racing screen when it exists.
    /// </summary>
    private void OnWhrJPSerialno(FlashResponseBase prt) {
        int result = prt.readInt();

        string tmp = result.ToString();
        string[] strs = new string[6];

        SingletonBase<GambleData>.Instance.lotteryNumber.Clear();

        int zeroCount = 6 - tmp.Length;
        for (int i = 0; i < tmp.Length; i++) {
            strs[i] = tmp.Substring(i, 1);
            if (SingletonBase<GambleData>.Instance != null) {
                SingletonBase<GambleData>.Instance.lotteryNumber.Add(int.Parse(strs[i]));
            }

        }

        for (int j = 0; j < zeroCount; j++) {
            SingletonBase<GambleData>.Instance.lotteryNumber.Insert(0, 0);
        }

        if (cs_horseracing_main.getInstance != null)
        {
            cs_horseracing_main.getInstance.saveJPSerialno(SingletonBase<GambleData>.Instance.lotteryNumber);
        }
    }

    //期號的當前狀態
    private void onInvestmentState(FlashResponseBase prt) {
        // Reads state, session, lottery type, game ID, position and seven WORD multipliers. They
        // are forwarded as [session, lottery type, position, multipliers, game ID]; state 0 sends
        // the single-bet notification, state 1 the multiple-bet one, and any other state sends
        // nothing.
        int game_state = prt.readC_WORD();
        uint session = prt.readC_DWORD();
        int lottery_type = prt.readByte();
        int game_ID = prt.readInt();
        int pos = prt.readInt();
        int[] eventMultipe = new int[7] { 0, 0, 0, 0, 0, 0, 0 };
        for (int i = 0; i < 7; i++) {
            eventMultipe[i] = prt.readC_WORD();
        }

        ArrayList tmpData = new ArrayList();
        tmpData.Add(session);
        tmpData.Add(lottery_type);
        tmpData.Add(pos);
        tmpData.Add(eventMultipe);
        tmpData.Add(game_ID);

        if (game_state == 0) {
            CommonSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Set_MakeSingleBet, tmpData);
        } else if (game_state == 1) {
            CommonSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Set_MakeMultipleBet, tmpData);
        }
    }

    /// <summary>
    /// State and game ID are read to reach the money field, and only the money value is sent to the
    /// limit-money subject.
    /// </summary>
    private void onInvestmentMoney(FlashResponseBase prt) {
        int game_state = prt.readC_WORD();
        int game_ID = prt.readInt();

        double money = prt.readC_DWORDLONG();

        ArrayList tempD = new ArrayList();
        tempD.Add(money);
        PlayInfoSubject.Instance.SubjectNotify(BattleProtoType.ProtoType_Set_Limit_Money, tempD);
    }
#endregion

    #region 刮刮樂
    /// <summary>
    /// Each scratch handler passes the whole packet to the scratch control, which reads the fields
    /// itself.
    /// </summary>
    private void onScratchGetAllInfo(FlashResponseBase prt) {
        _cs_scratch_control.setScratchLobbyData(prt);
    }

    private void onScratchJoin(FlashResponseBase prt) {
        _cs_scratch_control.joinScratch(prt);
    }

    private void onScratchLeave(FlashResponseBase prt) {
        _cs_scratch_control.leaveScratch(prt);
    }

    private void onScratchResult(FlashResponseBase prt) {
        _cs_scratch_control.scratchResult(prt);
    }

    private void onScratchClaim(FlashResponseBase prt) {
        _cs_scratch_control.scratchClaim(prt);
    }

    private void onScratchInfo(FlashResponseBase prt) {
        _cs_scratch_control.scratchInfo(prt);
    }

    private void onScratchUpdateRemain(FlashResponseBase prt) {
        _cs_scratch_control.scratchUpdateRemain(prt);
    }
    #endregion

    #region 每日排名
    /// <summary>
    /// Each daily board handler passes the whole packet to the daily rank control, which reads the
    /// fields itself.
    /// </summary>
    private void OnDailyBoardInfo(FlashResponseBase prt) {
        _cs_dailyRank_control.setDailyBoardInfo(prt);
    }
    
    private void OnDailyBoardPrizeInfo(FlashResponseBase prt) {
        _cs_dailyRank_control.setDailyBoardPrizeInfo(prt);
    }
    
    private void OnDailyBoardUpdate(FlashResponseBase prt) {
        _cs_dailyRank_control.setDailyBoardUpdate(prt);
    }
    #endregion
}
