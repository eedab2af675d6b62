/*
 * Sets up the classic slot scene in Awake. It registers itself as the current proc and creates the
 * top bar, side bar and classic menu. For each seat object it finds the manager and the effect,
 * and gives each plate the start layout or a zeroed one. The betting methods act only when the
 * player holds a valid seat, and they refresh the menu's totals; onSpin sends those values. Spin
 * results and display resets from the proc manager go to the seat's manager. A named coroutine
 * closes messages during auto spin.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Scene script of the classic slots (game 14): one cs_classic_manager and one cs_classic_effect
/// per seat under _classic_game, the classic menu, betting (bet level, coins 1..MAX_COIN, the
/// machine's lines) and the spin results that cs_classic_control passes through the proc
/// manager.
/// </summary>
public class cs_classic_main : cs_proc_base
{
    public const int MAX_COIN = 3;

    /// <summary>
    /// Set in Awake and cleared in V_Destroy.
    /// </summary>
    private static cs_classic_main _instance = null;
    /// <summary>Null outside the classic scene; the message windows test for that.</summary>
    public static cs_classic_main getInstance { get { return _instance; } }

    /// <summary>The seat objects of the scene, one per seat.</summary>
    public GameObject[] _classic_game;

    private cs_classic_manager[] _managers;
    private cs_classic_effect[] _effects;
    private cs_ngui_classic_menu _cs_ngui_classic_menu = null;
    private PanelTopBarControl _cs_ngui_top_bar = null;
    private cs_ngui_side_bar _cs_ngui_side_bar = null;
    private cs_ngui_paytable _cs_ngui_paytable = null;
    private cs_slots_machine_config _machineConfig;
    private cs_player_self_data _playerSelfData;
    private GameObject _spine_jp;
    private int _current_bet_index = 0;
    private int _current_coin_num = 1;
    private int _current_line_num = 1;
    private int _slot_id;

    public int Current_bet_index { get { return _current_bet_index; } }
    public int CurrentCoinNum { get { return _current_coin_num; } }

    private void Awake()
    {
        // HOTween is initialised here, and V_Destroy kills every tween.
        Holoville.HOTween.HOTween.Init(true, true, true);
        _instance = this;
        // Registering as objProcNow is how the proc manager finds this scene for setSpinInfo and
        // initDisplayInfo.
        cs_main.getInstance.getPM.objProcNow = this;
        _playerSelfData = cs_player_self_data.getInstance;
        _machineConfig = cs_main.getInstance.getCsClassic.getMachineConfig;
        _slot_id = cs_xml_data.getInstance.getSlotID((int)_playerSelfData.table_Info.getBetID());
        // Without a machine config one line is used, and a max_bet_line below 1 is raised to 1.
        _current_line_num = (_machineConfig != null) ? Mathf.Max(1, _machineConfig.max_bet_line) : 1;

        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show();
        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);
        _cs_ngui_classic_menu = new cs_ngui_classic_menu(_slot_id);
        _cs_ngui_classic_menu.create("panel_classic_menu", true);

        // A missing seat array gives zero seats, so every seat index check fails.
        int seats = (_classic_game != null) ? _classic_game.Length : 0;
        _managers = new cs_classic_manager[seats];
        _effects = new cs_classic_effect[seats];
        cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;
        // The plate prefab comes from the game asset bundle; without a bundle manager, no plate is
        // set up.
        GameObject plate = (am != null) ? am.GameBundle.GetGameObject(SlotRequest.Key.plate.ToString()) : null;
        for (int seat = 0; seat < seats; seat++)
        {
            _managers[seat] = _classic_game[seat].GetComponentInChildren<cs_classic_manager>();
            _effects[seat] = _classic_game[seat].GetComponentInChildren<cs_classic_effect>();
            // Effects are initialised even for seats that have no manager.
            if (_effects[seat] != null)
                _effects[seat].init();
            // A seat without a manager is skipped but keeps its place in the arrays, so indexes
            // stay equal to seat numbers.
            if (_managers[seat] == null)
                continue;
            _managers[seat].seatID = seat;
            _managers[seat].bindSlotPrizeManager();
            int[] layout = null;
            // The start layout is looked up by seat, and a missing entry leaves layout null.
            if (cs_main.getInstance.getCsClassic.getStartLayout != null)
                cs_main.getInstance.getCsClassic.getStartLayout.TryGetValue(seat, out layout);
            if (plate != null)
                _managers[seat].initPlate(plate, layout ?? new int[_managers[seat]._width * _managers[seat]._height]);
        }
        _spine_jp = GameObject.Find("spine_jp");
        // The jackpot spine starts hidden until ShowSpineJP is called.
        if (_spine_jp != null)
            _spine_jp.SetActive(false);
    }

    protected override void V_Start()
    {
        // The top bar takes the player's level (1000) and money (1001) from PlayInfoSubject, as in
        // the video slots.
        PlayInfoSubject.Instance.SubjectNotify(1000, new ArrayList { _playerSelfData.net_id, _playerSelfData.full_show_info.main_level, 0 });
        PlayInfoSubject.Instance.SubjectNotify(1001, new ArrayList { _playerSelfData.net_id, _playerSelfData.full_show_info.money });
        // Without bet levels betValue would index an empty buffer, so the menu is not refreshed.
        if (_machineConfig == null || _machineConfig.bet_buffer == null || _machineConfig.bet_buffer.Length == 0)
            return;
        refreshMenu();
    }

    protected override void V_Destroy()
    {
        // The player stands up before the scene's panels are destroyed.
        cs_main.getInstance.getCsClassic.selfStandUp();
        _cs_ngui_classic_menu.destroy();
        _cs_ngui_top_bar.Destroy();
        _cs_ngui_side_bar.destroy();
        // The paytable exists only if showPaytable was called.
        if (_cs_ngui_paytable != null)
            _cs_ngui_paytable.destroy();
        cs_main.getInstance.getCsMM.checkClearMessage();
        Holoville.HOTween.HOTween.Kill();
        cs_main.getInstance.getActivityMng.DestoryActivityUI();
        _instance = null;
    }

    public override void onSvrConnectSuccess()
    {
        cs_net_sender.getInstance.sendLogin();
        // After a reconnect, a pending move to the lobby goes through the loading scene.
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
            cs_main.getInstance.getPM.runScene("loadScene");
    }

    #region betting
    /// <summary>
    /// Needs a non-null config with a non-empty bet_buffer, indexed by the current bet index.
    /// </summary>
    private int betValue { get { return (int)_machineConfig.bet_buffer[_current_bet_index]; } }

    private void refreshMenu()
    {
        _cs_ngui_classic_menu.setBetNum(betValue);
        _cs_ngui_classic_menu.setLineNum(_current_line_num);
        _cs_ngui_classic_menu.setCoinNum(_current_coin_num);
        // The total is bet times lines times coins, so bet 100 with 25 lines and 3 coins gives
        // 7500.
        _cs_ngui_classic_menu.setTotalNum(betValue * _current_line_num * _current_coin_num);
    }

    /// <summary>
    /// A seat id of -1, or any value past the seat count, counts as not seated, which blocks
    /// betting and spinning.
    /// </summary>
    private bool seated { get { int seat = _playerSelfData.SeatID; return seat >= 0 && seat < _managers.Length; } }

    public void onSpin(bool auto, bool fastspin)
    {
        if (!seated)
            return;
        cs_net_sender_slots.getInstance.sendSpin(_current_line_num, betValue, _current_coin_num, auto, fastspin);
    }

    /// <summary>The next bet; past the last one it wraps to the first.</summary>
    public void upBetNumber()
    {
        if (!seated)
            return;
        // With 4 bets, index 3 goes to 0.
        _current_bet_index = (_current_bet_index + 1) % _machineConfig.bet_buffer.Length;
        refreshMenu();
    }

    public void downBetNumber()
    {
        if (!seated)
            return;
        // Adding the length before the modulo keeps the result non-negative, so with 4 bets index
        // 0 goes to 3.
        _current_bet_index = (_current_bet_index + _machineConfig.bet_buffer.Length - 1) % _machineConfig.bet_buffer.Length;
        refreshMenu();
    }

    public void goBetNumber(int targetBet)
    {
        if (!seated)
            return;
        // Targets out of range are clamped to the first or last bet.
        _current_bet_index = Mathf.Clamp(targetBet, 0, _machineConfig.bet_buffer.Length - 1);
        refreshMenu();
    }

    /// <summary>All the machine's lines.</summary>
    public void maxLineNumber()
    {
        if (!seated)
            return;
        _current_line_num = Mathf.Max(1, _machineConfig.max_bet_line);
        refreshMenu();
    }

    /// <summary>One coin more (back to 1 after MAX_COIN), or straight to MAX_COIN.</summary>
    public void upCoinNumber(bool max)
    {
        if (!seated)
            return;
        // With MAX_COIN at 3, the coin count cycles 1, 2, 3, 1.
        _current_coin_num = max ? MAX_COIN : (_current_coin_num % MAX_COIN) + 1;
        refreshMenu();
    }

    public void showPaytable()
    {
        // The paytable is created on first use and then reused.
        if (_cs_ngui_paytable == null)
        {
            _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);
            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
        }
        _cs_ngui_paytable.visible = true;
        _cs_ngui_paytable.showSlotDownloadInfoImage(_slot_id);
    }
    #endregion

    #region spin results (ref: cs_main.getPM)
    public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin)
    {
        // Results for unknown seats or seats without a manager are dropped.
        if (seat_id < 0 || seat_id >= _managers.Length || _managers[seat_id] == null)
            return;
        _managers[seat_id].runSlot(slots_result_data, free_spin);
        // Only the player's own seat resets the menu's win amount to 0.
        if (seat_id == _playerSelfData.SeatID)
            _cs_ngui_classic_menu.setWinNum(0);
    }

    public override void initDisplayInfo(int seat_id)
    {
        if (seat_id >= 0 && seat_id < _managers.Length && _managers[seat_id] != null)
            _managers[seat_id].initSlotState(0);
        // Effects are cleared even when the seat has no manager, since effect() guards bad seats.
        destroyAllEffect(seat_id);
    }

    public void ShowSpineJP()
    {
        if (_spine_jp != null)
            _spine_jp.SetActive(true);
    }

    public void HideSpineJP()
    {
        if (_spine_jp != null)
            _spine_jp.SetActive(false);
    }
    #endregion

    #region effects of a seat (cs_classic_effect)
    private cs_classic_effect effect(int seat)
    {
        // Seats out of range give null, which the wrappers below skip.
        return (seat >= 0 && seat < _effects.Length) ? _effects[seat] : null;
    }

    public void createEffect(int seat, int target, int type) { if (effect(seat) != null) effect(seat).createEffect(target, type); }
    public void createSingleEffect(int seat, int target, int type) { if (effect(seat) != null) effect(seat).createSingleEffect(target, type); }
    public void showEffect(int seat, int target, int type) { if (effect(seat) != null) effect(seat).showEffect(target, type); }
    public void destroyEffect(int seat, int target, int type) { if (effect(seat) != null) effect(seat).destroyEffect(target, type); }
    public void destroyAllEffect(int seat) { if (effect(seat) != null) effect(seat).destroyAllEffect(); }
    #endregion

    #region auto spin message skip
    /// <summary>
    /// The id of the message being timed, where 0 means none.
    /// </summary>
    private int _autoSpinSkipID = 0;

    /// <summary>
    /// A message (id) appeared (enable) or went away. While auto spin and message skipping are
    /// on, a shown message is closed after the skip time.
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        if (!enable)
        {
            // Only the removal of the timed message stops the timer; other messages going away
            // leave it running.
            if (_autoSpinSkipID == _ID)
            {
                // Stopping by name matches the string-started coroutine below.
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;
            }
            return;
        }
        // A new message replaces any timer that is running.
        if (_autoSpinSkipID != 0)
            StopCoroutine("callbackAutoSpinSkipMsg");
        // The timer starts only when auto spin is on, skipping is enabled and the skip time is
        // positive.
        if (cs_main.getInstance.getCsClassic.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0f)
        {
            _autoSpinSkipID = _ID;
            StartCoroutine("callbackAutoSpinSkipMsg");
        }
    }

    private IEnumerator callbackAutoSpinSkipMsg()
    {
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);
        // The settings are checked again after the wait, since auto spin may have been turned off
        // in the meantime.
        if (cs_main.getInstance.getCsClassic.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
        {
            // Only a current message that implements the auto-spin-skip interface gets
            // checkAutoSpinSkip.
            cs_ngui_message_autospinskip_interface msg = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
            if (msg != null)
                msg.checkAutoSpinSkip();
        }
        // Cleared whether or not a message was handled.
        _autoSpinSkipID = 0;
    }
    #endregion
}
