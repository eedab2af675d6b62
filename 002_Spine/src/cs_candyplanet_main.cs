/*
 * Sets up the candy planet slot scene on top of cs_slot_main. It supplies the game control and
 * machine config, creates its own other-menu, turns auto spin off at start and loads no prizes.
 * setSpinInfo copies the local player's bet and line settings into the menu and runs the reels for
 * the seat. It also adds a check that the balance covers 20 bets, saves reconnect data when the
 * connection closes, and schedules message auto-skips through a coroutine keyed by
 * _autoSpinSkipID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_candyplanet_main : cs_slot_main {

    /// <summary>
    /// Holds the free_spin flag of the local player's last spin, set in setSpinInfo and cleared in
    /// AwakeEndOtherSet.
    /// </summary>
    bool _bLastIsFreeSin;

    protected override cs_game_control getGameControl()
    {
        return cs_main.getInstance.getCsCandyplanet;
    }

    protected override cs_slots_machine_config getMachinConfig()
    {
        return _game_control.getMachineConfig;
    }

    protected override void CreateOtherMenu()
    {
        _cs_ngui_slot_other_menu = new cs_ngui_candyplanet_other_menu();
        _cs_ngui_slot_other_menu.create(DefNguiNameID.CANDYPLANET_OTHER_MENU, true);
    }

    protected override void AwakeEndOtherSet()
    {
        _bLastIsFreeSin = false;
    }

    protected override void initGameControlAutoSpin()
    {
        _game_control.isAutoSpin = false;
        _game_control.AutoSpinSwitch = false;
    }


    #region LoadPrize
    protected override void LoadPrize()
    {
    }
    #endregion

    public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin = false)
    {
        if (seat_id == _playerSelfData.SeatID)
        {
            // Finds the bet index that matches the result's per-line bet. With duplicates the last
            // match wins; with no match the previous index is kept.
            for (int index = 0; index < _machineConfig.bet_buffer.Length; index++)
            {
                if (_machineConfig.bet_buffer[index] == slots_result_data.play_bet)
                {
                    _current_bet_index = index;
                }
            }
            _cs_ngui_slot_menu.setBetNum((int)slots_result_data.play_bet);
            _current_line_num = slots_result_data.play_line;
            _cs_ngui_slot_menu.setLineNum(_current_line_num);
            // setTotalNum receives play_bet unchanged, the same value passed to setBetNum.
            _cs_ngui_slot_menu.setTotalNum((int)slots_result_data.play_bet);

            // Combo spins keep the win display; every other spin clears it to 0.
            if (!combo_spin)
                _cs_ngui_slot_menu.setWinNum(0);

            _bLastIsFreeSin = free_spin;
        }

        // Other seats' reels run only while other players are shown.
        if (_isShowOtherPlayer || seat_id == _playerSelfData.SeatID)
        {
            _cs_slot_manager[seat_id].runSlot(slots_result_data, free_spin, combo_spin);
        }
    }

    protected override string GetOtherMaskPrefabName(int slot_id)
    {
        return string.Empty;
    }

    /// <summary>
    /// Allows a bet only when the balance divided by the bet, truncated to int, is at least 20. For
    /// example, money 1900 with bet 100 gives 19: message 2031 is queued with the arguments 20 and
    /// the bet, and false is returned.
    /// </summary>
    protected override bool checkSafeBettingStandard(uint bet_value)
    {
        int nowbet = (int)bet_value;
        int nowtimes = (int)(_playerSelfData.full_show_info.money / nowbet);

        if (nowtimes < 20)
        {
            ArrayList param = new ArrayList();
            param.Add(0);
            param.Add(2031);
            param.Add(true);
            param.Add(new object[] { 20, bet_value });
            cs_main.getInstance.getCsMM.addMessage(1, param, MsgUniqueType.TOURNAMENT);
            return false;
        }
        return true;
    }

    public override void onSvrConnectClose(bool is_client_drive)
    {
        // The reconnect target is saved only while reconnect is still allowed (free spins turn it
        // off). The auto-spin and slot settings are saved every time, as cs_slot_main saves them;
        // they are read back only when a reconnect is enabled.
        cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
        if (reconnect_data != null && reconnect_data.isEnableReConnect)//斷線重連
        {
            reconnect_data.EnableReConnect(_game_id, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
        }

        reconnect_data.saveReConnectAutoSpin(_game_control.AutoSpinSwitch, _game_control.autoSpinCount);
        reconnect_data.saveSlotData(_current_line_num, _current_bet_index, (int)SlotControlType.NORMAL, true);
    }

    public override void OnFinishWinMessage()
    {
        // Iterates seats 0..4, the same range the control's packet handlers accept.
        for (int index = 0; index < 5; index++)
        {
            _cs_slot_manager[index].doAfterWinMessage();
        }
    }

    /// <summary>
    /// Disabling cancels the pending skip only when it belongs to this id. Enabling first stops any
    /// pending skip, then always schedules id 19. Other ids are scheduled only when auto spin and
    /// message skipping are on and the skip time is positive.
    /// </summary>
    public override void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        if (!enable)
        {
            if (_autoSpinSkipID == _ID)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;
            }
            return;
        }

        if (_autoSpinSkipID != 0) StopCoroutine("callbackAutoSpinSkipMsg");

        if (isAutoSkipAtNormal(_ID))
        {
            _autoSpinSkipID = _ID;
            StartCoroutine("callbackAutoSpinSkipMsg");
        }
        else if (_game_control.AutoSpinSwitch && _game_control.isAutoSpinSkipMsg)
        {
            if (_game_control.autoSpinSkipTime > 0f)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }
        }
    }

    private bool isAutoSkipAtNormal(int id)
    {
        if (id == 19)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Waits 3 seconds for id 19, otherwise for the configured skip time. After the wait, id 19 is
    /// skipped regardless of auto-spin state; other ids are skipped only if auto spin and skipping
    /// are still on. Each known id maps to a second message id for checkAutoSpinSkipMessage, and
    /// unknown ids do nothing. _autoSpinSkipID is cleared on every exit path.
    /// </summary>
    protected override IEnumerator callbackAutoSpinSkipMsg()
    {
        if (_autoSpinSkipID == 19)
        {//最多停留3秒
            yield return new WaitForSeconds(3f);
        }
        else
        {
            if (_game_control.autoSpinSkipTime <= 0f)
            {
                _autoSpinSkipID = 0;
                yield break;
            }
            yield return new WaitForSeconds(_game_control.autoSpinSkipTime);
        }


        if (isAutoSkipAtNormal(_autoSpinSkipID))
        {//特定ID無視不跳
        }
        else if (!_game_control.AutoSpinSwitch || !_game_control.isAutoSpinSkipMsg)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        switch (_autoSpinSkipID)
        {
            case 1:
                checkAutoSpinSkipMessage(_autoSpinSkipID, 61);
                break;
            case 2:
                checkAutoSpinSkipMessage(_autoSpinSkipID, 65);
                break;
            case 3:
                checkAutoSpinSkipMessage(_autoSpinSkipID, 62);
                break;
            case 4:
                checkAutoSpinSkipMessage(_autoSpinSkipID, 60);
                break;
            case 9:
                checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
                break;
            case 5:
                checkAutoSpinSkipMessage(_autoSpinSkipID, 66);
                break;
            case 19:
                checkAutoSpinSkipMessage(_autoSpinSkipID, 125);
                break;
        }
        _autoSpinSkipID = 0;
        yield break;
    }

}
