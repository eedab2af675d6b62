/*
 * Bingo background window. The constructor sets the prefab path and attaches to GameStateObs. When
 * the panel is built, it shows either the normal or the tournament layout and moves to the base
 * order. Hiding and showing toggle the whole panel object.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_bingo_background : cs_ngui_base
{
    GameObject _normalGame;
    GameObject _tournamentGame;

    /// <summary>
    /// _prefabName is set before attachObesrvCb because the callback key is built from it.
    /// </summary>
    public cs_ngui_bingo_background() : base()
    {
        _prefabName = "inGameBingo/panel_bingo_background";
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        _normalGame = bindGameObject("NormalGame");
        _tournamentGame = bindGameObject("TournamentGame");

        // The current bet selection serves as the group index for looking up the group's
        // tournament id.
        cs_bingo_group_info_data_xml group_info = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);

        //抓取當下玩法的對應玩法id(0代表是一般場,1代表是錦標賽場)        
        bool Flag = (cs_xml_data.getInstance.getTournamentGame(group_info.tournament_id, 1) == 1) ? true : false;

        // The tournament layout needs both the tournament switch open and the group flagged;
        // otherwise the normal layout shows.
        if (cs_xml_data.getInstance.isTournamentOpen() && Flag)
        {
            _normalGame.SetActive(false);
            _tournamentGame.SetActive(true);
        }
        else
        {
            _normalGame.SetActive(true);
            _tournamentGame.SetActive(false);
        }

        setOrder(DefNguiOrder.BASE);
    }

    /// <summary>
    /// Clicks always report success, while a press reports the bool carried in e.value.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            return true;
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            return (bool)e.value;
        }


        return false;
    }
    /// <summary>
    /// Empty override, so the base warning for an attached but unhandled callback is not logged.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
    }
    /// <summary>
    /// ApplyVisible calls this only on a change and only when the panel exists.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }
    protected override void V_Destroy()
    {
    }
}
