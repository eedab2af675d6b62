/*
 * Handles the candy planet slot's server packets for combo free spins and free-spin end, and
 * decodes the spin-result block those packets carry. doMachineComboFreeSpin reads the seat, spin
 * count and multiplier, decodes the result with readPacket_spinResult, passes it to
 * getPM.setSpinInfo as a free combo spin, adds its combo win to the seat's running total and turns
 * off reconnecting. For the local seat it also starts free-spin music and notifies game-state
 * observers. onSvr_doMachineFreeSpinEnd either shows the reward or lets the seat's slot manager
 * clean up, then notifies observers and closes the music volume; other seats only have their
 * free-spin effect closed. Each packet's fields are read one after another in a fixed order, so
 * reads must stay in wire order.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using TcpNet;
using System.Collections;

public class cs_candyplanet_control : cs_game_control
{
    public cs_candyplanet_control(int type)
        : base(type)
    {
    }

    /// <summary>
    /// Reads the seat, the count and the multiplier before the result body. A seat outside 0..4, or
    /// no self-data instance, returns right after the seat byte, and the rest of the packet is not
    /// read.
    /// </summary>
    protected override void doMachineComboFreeSpin(FlashResponseBase prt, bool fastspin)
    {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
        {
            Debug.Log("ComboFreeSpin :" + seat_id);
        }
        if (seat_id < 0 || seat_id >= 5)
        {
            return;
        }

        cs_player_self_data uPlayerSelfData = cs_player_self_data.getInstance;
        if (uPlayerSelfData == null)
        {
            return;
        }

        // The server's count is raised by one before it goes to observers; for example, a received
        // 4 is sent on as 5.
        int num = prt.readInt() + 1;//spin count
        int times = prt.readByte();//倍率

        // The decoded result is stored per seat, so the total-win step below reads the same data
        // that setSpinInfo received. Both true flags mark it as a free spin and a combo spin.
        _slots_result_data[seat_id] = readPacket_spinResult(prt, fastspin, 0);
        cs_main.getInstance.getPM.setSpinInfo(seat_id, _slots_result_data[seat_id], true, true);

        ArrayList param = new ArrayList();

        param.Add(seat_id);//seatID
        param.Add(num);//spinCount

        // Only the local player's seat changes the music and raises event 1154 with [seat, count].
        // For other seats the reels still run and the total still grows.
        if (seat_id == uPlayerSelfData.SeatID)
        {
            _is_spin = true;

            // Free-spin background music plays only when that track is available, but the volume
            // is opened in either case.
            if (cs_main.getInstance.getCsAudioM.hasMusic((int)AudioInfos.BGFREESPIN))
            {
                cs_main.getInstance.getCsAudioM.playBGMusic((int)AudioInfos.BGFREESPIN);
            }

            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
            GameStateSubject.Instance.SubjectNotify(1154, param);
        }

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id]);
        }
        // The running total grows across the seat's combo spins and is not reset here. For
        // example, 100 already won plus a comboTotalWinMoney of 40 gives 140.
        _result_total_win[seat_id] += _slots_result_data[seat_id].comboTotalWinMoney;//tota money始終將贏得金額加上
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].comboTotalWinMoney + " = "
                + _result_total_win[seat_id]);
        }

        //進入freespin不可以再重新連線
        cs_main.getInstance.getReConnectData.DisableReConnect();
    }

    /// <summary>
    /// Reads the seat, the total game count and the total reward. For the local seat, a reward or a
    /// clean-up path runs, then event 1004 is raised with the seat and the background music volume
    /// is closed.
    /// </summary>
    public override void onSvr_doMachineFreeSpinEnd(FlashResponseBase prt)
    {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
        {
            Debug.Log("FreeSpinEnd :" + seat_id);
        }
        if (seat_id < 0 || seat_id >= 5)
        {
            return;
        }

        cs_player_self_data uPlayerSelfData = cs_player_self_data.getInstance;
        if (uPlayerSelfData == null)
        {
            return;
        }

        int total_num = prt.readInt();//總game次數
        double total_money = prt.readDouble();//slot reward

        if (seat_id == uPlayerSelfData.SeatID)
        {
            // A total of zero or less skips the reward notice, the sound and message 125, and
            // takes the leaving path.
            if (total_money > 0)
            {
                PlayInfoSubject.Instance.SubjectNotify(1002, new ArrayList { total_money });
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_free_spin_end", false);

                ArrayList good_luck_param = new ArrayList();
                good_luck_param.Add(total_num);
                good_luck_param.Add(total_money);
                cs_main.getInstance.getCsMM.addMessage(125, good_luck_param, MsgUniqueType.NORMAL);

                if (GameConfig.DEBUG)
                {
                    Debug.Log("player free spin end show :" + total_money);
                }
            }
            else
            {
                // The loop only acts on the index equal to seat_id, so exactly one manager is
                // called when the seat is inside the array.
                cs_slot_manager[] csSManager = cs_slot_main.getInstance.getCsSlotManagers;
                for (int indexID = 0; indexID < csSManager.Length; indexID++)
                {
                    if (indexID == seat_id)
                    {
                        csSManager[indexID].doBeforeLeaving();
                    }
                }
            }

            ArrayList param = new ArrayList();
            param.Add(seat_id);
            GameStateSubject.Instance.SubjectNotify(1004, param);

            cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
        }
        else
        {
            // Other seats only close their free-spin effect, and only when the slot main instance
            // exists.
            if (cs_slot_main.getInstance != null)
            {
                // Force closing free_spin item
                cs_slot_main.getInstance.closeFreeSpinEffect(seat_id);
            }
        }
    }

    /// <summary>
    /// Decodes one spin result in wire order: bet, lines, multiplier, symbol grid, line win, combo
    /// total, special event, bonus and scatter flags, win lines, optional scatter block, optional
    /// bonus grid, then show entries. Optional blocks are read only when their flag is set. The
    /// remain field is always set to 0, whatever argument is passed.
    /// </summary>
    protected override cs_slots_result_data readPacket_spinResult(FlashResponseBase prt, bool isfastspin, int remain = 0)
    {
        // Needs cs_player_self_data.getInstance to be non-null, because table_Info is read without
        // a check.
        uint bet_id = cs_player_self_data.getInstance.table_Info.getBetID();

        int slot_id = cs_xml_data.getInstance.getSlotID((int)bet_id);//slot id
        int machinetype = cs_xml_data.getInstance.getSlotMachineType(slot_id);

        cs_slots_result_data slots_result_data = new cs_slots_result_data();

        slots_result_data.remain = 0;
        slots_result_data.fastspin = isfastspin;

        slots_result_data.play_bet = prt.readUint();//金額--單線下注金額
        if (GameConfig.DEBUG)
        {
            Debug.Log("單線下注金額 : " + slots_result_data.play_bet);
        }

        slots_result_data.play_line = prt.readByte();//線數
        if (GameConfig.DEBUG)
        {
            Debug.Log("下注線數 : " + slots_result_data.play_line);
        }

        slots_result_data.play_mul = prt.readByte();//金額倍數
        if (GameConfig.DEBUG)
        {
            Debug.Log("下注金額倍率 : " + slots_result_data.play_mul);
        }

        int symbol_size = prt.readByte();//symbol size
        if (GameConfig.DEBUG)
        {
            Debug.Log("symbol_size : " + symbol_size);
        }


        // The grid length comes from the packet's size byte, and each symbol is one byte.
        slots_result_data.source_symbol_types = new int[symbol_size];
        string show_str = string.Empty;
        for (int index = 0; index < symbol_size; index++)
        {
            slots_result_data.source_symbol_types[index] = prt.readByte();
            show_str += string.Format(" {0}", slots_result_data.source_symbol_types[index]);
        }
        if (GameConfig.DEBUG)
        {
            Debug.Log(show_str);
        }

        slots_result_data.win_line_value = prt.readDouble();//連線分數
        if (GameConfig.DEBUG)
        {
            Debug.Log("連線贏得金額 : " + slots_result_data.win_line_value);
        }

        slots_result_data.comboTotalWinMoney = prt.readDouble();//combotatal分數

        slots_result_data.special_event = prt.readByte();//特殊事件
        if (GameConfig.DEBUG)
        {
            Debug.Log("特殊事件 : " + slots_result_data.special_event);
        }

        // Any nonzero byte counts as true, for both bonus and scatter.
        slots_result_data.bonus = (prt.readByte() == 0) ? false : true;//bonus
        if (GameConfig.DEBUG)
        {
            Debug.Log("有沒有 Bonus : " + slots_result_data.bonus);
        }

        slots_result_data.scatter = (prt.readByte() == 0) ? false : true;//scatter
        if (GameConfig.DEBUG)
        {
            Debug.Log("有沒有 Scatter : " + slots_result_data.scatter);
        }

        slots_result_data.win_line_number = prt.readByte();
        int num = slots_result_data.win_line_number;
        if (GameConfig.DEBUG)
        {
            Debug.Log("中獎線資訊,中了 : " + num);
        }
        // Each win-line record holds a line id byte, a symbol byte, a uint payout, then a count
        // byte followed by that many location bytes.
        slots_result_data.win_line_datas = new SlotsWinLineData[num];

        string show_str1 = string.Empty;
        for (int index = 0; index < num; index++)
        {
            SlotsWinLineData win_line_data = new SlotsWinLineData();

            win_line_data.win_line_id = prt.readByte();//線的位置
            win_line_data.win_symbol = prt.readByte();//symbol 種類
            show_str1 += string.Format("line {0} :", win_line_data.win_line_id);
            win_line_data.win_payout = prt.readUint();//中獎金額
            win_line_data.win_symbol_number = prt.readByte();
            win_line_data.win_locIDs = new int[win_line_data.win_symbol_number];
            for (int index2 = 0; index2 < win_line_data.win_symbol_number; index2++)
            {
                win_line_data.win_locIDs[index2] = prt.readByte();
                show_str1 += string.Format(" {0}", win_line_data.win_locIDs[index2]);
            }

            slots_result_data.win_line_datas[index] = win_line_data;
            if (GameConfig.DEBUG)
            {
                Debug.Log(show_str1);
            }
            show_str1 = string.Empty;
        }

        // The scatter block is present only when the scatter flag is set: a level byte, then a
        // list of locations prefixed by its count.
        if (slots_result_data.scatter)
        {
            slots_result_data.win_scatter_data = new SlotsWinScatterData();
            slots_result_data.win_scatter_data.level = prt.readByte();
            int _loc_len = prt.readByte();
            slots_result_data.win_scatter_data.loc = new int[_loc_len];
            for (int index = 0; index < _loc_len; ++index)
            {
                slots_result_data.win_scatter_data.loc[index] = prt.readByte();
            }
        }

        // When bonus is set, a second grid with the same symbol_size follows and is stored as
        // source_symbol_types_first.
        if (slots_result_data.bonus)
        {
            slots_result_data.source_symbol_types_first = new int[symbol_size];
            for (int index = 0; index < symbol_size; index++)
            {
                slots_result_data.source_symbol_types_first[index] = prt.readByte();
                show_str += string.Format(" {0}", slots_result_data.source_symbol_types_first[index]);
            }
        }

        // Show entries are a count byte, then for each entry a word type and two long values. With
        // a count of 0, the three arrays are left unassigned.
        slots_result_data.ShowTypeSize = prt.readByte();
        if (slots_result_data.ShowTypeSize > 0)
        {
            slots_result_data.ShowType = new int[slots_result_data.ShowTypeSize];
            slots_result_data.ShowDataA = new long[slots_result_data.ShowTypeSize];
            slots_result_data.ShowDataB = new long[slots_result_data.ShowTypeSize];
            for (int i = 0; i < slots_result_data.ShowTypeSize; ++i)
            {
                slots_result_data.ShowType[i] = prt.readC_WORD();
                slots_result_data.ShowDataA[i] = prt.readC_DWORDLONG();
                slots_result_data.ShowDataB[i] = prt.readC_DWORDLONG();
            }
        }

        return slots_result_data;
    }
}
