using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

/// <summary>
/// Scratch card data of the session: the lobby list, the prize table of the joined card, the
/// last result, and the auto-play state the scratch scene counts. cs_main hands the SCRATCH_*
/// packets to the methods below.
/// </summary>
public class cs_scratch_control
{
    private int _quickPlayID = -1;
    /// <summary>A card to open directly when the scratch scene starts; -1 for none.</summary>
    public int QuickPlayID { get { return _quickPlayID; } set { _quickPlayID = value; } }

    public bool AutoSpinSwitch = false;
    public bool isAutoSpin = false;
    public int AutoSpinTimer = 0;
    /// <summary>Fixed steps between two automatic cards.</summary>
    public int AutoSpinDelayFrame = 50;

    private scratchLobbyData _lobbyData = new scratchLobbyData();
    private scratchInGameData _inGameData = new scratchInGameData();
    private scratchResultData _resultData = null;

    public scratchInGameData getScratchInGameData { get { return _inGameData; } }
    public scratchResultData getScratchResultData { get { return _resultData; } }

    private static cs_scratch_main main { get { return cs_main.getInstance.getPM.scene_name == "_InGameScratch" ? cs_scratch_main.getInstance : null; } }

    /// <summary>
    /// GETALLINFO: i32 count, then per card i32 id, i32 owned, f64 top prize, f64 price.
    /// </summary>
    public void setScratchLobbyData(FlashResponseBase prt)
    {
        int count = prt.readInt();
        _lobbyData.lobbyTotalNum = count;
        _lobbyData.lobbyAllScratchID = new int[count];
        _lobbyData.lobbyAllScratchOwn = new int[count];
        _lobbyData.lobbyAllScratchMaxprize = new double[count];
        _lobbyData.lobbyAllSalePrice = new double[count];
        for (int i = 0; i < count; i++)
        {
            _lobbyData.lobbyAllScratchID[i] = prt.readInt();
            _lobbyData.lobbyAllScratchOwn[i] = prt.readInt();
            _lobbyData.lobbyAllScratchMaxprize[i] = prt.readDouble();
            _lobbyData.lobbyAllSalePrice[i] = prt.readDouble();
            // The hall's card of this id shows what it is sold at (GameTableDatas: id, owned, top prize, price).
            LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.NotifyKind_ScratchInfo, new ArrayList { _lobbyData.lobbyAllScratchID[i],
                _lobbyData.lobbyAllScratchOwn[i], _lobbyData.lobbyAllScratchMaxprize[i], _lobbyData.lobbyAllSalePrice[i] });
        }
        if (main != null)
            main.setScratchLobbyData(_lobbyData);
    }

    /// <summary>
    /// JOIN: i32 card id, u8 bet count, then per bet u32 bet, i32 owned, i32 bonus progress, u8
    /// prize count and per prize u8 type, f64 prize.
    /// </summary>
    public void joinScratch(FlashResponseBase prt)
    {
        _inGameData = new scratchInGameData();
        _inGameData.scratchID = prt.readInt();
        int bet_count = prt.readUnsignedByte();
        for (int i = 0; i < bet_count; i++)
        {
            uint bet = prt.readUint();
            int amount = prt.readInt();
            int cumulation = prt.readInt();
            int prize_count = prt.readUnsignedByte();
            int[] types = new int[prize_count];
            double[] prizes = new double[prize_count];
            for (int j = 0; j < prize_count; j++)
            {
                types[j] = prt.readUnsignedByte();
                prizes[j] = prt.readDouble();
            }
            _inGameData.setBetData(bet, amount, cumulation, prize_count, types, prizes);
        }
        _inGameData.totalBet = _inGameData.betBuffer.Count;
        _resultData = null;
        if (main != null)
            main.setScratchData(_inGameData);
    }

    /// <summary>LEAVE: the card was left; the scene goes back to its card list.</summary>
    public void leaveScratch(FlashResponseBase prt)
    {
        _resultData = null;
        AutoSpinSwitch = false;
        isAutoSpin = false;
        if (main != null)
            main.goScratchLobby();
    }

    /// <summary>
    /// RESULT: i32 card id, u32 bet, i32 owned, i32 bonus progress, i32 free cards, u8 prize
    /// count, count×u8 prize types.
    /// </summary>
    public void scratchResult(FlashResponseBase prt)
    {
        scratchResultData result = new scratchResultData();
        result.id = prt.readInt();
        result.bet = prt.readUint();
        result.amount = prt.readInt();
        result.cumulation = prt.readInt();
        result.freeNum = prt.readInt();
        result.totalPrize = prt.readUnsignedByte();
        result.prizeType = new int[result.totalPrize];
        for (int i = 0; i < result.totalPrize; i++)
            result.prizeType[i] = prt.readUnsignedByte();
        _resultData = result;
        _inGameData.updateBetData(result.bet, result.amount, result.cumulation);
        if (main != null)
            main.setScratchRusult();
    }

    /// <summary>CLAIM: f64 the prize paid for the card.</summary>
    public void scratchClaim(FlashResponseBase prt)
    {
        double win = prt.readDouble();
        if (GameConfig.DEBUG)
            Debug.Log("scratch claim : " + win);
    }

    /// <summary>INFO: i32 card id, u32 bet, i32 owned, i32 bonus progress.</summary>
    public void scratchInfo(FlashResponseBase prt)
    {
        int id = prt.readInt();
        uint bet = prt.readUint();
        int amount = prt.readInt();
        int cumulation = prt.readInt();
        if (id == _inGameData.scratchID)
            _inGameData.updateBetData(bet, amount, cumulation);
        if (main != null)
            main.updateScratchNum(id, amount, cumulation);
    }

    /// <summary>UPDATEREMAIN: i32 count, then per card i32 id, i32 owned.</summary>
    public void scratchUpdateRemain(FlashResponseBase prt)
    {
        int count = prt.readInt();
        for (int i = 0; i < count; i++)
        {
            int id = prt.readInt();
            int own = prt.readInt();
            for (int j = 0; j < _lobbyData.lobbyTotalNum; j++)
            {
                if (_lobbyData.lobbyAllScratchID[j] == id)
                    _lobbyData.lobbyAllScratchOwn[j] = own;
            }
        }
        if (main != null)
            main.setScratchLobbyData(_lobbyData);
    }
}
