using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Bingo state of the session: the chosen bet group, the page shown, the bought cards and the
/// numbers drawn, which cells of each card are covered and how many lines they make, the
/// automatic play (robot) and the items. cs_main fills it from the BINGO_* packets.
/// A card holds 25 cells, row by row; a cell number of 0 is the free centre and counts as
/// covered.
/// </summary>
public class cs_bingo_control
{
    public enum soundType
    {
        Remind,
        Cooling,
        Daub,
        Bingo,
    }

    public const int CARD_SIZE = 5;

    /// <summary>Shown page: 0 the card menu, 1 the match, then the result pages.</summary>
    public int CurPage = 0;
    /// <summary>The bet group the player plays in.</summary>
    public int BetSelection = 0;
    /// <summary>Cards bought for the next round.</summary>
    public int CardAmount = 0;

    public int GroupID = 0;
    public int TotalPlayers = 0;
    public int GameState = 0;
    public int GameStateParam1 = 0;
    public int AutoTimes = 0;
    public int AutoCD = 0;

    /// <summary>Automatic play was asked for; the robot starts with the next result.</summary>
    public bool BingoRobot = false;
    public bool StartBingoRobot = false;
    public int BingoRobotBuyCardAmount = 0;
    public int BingoRobotPlayTimes = 0;

    public int ItemIndex = 0;
    public int ItemPackageIndex = 0;
    public bool ItemsHaveColdDown = true;
    /// <summary>The helper item is on: covered cells are daubed for the player.</summary>
    public bool Helper = false;

    public double MyTotalPrize = 0;
    public List<cs_bingo_group_info> Group_Info = new List<cs_bingo_group_info>();

    private Dictionary<int, cs_bingo_card_data> _playCards = new Dictionary<int, cs_bingo_card_data>();
    /// <summary>Cards of the round by card index.</summary>
    public Dictionary<int, cs_bingo_card_data> PlayCards
    {
        get { return _playCards; }
        set { _playCards = value ?? new Dictionary<int, cs_bingo_card_data>(); }
    }

    private List<int> _drawNumbers = new List<int>();
    /// <summary>Numbers drawn so far in this round, in draw order.</summary>
    public int[] DrawNumbers
    {
        get { return _drawNumbers.ToArray(); }
        set { _drawNumbers = (value == null) ? new List<int>() : new List<int>(value); }
    }

    private Dictionary<int, bool[]> _covered = new Dictionary<int, bool[]>();
    private Dictionary<int, int> _lines = new Dictionary<int, int>();
    private List<int> _selfRanks = new List<int>();

    /// <summary>
    /// A new round's cards came: every card is covered again from the numbers drawn so far.
    /// </summary>
    public void InitGame()
    {
        _covered.Clear();
        _lines.Clear();
        foreach (KeyValuePair<int, cs_bingo_card_data> pair in _playCards)
        {
            bool[] covered = new bool[CARD_SIZE * CARD_SIZE];
            cs_bingo_content_data[] cells = pair.Value.bingoCard;
            for (int i = 0; i < cells.Length && i < covered.Length; i++)
                covered[i] = cells[i] == null || cells[i].number == 0 || _drawNumbers.Contains(cells[i].number);
            _covered[pair.Key] = covered;
            _lines[pair.Key] = countLines(covered);
        }
    }

    /// <summary>
    /// A number was called: it is covered on every card that has it.
    /// </summary>
    public void AddNewNumber(int number)
    {
        if (!_drawNumbers.Contains(number))
            _drawNumbers.Add(number);
        bool new_line = false;
        foreach (KeyValuePair<int, cs_bingo_card_data> pair in _playCards)
        {
            bool[] covered;
            if (!_covered.TryGetValue(pair.Key, out covered))
                continue;
            cs_bingo_content_data[] cells = pair.Value.bingoCard;
            for (int i = 0; i < cells.Length && i < covered.Length; i++)
            {
                if (cells[i] != null && cells[i].number == number)
                    covered[i] = true;
            }
            int lines = countLines(covered);
            if (lines > _lines[pair.Key])
                new_line = true;
            _lines[pair.Key] = lines;
        }
        if (new_line)
            playSound(soundType.Bingo);
    }

    public bool IsCovered(int cardIndex, int cell)
    {
        bool[] covered;
        return _covered.TryGetValue(cardIndex, out covered) && cell >= 0 && cell < covered.Length && covered[cell];
    }

    /// <summary>Complete lines of a card: rows, columns and the two diagonals.</summary>
    public int GetLineCount(int cardIndex)
    {
        int lines;
        return _lines.TryGetValue(cardIndex, out lines) ? lines : 0;
    }

    private static int countLines(bool[] covered)
    {
        int lines = 0;
        bool diagonal = true, anti_diagonal = true;
        for (int i = 0; i < CARD_SIZE; i++)
        {
            bool row = true, column = true;
            for (int j = 0; j < CARD_SIZE; j++)
            {
                row &= covered[i * CARD_SIZE + j];
                column &= covered[j * CARD_SIZE + i];
            }
            if (row) lines++;
            if (column) lines++;
            diagonal &= covered[i * CARD_SIZE + i];
            anti_diagonal &= covered[i * CARD_SIZE + (CARD_SIZE - 1 - i)];
        }
        if (diagonal) lines++;
        if (anti_diagonal) lines++;
        return lines;
    }

    /// <summary>The card index of a server card id, -1 when the card is not in this round.</summary>
    public int GetBingoCardIndexByCardID(double cardID)
    {
        foreach (KeyValuePair<int, cs_bingo_card_data> pair in _playCards)
        {
            if (pair.Value.cardID == cardID)
                return pair.Key;
        }
        return -1;
    }

    public void AddToPlayerSelfRank(int rank)
    {
        _selfRanks.Add(rank);
    }

    public void playSound(soundType type)
    {
        cs_main.getInstance.getCsAudioM.playEffectSound("bingo_" + type.ToString().ToLower(), false);
    }

    /// <summary>
    /// Drops the round's cards, draws and results, as when the player leaves a running match.
    /// </summary>
    public void RemoveResult()
    {
        _playCards.Clear();
        _drawNumbers.Clear();
        _covered.Clear();
        _lines.Clear();
        _selfRanks.Clear();
        MyTotalPrize = 0;
        CardAmount = 0;
    }

    /// <summary>
    /// Leaves bingo for the lobby; the automatic play stops.
    /// </summary>
    public void quitBingoGame()
    {
        CurPage = 0;
        BingoRobot = false;
        StartBingoRobot = false;
        BingoRobotPlayTimes = 0;
        Helper = false;
        cs_player_self_data.getInstance.table_Info.game_id = 0;
        cs_player_self_data.getInstance.LastGameIndex = 60000;
        cs_main.getInstance.getPM.next_scene = "_Lobby";
        cs_main.getInstance.getPM.runScene("loadScene");
    }
}
