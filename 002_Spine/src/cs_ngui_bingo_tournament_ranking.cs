using System.Collections;
using UnityEngine;

/// <summary>
/// Tournament ranking of the bingo room's tournament: the ranks as they arrive after the room page
/// asked for them, and the time left of the tournament.
/// </summary>
public class cs_ngui_bingo_tournament_ranking : cs_ngui_base
{
	const int ROWS = 10;

	UILabel[] _label_names = new UILabel[ROWS];
	UILabel[] _label_scores = new UILabel[ROWS];
	UILabel _label_time;
	GameObject _btn_close;
	cs_tournament_rank_data[] _shown;

	public cs_ngui_bingo_tournament_ranking() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_tournament_ranking";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		for (int i = 0; i < ROWS; i++)
		{
			_label_names[i] = bindLabel("rank_" + i + "/label_name");
			_label_scores[i] = bindLabel("rank_" + i + "/label_score");
		}
		_label_time = bindLabel("label_time");
		_btn_close = bindGameObject("button_close");
		setOrder(DefNguiOrder.TOURNAMENT_MENU);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		_shown = null;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_close))
			cs_bingo_main.getInstance.GotoSelectionPage();
		return true;
	}

	/// <summary>Called each frame in a tournament room: shows new rank data and the time left.</summary>
	public void timeUpdate()
	{
		if (!_createFinished || !visible)
			return;
		cs_tournament_data data = cs_main.getInstance.getTournamentData;
		_label_time.text = GMethod.getTimeFromSec(Mathf.Max(0, data.tournamentTime));
		if (data.tournamentRankInfo == null || data.tournamentRankInfo == _shown)
			return;
		_shown = data.tournamentRankInfo;
		for (int i = 0; i < ROWS; i++)
		{
			bool has = i < _shown.Length && _shown[i] != null;
			_label_names[i].text = has && _shown[i].PersonData != null ? _shown[i].PersonData.ShowName : string.Empty;
			_label_scores[i].text = has ? GMethod.conversionCashPoint(_shown[i].Score) : string.Empty;
		}
	}
}
