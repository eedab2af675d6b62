using System.Collections;
using UnityEngine;

/// <summary>
/// Bingo round result: the player's prize and rank. With auto play the next cards are bought by
/// themselves after a short wait while plays remain; otherwise the player plays again or leaves.
/// </summary>
public class cs_ngui_bingo_result : cs_ngui_base
{
	/// <summary>Fixed steps before auto play buys the next cards (three seconds).</summary>
	const int AUTO_TICKS = 150;

	UILabel _label_prize;
	UILabel _label_rank;
	UILabel _label_balance;
	GameObject _btn_again;
	GameObject _btn_leave;
	int _ticks;

	public cs_ngui_bingo_result() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_result";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_label_prize = bindLabel("label_prize");
		_label_rank = bindLabel("label_rank");
		_label_balance = bindLabel("label_balance");
		_btn_again = bindGameObject("button_again");
		_btn_leave = bindGameObject("button_leave");
		setOrder(DefNguiOrder.SLOT_MENU);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		_ticks = 0;
		if (isVisible)
			_label_prize.text = GMethod.conversionCashPoint(cs_main.getInstance.getCsBingo.MyTotalPrize);
	}

	/// <summary>args: balance, prize of the round, rank.</summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE || notify_kind != Bingo_NotifyType.S2C_Bingo_RoundResult)
			return;
		_label_balance.text = GMethod.conversionCashPoint((double)args[0]);
		_label_prize.text = GMethod.conversionCashPoint(cs_main.getInstance.getCsBingo.MyTotalPrize);
		_label_rank.text = ((int)args[2]).ToString();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
		if (e.fromGameObj.Equals(_btn_again))
		{
			bingo.BingoRobot = false;
			bingo.StartBingoRobot = false;
			bingo.RemoveResult();
			cs_bingo_main.getInstance.GotoSelectionPage();
		}
		else if (e.fromGameObj.Equals(_btn_leave))
		{
			bingo.RemoveResult();
			bingo.quitBingoGame();
		}
		return true;
	}

	/// <summary>Called on each fixed step while shown: auto play buys the next cards when its wait ends.</summary>
	public void Update()
	{
		cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
		if (!bingo.StartBingoRobot || ++_ticks != AUTO_TICKS)
			return;
		if (bingo.BingoRobotPlayTimes > 0)
		{
			bingo.RemoveResult();
			cs_ngui_bingo_menu.buy(bingo.BingoRobotBuyCardAmount, true);
		}
		else
		{
			bingo.BingoRobot = false;
			bingo.StartBingoRobot = false;
			cs_bingo_main.getInstance.GotoSelectionPage();
		}
	}
}
