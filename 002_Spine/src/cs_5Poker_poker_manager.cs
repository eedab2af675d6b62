using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The five cards of one screen slot (0 = the local player) of the five-card poker table, and the
/// card rules. A card id keeps the card in its low six bits (0 = face down, 1..52 = suit * 13 +
/// rank with rank 1 = ace .. 13 = king and suits spade, heart, club, diamond, 53 = joker, which is
/// wild); bits 6 and up carry the server's hold hint.
/// The card objects are the children "card_0".."card_4" of the slot's _5Poker_game object, each
/// with a UISprite whose sprite is "card_back" or the card's face name.
/// </summary>
public class cs_5Poker_poker_manager
{
    public const int CARD_NUM = 5;
    public const int JOKER = 53;

    private const int STATE_CLOSE = 0;
    private const int STATE_OPENING = 1;
    private const int STATE_OPEN = 2;

    private int _ui_id;
    private Transform[] _cards;
    private Vector3[] _targets = new Vector3[CARD_NUM];
    private int[] _card_data = new int[CARD_NUM];
    private int[] _state = new int[CARD_NUM];
    private bool[] _hold = new bool[CARD_NUM];
    private bool[] _need_hold = new bool[CARD_NUM];

    public cs_5Poker_poker_manager(int ui_id)
    {
        _ui_id = ui_id;
    }

    /// <summary>
    /// Found on first use, since the table objects are still being built when this is made.
    /// </summary>
    private Transform card(int index)
    {
        if (_cards == null)
        {
            _cards = new Transform[CARD_NUM];
            cs_5Poker_main main = cs_5Poker_main.getInstance;
            Transform root = (main != null && main._5Poker_game != null && _ui_id < main._5Poker_game.Length) ? main._5Poker_game[_ui_id].transform : null;
            for (int i = 0; i < CARD_NUM; i++)
            {
                _cards[i] = (root != null) ? findChild(root, "card_" + i) : null;
                if (_cards[i] != null)
                    _targets[i] = _cards[i].localPosition;
            }
        }
        return _cards[index];
    }

    private static Transform findChild(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
                return child;
            Transform found = findChild(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    private void showFace(int index, int card_id)
    {
        Transform t = card(index);
        if (t == null)
            return;
        UISprite sprite = t.GetComponentInChildren<UISprite>();
        if (sprite != null)
            sprite.spriteName = getCardSpriteName(card_id);
    }

    public Transform cardObjTarget(int index) { return card(index); }

    /// <summary>
    /// The card's place on the table, read from the card object when it was first found.
    /// </summary>
    public Vector3 getCardTarget(int index)
    {
        card(index);
        return _targets[index];
    }

    public void addCardData(int index, int card_id)
    {
        _card_data[index] = card_id;
        if (getCardNumber(card_id) != 0)
        {
            _state[index] = STATE_OPEN;
            showFace(index, card_id);
        }
    }

    public void addCardPos(int index, Vector3 pos)
    {
        Transform t = card(index);
        if (t != null)
            t.localPosition = pos;
    }

    public void moveCard(int index, Vector3 pos)
    {
        Transform t = card(index);
        if (t != null)
            HOTween.To(t, DefFivePoker.ANI_TIME_DEAL_CARD, new TweenParms().Prop("localPosition", pos));
    }

    public void visibleCard(int index)
    {
        Transform t = card(index);
        if (t != null)
            t.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns the card face down.
    /// </summary>
    public void closeCard(int index)
    {
        _state[index] = STATE_CLOSE;
        showFace(index, 0);
    }

    public void setCardOpeningState(int index)
    {
        _state[index] = STATE_OPENING;
    }

    /// <summary>
    /// Shows the card face up; an id of 0 leaves it face down.
    /// </summary>
    public void turnCard(int index, int card_id)
    {
        _card_data[index] = card_id;
        _state[index] = (getCardNumber(card_id) == 0) ? STATE_CLOSE : STATE_OPEN;
        showFace(index, card_id);
    }

    /// <summary>
    /// After a fold: every card face down, hidden, unheld.
    /// </summary>
    public void enableAllCard()
    {
        for (int i = 0; i < CARD_NUM; i++)
        {
            closeCard(i);
            _hold[i] = false;
            _need_hold[i] = false;
            Transform t = card(i);
            if (t != null)
                t.gameObject.SetActive(false);
        }
    }

    public bool checkCanTurnNow(int index) { return _state[index] == STATE_CLOSE; }
    public bool checkCanChangeNow(int index) { return _state[index] != STATE_OPENING; }
    public bool checkIsOpen(int index) { return _state[index] == STATE_OPEN; }
    public bool getHoldState(int index) { return _hold[index]; }
    public void setHoldState(int index, bool hold) { _hold[index] = hold; }
    public bool getNeedHoldState(int index) { return _need_hold[index]; }
    public void setNeedHoldState(int index, bool hold) { _need_hold[index] = hold; }

    #region card rules
    /// <summary>The card without the hint bits: 0 face down, 1..52, 53 joker.</summary>
    public static int getCardNumber(int card_id) { return card_id & 0x3F; }

    /// <summary>1 = ace .. 13 = king; 0 for a face-down card or the joker.</summary>
    public static int getRank(int card_id)
    {
        int n = getCardNumber(card_id);
        return (n >= 1 && n <= 52) ? (n - 1) % 13 + 1 : 0;
    }

    /// <summary>0 spade, 1 heart, 2 club, 3 diamond; -1 for a face-down card or the joker.</summary>
    public static int getSuit(int card_id)
    {
        int n = getCardNumber(card_id);
        return (n >= 1 && n <= 52) ? (n - 1) / 13 : -1;
    }

    public static bool isJoker(int card_id) { return getCardNumber(card_id) == JOKER; }

    /// <summary>Hearts and diamonds are red; the double-up game bets on the colour.</summary>
    public static bool isRed(int card_id)
    {
        int suit = getSuit(card_id);
        return suit == 1 || suit == 3;
    }

    public static string getCardSpriteName(int card_id)
    {
        int n = getCardNumber(card_id);
        if (n == JOKER)
            return "card_joker";
        if (n < 1 || n > 52)
            return "card_back";
        return string.Format("card_{0}_{1}", getSuit(card_id), getRank(card_id));
    }

    /// <summary>
    /// The best hand of five cards as a DefFivePokerReward rank (3 royal flush .. 13 nothing);
    /// jokers stand for any card. A hand with a face-down card counts as nothing.
    /// </summary>
    public static int getHandType(int[] cards)
    {
        if (cards == null || cards.Length != CARD_NUM)
            return DefFivePokerReward.None;
        int wild = 0;
        int suit = -2;
        bool flush = true;
        int[] count = new int[15];
        for (int i = 0; i < CARD_NUM; i++)
        {
            if (isJoker(cards[i])) { wild++; continue; }
            int rank = getRank(cards[i]);
            if (rank == 0)
                return DefFivePokerReward.None;
            count[rank]++;
            int s = getSuit(cards[i]);
            if (suit == -2) suit = s;
            else if (suit != s) flush = false;
        }
        int first = 0, second = 0;
        for (int r = 1; r <= 13; r++)
        {
            if (count[r] > first) { second = first; first = count[r]; }
            else if (count[r] > second) second = count[r];
        }
        bool royal;
        bool straight = isStraight(count, wild, out royal);

        if (straight && flush && royal) return DefFivePokerReward.Royal_Flush;
        if (first + wild >= 5) return DefFivePokerReward.Five_Of_A_Kind;
        if (straight && flush) return DefFivePokerReward.Straight_Flush;
        if (first + wild >= 4) return DefFivePokerReward.Four_Of_A_Kind;
        if (first + second + wild >= 5 && second >= 1) return DefFivePokerReward.Full_House;
        if (flush) return DefFivePokerReward.Flush;
        if (straight) return DefFivePokerReward.Straight;
        if (first + wild >= 3) return DefFivePokerReward.Three_Of_A_Kind;
        if (first >= 2 && second >= 2) return DefFivePokerReward.Two_Pair;
        if (first + wild >= 2) return DefFivePokerReward.One_Pair;
        return DefFivePokerReward.None;
    }

    /// <summary>
    /// Five ranks in a row, the ace counting low or high (10-A); jokers fill the gaps.
    /// royal tells whether the high-ace run 10-A is possible.
    /// </summary>
    private static bool isStraight(int[] count, int wild, out bool royal)
    {
        royal = false;
        int cards = 0;
        for (int r = 1; r <= 13; r++)
        {
            if (count[r] > 1) return false;
            cards += count[r];
        }
        if (cards + wild != CARD_NUM) return false;
        bool found = false;
        // Windows of five ranks: 1-5 .. 10-14, where 14 is the ace again.
        for (int low = 1; low <= 10; low++)
        {
            int inside = 0;
            for (int r = low; r < low + 5; r++)
                inside += count[r == 14 ? 1 : r];
            if (inside == cards)
            {
                found = true;
                if (low == 10) royal = true;
            }
        }
        return found;
    }
    #endregion
}
