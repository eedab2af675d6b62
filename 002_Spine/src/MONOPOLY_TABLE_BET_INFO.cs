/*
 * Holds one table's bet settings; cs_monopoly_control keeps four of these and picks the one whose
 * bet_base_p times dwMinBet equals the game-start bet.
 */
using TcpNet;

public class MONOPOLY_TABLE_BET_INFO
{
    public int nRuleFlag;

    public static int MASK_BUY_IN = 0x01;

    /// <summary>
    /// 0x02 (1: 抽牌可奪牌 0: 抽牌不可奪牌)
    /// </summary>
    public static int MASK_SNATCH = 0x02;


    public int nFreePlayTimes;

    public int nItemChance;

    public int nPlayBetID;

    public bool bActive;

    public bool bOngoing;

    public int dwMinBet;

    public int dwMaxBet;

    public int bet_base;

    public long bet_base_p;

    public long bet_buyin;
}
