/*
 * Shows the other players at a slot table, one info block per seat with face, level, gold and a
 * set of status overlays. The constructor registers the panel with three observable subjects, and
 * V_OnNguiBridge routes each notification by subject kind and notify code to that seat's
 * menu_info. A seat must first be registered through one of the bindFromSeatID variants; until
 * then isContainsKey rejects it and only logs an error. Most game-state codes turn one overlay on
 * and turn most of the others off, and codes that name the local player's seat or net id are
 * skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Panel that owns one menu_info per bound seat; bindGameObject, bindLabel, attachObesrvCb,
/// setOrder and _panelGameObj come from cs_ngui_base.
/// </summary>
public class cs_ngui_slot_other_menu :
    cs_ngui_base
{
    protected GameObject _btn_auto;
    protected UILabel _label_bet;

    /// <summary>
    /// Maps a seat id to that seat's widget bundle. Keys are added only by the bind methods and
    /// this class never removes them, so binding the same seat twice makes Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    protected Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();

    public
    cs_ngui_slot_other_menu()
        : base(false, false)
    {
        // Prefab path kept for the base class; the bind methods look up children such as
        // info_0/PointFace by relative path.
        this._prefabName = "inGame/panel_slot_other_menu";
        this._pixelPerfect = false;

        // V_OnNguiBridge branches on the subject kinds PLAYER_INFO, IN_GAME_TABLE and GAME_STATE,
        // and these registrations are what deliver those notifications to it.
        this.attachObesrvCb(InGameTableObs.Instance);
        this.attachObesrvCb(PlayInfoObs.Instance);
        this.attachObesrvCb(GameStateObs.Instance);
    }

    protected override void
    V_Create()
    {
        // Gives the panel the base drawing order once it has been created.
        this.setOrder(DefNguiOrder.BASE);
    }

    /// <summary>
    /// Observer callback. args is an untyped ArrayList whose layout depends on the subject and
    /// notify_kind, so each case casts by position and a wrong boxed type in any slot throws
    /// InvalidCastException. Codes not listed under a subject have no effect.
    /// </summary>
    protected override void
    V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // PLAYER_INFO codes name a player by net id, so the net id is turned into a seat id before
        // the buffer is consulted.
        if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
        {
            switch (notify_kind)
            {
                // Level change: args[0] is the net id, args[1] the new level as uint, args[2] the
                // XP gained as int. The local player's own net id is ignored because this panel
                // only shows the other players.
                case 1000:
                    {
                        uint net_id = (uint)args[0];
                        if (net_id != cs_player_self_data.getInstance.net_id)
                        {
                            // The caller treats -1 as not seated. Because the -1 test comes first
                            // and && short-circuits, an unseated player never reaches
                            // isContainsKey and so produces no error log.
                            int seat_id = this.getSeatIdFromNetId(net_id);
                            if (seat_id != -1 && this.isContainsKey(seat_id))
                            {
                                // The bet id of the local player's table selects the slot id. For
                                // slot 88 the floating XP label is destroyed after 0.5 seconds
                                // through setFastLevel; for any other slot setLevel spawns it
                                // without scheduling a destroy.
                                int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                                int slotId = cs_xml_data.getInstance.getSlotID(betId);
                                if (slotId == 88)
                                    this._info_buf[seat_id].setFastLevel(
                                        (uint)args[1],
                                        (int)args[2],
                                        0.5f);
                                else
                                    this._info_buf[seat_id].setLevel(
                                        (uint)args[1],
                                        (int)args[2]);
                            }
                        }
                    }
                    break;

                // Gold change: args[1] must be boxed as exactly a double, since unboxing a boxed
                // float or long to double throws.
                case 1001:
                    {
                        // Same net-id filtering and seat lookup as the level case above.
                        uint net_id = (uint)args[0];
                        if (net_id != cs_player_self_data.getInstance.net_id)
                        {
                            int seat_id = this.getSeatIdFromNetId(net_id);
                            if (seat_id != -1 && this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].setGold((double)
                                    args[1]);
                            }
                        }
                    }
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE)
        {
            switch (notify_kind)
            {
                // Seat taken: args[0] is the net id and args[1] the seat id. The seat's gold,
                // level and face are filled from the stored player data; the level is written with
                // an added amount of 0, so no floating XP label appears. Nothing happens when
                // getSlotsPlayerData returns null.
                case 1000:
                    {
                        uint net_id = (uint)args[0];
                        int seat_id = (int)args[1];
                        cs_player_data data = this.getSlotsPlayerData(net_id);
                        if (data != null && this.isContainsKey(seat_id))
                        {
                            this._info_buf[seat_id].setGold(data.full_show_info.money);
                            this._info_buf[seat_id].setLevel(data.full_show_info.main_level, 0);
                            this._info_buf[seat_id].showFace(data.full_show_info);
                        }
                    }
                    break;

                // Seat freed: args[0] is the seat id. init blanks both labels, hides the face and
                // switches off every overlay the bundle holds, and it also clears the flag that
                // lets the VIP animation play.
                case 1001:
                    {
                        int seat_id = (int)args[0];
                        if (this.isContainsKey(seat_id))
                        {
                            this._info_buf[seat_id].init();
                        }
                    }
                    break;

                // Moves the free-spin overlay of every bound seat at once; args is not read.
                case 1002:
                    {
                        foreach (KeyValuePair<int, menu_info> i in this._info_buf)
                        {
                            i.Value.lowerFreeSpin();
                        }
                    }
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            // GAME_STATE codes carry the seat id in args[0] and are ignored for the local player's
            // SeatID. Most cases switch one overlay on, switch the others off and hide the combo
            // label. The set switched off differs slightly from case to case, so check the
            // neighbouring cases when adding or changing one.
            switch (notify_kind)
            {
                // Code 1001 switches off twelve of the thirteen overlays; the free-spin overlay is
                // left as it is.
                case 1001:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].showMjp5(false);
                                
                                // A count of 0 means no combo is running: 1086 stores the count
                                // and 999 resets it. So a combo shown by 1086 stays on screen
                                // through this reset until a 999 has zeroed it.
                                if (this._info_buf[seat_id].match4ComboCount == 0)
                                    this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;

                // Code 999: args[1] is the gold won, as a double. showAddGold floats a "+ amount"
                // label (none for 0), the free-spin overlay is hidden, and the combo count is
                // reset, so the next 1001 also hides the combo label.
                case 999:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            double add_money = (double)args[1];
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showAddGold(add_money);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].match4ComboCount = 0;
                            }
                        }
                    }
                    break;

                // Code 1003 turns the free-spin overlay on and the other twelve overlays and the
                // combo label off.
                case 1003:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showFreeSpin(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].showMjp5(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;

                // Code 1005 shows only the bonus overlay, hiding the other twelve overlays and the
                // combo label.
                case 1005:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showBonusGame(true);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].showMjp5(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;
                
                // Code 1090 only fades in the free-spin game sprite. Other overlays are left
                // alone, so it can appear next to the free-spin overlay turned on by 1003.
                case 1090:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showFreeSpinGame(true);
                            }
                        }
                    }
                    break;

                // Code 1007 shows the big-win overlay and hides the other twelve overlays and the
                // combo label.
                case 1007:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showBigWin(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].showMjp5(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;

                // Code 1008 shows the jackpot overlay and hides the others and the combo label,
                // except mjp5_obj, which this case does not touch.
                case 1008:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showJackpot(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;

                // Code 1009 shows the mega-win overlay and hides the others and the combo label,
                // except mjp5_obj, which this case does not touch.
                case 1009:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showMegaWin(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;

                // Code 1013: args[1] is a slot id and args[2] the show flag for the VIP animation;
                // slot 48 delays its playback by 1.2 seconds. showVipAnimation returns early
                // unless bindVipAnimObj was called for this seat after its last init, yet the
                // other twelve overlays are still hidden. The combo label is not hidden here.
                case 1013:
                    {
                        int seat_id = (int)args[0];
                        int slot_id = (int)args[1];
                        bool typeFlag = (bool)args[2];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showVipAnimation(typeFlag, slot_id);
                                
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMjp5(false);
                                this._info_buf[seat_id].showMachineJP(false);
                            }
                        }
                    }
                    break;
                
                // Code 1093: args[1] is the gold won, and args[2] and args[3] are booleans. The
                // free-spin overlay is first hidden and then shown again only for the pair (true,
                // false); for example (true, true) or (false, false) leaves it off. Other overlays
                // are not changed.
                case 1093:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            double add_money = (double)args[1];
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showAddGold(add_money);
                                this._info_buf[seat_id].showFreeSpin(false);
                                
                                if ((bool)args[2] && !(bool)args[3])
                                {
                                    this._info_buf[seat_id].showFreeSpin(true);
                                }
                            }
                        }
                    }
                    break;
                
                // Code 1086: args[1] is the combo count. It is drawn as digit sprites and stored,
                // which keeps the label up through a later 1001; then all thirteen overlays are
                // hidden.
                case 1086:
                    {
                        int seat_id = (int) args[0];
                        int match4Combo = (int) args[1];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showMatch4Combo(match4Combo);
                                this._info_buf[seat_id].match4ComboCount = match4Combo;
                                
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMjp5(false);
                                this._info_buf[seat_id].showMachineJP(false);                                
                            }
                        }
                    }
                    break;
                
                // Code 1111 shows the grand overlay and hides the others and the combo label,
                // except mjp5_obj, which this case does not touch.
                case 1111:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showGrandWin(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMachineJP(false);                                
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;
                
                // Code 1114 shows the machine-jackpot overlay and hides the other twelve overlays
                // and the combo label.
                case 1114:
                {
                    int seat_id = (int)args[0];
                    if (seat_id != cs_player_self_data.getInstance.SeatID)
                    {
                        if (this.isContainsKey(seat_id))
                        {
                            this._info_buf[seat_id].showMachineJP(true);
                            this._info_buf[seat_id].showBonusGame(false);
                            this._info_buf[seat_id].showFreeSpin(false);
                            this._info_buf[seat_id].showFreeSpinGame(false);
                            this._info_buf[seat_id].showBigWin(false);
                            this._info_buf[seat_id].showMegaWin(false);
                            this._info_buf[seat_id].showVipAnimation(false);
                            this._info_buf[seat_id].showJackpot(false);
                            this._info_buf[seat_id].showGrandWin(false);
                            this._info_buf[seat_id].showMajorWin(false);
                            this._info_buf[seat_id].showMinorWin(false);
                            this._info_buf[seat_id].showMiniWin(false);
                            this._info_buf[seat_id].showMjp5(false);
                            this._info_buf[seat_id].hideComboLabel();
                        }
                    }
                }
                break;
                
                // Code 1115 shows the major overlay and hides the others and the combo label,
                // except mjp5_obj, which this case does not touch.
                case 1115:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showMajorWin(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;
                
                // Code 1112 shows the minor overlay and hides the other twelve overlays and the
                // combo label.
                case 1112:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showMinorWin(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMiniWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].showMjp5(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;
                
                // Code 1116 shows the mini overlay and hides the others and the combo label,
                // except mjp5_obj, which this case does not touch.
                case 1116:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showMiniWin(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMachineJP(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;
                
                // Code 1130 shows the mjp5 overlay and hides the others and the combo label,
                // except the mini and machine-jackpot overlays, which this case does not touch.
                case 1130:
                    {
                        int seat_id = (int)args[0];
                        if (seat_id != cs_player_self_data.getInstance.SeatID)
                        {
                            if (this.isContainsKey(seat_id))
                            {
                                this._info_buf[seat_id].showMjp5(true);
                                this._info_buf[seat_id].showBonusGame(false);
                                this._info_buf[seat_id].showFreeSpin(false);
                                this._info_buf[seat_id].showFreeSpinGame(false);
                                this._info_buf[seat_id].showBigWin(false);
                                this._info_buf[seat_id].showMegaWin(false);
                                this._info_buf[seat_id].showVipAnimation(false);
                                this._info_buf[seat_id].showJackpot(false);
                                this._info_buf[seat_id].showGrandWin(false);
                                this._info_buf[seat_id].showMinorWin(false);
                                this._info_buf[seat_id].showMajorWin(false);
                                this._info_buf[seat_id].hideComboLabel();
                            }
                        }
                    }
                    break;
                
                // Any other game-state code is ignored.
                default:
                    break;

            }
        }
    }

    protected override void
    V_postVisible(bool isVisible)
    {
        // Visibility is applied to the panel root, so every seat widget under it is deactivated or
        // activated together.
        this._panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// Nothing is done here; entries in _info_buf are not cleared when the panel is destroyed.
    /// </summary>
    protected override void
    V_Destroy()
    {
    }

    /// <summary>
    /// Virtual so that a subclass can resolve seats elsewhere. The default asks
    /// cs_main.getInstance.getCsGc, and the PLAYER_INFO handler treats a result of -1 as not
    /// seated.
    /// </summary>
    protected virtual int
    getSeatIdFromNetId(uint net_id)
    {
        return cs_main.getInstance.getCsGc.getSeatIdFromNetId(net_id);
    }

    /// <summary>
    /// Virtual like getSeatIdFromNetId. The IN_GAME_TABLE handler treats a null result as no data
    /// and then skips the seat.
    /// </summary>
    protected virtual cs_player_data
    getSlotsPlayerData(uint net_id)
    {
        return cs_main.getInstance.getCsGc.getSlotsPlayerData(net_id);
    }


    /// <summary>
    /// Builds a menu_info for seat_id from the children of info_{ui_index}, where ui_index is the
    /// on-screen block and not the seat. For example, seat 3 shown in block 0 reads
    /// info_0/PointFace, info_0/label_gold_num and so on. The constructor runs init, which
    /// dereferences most of these objects, so every one except freespingame_obj must be found or a
    /// NullReferenceException follows.
    /// </summary>
    public void
    bindFromSeatID(int seat_id, int ui_index)
    {
        // object
        this._info_buf.Add(seat_id, new menu_info(

            this.bindGameObject(string.Format("info_{0}/PointFace", ui_index)),
            this.bindLabel(string.Format("info_{0}/label_level_num", ui_index)),
            this.bindLabel(string.Format("info_{0}/label_gold_num", ui_index)),
            this.bindGameObject(string.Format("info_{0}/anim_root", ui_index)),

            this.bindGameObject(string.Format("info_{0}/bonus_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/freespin_obj", ui_index)),
			this.bindGameObject(string.Format("info_{0}/freespingame_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/megawin_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/combo_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/combo_obj/number/tens", ui_index)),
            this.bindGameObject(string.Format("info_{0}/combo_obj/number/ones", ui_index)),
            this.bindGameObject(string.Format("info_{0}/grand_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/major_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/minor_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/mini_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/machine_jp_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/mjp5_obj", ui_index))
            ));
    }

    /// <summary>
    /// Before binding, copies shared overlay art from the scene's other_object container into ten
    /// of this seat's overlay slots and disables the slot's own sprites, so that only the copy is
    /// drawn. The seat is then bound through bindFromSeatID. freespingame_obj, combo_obj and
    /// machine_jp_obj are not replaced here.
    /// </summary>
    public void
    bindFromSeatIDAndReplace(int seat_id, int ui_index)
    {
        // Full hierarchy path of the container that holds the source overlays; GameObject.Find
        // matches such a path and returns only active objects.
        string root = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_object/";
        string[] objNames =
        {
            "jackpot_obj",
            "bigwin_obj",
            "megawin_obj",
            "bonus_obj",
            "freespin_obj",
            "grand_obj",
            "major_obj",
            "minor_obj",
            "mini_obj",
            "mjp5_obj"
        };
        // destinationObjs gets the seat's own overlay objects and sourceObjs the scene objects
        // copied into them; a slot stays null when its name is skipped in the loop.
        GameObject[] destinationObjs = new GameObject[objNames.Length];
        GameObject[] sourceObjs = new GameObject[objNames.Length];
        
        // Slot id of the local player's table, used only to choose the copy's offset below.
        int betId = (int) cs_player_self_data.getInstance.table_Info.getBetID();
        int slotId = cs_xml_data.getInstance.getSlotID(betId);

        // If an object is missing on either side, only that name is skipped and the loop goes on
        // with the remaining names.
        for (int i = 0; i < destinationObjs.Length; ++i)
        {
            // string.Format only fills the {0} in the prefix, so ui_index 2 with jackpot_obj gives
            // info_2/jackpot_obj.
            GameObject temp = this.bindGameObject(string.Format("info_{0}/" + objNames[i], ui_index));
            if (temp == null)
                continue;
            else
                destinationObjs[i] = temp;

            // Despite its name, this is the source: the shared overlay found under root, which is
            // stored in sourceObjs.
            GameObject destinationObj = GameObject.Find(root + objNames[i]);
            if (destinationObj == null)
                continue;
            else
                sourceObjs[i] = destinationObj;

            // Disables the seat's own sprites, including any on the object itself, while the
            // object stays active for the show methods. This overload skips sprites on inactive
            // children.
            UISprite[] assets = destinationObjs[i].GetComponentsInChildren<UISprite>();
            foreach (UISprite asset in assets)
            {
                asset.enabled = false;
            }

            // Multi-language sprites are disabled the same way, so no original art remains visible
            // under the copy.
            UISprite_MultiLang[] multiLangAssets = destinationObjs[i].GetComponentsInChildren<UISprite_MultiLang>();
            foreach (UISprite_MultiLang asset in multiLangAssets)
            {
                asset.enabled = false;
            }

            // The copy is parented under the seat's overlay, so when showBigWin and the other
            // setters call SetActive on that overlay, the copy shows and hides with it. Assigning
            // transform.parent keeps world values, which is why scale and position are reset
            // afterwards.
            GameObject tempO = GameObject.Instantiate(sourceObjs[i]) as GameObject;
            tempO.transform.parent = destinationObjs[i].transform;
            tempO.transform.localScale = Vector3.one;

            // 修正位置 for 超變裝
            if (slotId == 109)
            {
                // Slot 109 shifts the copy 8 units right of the parent's origin; for any other
                // slot it sits at the origin.
                tempO.transform.localPosition = new Vector3(8f, 0f, 0f);
            }
            else
            {
                tempO.transform.localPosition = Vector3.zero;
            }

            // Activates the copy itself; whether it is drawn still depends on the active state of
            // the seat overlay that is its parent.
            tempO.SetActive(true);
        }

        // Binding comes after the copying. menu_info stores the seat's overlay parents, not the
        // copies, and its init hides those parents, copies included.
        this.bindFromSeatID(seat_id, ui_index);
    }
    
    // 替換machine_jp_obj
    public void
    bindFromSeatIDCustomMachineJpOnly(int seat_id, int ui_index)
    {
        // Binds the seat like bindFromSeatID, except that the machine-jackpot overlay becomes a
        // copy of the shared scene object. If the seat's own machine_jp_obj is not found, the
        // method returns before binding, so the seat stays unbound and later notifications for it
        // only log errors.
        string root = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_object/";

        GameObject destinationObj = this.bindGameObject(string.Format("info_{0}/machine_jp_obj", ui_index));
        if (destinationObj == null)
            return;

        GameObject sourceObj = GameObject.Find(root + "machine_jp_obj");
        if (sourceObj != null)
        {
            // Only a UISprite_MultiLang on the object itself is disabled, not those on its
            // children, so the seat's art is hidden only where that component sits on the root.
            UISprite_MultiLang multiLang = destinationObj.GetComponent<UISprite_MultiLang>();
            if (multiLang != null)
            {
                multiLang.enabled = false;
            }

            GameObject child = GameObject.Instantiate(sourceObj) as GameObject;
            child.transform.parent = destinationObj.transform;
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;
            child.SetActive(true);

            // From here on, menu_info toggles the copy rather than the seat's placeholder for the
            // machine jackpot. When no source was found, the placeholder itself is bound instead.
            destinationObj = child;
        }

        // object
        this._info_buf.Add(seat_id, new menu_info(
            this.bindGameObject(string.Format("info_{0}/PointFace", ui_index)),
            this.bindLabel(string.Format("info_{0}/label_level_num", ui_index)),
            this.bindLabel(string.Format("info_{0}/label_gold_num", ui_index)),
            this.bindGameObject(string.Format("info_{0}/anim_root", ui_index)),

            this.bindGameObject(string.Format("info_{0}/bonus_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/freespin_obj", ui_index)),
			this.bindGameObject(string.Format("info_{0}/freespingame_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/megawin_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/combo_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/combo_obj/number/tens", ui_index)),
            this.bindGameObject(string.Format("info_{0}/combo_obj/number/ones", ui_index)),
            this.bindGameObject(string.Format("info_{0}/grand_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/major_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/minor_obj", ui_index)),
            this.bindGameObject(string.Format("info_{0}/mini_obj", ui_index)),
            
            destinationObj,
            this.bindGameObject(string.Format("info_{0}/mjp5_obj", ui_index))
        ));
    }

    public void
    bindVipAnimObj(int seat_id, GameObject obj, int slot_id)
    {
        // The seat must already be bound, or the indexer throws KeyNotFoundException; each call
        // instantiates a fresh copy of obj.
        this._info_buf[seat_id].bindVipAnimObj(obj, slot_id);
    }

    protected bool
    isContainsKey(int seat_id)
    {
        // Reports whether seat_id is bound. When it is not, an error is logged, and this repeats
        // on every notification that names an unbound seat.
        if (this._info_buf.ContainsKey(seat_id) == true)
        {
            return (true);
        }

        Debug.LogError("_info_buf overflow : " + seat_id);

        return (false);
    }

    public void
    changeMode(bool isFull)
    {
        // With isFull true the panel root is moved to y = -1000 rather than deactivated, so the
        // seat widgets stay active; false puts it back at the origin.
        if (isFull)
        {
            this._panelGameObj.transform.localPosition = new Vector3(0f, -1000f, 0f);
        }
        else
        {
            this._panelGameObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    public void
    setFreeSpinGameSprite(int seat_id, UIAtlas atlas, string spriteName)
    {
        // Pass-through for one bound seat; an unbound seat_id makes the indexer throw.
        this._info_buf[seat_id].setFreeSpinGameSprite(atlas, spriteName);
    }

    public void
    showRouletteAni(int seat_id)
    {
        // Pass-through for one bound seat; an unbound seat_id makes the indexer throw.
        this._info_buf[seat_id].showRouletteAni();
    }

    /// <summary>
    /// One seat's widgets and the methods that change them. Each show method flips a single object,
    /// and V_OnNguiBridge decides which other overlays to clear.
    /// </summary>
    protected class menu_info
    {
        /// <summary>
        /// Face control built on the PointFace object; it is created and hidden in the constructor
        /// and shown by showFace.
        /// </summary>
        private ObjectFaceControl   _face;
        public UILabel              _label_level;
        public UILabel              _label_gold;

        /// <summary>
        /// Parent for the short-lived floating labels and the roulette clone; its own parent
        /// receives the VIP animation copy.
        /// </summary>
        public GameObject           _anim_obj;
        
        private GameObject          _bonus_obj;
        private GameObject          _freespin_obj;
        private GameObject          _bigwin_obj;
        private GameObject          _jackpot_obj;
        private GameObject          _megawin_obj;
        private GameObject          _combo_obj;
        private GameObject          _combo_tens;
        private GameObject          _combo_ones;
        private GameObject          _grand_obj;
        private GameObject          _major_obj;
        private GameObject          _minor_obj;
        private GameObject          _mini_obj;
        private GameObject          _machine_jp_obj;
        private GameObject          _mjp5_obj;

                                    // 切換特色Slots時不改表由客端動態改
        private bool                _isChangeShowSlot = false;
        
        /// <summary>
        /// Last combo count stored by code 1086. While it is nonzero, a 1001 reset leaves the combo
        /// label up.
        /// </summary>
        private int                 _match4ComboCount = 0;

        /// <summary>
        /// Copy made by bindVipAnimObj. It is null until then, and showVipAnimation returns early
        /// while it is null.
        /// </summary>
        private GameObject          _vipAnim_Obj;

        /// <summary>
        /// May be null; init, setFreeSpinGameSprite and showFreeSpinGame each check for that before
        /// using it.
        /// </summary>
        private GameObject          _freespin_game_obj;

        public
        menu_info(
            GameObject pointFace,
            UILabel label_level,
            UILabel label_gold,
            GameObject anim_obj,

            GameObject bonus_obj,
            GameObject freespin_obj,
			GameObject freespin_game_obj,
            GameObject bigwin_obj,
            GameObject jackpot_obj,
            GameObject megawin_obj,
            GameObject combo_obj,
            GameObject combo_tens,
            GameObject combo_ones,
            GameObject grand_obj,
            GameObject major_obj,
            GameObject minor_obj,
            GameObject mini_obj,
            GameObject machine_jp_obj,
            GameObject mjp5_obj
            )
        {
            // Create is called right away, so the face control is ready before init hides it.
            this._face = new ObjectFaceControl(pointFace, ObjectFaceControl.GotoType.GoToProfile);
            this._face.Create();
            this._label_level = label_level;
            this._label_gold = label_gold;

            this._anim_obj = anim_obj;

            this._bonus_obj = bonus_obj;
            this._freespin_obj = freespin_obj;
			this._freespin_game_obj = freespin_game_obj;
            this._bigwin_obj = bigwin_obj;
            this._jackpot_obj = jackpot_obj;
            this._megawin_obj = megawin_obj;
            
            this._combo_obj = combo_obj;
            this._combo_tens = combo_tens;
            this._combo_ones = combo_ones;
            
            this._grand_obj = grand_obj;
            this._major_obj = major_obj;
            this._minor_obj = minor_obj;
            this._mini_obj = mini_obj;
            this._machine_jp_obj = machine_jp_obj;
            
            this._mjp5_obj = mjp5_obj;

            // init runs last, so a newly bound seat starts with every overlay hidden and both
            // labels reading 0.
            this.init();
        }

        public int match4ComboCount
        {
            get { return this._match4ComboCount; }
            set { this._match4ComboCount = value; }
        }

        /// <summary>
        /// Resets the seat for reuse. It does not destroy floating labels or VIP copies already
        /// spawned; clearing _isChangeShowSlot makes showVipAnimation a no-op until bindVipAnimObj
        /// is called again. The combo digits keep their sprites, but combo_obj is hidden.
        /// </summary>
        public void
        init()
        {
            this._label_level.text = "0";
            this._label_gold.text = "0";
            this._face.Hide(false);
            this._bonus_obj.SetActive(false);
            this._freespin_obj.SetActive(false);
            if (this._freespin_game_obj != null)
            {
                this._freespin_game_obj.SetActive(false);
            }
            this._bigwin_obj.SetActive(false);
            this._jackpot_obj.SetActive(false);
            this._megawin_obj.SetActive(false);
            this._combo_obj.SetActive(false);
            this._grand_obj.SetActive(false);
            this._major_obj.SetActive(false);
            this._minor_obj.SetActive(false);
            this._mini_obj.SetActive(false);
            this._machine_jp_obj.SetActive(false);
            this._mjp5_obj.SetActive(false);
            
            this._isChangeShowSlot = false;
        }

        public void
        setGold(double num)
        {
            // Formats the total through GMethod.conversionCash with 0 as its second argument;
            // unlike showAddGold, no floating label is spawned.
            this._label_gold.text = GMethod.conversionCash(num, 0);
        }

        /// <summary>
        /// Writes the new level and, when add_num is nonzero, floats a label under _anim_obj. For
        /// example, add_num 15 shows "+ 15 XP", and a negative value is concatenated as is, so -3
        /// shows "+ -3 XP".
        /// </summary>
        public void
        setLevel(uint num, int add_num)
        {
            this._label_level.text = "" + num;

            if (add_num != 0)
            {
                string prefab_path = "_prefab/jump_label";
                // The prefab is loaded on every call and is expected to have a direct child named
                // Label carrying a UILabel.
                GameObject pObj = ResourcesBundleLoader.Load(prefab_path, typeof(GameObject)) as GameObject;
                if (pObj == null)
                    Debug.LogError(string.Format("missing prefab: {0}", prefab_path));

                GameObject obj = GameObject.Instantiate(pObj) as GameObject;
                // The parent is set first and the prefab's local transform is copied afterwards,
                // because assigning a parent keeps world values.
                obj.transform.parent = this._anim_obj.transform;
                obj.transform.localScale = pObj.transform.localScale;
                obj.transform.localPosition = pObj.transform.localPosition;
                obj.transform.localRotation = pObj.transform.localRotation;

                UILabel lbl = obj.transform.Find("Label").GetComponent<UILabel>();
                lbl.text = "+ " + add_num + " XP";
            }
        }

        /// <summary>
        /// Same as setLevel, except that the floating label is destroyed after stop_time seconds;
        /// V_OnNguiBridge passes 0.5 for slot 88.
        /// </summary>
        public void
        setFastLevel(uint num, int add_num, float stop_time)
        {
            this._label_level.text = "" + num;

            if (add_num != 0)
            {
                string prefab_path = "_prefab/jump_label";
                GameObject pObj = ResourcesBundleLoader.Load(prefab_path, typeof(GameObject)) as GameObject;
                if (pObj == null)
                    Debug.LogError(string.Format("missing prefab: {0}", prefab_path));
                
                GameObject obj = GameObject.Instantiate(pObj) as GameObject;
                obj.transform.parent = this._anim_obj.transform;
                obj.transform.localScale = pObj.transform.localScale;
                obj.transform.localPosition = pObj.transform.localPosition;
                obj.transform.localRotation = pObj.transform.localRotation;

                UILabel lbl = obj.transform.Find("Label").GetComponent<UILabel>();
                lbl.text = "+ " + add_num + " XP";

                // Destroy with a delay only schedules removal, so the label stays visible for
                // stop_time seconds.
                GameObject.Destroy(obj, stop_time);
            }
        }

        /// <summary>
        /// Floats a yellow "+ num" label. It uses default number-to-string concatenation rather
        /// than the cash format of setGold, so 1500 shows "+ 1500". Nothing appears for 0, and the
        /// gold total label is not changed.
        /// </summary>
        public void
        showAddGold(double num)
        {
            if (num != 0)
            {
                string prefab_path = "_prefab/jump_label";
                GameObject pObj = ResourcesBundleLoader.Load(prefab_path, typeof(GameObject)) as GameObject;
                if (pObj == null)
                    Debug.LogError(string.Format("missing prefab: {0}", prefab_path));

                GameObject obj = GameObject.Instantiate(pObj) as GameObject;
                obj.transform.parent = this._anim_obj.transform;
                obj.transform.localScale = pObj.transform.localScale;
                obj.transform.localPosition = pObj.transform.localPosition;
                obj.transform.localRotation = pObj.transform.localRotation;

                UILabel lbl = obj.transform.Find("Label").GetComponent<UILabel>();
                lbl.color = Color.yellow;
                lbl.text = "+ " + num;
            }
        }

        public void
        showFace(cs_player_full_show_info data)
        {
            // The face is made visible before its data is set.
            this._face.Show(null);
            this._face.SetData(data);
        }

        public void
        showFreeSpin(bool show)
        {
            this._freespin_obj.SetActive(show);
        }

        /// <summary>
        /// bonus_obj and freespin_obj are both bound as children of the same info_N node, so
        /// copying the local position puts the free-spin overlay exactly where the bonus overlay
        /// sits. No method here moves it back.
        /// </summary>
        public void
        lowerFreeSpin()
        {
            this._freespin_obj.transform.localPosition = 
                this._bonus_obj.transform.localPosition;
        }

        public void
        showBonusGame(bool show)
        {
            this._bonus_obj.SetActive(show);
        }
        
        public bool
        getBonusGameState()
        {
            // activeSelf reads the object's own flag, regardless of whether its parents are
            // active.
            return this._bonus_obj.activeSelf;
        }

        public void
        setFreeSpinGameSprite(UIAtlas atlas, string spriteName)
        {
            // Returns without any change when the object or atlas is null, or when spriteName is
            // null or empty.
            if (this._freespin_game_obj == null || atlas == null || string.IsNullOrEmpty(spriteName))
            {
                return;
            }

            string language;
            // Only the languages Chinese and Simplified select the Chinese suffix; every other
            // language falls back to English.
            if (Localization.language == "Chinese" || 
                Localization.language == "Simplified")
            {
                language = "Chinese";
            }
            else
            {
                language = "English";
            }

            // The suffix comes from DefMultiLang.FILE_NAME for the chosen language, so the name
            // looked up in the atlas is spriteName, an underscore and that suffix.
            spriteName = spriteName + "_" + DefMultiLang.FILE_NAME[language];
            // If the suffixed sprite is not in the atlas, the method returns here and the current
            // sprite is left in place.
            UISpriteData spriteData = atlas.spriteList.Find((UISpriteData d) => { return d.name == spriteName; });
            if (spriteData == null)
            {
                return;
            }
            
            // The object must carry a UISprite. Its width and height are taken from the atlas
            // sprite data, so the sprite starts at its atlas size before the fixed scale below is
            // applied.
            UISprite temp = this._freespin_game_obj.GetComponent<UISprite>();
            temp.spriteName = spriteName;
            temp.atlas = atlas;
            temp.type = UIBasicSprite.Type.Simple;
            temp.centerType = UIBasicSprite.AdvancedType.Sliced;
            temp.fillAmount = 1f;
            temp.fillDirection = UIBasicSprite.FillDirection.Radial360;
            temp.invert = false;
            temp.width = spriteData.width;
            temp.height = spriteData.height;

            // The same scale and offset inside the seat node are applied every time a sprite is
            // set.
            this._freespin_game_obj.transform.localScale = new Vector3(0.45f, 0.38f, 1f);
            this._freespin_game_obj.transform.localPosition = new Vector3(250f, 50f, 0f);
        }

        public void
        showFreeSpinGame(bool show)
        {
            // Fades the free-spin game overlay in or out over 0.5 seconds with HOTween. Asking for
            // the state that activeSelf already reports does nothing, so a repeated show does not
            // restart the fade.
            if (this._freespin_game_obj != null)
            {
                if (show == this._freespin_game_obj.activeSelf)
                {
                    return;
                }

                // The overlay is activated before a fade-in so the tween is visible; a fade-out
                // deactivates it only when the tween completes.
                if (show)
                {
                    this._freespin_game_obj.SetActive(true);
                }

                UISprite temp = this._freespin_game_obj.transform.GetComponent<UISprite>();
                // The alpha starts opposite to the target: when showing it goes from 0 to 1, and
                // when hiding from 1 to 0.
                temp.color = new Color(1f, 1f, 1f, show ? 0f : 1f);
                HOTween.To(
                    temp, 
                    0.5f, 
                    new TweenParms().Prop("color", new Color(1f, 1f, 1f, show ? 1f : 0f)).OnComplete(delegate
                    {
                        // show is captured by the closure, so the completion callback knows which
                        // direction has just finished.
                        if (!show)
                        {
                            this._freespin_game_obj.SetActive(false);
                        }
                    })).Play();
            }
        }

        public void
        showBigWin(bool show)
        {
            // These setters only change active state; deciding which overlays to clear together is
            // left to V_OnNguiBridge.
            this._bigwin_obj.SetActive(show);
        }

        public void
        showJackpot(bool show)
        {
            this._jackpot_obj.SetActive(show);
        }

        public void 
        showMegaWin(bool show)
        {
            this._megawin_obj.SetActive(show);
        }

        public void
        showGrandWin(bool show)
        {
            this._grand_obj.SetActive(show);
        }

        public void
        showMajorWin(bool show)
        {
            this._major_obj.SetActive(show);
        }

        public void
        showMinorWin(bool show)
        {
            this._minor_obj.SetActive(show);
        }
        
        public void
        showMiniWin(bool show)
        {
            this._mini_obj.SetActive(show);
        }
        
        public void
        showMjp5(bool show)
        {
            this._mjp5_obj.SetActive(show);
        }
        
        public void
        showMachineJP(bool show)
        {
            this._machine_jp_obj.SetActive(show);
        }

        public void
        bindVipAnimObj(GameObject obj, int slot_id)
        {
            // Arms showVipAnimation for this seat, until the next init clears the flag.
            this._isChangeShowSlot = true;
            this._vipAnim_Obj = GameObject.Instantiate(obj) as GameObject;

            // The copy is placed next to _anim_obj under its parent rather than inside it.
            this._vipAnim_Obj.transform.parent = this._anim_obj.transform.parent.transform;
            
            // Slots 48 and 25 share scale 0.4 at (235, 47), and 79 and 94 each have their own
            // values. Any other slot gets scale 0.7: slot 93 at (245, 60) and the rest at (236,
            // 49), so slot 10, for example, lands at (236, 49).
            if (slot_id == 48 ||
                slot_id == 25)
            {
                this._vipAnim_Obj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                this._vipAnim_Obj.transform.localPosition = new Vector3(235f, 47f, 0f);
            }
            else if (slot_id == 79)
            {
                this._vipAnim_Obj.transform.localScale = new Vector3(0.45f, 0.55f, 0.5f);
                this._vipAnim_Obj.transform.localPosition = new Vector3(245f, 60f, 0f);
            }
            else if (slot_id == 94)
            {
                this._vipAnim_Obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                this._vipAnim_Obj.transform.localPosition = new Vector3(245f, 67f, 0f);
            }
            else
            {
                this._vipAnim_Obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                if (slot_id == 93)
                {
                    this._vipAnim_Obj.transform.localPosition = new Vector3(245f, 60f, 0f);
                }
                else
                {
                    this._vipAnim_Obj.transform.localPosition = new Vector3(236f, 49f, 0f);
                }
            }

            // Setting the layer changes only the copy's root, not its children; the copy stays
            // hidden until showVipAnimation.
            this._vipAnim_Obj.layer = 30;
            this._vipAnim_Obj.SetActive(false);
        }

        public void
        showVipAnimation(bool show, int slot_id = -1)
        {
            // Does nothing unless bindVipAnimObj ran after the last init; slot_id defaults to -1,
            // which means no delay.
            if (this._isChangeShowSlot == false)
                return;

            if (this._vipAnim_Obj == null)
                return;

            // Slot 48 waits 1.2 seconds before playAnim; any other slot id waits 0.
            float delayTime = slot_id == 48 ? 1.2f : 0f;
            this._vipAnim_Obj.SetActive(show);

            if (show)
            {
                // A self-killing HOTween sequence waits delayTime and then calls playAnim.
                Sequence s = new Sequence(new SequenceParms().AutoKill(true));
                s.AppendInterval(delayTime);
                s.AppendCallback(this.playAnim);
                s.Play();
            }
            else
            {
                this.stopAnim();
            }
        }

        private void
        playAnim()
        {
            // Plays animation 0 of a PackedSprite on the copy's root, if it has one; without one,
            // nothing plays.
            PackedSprite anim = this._vipAnim_Obj.transform.GetComponent<PackedSprite>();
            if (anim != null)
            {
                anim.PlayAnim(0);
            }
        }

        private void
        stopAnim()
        {
            // Stops the PackedSprite on the copy's root, if present; deactivation itself was
            // already done by the caller.
            PackedSprite anim = this._vipAnim_Obj.transform.GetComponent<PackedSprite>();
            if (anim != null)
            {
                anim.StopAnim();
            }
        }

        public void
        showMatch4Combo(int comboIndex)
        {
            // Sets the ones digit for the single-digit case; the branch below overwrites it when
            // two digits are needed.
            this._combo_ones.GetComponent<UISprite>().spriteName = 
                string.Format("word_combo_orange_{0}", comboIndex.ToString());

            // Below 10 only the ones digit is drawn, at x 230. From 10 the tens digit is added and
            // the block moves to x 250: for example 23 uses word_combo_orange_3 for the ones and
            // word_combo_orange_2 for the tens. From 100 up, the tens sprite name gets two digits,
            // so 123 asks for word_combo_orange_12.
            if (comboIndex < 10)
            {
                this._combo_obj.transform.localPosition = new Vector3(230, 0, 0);
                this._combo_tens.SetActive(false);
            }
            else
            {
                this._combo_obj.transform.localPosition = new Vector3(250, 0, 0);
                this._combo_ones.GetComponent<UISprite>().spriteName =
                    string.Format("word_combo_orange_{0}", (comboIndex % 10).ToString());
                this._combo_tens.GetComponent<UISprite>().spriteName =
                    string.Format("word_combo_orange_{0}", (comboIndex / 10).ToString());

                this._combo_tens.SetActive(true);
            }
            
            // The combo block is shown last, after both digits are set, so it never appears with
            // stale digits.
            this._combo_obj.SetActive(true);
        }

        public void hideComboLabel()
        {
            // Hides the whole combo block; match4ComboCount is left unchanged.
            this._combo_obj.SetActive(false);
        }
        
        public void showRouletteAni()
        {
            // Clones roulette_ani from cs_slot_main's feverObject under _anim_obj, plays the
            // UISpriteAnimation on its child named sprite, and destroys the clone after 2 seconds.
            // transform.Find returns null for a missing child, so roulette_ani and sprite must
            // both exist or a NullReferenceException follows.
            var fo = cs_slot_main.getInstance.feverObject;
            var ro = fo.transform.Find("roulette_ani").gameObject;
            GameObject obj = GameObject.Instantiate(ro) as GameObject;
            // The parent is set first and the source's local transform is copied afterwards, as in
            // setLevel, so the clone matches the original's placement.
            obj.transform.parent = this._anim_obj.transform;
            obj.transform.localScale = ro.transform.localScale;
            obj.transform.localPosition = ro.transform.localPosition;
            obj.transform.localRotation = ro.transform.localRotation;
            obj.SetActive(true);
            UISpriteAnimation anim = obj.transform.Find("sprite").GetComponent<UISpriteAnimation>();
            anim.Play();
            GameObject.Destroy(obj, 2);
        }
    }
}
