using UnityEngine;
using System.Collections;
using TcpNet;

/// <summary>
/// Client side of the five-card poker table (game 9, five seats). Server replies come through
/// GameCtrlHead with the ids of Protocol5PokerRecv; each handler keeps the table data and, once
/// cs_5Poker_main is up (isPrepare), moves its round through BETORSTART, PEEPORDEAL, HOLDORDEAL
/// and GAMBLEORWIN. The on* methods without a packet are also what cs_net_sender_5Poker calls in
/// its offline test mode.
/// </summary>
public class cs_5Poker_control : cs_seat_control_base
{
    public class Protocol5PokerRecv
    {
        /// <summary>u8 bet count, 5×u32 seat net ids, u32 bet limit, u32×count bet bases, then per
        /// seat u8 card visible type, u8 reward type, 5×u8 cards; u8 in bonus, 6×u8 bonus data.</summary>
        public const int INIT = 1;
        /// <summary>u8 seat.</summary>
        public const int SIT_DOWN = 2;
        public const int STAND_UP = 3;
        /// <summary>u8 peeks, u8 jackpot round.</summary>
        public const int BEGIN = 4;
        /// <summary>u8 card index, u8 card.</summary>
        public const int PEEK = 5;
        /// <summary>u8 card index, u8 card.</summary>
        public const int CHANGE = 6;
        /// <summary>u8 final (0 first deal, 1 result), 5×u8 cards; when final: f64 win, u8 big
        /// win type, u8 bonus won.</summary>
        public const int DEAL = 7;
        /// <summary>6×u8 bonus data (free times, level, rounds, extra, wild multiplier, fixed
        /// multiplier).</summary>
        public const int BONUS_OPEN = 8;
        /// <summary>f64 bonus win, u8 big win type.</summary>
        public const int BONUS_END = 9;
        public const int GAMBLE_OPEN = 10;
        /// <summary>u8 result (DefFivePoker.EGAMBLE_RESULT_*), u8 card, f64 money.</summary>
        public const int GAMBLE_RESULT = 11;
        /// <summary>u8 peeks.</summary>
        public const int UPDATE_PEEK = 12;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int OTHER_SIT_DOWN = 16;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int OTHER_STAND_UP = 17;
        /// <summary>u8 seat, u8 state (cs_5Poker_main.gameState), u8 visible type, 5×u8 cards.</summary>
        public const int OTHER_STATE = 18;
        /// <summary>u8 seat, f64 win, u8 big win type.</summary>
        public const int OTHER_GET_MONEY = 19;
    }

    public cs_5Poker_control(int type) : base(type, DefFivePoker.MAXSEATNUM) { }

    private cs_mario_bet_data _bet_data;
    /// <summary>Null until the init packet came.</summary>
    public cs_mario_bet_data BetData
    {
        get
        {
            if (_bet_data == null)
                Debug.LogError("5Poker bet data is null");
            return _bet_data;
        }
    }

    // per seat
    private int[][] _cards = newCards();
    private int[] _card_visible = new int[DefFivePoker.MAXSEATNUM];
    private int[] _reward_type = new int[DefFivePoker.MAXSEATNUM];

    private int _peek = 0;
    private double _win_money = 0;
    private int _big_win_type = 0;
    private int _gamble_card = 0;

    public int[] bonusData = new int[6];
    public bool isInBonus = false;
    public bool isJp = false;
    public bool isJpBegin = false;
    /// <summary>Set by cs_5Poker_main in Awake: the table scene can take the round events.</summary>
    public bool isPrepare = false;
    public bool isSpin = false;

    public bool AutoSpinSwitch = false;
    public bool isAutoSpin = false;
    public int AutoSpinTimer = 0;
    public int AutoSpinDelayFrame = DefFivePoker.FRAME_DO_AUTO_SPIN_BEGIN;
    public int autoSpinCount = 0;

    private static int[][] newCards()
    {
        int[][] cards = new int[DefFivePoker.MAXSEATNUM][];
        for (int i = 0; i < cards.Length; i++)
            cards[i] = new int[DefFivePoker.CARDVISIBLE];
        return cards;
    }

    private int seatFromUI(int ui_id)
    {
        for (int seat = 0; seat < _seat_buf.Length; seat++)
        {
            if (getUIIdFromSeatID(seat) == ui_id)
                return seat;
        }
        return -1;
    }

    /// <summary>Cards of each screen slot (0 = the local player).</summary>
    public int[][] get5PokerCardData
    {
        get
        {
            int[][] by_ui = newCards();
            for (int seat = 0; seat < _seat_buf.Length; seat++)
            {
                int ui = getUIIdFromSeatID(seat);
                if (ui >= 0)
                    by_ui[ui] = (int[])_cards[seat].Clone();
            }
            return by_ui;
        }
    }

    /// <summary>Card visible type of each screen slot: 0 face down, 1 open.</summary>
    public int[] get5pokerCardVisibleType { get { return bySlot(_card_visible); } }

    /// <summary>Last hand of each screen slot as a DefFivePokerReward rank.</summary>
    public int[] get5pokerRewardType { get { return bySlot(_reward_type); } }

    private int[] bySlot(int[] by_seat)
    {
        int[] by_ui = new int[by_seat.Length];
        for (int seat = 0; seat < by_seat.Length; seat++)
        {
            int ui = getUIIdFromSeatID(seat);
            if (ui >= 0)
                by_ui[ui] = by_seat[seat];
        }
        return by_ui;
    }

    private int selfSeat { get { int seat = cs_player_self_data.getInstance.SeatID; return (seat >= 0 && seat < _seat_buf.Length) ? seat : 0; } }

    private cs_5Poker_main main { get { return isPrepare ? cs_5Poker_main.getInstance : null; } }

    public override void Initialize()
    {
        base.Initialize();
        _cards = newCards();
        _card_visible = new int[DefFivePoker.MAXSEATNUM];
        _reward_type = new int[DefFivePoker.MAXSEATNUM];
        isInBonus = false;
        isJp = false;
        isJpBegin = false;
        isPrepare = false;
        isSpin = false;
        AutoSpinSwitch = false;
        isAutoSpin = false;
        AutoSpinTimer = 0;
        autoSpinCount = 0;
    }

    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc(Protocol5PokerRecv.INIT, onSvrInit);
        SetCallbackFunc(Protocol5PokerRecv.SIT_DOWN, onSvrSitDown);
        SetCallbackFunc(Protocol5PokerRecv.STAND_UP, onSvrStandUp);
        SetCallbackFunc(Protocol5PokerRecv.BEGIN, onSvrBegin);
        SetCallbackFunc(Protocol5PokerRecv.PEEK, onSvrPeek);
        SetCallbackFunc(Protocol5PokerRecv.CHANGE, onSvrChange);
        SetCallbackFunc(Protocol5PokerRecv.DEAL, onSvrDeal);
        SetCallbackFunc(Protocol5PokerRecv.BONUS_OPEN, onSvrBonusOpen);
        SetCallbackFunc(Protocol5PokerRecv.BONUS_END, onSvrBonusEnd);
        SetCallbackFunc(Protocol5PokerRecv.GAMBLE_OPEN, onSvrGambleOpen);
        SetCallbackFunc(Protocol5PokerRecv.GAMBLE_RESULT, onSvrGambleResult);
        SetCallbackFunc(Protocol5PokerRecv.UPDATE_PEEK, onSvrUpdatePeek);
        SetCallbackFunc(Protocol5PokerRecv.OTHER_SIT_DOWN, onSvrOtherSitDown);
        SetCallbackFunc(Protocol5PokerRecv.OTHER_STAND_UP, onSvrOtherStandUp);
        SetCallbackFunc(Protocol5PokerRecv.OTHER_STATE, onSvrOtherState);
        SetCallbackFunc(Protocol5PokerRecv.OTHER_GET_MONEY, onSvrOtherGetMoney);
    }

    protected override void sendSitDown(int seat_id)
    {
        cs_net_sender_5Poker.getInstance.SendTrySitDown(seat_id);
    }

    public override void selfStandUp()
    {
        base.selfStandUp();
        isPrepare = false;
        isSpin = false;
        isAutoSpin = false;
    }

    /// <summary>Clears the cards of a screen slot for a new round.</summary>
    public void resetCard(int ui_id)
    {
        int seat = seatFromUI(ui_id);
        if (seat >= 0)
            clearCards(seat);
    }

    private void clearCards(int seat)
    {
        for (int i = 0; i < DefFivePoker.CARDVISIBLE; i++)
            _cards[seat][i] = 0;
        _card_visible[seat] = 0;
        _reward_type[seat] = DefFivePokerReward.None;
    }

    /// <summary>Arms the next automatic press after the given number of fixed steps.</summary>
    private void armAutoSpin(int delay_frame)
    {
        if (!AutoSpinSwitch)
            return;
        isAutoSpin = true;
        AutoSpinTimer = 0;
        AutoSpinDelayFrame = delay_frame;
    }

    #region packets
    private void onSvrInit(FlashResponseBase prt)
    {
        int bet_count = prt.readUnsignedByte();
        uint[] seats = new uint[DefFivePoker.MAXSEATNUM];
        for (int i = 0; i < seats.Length; i++)
            seats[i] = prt.readUint();
        uint bet_limit = prt.readUint();
        uint[] bet_base = new uint[bet_count];
        for (int i = 0; i < bet_count; i++)
            bet_base[i] = prt.readUint();
        for (int seat = 0; seat < DefFivePoker.MAXSEATNUM; seat++)
        {
            _card_visible[seat] = prt.readUnsignedByte();
            _reward_type[seat] = prt.readUnsignedByte();
            for (int i = 0; i < DefFivePoker.CARDVISIBLE; i++)
                _cards[seat][i] = prt.readUnsignedByte();
        }
        isInBonus = prt.readUnsignedByte() == 1;
        for (int i = 0; i < bonusData.Length; i++)
            bonusData[i] = prt.readUnsignedByte();

        cs_player_self_data self_data = cs_player_self_data.getInstance;
        int slot_id = cs_xml_data.getInstance.getSlotID((int)self_data.table_Info.getBetID());
        _bet_data = new cs_mario_bet_data(self_data.table_Info.game_id, slot_id);
        _bet_data.SetBetBase(bet_base);
        _bet_data.SetBetLimit((int)bet_limit);
        isSpin = false;
        setSeats(seats);
    }

    private void onSvrBegin(FlashResponseBase prt)
    {
        _peek = prt.readUnsignedByte();
        isJp = prt.readUnsignedByte() == 1;
        int seat = selfSeat;
        for (int i = 0; i < DefFivePoker.CARDVISIBLE; i++)
            _cards[seat][i] = 0;
        _card_visible[seat] = 0;
        onResBegin();
        onUpdatePeek(_peek);
    }

    private void onSvrPeek(FlashResponseBase prt)
    {
        int index = prt.readUnsignedByte();
        int card = prt.readUnsignedByte();
        if (index < DefFivePoker.CARDVISIBLE)
        {
            _cards[selfSeat][index] = card;
            onResPeek(index);
        }
    }

    private void onSvrChange(FlashResponseBase prt)
    {
        int index = prt.readUnsignedByte();
        int card = prt.readUnsignedByte();
        if (index < DefFivePoker.CARDVISIBLE)
        {
            _cards[selfSeat][index] = card;
            onResChange(index);
        }
    }

    private void onSvrDeal(FlashResponseBase prt)
    {
        bool final = prt.readUnsignedByte() == 1;
        int seat = selfSeat;
        for (int i = 0; i < DefFivePoker.CARDVISIBLE; i++)
            _cards[seat][i] = prt.readUnsignedByte();
        _card_visible[seat] = 1;
        if (final)
        {
            _win_money = prt.readDouble();
            _big_win_type = prt.readUnsignedByte();
            isInBonus = prt.readUnsignedByte() == 1;
            _reward_type[seat] = cs_5Poker_poker_manager.getHandType(_cards[seat]);
        }
        onResDeal();
    }

    private void onSvrBonusOpen(FlashResponseBase prt)
    {
        for (int i = 0; i < bonusData.Length; i++)
            bonusData[i] = prt.readUnsignedByte();
        onBonusOpen();
    }

    private void onSvrBonusEnd(FlashResponseBase prt)
    {
        double win = prt.readDouble();
        int big_win_type = prt.readUnsignedByte();
        isInBonus = false;
        cs_5Poker_main m = main;
        if (m != null)
        {
            m.ShowGame();
            m.gameEndType = DefFivePoker.BOUNSGAMEEND;
            m.OnGetMoney(win, big_win_type, (big_win_type >= 2) ? DefFivePokerReward.Four_Of_A_Kind : DefFivePokerReward.BonusGame);
        }
        armAutoSpin(DefFivePoker.FRAME_DO_AUTO_SPIN_AFTER_BONUS);
    }

    private void onSvrGambleOpen(FlashResponseBase prt)
    {
        onGambleOpen();
    }

    private void onSvrGambleResult(FlashResponseBase prt)
    {
        int result = prt.readUnsignedByte();
        _gamble_card = prt.readUnsignedByte();
        _win_money = prt.readDouble();
        if (result == DefFivePoker.EGAMBLE_RESULT_GAMBLE_L)
            _win_money = 0;
        onGambleResult();
    }

    private void onSvrUpdatePeek(FlashResponseBase prt)
    {
        onUpdatePeek(prt.readUnsignedByte());
    }

    protected override void onOtherStandUp(uint net_id, int seat)
    {
        if (seat < DefFivePoker.MAXSEATNUM)
            clearCards(seat);
        base.onOtherStandUp(net_id, seat);
    }

    private void onSvrOtherState(FlashResponseBase prt)
    {
        int seat = prt.readUnsignedByte();
        int state = prt.readUnsignedByte();
        int visible = prt.readUnsignedByte();
        int[] cards = new int[DefFivePoker.CARDVISIBLE];
        for (int i = 0; i < cards.Length; i++)
            cards[i] = prt.readUnsignedByte();
        if (seat >= DefFivePoker.MAXSEATNUM)
            return;
        _cards[seat] = cards;
        _card_visible[seat] = visible;
        int ui = getUIIdFromSeatID(seat);
        cs_5Poker_main m = main;
        if (m == null || ui <= 0)
            return;
        if (state == (int)cs_5Poker_main.gameState.BETORSTART)
        {
            _reward_type[seat] = DefFivePokerReward.None;
            m.foldCardAnimation(ui);
        }
        else if (state == (int)cs_5Poker_main.gameState.PEEPORDEAL)
        {
            m.onOtherStateChange(ui);
        }
        if (visible != 0)
        {
            for (int i = 0; i < cards.Length; i++)
                m.setOtherCardAni(ui, i, cards[i]);
        }
    }

    private void onSvrOtherGetMoney(FlashResponseBase prt)
    {
        int seat = prt.readUnsignedByte();
        double win = prt.readDouble();
        int big_win_type = prt.readUnsignedByte();
        if (seat >= DefFivePoker.MAXSEATNUM)
            return;
        int hand = cs_5Poker_poker_manager.getHandType(_cards[seat]);
        _reward_type[seat] = hand;
        int ui = getUIIdFromSeatID(seat);
        cs_5Poker_main m = main;
        if (m == null || ui <= 0)
            return;
        m.OnOtherGetMoney(win, big_win_type, ui, hand);
        if (hand == DefFivePokerReward.Royal_Flush)
            GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_rep, new ArrayList { ui });
        else if (hand == DefFivePokerReward.Five_Of_A_Kind)
            GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_rep2, new ArrayList { ui });
        else if (hand == DefFivePokerReward.Straight_Flush || hand == DefFivePokerReward.Four_Of_A_Kind)
            GameStateSubject.Instance.SubjectNotify(GameStateEvent.five_other_apn, new ArrayList { ui });
    }
    #endregion

    #region round steps
    /// <summary>The bet is taken and five cards lie face down: the peek step.</summary>
    public void onResBegin()
    {
        isSpin = true;
        cs_5Poker_main m = main;
        if (m == null)
            return;
        m.TotalTurn = _peek;
        m.IsCanTurn = _peek;
        m.m_GameState = cs_5Poker_main.gameState.PEEPORDEAL;
        m.onStateChange(0);
        armAutoSpin(DefFivePoker.FRAME_DO_AUTO_SPIN_BEGIN);
    }

    /// <summary>Peeks left this round.</summary>
    public void onUpdatePeek(int peek)
    {
        _peek = peek;
        cs_5Poker_main m = main;
        if (m == null)
            return;
        m.TotalTurn = peek;
        m.IsCanTurn = peek;
        m.updatePeenCoin(peek);
    }

    /// <summary>A face-down card was looked at.</summary>
    public void onResPeek(int card_index)
    {
        cs_5Poker_main m = main;
        if (m == null)
            return;
        m.cardData[card_index] = _cards[selfSeat][card_index];
        m.setCardAni();
    }

    /// <summary>An open card was exchanged for a new one.</summary>
    public void onResChange(int card_index)
    {
        cs_5Poker_main m = main;
        if (m == null)
            return;
        m.cardData[card_index] = _cards[selfSeat][card_index];
        m.setChangeCardAni();
    }

    /// <summary>
    /// The first deal opens all five cards for the hold step; the second replaces the cards not
    /// held and ends the hand with its win.
    /// </summary>
    public void onResDeal()
    {
        cs_5Poker_main m = main;
        if (m == null)
            return;
        int[] cards = _cards[selfSeat];
        for (int i = 0; i < cards.Length; i++)
            m.cardData[i] = cards[i];
        if (m.m_GameState == cs_5Poker_main.gameState.PEEPORDEAL)
        {
            m.m_GameState = cs_5Poker_main.gameState.HOLDORDEAL;
            m.onStateChange(0);
            armAutoSpin(DefFivePoker.FRAME_DO_AUTO_SPIN_HOLD_NO_WIN);
            return;
        }
        int hand = cs_5Poker_poker_manager.getHandType(cards);
        m.changeCardAnimation(0);
        m.isReward = _win_money > 0;
        m.gameEndType = DefFivePoker.GAMEEND;
        m.m_GameState = cs_5Poker_main.gameState.GAMBLEORWIN;
        m.onStateChange(0);
        if (_win_money > 0)
            m.OnGetMoney(_win_money, _big_win_type, hand);
        if (isInBonus)
            m.showBonusGameTitle(_win_money);
        if (_win_money <= 0)
            armAutoSpin(DefFivePoker.FRAME_DO_AUTO_SPIN_NO_WIN);
        else if (hand < DefFivePokerReward.Full_House)
            armAutoSpin(DefFivePoker.FRAME_DO_AUTO_SPIN_BEGIN_WIN);
        else
            armAutoSpin(DefFivePoker.FRAME_DO_AUTO_SPIN_LITTLE_BEGIN_WIN);
    }

    /// <summary>
    /// The client told the server a display is over. A reward display leaves the hand open; any
    /// other end starts the next hand.
    /// </summary>
    public void onDisplayEnd(int type)
    {
        if (type == DefFivePoker.REWARDEND)
            return;
        isSpin = false;
        isJp = false;
        cs_5Poker_main m = main;
        if (m == null)
            return;
        bool won = m.isReward;
        m.getNguiGambel.visible = false;
        m.m_GameState = cs_5Poker_main.gameState.BETORSTART;
        m.onStateChange(0);
        armAutoSpin(won ? DefFivePoker.FRAME_DO_AUTO_SPIN_AFTER_WIN : DefFivePoker.FRAME_DO_AUTO_SPIN_AFTER_NO_WIN);
    }

    public void onDisplayBegin()
    {
        cs_5Poker_main m = main;
        if (m != null)
            m.resetProcess();
    }

    /// <summary>The bonus game starts with the stored bonus data.</summary>
    public void onBonusOpen()
    {
        isInBonus = true;
        cs_5Poker_main m = main;
        if (m == null)
            return;
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        // rounds, free times, wild multiplier, fixed multiplier; level and extra go apart
        int[] reward_params = new int[] { bonusData[2], bonusData[0], bonusData[4], bonusData[5] };
        cs_main.getInstance.getPM.setBonusGameInfo(bonusData[1], bonusData[3], reward_params);
    }

    public void onGambleOpen()
    {
        cs_5Poker_main m = main;
        if (m == null)
            return;
        m.setGambleBtn(false);
        m.getNguiGambel.visible = true;
    }

    /// <summary>
    /// The double-up card came: its colour picks the result animation; a loss ends the win.
    /// </summary>
    public void onGambleResult()
    {
        cs_5Poker_main m = main;
        if (m == null)
            return;
        m.getNguiGambel.state = cs_5Poker_poker_manager.isRed(_gamble_card) ? cs_ngui_5Poker_gamble.GAMBLE_STATE.RED_GET_RESULT : cs_ngui_5Poker_gamble.GAMBLE_STATE.BLACK_GET_RESULT;
        m.gameEndType = DefFivePoker.GAMBLEEND;
        m.isReward = _win_money > 0;
        m.setUIWinCoin(_win_money);
    }
    #endregion
}
