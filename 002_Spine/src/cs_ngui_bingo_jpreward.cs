using System.Collections;
using UnityEngine;

/// <summary>
/// Bingo jackpot announcement: the winner of the room's jackpot and the amount; it opens when a
/// ranked player's result carries a jackpot prize.
/// </summary>
public class cs_ngui_bingo_jpreward : cs_ngui_base
{
	UILabel _label_name;
	UILabel _label_prize;
	GameObject _btn_close;

	public cs_ngui_bingo_jpreward() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_jpreward";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_label_name = bindLabel("label_name");
		_label_prize = bindLabel("label_prize");
		_btn_close = bindGameObject("button_close");
		setOrder(DefNguiOrder.SLOT_MENU - 1);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	/// <summary>args: game, players, acc id, vip, name, level, avatar, total prize, jackpot prize.</summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE || notify_kind != Bingo_NotifyType.S2C_Bingo_PlayerRank)
			return;
		double jp = (double)args[8];
		if (jp <= 0)
			return;
		_label_name.text = (string)args[4];
		_label_prize.text = GMethod.conversionCashPoint(jp);
		cs_bingo_main.getInstance.ShowJPreward(true);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_close))
			cs_bingo_main.getInstance.ShowJPreward(false);
		return true;
	}
}
