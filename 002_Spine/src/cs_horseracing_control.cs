/*
 * Holds per-table state for the horse racing game and turns two server messages into per-round
 * horse placings stored in the RacingData container. Message 98 arrives in pages, each carrying 10
 * rounds of 6 byte-sized horse numbers. Page 1 clears the container first, so paging must start at
 * 1. Message 99 carries the final round's six entries. Other players are kept in a dictionary
 * keyed by network id. Lookups for the local player's id are answered from the self-data singleton
 * instead.
 */
using System.Collections.Generic;

using UnityEngine;
using TcpNet;
using Game.Core.Data;
using Game.Racing;

//遊戲邏輯在這邊
public class cs_horseracing_control : GameControlBase
{
    #region variables
    private bool _is_sitdown = false;
    private int _table_type = 0;

    private bool _is_to_racing = false;
    private bool _isLoop = false;
    private int _quickPlayID = -1;

    /// <summary>
    /// Keyed by net_id. getPlayerData checks the local player's id before reading this map.
    /// </summary>
    private Dictionary<uint, cs_player_data> _horseracing_player_data = new Dictionary<uint, cs_player_data>();

    private int _tournamentID = -1;
    private bool _is_tournament = false;
    private bool _isFromLobby = true;
    private bool _isForeground = true;
    #endregion variables
    #region interface properties
    public cs_horseracing_control(int type) : base(type) { }

    public int QuickPlayID
    {
        get { return _quickPlayID; }
        set { _quickPlayID = value; }
    }
    public bool isSitDown
    {
        get { return _is_sitdown; }
    }
    public int tableType
    {
        get { return _table_type; }
        set { _table_type = value; }
    }
    public bool IsToRacing
    {
        get { return _is_to_racing; }
        set { _is_to_racing = value; }
    }
    public bool IsLoop
    {
        get { return _isLoop; }
        set { _isLoop = value; }
    }
    public int TournamentID
    {
        get { return _tournamentID; }
        set { _tournamentID = value; }
    }
    public bool IsTournament
    {
        get { return _is_tournament; }
        set { _is_tournament = value; }
    }
    public bool IsFromLobby
    {
        get { return _isFromLobby; }
        set { _isFromLobby = value; }
    }
    public bool IsForeground
    {
        get { return _isForeground; }
        set { _isForeground = value; }
    }
    #endregion interface properties

    /// <summary>
    /// Resets the seat, room-change and tournament/lobby/foreground flags. It leaves _table_type,
    /// _quickPlayID, _is_to_racing, _isLoop and the player dictionary as they are.
    /// </summary>
    public override void Initialize()
    {
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        _tournamentID = -1;
        _is_tournament = false;
        _isFromLobby = true;
        _isForeground = true;
    }

    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc(98, new ResponseFun(onSetRacingData));
        SetCallbackFunc(99, new ResponseFun(onSetRacingFinalData));
    }
    //98, 設定每回合當週的各馬名次
    private void onSetRacingData(FlashResponseBase prt)
    {
        // The page number is 1-based. Each page fills rounds (page-1)*10+1 through page*10.
        int _page = prt.readByte();
        if (_page == 1)
        {
            // Only page 1 clears the stored data, so later pages add to what earlier pages wrote.
            DataContainerManager.Instance.GetDataContainer<RacingData>().InitDiffDatas();
        }

        for (int i = 1; i <= 10; i++)
        {
            var _zData = new Dictionary<int, int>();

            // The key is the read position 1..6 and the value is the horse number byte at that
            // position.
            for (int j = 1; j <= 6; j++)
            {
                int _horsenum = prt.readByte();
                _zData.Add(j, _horsenum);
            }

            // Example: page 2 with i = 3 gives 3 + (2 - 1) * 10 = 13, so this block is stored as
            // round 13.
            int _hadTimes = i + (_page - 1) * 10;
            DataContainerManager.Instance.GetDataContainer<RacingData>().SetDiffZData(_hadTimes, _zData);
        }
    }
    //99, 賽局最後一週的排名
    private void onSetRacingFinalData(FlashResponseBase prt)
    {
        // Same six-byte layout as one round of message 98, stored separately as the final round.
        var _fzData = new Dictionary<int, int>();
        for (int i = 1; i <= 6; i++)
        {
            int _horsenum = prt.readByte();
            _fzData.Add(i, _horsenum);
        }
        DataContainerManager.Instance.GetDataContainer<RacingData>().SetFinalDiffZData(_fzData);
    }

    public void addPlayerData(uint net_id, cs_player_data player_data)
    {
        // A duplicate id replaces the old entry instead of throwing. Debug builds also warn that
        // the previous player was not cleared.
        if (_horseracing_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("其他玩家資訊尚未被清除");
            }
            _horseracing_player_data.Remove(net_id);
        }

        _horseracing_player_data.Add(net_id, player_data);
    }

    public cs_player_data getPlayerData(uint net_id)
    {
        // The local player is matched first, so it never needs an entry in the dictionary.
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if (self_data.net_id == net_id)
        {
            return self_data;
        }
        if (_horseracing_player_data == null)
        {
            Debug.LogError("_horseracing_player_data is null");
            return null;
        }
        // An unknown id logs an error and returns null, so callers must handle null.
        if (!_horseracing_player_data.ContainsKey(net_id))
        {
            Debug.LogError(string.Format("_horseracing_player_data unknow key {0}", net_id));
            return null;
        }
        return _horseracing_player_data[net_id];
    }
}
