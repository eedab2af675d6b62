using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bingo game page: the player's cards (5 x 5), the numbers called, the daubs (a tap on a called
/// number, or automatic with auto play), the bingo button of each card, the power-up item, the
/// jackpot slot, and the leave button. The round result opens the result page.
/// </summary>
public class cs_ngui_bingo_inGame : cs_ngui_base
{
	const int MAX_CARD = 4;
	const int CELLS = cs_bingo_control.CARD_SIZE * cs_bingo_control.CARD_SIZE;
	/// <summary>Fixed steps between the automatic daubs of auto play (half a second).</summary>
	const int AUTO_TICKS = 25;

	GameObject[] _cards = new GameObject[MAX_CARD];
	GameObject[,] _cells = new GameObject[MAX_CARD, CELLS];
	GameObject[] _btn_bingo = new GameObject[MAX_CARD];
	bool[,] _daubed = new bool[MAX_CARD, CELLS];
	int[] _claimed = new int[MAX_CARD];
	GameObject _btn_item;
	GameObject _btn_exit;
	UILabel _label_ball;
	UILabel _label_balls;
	UILabel _label_balance;
	UILabel _label_winner;
	UILabel _label_slot;
	int _ticks;

	public cs_ngui_bingo_inGame() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_inGame";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		for (int i = 0; i < MAX_CARD; i++)
		{
			_cards[i] = bindGameObject("card_" + i);
			_btn_bingo[i] = bindGameObject("card_" + i + "/button_bingo");
			for (int j = 0; j < CELLS; j++)
				_cells[i, j] = bindGameObject("card_" + i + "/cell_" + j);
		}
		_btn_item = bindGameObject("button_item");
		_btn_exit = bindGameObject("button_exit");
		_label_ball = bindLabel("label_ball");
		_label_balls = bindLabel("label_balls");
		_label_balance = bindLabel("label_balance");
		_label_winner = bindLabel("label_winner");
		_label_slot = bindLabel("label_slot");
		setOrder(DefNguiOrder.SLOT_MENU);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	cs_bingo_control bingo { get { return cs_main.getInstance.getCsBingo; } }

	/// <summary>Lays out the cards the server dealt, with the numbers called so far.</summary>
	void showCards()
	{
		System.Array.Clear(_daubed, 0, _daubed.Length);
		System.Array.Clear(_claimed, 0, _claimed.Length);
		for (int i = 0; i < MAX_CARD; i++)
		{
			cs_bingo_card_data card;
			bool has = bingo.PlayCards.TryGetValue(i, out card);
			_cards[i].SetActive(has);
			if (!has)
				continue;
			for (int j = 0; j < CELLS; j++)
			{
				int number = card.bingoCard[j].number;
				_cells[i, j].transform.Find("label").GetComponent<UILabel>().text = number > 0 ? number.ToString() : string.Empty;
				_cells[i, j].transform.Find("daub").gameObject.SetActive(number == 0);
				_daubed[i, j] = number == 0;
			}
			_btn_bingo[i].GetComponent<UIButton>().isEnabled = false;
		}
		string balls = string.Empty;
		foreach (int number in bingo.DrawNumbers)
			balls = number + " " + balls;
		_label_balls.text = balls;
		_label_ball.text = string.Empty;
		_label_winner.text = string.Empty;
		showItem();
	}

	void showItem()
	{
		_btn_item.GetComponent<UISprite>().spriteName = "bingo_item_" + bingo.ItemIndex;
		_btn_item.GetComponent<UIButton>().isEnabled = bingo.ItemIndex != 0 && bingo.ItemsHaveColdDown;
	}

	/// <summary>Daubs a called number; the server is told of each daub.</summary>
	void daub(int card, int cell)
	{
		if (_daubed[card, cell] || !bingo.IsCovered(card, cell))
			return;
		_daubed[card, cell] = true;
		_cells[card, cell].transform.Find("daub").gameObject.SetActive(true);
		cs_net_sender_bingo.getInstance.SendBingoHitNumber(bingo.BetSelection, bingo.PlayCards[card].cardID, cell, 1);
		bingo.playSound(cs_bingo_control.soundType.Daub);
		_btn_bingo[card].GetComponent<UIButton>().isEnabled = bingo.GetLineCount(card) > _claimed[card] && allDaubed(card);
	}

	/// <summary>A line counts for a bingo once every called number of the card is daubed.</summary>
	bool allDaubed(int card)
	{
		for (int j = 0; j < CELLS; j++)
			if (bingo.IsCovered(card, j) && !_daubed[card, j])
				return false;
		return true;
	}

	/// <summary>Claims the card's next bingo pattern (0, 1, ...).</summary>
	void claimBingo(int card)
	{
		if (bingo.GetLineCount(card) <= _claimed[card])
			return;
		cs_net_sender_bingo.getInstance.SendBingoHitBingo(bingo.BetSelection, bingo.PlayCards[card].cardID, _claimed[card]++);
		_btn_bingo[card].GetComponent<UIButton>().isEnabled = bingo.GetLineCount(card) > _claimed[card];
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		GameObject go = e.fromGameObj;
		if (go.Equals(_btn_item))
		{
			if (bingo.ItemIndex != 0)
				cs_net_sender_bingo.getInstance.SendBingoUseItem(bingo.BetSelection, bingo.ItemIndex);
		}
		else if (go.Equals(_btn_exit))
		{
			// Leaving a running game gives the items back and ends it for the player.
			cs_net_sender_bingo.getInstance.SendBingoInGameExit(bingo.BetSelection);
			bingo.RemoveResult();
			bingo.quitBingoGame();
		}
		else
		{
			for (int i = 0; i < MAX_CARD; i++)
			{
				if (go.Equals(_btn_bingo[i]))
					claimBingo(i);
				for (int j = 0; j < CELLS; j++)
					if (go.Equals(_cells[i, j]))
						daub(i, j);
			}
		}
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
			return;
		if (notify_kind == Bingo_NotifyType.S2C_Bingo_GetNewCard)
		{
			showCards();
			_label_balance.text = GMethod.conversionCashPoint((double)args[1]);
		}
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_NumberCall)
		{
			int number = (int)args[1];
			_label_ball.text = number.ToString();
			_label_balls.text = number + " " + _label_balls.text;
			for (int i = 0; i < MAX_CARD; i++)
				if (_cards[i].activeSelf && bingo.Helper)
					for (int j = 0; j < CELLS; j++)
						_cells[i, j].transform.Find("hint").gameObject.SetActive(bingo.IsCovered(i, j) && !_daubed[i, j]);
		}
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_UseItem)
		{
			// Items that mark a cell (free daubs) give its position; 6 is the helper, which gives a count.
			int card = (int)args[0];
			if ((int)args[1] != 6 && card >= 0)
			{
				int cell = (int)args[2];
				_daubed[card, cell] = true;
				_cells[card, cell].transform.Find("daub").gameObject.SetActive(true);
			}
			showItem();
		}
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_NextItem)
			showItem();
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_Information_After_Hit)
			_label_balance.text = GMethod.conversionCashPoint((double)args[0]);
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_PlayerRank)
			_label_winner.text = (string)args[4];
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_GetNewPrize)
		{
			_cells[(int)args[0], (int)args[1]].transform.Find("prize").gameObject.SetActive(true);
			_label_balance.text = GMethod.conversionCashPoint((double)args[2]);
		}
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_SlotSpin)
			_label_slot.text = GMethod.conversionCashPoint((double)args[1]);
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_RoundResult)
			cs_bingo_main.getInstance.GotoResultPage();
	}

	/// <summary>Called on each fixed step while the game runs: auto play daubs and claims by itself.</summary>
	public void Update()
	{
		if (!_createFinished || !bingo.BingoRobot || ++_ticks < AUTO_TICKS)
			return;
		_ticks = 0;
		for (int i = 0; i < MAX_CARD; i++)
		{
			if (!_cards[i].activeSelf)
				continue;
			for (int j = 0; j < CELLS; j++)
				daub(i, j);
			claimBingo(i);
		}
	}
}
