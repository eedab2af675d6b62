/*
 * Super Eight fever-get panel: a game-state Fever notification for the local seat shows the black
 * background and passes the bell count and plate-line object from the arguments to _feverCrl, and
 * SlotOverallBgActive calls fullAnimEnd to hide the effect.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_superEight_feverGet : cs_ngui_nineSquare_feverGet
{
    public cs_ngui_superEight_feverGet()
    {
        // Reuses the nine-square fever-get prefab path rather than a Super Eight one.
        _prefabName = "inGameNineSquare/panel_nineSquare_feverGet";
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            if (notify_kind == NotifyKind.NotifyKind_Fever)
            {
                int seat_id = (int)args[0];
                if (seat_id == cs_player_self_data.getInstance.SeatID)
                {
                    _obj_blackBg.SetActive(true);
                    int bell = (int)args[1];
                    GameObject plateline = (GameObject)args[2];
                    _feverCrl.playFulluseIconSprite(bell, plateline);
                }
            }
            else if (notify_kind == NotifyKind.NotifyKind_SlotOverallBgActive)
            {
                fullAnimEnd();
            }
        }
    }
}
