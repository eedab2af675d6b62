/*
 * Plain data holders for scratch cards: lobby listings, per-bet prize tables and round results.
 * `scratchInGameData` keeps one `ScratchBetData` per bet in a dictionary, plus `betBuffer` listing
 * bets in first-insertion order. `setBetData` inserts or overwrites an entry, `updateBetData`
 * changes only amount and cumulation, and the `getPrize`/`getPrizeType` pair maps between a prize
 * type and its amount through two parallel arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class scratchLobbyData
{
    public int lobbyTotalNum;
    public int[] lobbyAllScratchID;
    public int[] lobbyAllScratchOwn;
    public double[] lobbyAllScratchMaxprize;
    public double[] lobbyAllSalePrice;
}

public class ScratchBetData
{
    public uint bet;
    public int amount;
    public int cumulation;
    /// <summary>
    /// `totalPrize` is the count the lookups loop over, so it must not exceed the lengths of the
    /// parallel `prizeType` and `scratchPrize` arrays.
    /// </summary>
    public int totalPrize; // 總形狀類型
    public int[] prizeType; // 類型
    public double[] scratchPrize;
}

public class scratchInGameData
{
    public int scratchID;
    public int totalBet; // 實際選購總數
    /// <summary>
    /// A bet is added here only when its key is new, so the list has no duplicates and keeps the
    /// order bets were first set.
    /// </summary>
    public List<uint> betBuffer = new List<uint>();
    Dictionary<uint, ScratchBetData> betDataDic = new Dictionary<uint, ScratchBetData>();

    public void setBetData(uint bet, int amount, int cumulation, int totalPrize, int[] prizeType, double[] scratchPrize)
    {
        // An existing entry object is updated in place, so references already handed out by
        // `getBetData` see the new values. The arrays are stored by reference.
        ScratchBetData scratchData = betDataDic.ContainsKey(bet) ? betDataDic[bet] : new ScratchBetData();
        scratchData.bet = bet;
        scratchData.amount = amount;
        scratchData.cumulation = cumulation;
        scratchData.totalPrize = totalPrize;
        scratchData.prizeType = prizeType;
        scratchData.scratchPrize = scratchPrize;
        if (betDataDic.ContainsKey(bet))
        {
            betDataDic[bet] = scratchData;
        }
        else
        {
            betDataDic.Add(bet, scratchData);
            betBuffer.Add(bet);
        }
    }

    public ScratchBetData getBetData(uint bet)
    {
        if (!betDataDic.ContainsKey(bet)) return null;
        return betDataDic[bet];
    }

    public void updateBetData(uint bet, int amount, int cumulation)
    {
        // Bets that were never set are ignored.
        if (!betDataDic.ContainsKey(bet)) return;
        ScratchBetData scratchData = betDataDic[bet];
        scratchData.amount = amount;
        scratchData.cumulation= cumulation;
        betDataDic[bet] = scratchData;
    }

    /// <summary>
    /// 得到獎金
    /// </summary>
    /// <param name="bet"></param>
    /// <returns></returns>
    public double[] getPrize(uint bet)
    {
        if (!betDataDic.ContainsKey(bet)) return null;
        ScratchBetData scratchData = betDataDic[bet];
        return scratchData.scratchPrize;
    }

    public double getPrize(uint bet, int type)
    {
        // Type 0 always yields 0, and the first matching type wins. With `prizeType` {3, 5} and
        // `scratchPrize` {100, 500}, type 5 returns 500; an unknown bet or type returns 0.
        if (type == 0 || !betDataDic.ContainsKey(bet)) return 0;
        ScratchBetData scratchData = betDataDic[bet];
        for (int i = 0; i < scratchData.totalPrize; i++)
        {
            if (scratchData.prizeType[i] == type)
            {
                return scratchData.scratchPrize[i];
            }
        }
        return 0;
    }


    /// <summary>
    /// 依特定獎金額回傳刮刮類型
    /// </summary>
    /// <param name="bet"></param>
    /// <param name="pirze"></param>
    /// <returns></returns>
    public int getPrizeType(uint bet, double pirze)
    {
        // Matches the amount by exact double equality, so with the table above 500 returns type 5.
        // A zero prize or no match returns 0.
        if (pirze == 0 || !betDataDic.ContainsKey(bet)) return 0;
        ScratchBetData scratchData = betDataDic[bet];
        for (int i = 0; i < scratchData.totalPrize; i++)
        {
            if (scratchData.scratchPrize[i] == pirze)
            {
                return scratchData.prizeType[i];
            }
        }
        return 0;
    }

    public void clear()
    {
        // Both collections are cleared together so that the list and the dictionary stay in step.
        betBuffer.Clear();
        betDataDic.Clear();
    }
}

public class scratchResultData
{
    public int id; // 刮刮卡編號
    public uint bet;
    public int amount;
    public int cumulation; // 累積狀態
    public int freeNum;
    public int totalPrize; // 總形狀類型
    public int[] prizeType; // 形狀類型
}
