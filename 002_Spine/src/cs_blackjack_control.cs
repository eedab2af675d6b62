using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

/// <summary>
/// Client side of the blackjack table (game 4): five player seats and the dealer's seat 5, each
/// with up to two piles (a split). Server replies come through GameCtrlHead with the ids of
/// ProtocolBlackjackRecv. Players pick their seat on the table menu, so joining does not sit down
/// by itself. Cards use the ids of the poker table (1..52); a hand's score is worked out here.
/// </summary>
public class cs_blackjack_control : cs_seat_control_base
{
    public class ProtocolBlackjackRecv
    {
        /// <summary>u8 tempo, u8 tempo seconds, f64 min bet, f64 max bet, f64 min buy-in, f64 max
        /// buy-in, 5×u32 seat net ids.</summary>
        public const int INFO = 1;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int SIT_DOWN = 2;
        /// <summary>u32 net id, u8 seat.</summary>
        public const int STAND_UP = 3;
        /// <summary>u8 seat (5 = dealer), u8 pile, u8 card (0 = face down).</summary>
        public const int DEAL_CARD = 4;
        /// <summary>u8 seat, u8 pile tag, u8 result, f64 reward.</summary>
        public const int RESULT = 5;
        /// <summary>The round is over: all piles and results are cleared.</summary>
        public const int ROUND_CLEAR = 6;
    }

    /// <summary>Limits of each bet room, filled from the lobby table info (index = bet id - 1).</summary>
    public cs_roulette_game_info[] _bj_game_info = new cs_roulette_game_info[4];
    /// <summary>Set by the table scene once it is up; cleared by cs_main on a table change.</summary>
    public bool bjMainPrepare = false;
    /// <summary>The table info has to be asked for again (a new table).</summary>
    public bool needInitial = true;

    private cs_blackjack_gameInfo _game_info = new cs_blackjack_gameInfo();
    private cs_blackjack_tablecards _table_cards = new cs_blackjack_tablecards(BlackjackDef.SeatNum, BlackjackDef.PileNum);
    private cs_blackjack_result[] _results = new cs_blackjack_result[BlackjackDef.SeatNum];

    public cs_blackjack_control(int type) : base(type, BlackjackDef.UserSeatNum)
    {
        for (int i = 0; i < _bj_game_info.Length; i++)
            _bj_game_info[i] = new cs_roulette_game_info();
        for (int i = 0; i < _results.Length; i++)
            _results[i] = new cs_blackjack_result(i);
    }

    public cs_blackjack_gameInfo GameInfo { get { return _game_info; } }

    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc(ProtocolBlackjackRecv.INFO, onSvrInfo);
        SetCallbackFunc(ProtocolBlackjackRecv.SIT_DOWN, onSvrSitDown);
        SetCallbackFunc(ProtocolBlackjackRecv.STAND_UP, onSvrStandUp);
        SetCallbackFunc(ProtocolBlackjackRecv.DEAL_CARD, onSvrDealCard);
        SetCallbackFunc(ProtocolBlackjackRecv.RESULT, onSvrResult);
        SetCallbackFunc(ProtocolBlackjackRecv.ROUND_CLEAR, onSvrRoundClear);
    }

    protected override void sendSitDown(int seat_id)
    {
        cs_net_sender_blackjack.getInstance.sendActive(ActTypeBlackjack.BJ_ACT_TYPE_TRY_SITDOWN, seat_id, 0);
    }

    private cs_blackjack_main main { get { return bjMainPrepare ? cs_blackjack_main.getInstance : null; } }

    private void onSvrInfo(FlashResponseBase prt)
    {
        _game_info.tempo = prt.readUnsignedByte();
        _game_info.tempoSec = prt.readUnsignedByte();
        _game_info.minBet = prt.readDouble();
        _game_info.maxBet = prt.readDouble();
        _game_info.minBuyin = prt.readDouble();
        _game_info.maxBuyin = prt.readDouble();
        for (int i = 0; i < _seat_buf.Length; i++)
            _seat_buf[i] = prt.readUint();
        needInitial = false;
        cs_blackjack_main m = main;
        if (m != null)
            m.refreshSeats();
    }

    private new void onSvrSitDown(FlashResponseBase prt)
    {
        uint net_id = prt.readUint();
        int seat = prt.readUnsignedByte();
        if (net_id == cs_player_self_data.getInstance.net_id)
            selfSitDown(seat);
        else
            onOtherSitDown(net_id, seat);
        cs_blackjack_main m = main;
        if (m != null)
            m.refreshSeats();
    }

    private new void onSvrStandUp(FlashResponseBase prt)
    {
        uint net_id = prt.readUint();
        int seat = prt.readUnsignedByte();
        if (net_id == cs_player_self_data.getInstance.net_id)
            selfStandUp();
        else
            onOtherStandUp(net_id, seat);
        cs_blackjack_main m = main;
        if (m != null)
            m.refreshSeats();
    }

    private void onSvrDealCard(FlashResponseBase prt)
    {
        int seat = prt.readUnsignedByte();
        int pile = prt.readUnsignedByte();
        uint card = (uint)prt.readUnsignedByte();
        if (seat >= BlackjackDef.SeatNum || pile >= BlackjackDef.PileNum)
            return;
        _table_cards.addCard(seat, pile, card);
        cs_blackjack_main m = main;
        if (m != null)
            m.showScore(seat, pile, getScore(_table_cards.getCardUIDVect(seat, pile)));
    }

    private void onSvrResult(FlashResponseBase prt)
    {
        int seat = prt.readUnsignedByte();
        int pile_tag = prt.readUnsignedByte();
        int result = prt.readUnsignedByte();
        double reward = prt.readDouble();
        if (seat >= BlackjackDef.SeatNum || pile_tag >= BlackjackDef.MAX_TAG_PILE_NUM)
            return;
        _results[seat].setReward(pile_tag, result, reward);
    }

    private void onSvrRoundClear(FlashResponseBase prt)
    {
        _table_cards = new cs_blackjack_tablecards(BlackjackDef.SeatNum, BlackjackDef.PileNum);
        for (int i = 0; i < _results.Length; i++)
            _results[i].reset();
    }

    public override void Initialize()
    {
        base.Initialize();
        onSvrRoundClear(null);
    }

    #region card rules
    /// <summary>Ace 1 (or 11), 2..10 their number, jack, queen and king 10; 0 for a face-down card.</summary>
    public static int getCardValue(uint card)
    {
        int rank = cs_5Poker_poker_manager.getRank((int)card);
        return (rank > 10) ? 10 : rank;
    }

    /// <summary>
    /// The best total of a pile: every ace counts 1, and one ace counts 11 when that stays at 21
    /// or under. Face-down cards do not count.
    /// </summary>
    public static int getScore(List<uint> cards)
    {
        int total = 0;
        bool ace = false;
        if (cards == null)
            return 0;
        for (int i = 0; i < cards.Count; i++)
        {
            int value = getCardValue(cards[i]);
            if (value == 1)
                ace = true;
            total += value;
        }
        if (ace && total + 10 <= 21)
            total += 10;
        return total;
    }

    #endregion
}
