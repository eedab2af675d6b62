/*
 * Turns monopoly-game packets from the server into notifications for the local game. Each incoming
 * response is either queued in ResponseQ or run at once by ExecuteResponse, which calls the
 * handler registered for its protocol type in InitCallbackFunctions. Each handler reads the packet
 * fields in a fixed order and may update shared state: players, seat-to-order mapping and bet. It
 * then posts the values as an ArrayList through MonopolySubject with a NOTIFY id. Initialize
 * switches queuing on. OnGameStart sets the player list and count that OnUpdateMoney and
 * OnShowResult depend on, and it needs design and TableBetInfos to be filled already.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Monopoly;
using System.Timers;

using TcpNet;
using System;

public class cs_monopoly_control : GameControlBase
{
    /// <summary>
    /// Initialize sets this to true, so responses then wait in ResponseQ until something dequeues
    /// them and calls ExecuteResponse.
    /// </summary>
    public bool useQueue = false;


    #region monopoly control
    
    /// <summary>
    /// Makes the card-text newline conversion in OnGameStart happen only once per Initialize.
    /// </summary>
    private bool _designProcessed = false;
    /// <summary>
    /// Must be assigned before the first game-start or card packet, since both handlers read cards
    /// from it.
    /// </summary>
    public MonopolyDesignData design = null;
    private Dictionary<UInt32, cs_player_data> _mnpl_players_data;
    /// <summary>
    /// Exposes the same queue object that OnSvrGameCtrlResponse fills.
    /// </summary>
    public Queue<ServerResponse> ResponseQ { get { return _response; } }

    /// <summary>
    /// Defaults to the seat-1 entry and is replaced at game start by the player whose AccID matches
    /// the logged-in account.
    /// </summary>
    MONOPOLY_PLAYER_INFO _me = null;
    /// <summary>
    /// Keyed by seat id. Initialize seeds seats 0 to 3, and OnGameStart clears the dictionary and
    /// refills it with seats 0 to _totalPlayers-1 only.
    /// </summary>
    Dictionary<int, MONOPOLY_PLAYER_INFO> _players = null;

    List<string> _debugColor = null;

    Queue<ServerResponse> _response = null;

    /// <summary>
    /// The first successful sit only sets this flag; later successful sits send NOTIFY_SIT_RESULT.
    /// </summary>
    bool _reset_on_sit = false;
    bool _new_game = false;         // for debug
    long _bet;
    /// <summary>
    /// Zero-based; the server sends it one-based.
    /// </summary>
    int _myOrder;
    int _totalPlayers;
    int _mySeatID;        // default = 1
    int[] _seatID2Order;

    /// <summary>
    /// Initialize creates four empty entries; their values are filled elsewhere before OnGameStart
    /// searches them.
    /// </summary>
    public MONOPOLY_TABLE_BET_INFO[] TableBetInfos = new MONOPOLY_TABLE_BET_INFO[4];
    #endregion

    #region subject notify ids
    const int NOTIFY_GAME_START = 1000;
    const int NOTIFY_UPDATE_MAP = 1002;
    const int NOTIFY_UPDATE_MONEY = 1003;
    const int NOTIFY_NEXT_TURN = 1004;
    const int NOTIFY_DICE = 1005;
    const int NOTIFY_BUILD_UI = 1006;
    const int NOTIFY_SEL_MAP = 1007;
    const int NOTIFY_MOVE = 1008;
    const int NOTIFY_CARD = 1009;
    const int NOTIFY_SHOW_RESULT = 1010;
    const int NOTIFY_BUFF = 1011;
    const int NOTIFY_PLAYER_STATE = 1016;
    const int NOTIFY_JP_INFO = 1018;
    const int NOTIFY_SIT_RESULT = 1020;
    const int NOTIFY_SELL_UI = 1021;
    const int NOTIFY_CAN_SPIN = 1022;
    const int NOTIFY_MAP_ACT = 1024;
    const int NOTIFY_JP_WINNER = 1027;
    const int NOTIFY_BUY_PROPERTY = 1029;
    #endregion



    public cs_monopoly_control(int type)
        : base(type)
    {
    }
    public override void Initialize()
    {
        _designProcessed = false;
        design = null;

        useQueue = true;
        _response = new Queue<ServerResponse>();
        _mnpl_players_data = new Dictionary<uint, cs_player_data>();
        // Seeding four seats lets GetPlayerInfo and GetMe return objects before any game-start
        // packet arrives.
        _players = new Dictionary<int, MONOPOLY_PLAYER_INFO>() { { 0, new MONOPOLY_PLAYER_INFO() }, { 1, new MONOPOLY_PLAYER_INFO() }, { 2, new MONOPOLY_PLAYER_INFO() }, { 3, new MONOPOLY_PLAYER_INFO() } };
        _me = _players[1];
        _reset_on_sit = false;
        _new_game = false;

        _bet = 0;
        _myOrder = 0;
        _totalPlayers = 2;
        _mySeatID = 1;
        _seatID2Order = MonopolyDefine.DEFAULT_ORDER;

        _debugColor = new List<string>() { "red", "purple" };

        for (int i = 0; i < 4; i++)
        {
            TableBetInfos[i] = new MONOPOLY_TABLE_BET_INFO();
        }
    }
    #region monopoly function

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a seat that is not present, which
    /// after game start means any seat at or above _totalPlayers.
    /// </summary>
    public MONOPOLY_PLAYER_INFO GetPlayerInfo(int seatID) { return _players[seatID]; }
    public MONOPOLY_PLAYER_INFO GetMe() { return _me; }
    #endregion
    #region override callback functions
    /// <summary>
    /// The protocol type is stored in the ServerResponse NetID slot, and whoever drains the queue
    /// passes it back as ExecuteResponse's first argument.
    /// </summary>
    public override void OnSvrGameCtrlResponse(int mnpl_ctrl_prtType, FlashResponseBase prt)
    {
        if (useQueue) { _response.Enqueue(new ServerResponse(mnpl_ctrl_prtType, prt)); }
        else { ExecuteResponse(mnpl_ctrl_prtType, prt); }
    }
    public void ExecuteResponse(int mnpl_ctrl_prtType, FlashResponseBase prt)
    {
        // A type with no registered handler is only logged; the packet is dropped without an
        // exception.
        if (_responseCallbacks.ContainsKey(mnpl_ctrl_prtType))
        { _responseCallbacks[mnpl_ctrl_prtType](prt); }
        else
        { Debug.LogError(string.Format("onSvrMonopolyCtrlResponse 尚未註冊[{0}]", mnpl_ctrl_prtType)); }
    }
    /// <summary>
    /// Each protocol id gets exactly one handler, and each handler must read its packet in the
    /// server's field order.
    /// </summary>
    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_START, this.OnGameStart);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_DICE, this.OnRollDice);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_MOVE, this.OnMove);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_UPDATE_MAP, this.OnUpdateMap);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_UPDATE_MONEY, this.OnUpdateMoney);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_NEXT_TURN, this.OnNextTurn);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_SHOW_RESULT, this.OnShowResult);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_BUILD_UI, this.OnBuildUI);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_SELL_UI, this.OnSellUI);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_SEL_MAP, this.OnSelMap);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_CARD, this.OnCard);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_BUFF, this.OnBuff);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_PLAYER_STATE, this.OnPlayerState);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_JP_INFO, this.OnJpInfo);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_SIT_RESULT, this.OnSitResult);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_CAN_SPIN, this.OnCanSpin);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_MAP_ACT, this.OnMapAct);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_JP_WINNER, this.OnJpWinner);
        SetCallbackFunc((int)MONOPOLY_CTRL_PROTOCOL.GAMEPRT_MONOPOLY_BUY_PROPERTY, this.OnBuyProperty);
    }

    void OnGameStart(FlashResponseBase prt)
    {
        // Replaces literal backslash-n sequences in every card's text with real newlines; card
        // indices are one-based, so cards 1 to TotalCards are converted.
        if (!_designProcessed)
        {
            Debug.Log("_designProcessed");
            _designProcessed = true;
            int total_card = design.TotalCards();
            for (int i = 0; i < total_card; i++)
            {
                MNPLCard mnpl_card = design.GetMNPLCard(i + 1);
                mnpl_card.TextTW = mnpl_card.TextTW.Replace("\\n", "\n");
                mnpl_card.TextUS = mnpl_card.TextUS.Replace("\\n", "\n");
            }
        }

        // Header layout: new-game flag byte, 64-bit bet, one-based order byte, player-count byte.
        _new_game = (prt.readByte() == 1 ? true : false);
        _bet = prt.readC_DWORDLONG();
        // For example, an order byte of 2 becomes _myOrder 1.
        _myOrder = prt.readByte() - 1;
        _totalPlayers = prt.readByte();
        _seatID2Order[0] = (_myOrder == 0) ? 1 : 0;
        _seatID2Order[1] = (_myOrder == 0) ? 0 : 1;

        // An out-of-range count is only logged; parsing goes on with it, and a count of zero
        // leaves no players and an empty ready array.
        if (_totalPlayers < 1 || _totalPlayers > 4)
        {
            Debug.LogError("abnormal _total_players: " + _totalPlayers);
        }
        MonopolyDefine.SERVER_PLAYERS = _totalPlayers;
        // Each player's seat id is simply its position in the packet.
        _players.Clear();
        for (int i = 0; i < _totalPlayers; i++)
        {
            MONOPOLY_PLAYER_INFO player = new MONOPOLY_PLAYER_INFO();
            player.AccID = prt.readC_DWORD();
            player.WebType = prt.readC_BYTE();
            // Fixed-width text fields of 129 and 33 bytes are read between the numeric fields.
            player.WebUID = prt.readUTFBytesCheckZero(129);
            player.ProfileImage = prt.readByte();
            player.AvaterFrameId = prt._TestReadAvaterID();
            player.Name = prt.readUTFBytesCheckZero(33);
            player.SeatID = i;
            _players.Add(i, player);
            // If no entry matches the account, _me keeps its previous object, which is no longer
            // in _players.
            if (player.AccID == cs_player_self_data.getInstance.full_show_info.accID)
            {
                _me = player;
                _mySeatID = i;
                if (this._mySeatID != 1)
                    Debug.LogError("_mySeatID is not 1, check your framework!");
            }
        }

        // player is ready or not
        int[] arr_ready = new int[_totalPlayers];
        for (int i = 0; i < _totalPlayers; i++)
        {
            arr_ready[i] = prt.readByte();
        }

        int bet_max = 0;
        int bet_id = 0;
        int bet_min = 0;
        long bet_base_p = 0;
        // Takes the first table where bet_base_p times dwMinBet equals the bet; for example,
        // bet_base_p 100 and dwMinBet 5 match a bet of 500.
        for (int i = 0; i < TableBetInfos.Length; i++)
        {
            if (TableBetInfos[i].bet_base_p * TableBetInfos[i].dwMinBet == _bet)
            {
                bet_max = TableBetInfos[i].dwMaxBet;
                bet_id = TableBetInfos[i].nPlayBetID;
                bet_min = TableBetInfos[i].dwMinBet;
                bet_base_p = TableBetInfos[i].bet_base_p;
                break;
            }
        }
        // When no table matches, or the match has nPlayBetID 0, the players, count and seat
        // mapping are already updated, but NOTIFY_GAME_START is never sent.
        if (bet_id == 0)
        {
            Debug.LogError("cant find your bet id.");
            return;
        }

        // notify fire function on local game
        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        // Listeners read the payload by position: 0 player count, 1 my order, 2 seat-to-order
        // array, 3 bet_base_p, 4 my seat, 5 my info, 6 new-game flag, 7 ready flags, 8 max bet, 9
        // bet id, 10 min bet.
        payLoad.Add(_totalPlayers);

        // byte: 0
        payLoad.Add(_myOrder);

        // byte: SERVER_PLAYERS, plz use _seatID2Order[i] get order
        payLoad.Add(_seatID2Order);

        // long
        payLoad.Add(bet_base_p);

        // int for seat id
        payLoad.Add(_mySeatID);

        // {0,1} 0 is current order, 1 is opposite order => in mnpl_me, mnpl_opp
        payLoad.Add(_me);

        // bool: _isNewGame --> only for debug
        payLoad.Add(_new_game);

        payLoad.Add(arr_ready);

        payLoad.Add(bet_max);

        payLoad.Add(bet_id);

        payLoad.Add(bet_min);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_GAME_START, payLoad);
    }
    void OnRollDice(FlashResponseBase prt)
    {
        // The packet has two count bytes, and only the second one sets how many dice faces are
        // read; both counts are forwarded.
        int total_dice = prt.readC_BYTE();
        int total_dice2 = prt.readC_BYTE();
        List<int> diceFaces = new List<int>(total_dice2);
        for (int i = 0; i < total_dice2; i++)
            diceFaces.Add(prt.readInt());

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(total_dice);
        payLoad.Add(total_dice2);
        payLoad.Add(diceFaces);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_DICE, payLoad);
    }

    void OnMove(FlashResponseBase prt)
    {
        // Three bytes (order, steps, map action) come before an int map index.
        int order = prt.readC_BYTE();
        int steps = prt.readC_BYTE();
        int mapAct = prt.readC_BYTE();
        int mapIndex = prt.readC_int();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        payLoad.Add(steps);
        payLoad.Add(mapAct);
        payLoad.Add(mapIndex);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_MOVE, payLoad);
    }

    void OnUpdateMap(FlashResponseBase prt)
    {
        // The field order here must match the server exactly, because every read advances the
        // packet.
        int order = prt.readC_BYTE();
        int mapAct = prt.readC_int();
        int mapLv = prt.readC_BYTE();
        long arg1 = prt.readC_DWORDLONG();
        int arg2 = prt.readC_BYTE();
        int arg3 = prt.readC_int();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        payLoad.Add(mapAct);
        payLoad.Add(mapLv);
        payLoad.Add(arg1);
        payLoad.Add(arg2);
        payLoad.Add(arg3);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_UPDATE_MAP, payLoad);
    }

    void OnUpdateMoney(FlashResponseBase prt)
    {
        int order = prt.readC_BYTE();
        long cash = prt.readC_DWORDLONG();
        long asset = prt.readC_DWORDLONG();

        // Order indexes _players directly, so it must be a seat created at the last game start, or
        // the lookup throws.
        _players[order].SeatID = order;
        _players[order].Cash = cash;
        _players[order].Asset = asset;
        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        payLoad.Add(cash);
        payLoad.Add(asset);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_UPDATE_MONEY, payLoad);
    }

    void OnNextTurn(FlashResponseBase prt)
    {
        // The turn time is read as an int before the player-order byte.
        int secTurn = prt.readC_int();
        int playerOrder = prt.readC_BYTE();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(secTurn);
        payLoad.Add(playerOrder);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_NEXT_TURN, payLoad);
    }

    void OnShowResult(FlashResponseBase prt)
    {
        int playerID = prt.readC_BYTE();
        long jpPrize = prt.readC_DWORDLONG();
        // Both arrays are sized by the player count from the last game start, so this packet must
        // carry exactly that many assets and prizes.
        long[] asset = new long[_totalPlayers];
        long[] prizes = new long[_totalPlayers];

        // This jackpot value sits between the jackpot prize and the asset list in the packet.
        int jpJackpotArgZero = prt.readC_int();

        for (int i = 0; i < _totalPlayers; i++)
        {
            asset[i] = prt.readC_DWORDLONG();
        }
        for (int i = 0; i < _totalPlayers; i++)
        {
            prizes[i] = prt.readC_DWORDLONG();
        }
        // The win type is the last field; it is not part of the payload.
        int winType = prt.readC_BYTE();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(_totalPlayers);
        payLoad.Add(playerID);
        payLoad.Add(jpPrize);
        payLoad.Add(asset);
        payLoad.Add(prizes);
        payLoad.Add(jpJackpotArgZero);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_SHOW_RESULT, payLoad);
    }
    void OnBuildUI(FlashResponseBase prt) //遇到缺的店但不可購買時也會發送
    {
        // Always reads four invested amounts and four costs, whatever the player count.
        int investFlag = prt.readC_BYTE();
        long[] investedMoney = new long[4];
        for (int i = 0; i < 4; i++)
        {
            investedMoney[i] = prt.readC_DWORDLONG();
        }
        long[] cost = new long[4];
        for (int i = 0; i < 4; i++)
        {
            cost[i] = prt.readC_DWORDLONG();
        }
        int mapAct = prt.readC_int();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(investFlag);
        payLoad.Add(investedMoney);
        payLoad.Add(cost);
        payLoad.Add(mapAct);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_BUILD_UI, payLoad);
    }

    void OnSellUI(FlashResponseBase prt)
    {
        int investFlag = prt.readC_BYTE();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(investFlag);

        MonopolySubject.Instance.SubjectNotify(NOTIFY_SELL_UI, payLoad);
    }

    void OnSelMap(FlashResponseBase prt)
    {
        // A count of zero or less is logged, but the notify still goes out with an empty list.
        int total_map = prt.readC_BYTE();
        if (total_map <= 0)
        {
            Debug.LogError("[Monopoly] GAMEPRT_MONOPOLY_SEL_MAP invalid totalMap: " + total_map);
        }

        List<int> arr_map = new List<int>(total_map);
        for (int i = 0; i < total_map; i++)
            arr_map.Add(prt.readC_BYTE());

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(total_map);
        payLoad.Add(arr_map);

        MonopolySubject.Instance.SubjectNotify(NOTIFY_SEL_MAP, payLoad);
    }
    /// <summary>
    /// case MONOPOLY_CARD_TYPE::OP_Choose_Map: // toolType == 1
    /// case MONOPOLY_CARD_TYPE::OP_Change_Map: // toolType == 2
    /// </summary>
    /// <param name="prt"></param>
    void OnCard(FlashResponseBase prt)
    {
        // All seven fields are read to keep the packet position; only the card, arg1 and arg2 are
        // sent on.
        int order = prt.readC_BYTE();
        int cardIdx = prt.readC_int();
        int investFlag = prt.readC_BYTE();
        int play_type = prt.readC_int();
        int arg1 = prt.readC_int();
        int arg2 = prt.readC_int();
        int prob_idx = prt.readC_BYTE();

        MNPLCard mnpl_card = design.GetMNPLCard(cardIdx);
        // The probability index is stored on the card object before it is posted.
        mnpl_card.SelectType = prob_idx;

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(mnpl_card);
        payLoad.Add(arg1);
        payLoad.Add(arg2);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_CARD, payLoad);
    }

    void OnBuff(FlashResponseBase prt)
    {
        int order = prt.readC_BYTE();
        int type = prt.readC_BYTE();
        int tar = prt.readC_int();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        payLoad.Add(type);
        payLoad.Add(tar);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_BUFF, payLoad);
    }

    /// <summary>
    /// Only state type 1 posts a notification, with the order as its only item; other types are
    /// logged and dropped.
    /// </summary>
    void OnPlayerState(FlashResponseBase prt)
    {
        int order = prt.readC_BYTE();
        int type = prt.readC_BYTE();
        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        if (type == 1)
        {
            MonopolySubject.Instance.SubjectNotify(NOTIFY_PLAYER_STATE, payLoad);
        }
        else
        {
            Debug.LogError("Player State not implemented. " + type);
        }
    }

    void OnJpInfo(FlashResponseBase prt)
    {
        // The 64-bit values are widened to double before they are posted.
        double my_asset = prt.readC_DWORDLONG();
        double jp_current_amount = prt.readC_DWORDLONG();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(my_asset);          // player asset
        payLoad.Add(jp_current_amount);   // jackpot current amount

        MonopolySubject.Instance.SubjectNotify(NOTIFY_JP_INFO, payLoad);
    }

    void OnSitResult(FlashResponseBase prt)
    {
        // Code 0 asks the server for another room, code 1 is a successful sit, and any other code
        // is ignored.
        int result_code = prt.readC_BYTE();
        if (result_code == 0)
        {
            tryJoinOtherRoom();
        }
        else if (result_code == 1)
        {
            if (!_reset_on_sit)
            {
                _reset_on_sit = true;
            }
            else
            {
                // initUIForNewGame
                MonopolySubject.Instance.SubjectNotify(NOTIFY_SIT_RESULT, null);
            }
        }
        else
        {
            return;
        }
    }

    void OnCanSpin(FlashResponseBase prt)
    {
        // The order is read but not posted; the notification carries a null payload.
        int order = prt.readC_BYTE();

        MonopolySubject.Instance.SubjectNotify(NOTIFY_CAN_SPIN, null);
    }

    void OnMapAct(FlashResponseBase prt)
    {
        int order = prt.readC_BYTE();
        // A size byte gives how many single-byte map values follow.
        int mapActValueSize = prt.readC_BYTE();

        List<int> arr_map = new List<int>();
        for (int i = 0; i < mapActValueSize; i++)
            arr_map.Add(prt.readC_BYTE());

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        payLoad.Add(mapActValueSize);
        payLoad.Add(arr_map);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_MAP_ACT, payLoad);
    }

    void OnJpWinner(FlashResponseBase prt)
    {
        int order = prt.readC_BYTE();
        int winningType = prt.readC_BYTE();
        // The prize is read as a 64-bit value after the order and winning-type bytes.
        long prizes = prt.readC_DWORDLONG();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        payLoad.Add(winningType);
        payLoad.Add(prizes);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_JP_WINNER, payLoad);
    }

    void OnBuyProperty(FlashResponseBase prt)
    {
        // Reads the buyer's order and the 64-bit price, and posts both.
        int order = prt.readC_BYTE();
        long prices = prt.readC_DWORDLONG();

        System.Collections.ArrayList payLoad = new System.Collections.ArrayList();
        payLoad.Add(order);
        payLoad.Add(prices);
        MonopolySubject.Instance.SubjectNotify(NOTIFY_BUY_PROPERTY, payLoad);
    }
    #endregion
    #region for test

    /// <summary>
    /// 印出自己(P0)或對手(P1)的字串
    /// </summary>
    /// <param name="orgText"> 要印出的文字 </param>
    /// <param name="seatID"> 0:me 1:oppo </param>
    void ShowColorText(string orgText, int seatID)
    {
        // Colored prefixes exist only for seats 0 and 1; any other seat prints nothing.
        switch (seatID)
        {
            case 0: Debug.Log("<color=#b51225> P0 </color>" + orgText); break;
            case 1: Debug.Log("<color=#761789> P1 </color>" + orgText); break;
            default: break;
        }
    }
    #endregion

    #region room funcs
    /// <summary>
    /// Sends the join-other-room request with argument 0.
    /// </summary>
    void tryJoinOtherRoom() { cs_net_sender.getInstance.sendTryJoinOtherRoom(0); }
    #endregion
}
