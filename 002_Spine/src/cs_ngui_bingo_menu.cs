/*
 * Runs the bingo room page. On creation it reads the selected room's bet from the XML data, shows
 * the ranking button only when tournaments are open and that room's tournament includes bingo,
 * preselects one card, and marks the menu as the control's current page. Clicks set the card
 * count, toggle auto play, open other pages, or send a buy through the static buy method, which
 * the result page also calls. Server notices refresh the player count and countdown, move to
 * standby after a successful buy, and move to the match page when cards arrive.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Bingo room page: the room's bet, players and time to the next game, the number of cards to buy
/// (1 to 4), auto play, and the shop, rules, tournament ranking and leave buttons. A bought set of
/// cards waits on the standby page for the game.
/// </summary>
public class cs_ngui_bingo_menu : cs_ngui_base
{
	const int MAX_CARD = 4;
	/// <summary>
	/// Update runs once per fixed step, so 50 calls make one shown second; with _sec at 90, the
	/// label drops to 89 after 50 calls.
	/// </summary>
	const int TICKS_PER_SEC = 50;

	GameObject[] _btn_cards = new GameObject[MAX_CARD];
	GameObject _btn_buy;
	GameObject _btn_auto;
	GameObject _btn_shop;
	GameObject _btn_info;
	GameObject _btn_ranking;
	GameObject _btn_back;
	UILabel _label_bet;
	UILabel _label_players;
	UILabel _label_time;
	/// <summary>
	/// Card count to buy, 1 to 4; selectCards keeps it and the highlighted button in step.
	/// </summary>
	int _cardAmount = 1;
	int _sec;
	int _ticks;

	public cs_ngui_bingo_menu() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_menu";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		for (int i = 0; i < MAX_CARD; i++)
			_btn_cards[i] = bindGameObject("group_card/button_card_" + (i + 1));
		_btn_buy = bindGameObject("button_buy");
		_btn_auto = bindGameObject("button_auto");
		_btn_shop = bindGameObject("button_shop");
		_btn_info = bindGameObject("button_info");
		_btn_ranking = bindGameObject("button_ranking");
		_btn_back = bindGameObject("button_back");
		_label_bet = bindLabel("label_bet");
		_label_players = bindLabel("label_players");
		_label_time = bindLabel("label_time");
		// The room's data comes from BetSelection, so BetSelection must be set before this page is
		// created.
		cs_bingo_group_info_data_xml group = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
		_label_bet.text = GMethod.conversionCashPoint(group.bet);
		_btn_ranking.SetActive(cs_xml_data.getInstance.isTournamentOpen() && cs_xml_data.getInstance.getTournamentGame(group.tournament_id, 1) == 1);
		selectCards(1);
		showAuto();
		cs_main.getInstance.getCsBingo.CurPage = (int)DefGame.BingoStatus.MENU;
		setOrder(DefNguiOrder.SLOT_MENU);
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		if (isVisible)
			showAuto();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
		GameObject go = e.fromGameObj;
		// IndexOf gives -1 for any other object, so the card buttons map to amounts 1 to 4 and
		// other clicks fall through to the checks below.
		int card = System.Array.IndexOf(_btn_cards, go);
		if (card >= 0)
			selectCards(card + 1);
		else if (go.Equals(_btn_buy))
			buy(_cardAmount, bingo.BingoRobot);
		else if (go.Equals(_btn_auto))
		{
			bingo.BingoRobot = !bingo.BingoRobot;
			// Turning auto play off also clears StartBingoRobot, which the result page checks
			// before it buys the next cards by itself.
			if (!bingo.BingoRobot)
				bingo.StartBingoRobot = false;
			showAuto();
		}
		else if (go.Equals(_btn_shop))
			cs_bingo_main.getInstance.OpenBingoShopPage();
		else if (go.Equals(_btn_info))
			cs_bingo_main.getInstance.OpenBingoInformationPage();
		else if (go.Equals(_btn_ranking))
			cs_bingo_main.getInstance.OpenBingoTournamentRanking();
		else if (go.Equals(_btn_back))
			bingo.quitBingoGame();
		return true;
	}

	/// <summary>Buys cards in the room; the answer (S2C_Bingo_Buy) moves on to standby.</summary>
	public static void buy(int amount, bool auto)
	{
		cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
		// The amount is stored on the control before the request; a refused buy resets it to 0
		// when the answer arrives.
		bingo.CardAmount = amount;
		cs_net_sender_bingo.getInstance.SendBingoBuy(amount, bingo.BetSelection, auto ? 1 : 0);
	}

	void selectCards(int amount)
	{
		_cardAmount = amount;
		for (int i = 0; i < MAX_CARD; i++)
			_btn_cards[i].transform.Find("select").gameObject.SetActive(i == amount - 1);
	}

	void showAuto()
	{
		_btn_auto.transform.Find("select").gameObject.SetActive(cs_main.getInstance.getCsBingo.BingoRobot);
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
			return;
		cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
		if (notify_kind == Bingo_NotifyType.S2C_Bingo_Info)
		{
			_label_players.text = bingo.TotalPlayers.ToString();
			// The server's countdown replaces the local one, and Update counts down from this
			// value.
			_sec = bingo.GameStateParam1;
			_label_time.text = GMethod.getTimeFromSec(_sec);
		}
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_Buy)
		{
			// 0 means the cards were bought; anything else refuses them.
			if ((int)args[0] == 0)
				cs_bingo_main.getInstance.GotoStandBy();
			else
				bingo.CardAmount = 0;
		}
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_GetNewCard)
			cs_bingo_main.getInstance.GotoMatchPage();
	}

	/// <summary>Called on each fixed step: the time to the next game counts down between the server's updates.</summary>
	public void Update()
	{
		// Because of short-circuiting, _ticks only advances once the page exists and time remains;
		// at _sec 0 the countdown stops and the label keeps its last value.
		if (!_createFinished || _sec <= 0 || ++_ticks < TICKS_PER_SEC)
			return;
		_ticks = 0;
		_sec--;
		_label_time.text = GMethod.getTimeFromSec(_sec);
	}
}
