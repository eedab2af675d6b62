/*
 * Super Eight panel for other players' seat info. bindFromSeatID builds a menu_info entry for a
 * seat from the info_N objects of one UI slot, passing null for parts this layout does not have.
 * V_OnNguiBridge routes game-state notifications to that entry by seat id: round over hides the
 * wager marker for other seats, AddGold and shared wager wins show gold gains, and wagerRound
 * shows the round number.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_superEight_other_menu : cs_ngui_nineSquare_other_menu
{
    public cs_ngui_superEight_other_menu()
    {
        _prefabName = "inGamesuperEight/panel_superEight_other_menu";
        _pixelPerfect = false;
    }

    public override void bindFromSeatID(int seat_id, int ui_index)
    {
        int infoID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID(infoID);

        // The entry is stored under seat_id while the object paths use ui_index, so a seat can
        // occupy any UI slot. The argument order follows the menu_info constructor.
        _info_buf.Add((int)seat_id, new menu_info
        (
            bindGameObject(string.Format("info_{0}/button_face", (int)ui_index)),
            bindLabel(string.Format("info_{0}/label_level_num", (int)ui_index)),
            bindLabel(string.Format("info_{0}/label_gold_num", (int)ui_index)),
            bindGameObject(string.Format("info_{0}/bell", (int)ui_index)),
            bindGameObject(string.Format("info_{0}/star", (int)ui_index)),
            null,
            null,
            bindGameObject(string.Format("info_{0}/anim_root", (int)ui_index)),
            null,
            null,
            null,
            bindGameObject(string.Format("info_{0}/bigwin_obj", (int)ui_index)),
            bindGameObject(string.Format("info_{0}/jackpot_obj", (int)ui_index)),
            bindGameObject(string.Format("info_{0}/megawin_obj", (int)ui_index)),
            null,
            bindLabel(string.Format("info_{0}/lab_round", (int)ui_index)),
            bindGameObject(string.Format("info_{0}/wager_obj", (int)ui_index)),
            null,
            null,
            null,
            null
        ));
    }

    /// <summary>
    /// Empty override: no fever icons are shown on this panel.
    /// </summary>
    public override void setFeverIconObj(int seat_id, GameObject obj, int bellCount, int starCount)
    {
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Base handling runs first; the cases below add wager and gold display.
        base.V_OnNguiBridge(suject, notify_kind, args);
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case NotifyKind.NotifyKind_RoundOver:
                    int seat_id = (int)args[0];
                    // The local seat's wager marker is not hidden here.
                    if ((int)seat_id != cs_player_self_data.getInstance.SeatID)
                    {
                        // Each case checks isContainsKey, so notifications for seats without a
                        // bound entry are ignored.
                        if (isContainsKey(seat_id))
                        {
                            _info_buf[seat_id].showWager(false);
                        }
                    }
                break;
                case NotifyKind.NotifyKind_AddGold:
                    seat_id = (int)args[0];
                    if (isContainsKey(seat_id))
                    {
                        // Unboxing with (double) needs the boxed value to be exactly a double;
                        // shareWagerWin instead expects a long.
                        _info_buf[seat_id].showAddGold((double)(args[1]));
                    }
                break;
                case NotifyKind.NotifyKind_shareWagerWin:
                {
                    seat_id = (int)args[0];
                    long sharewin = (long)args[1];

                    if (isContainsKey(seat_id))
                    {
                        // A shared wager win shows the wager marker and adds the shared amount as
                        // gold.
                        _info_buf[seat_id].showWager(true);
                        _info_buf[seat_id].showAddGold(sharewin);
                    }
                    break;
                }
                case NotifyKind.NotifyKind_wagerRound:
                    {
                        seat_id = (int)args[0];
                        int round = (int)args[1];

                        if (isContainsKey(seat_id))
                        {
                            _info_buf[seat_id].showRound(round);
                        }
                        break;
                    }
            }
        }
    }
}
