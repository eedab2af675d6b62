/*
 * Runs the four-table Monopoly lobby. V_Create binds one BetOption per table plus three confirm
 * dialogs, and the panel stays hidden until SELECT_TABLE_LOBBY arrives, when UpdateEntrenceFee
 * fills it from TableBetInfos. Table IDs are 1-based throughout, with 0 meaning none, and
 * _ongoing_bet_id together with _stucked decides which options UpdateBetOptions greys out or makes
 * clickable. Clicks either go through TryJoinGameArea or open the new-game, quit or low-funds
 * dialog, whose yes buttons finish the action. Update polls for the table list every five seconds
 * once creation has finished.
 */
using System;
using UnityEngine;
using Monopoly;


public class cs_ngui_select_table_mnpl : cs_ngui_base
{
	#region Bet Options Table
    private delegate void OnShowRule();

	private class BetOption
	{
		public int Index;
		public int FreeGame;
		public long Bet;
		public bool HasOngoing;
		
		public GameObject MainObj;
		public GameObject Button;
		public GameObject HighLight;
		public GameObject Continue;
		public GameObject QuitGame;
		public GameObject Options;
		public GameObject Ongoing;
		public GameObject ItemChance;
		
		public UISprite Icon;
		
		public UILabel ButtonText;
		public UILabel FreePlayes;
		public UILabel Rule;
		
		public FenmeRel_NGUI_ColorControl OptionColorControl;
		public BoxCollider Collider;
	}
	#endregion
	
	
	
	const int OPTIONS = 4;
	int _ongoing_bet_id; // 游戏记录
	int _anew_bet_id;	// 若有进行中游戏，想要开启新局时，暂时储存开启的局数ID
	int _quit_bet_id;	// 离开游戏时使用；用来确认是哪一局要离开
	/// <summary>
	/// True when the ongoing table is no longer active; UpdateBetOptions then lets the other active
	/// tables be clicked.
	/// </summary>
	bool _stucked;
	/// <summary>
	/// Time of the last refresh. Update polls again once more than five seconds have passed since
	/// it.
	/// </summary>
	DateTime UpdateTime;
	
	GameObject _obj_desc_question;
	GameObject _obj_desc_bar;

	GameObject _obj_anew_root;
	GameObject _obj_anew_yes;
	GameObject _obj_anew_no;
	TweenAlpha _twa_anew_black;
	
	GameObject _obj_quit_root;
	GameObject _obj_quit_yes;
	GameObject _obj_quit_no;
	TweenAlpha _twa_quit_black;
	
	int _low_bet_id;
	GameObject _obj_low_root;
	GameObject _obj_low_yes;
	GameObject _obj_low_no;
	UILabel _label_low;
	TweenAlpha _twa_low_black;
	
	
	
	/// <summary>
	/// Index i is table ID i+1 and mirrors TableBetInfos[i].
	/// </summary>
	BetOption[] _options = new BetOption[OPTIONS];
	
	
	
	
	public cs_ngui_select_table_mnpl() : base (false, false)
	{		
		_prefabName = "panel_mnpl_lobby";
		_pixelPerfect = false;
		
		attachObesrvCb(SelectTableCreationObs.Instance);
	}
	
	protected override void V_Create()
	{
		attachObesrvCb(LobbyTableObs.Instance);
		
		cs_monopoly_control mControl = cs_main.getInstance .getCsMonopoly;
		
		for (int i = 0; i < OPTIONS; i++)
		{
			MONOPOLY_TABLE_BET_INFO tempInfo = cs_main.getInstance.getCsMonopoly.TableBetInfos[i];
			
			BetOption op = new BetOption();
			// Options bind to _mnpl_lobby_opt (0) through (3) in the prefab.
			string path = string.Format("bet_options/_mnpl_lobby_opt ({0})", i);
			
			op.Index = i;
			op.MainObj = bindGameObject(path);
			op.Button = bindGameObject(path + "/button");
			op.HighLight = bindGameObject(path + "/bghl");
			op.Options = bindGameObject(path + "/options");
			op.Continue = bindGameObject(path + "/options/continue");
			op.QuitGame = bindGameObject(path + "/options/quit");
			op.Ongoing = bindGameObject(path + "/ongoing");
			op.Icon = op.MainObj.transform.Find("icon").GetComponent<UISprite>();
			
			op.ButtonText = bindLabel(path + "/button/title_text");
			op.Rule = bindLabel(path + "/rules/text");
			
			op.OptionColorControl = bindGameObject(path).GetComponent<FenmeRel_NGUI_ColorControl>();
			op.Collider = op.MainObj.GetComponent<BoxCollider>();

			// Only one of FreePlayes and ItemChance is bound per option, so UpdateEntrenceFee must
			// keep the same i < 2 split or it reaches a null field.
			if (i < 2) // Jackpot無法使用Free Game
			{   op.FreePlayes = bindLabel(path + "/free_plays");    }
			else
			{   op.ItemChance = bindGameObject(path + "/item_chance");    }
			
			_options[i] = op;
		}

		_obj_desc_question = bindGameObject("main_desc/question");
		_obj_desc_bar = bindGameObject("main_desc/bg");
		
		// Each dialog is shown by moving its root to Vector3.zero and playing its black
		// TweenAlpha. It is hidden by moving the root to MonopolyDefine.FAR_AWAY and resetting the
		// tween.
		_obj_anew_root = bindGameObject("confirm_anew");
		_obj_anew_yes = bindGameObject("confirm_anew/anchor_bottom/button_ok");
		_obj_anew_no = bindGameObject("confirm_anew/anchor_bottom/button_cancel");
		_twa_anew_black = bindGameObject("confirm_anew/black").GetComponent<TweenAlpha>();
		
		_obj_quit_root = bindGameObject("confirm_quit");
		_obj_quit_yes = bindGameObject("confirm_quit/anchor_bottom/button_ok");
		_obj_quit_no = bindGameObject("confirm_quit/anchor_bottom/button_cancel");
		_twa_quit_black = bindGameObject("confirm_quit/black").GetComponent<TweenAlpha>();
		
		_obj_low_root = bindGameObject("confirm_low");
		_obj_low_yes = bindGameObject("confirm_low/anchor_bottom/button_ok");
		_obj_low_no = bindGameObject("confirm_low/anchor_bottom/button_cancel");
		_label_low = bindLabel("confirm_low/content");
		_twa_low_black = bindGameObject("confirm_low/black").GetComponent<TweenAlpha>();
		

		setOrder(DefNguiOrder.BASE);
		// Stays hidden until SELECT_TABLE_LOBBY fills and shows it.
		_panelGameObj.SetActive(false);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if(e.fromGameObj.Equals(_obj_desc_question) || e.fromGameObj.Equals(_obj_desc_bar)) {
                ((PaytableCreateSubject)PaytableCreateSubject.Instance).SubjectNotify(cs_ngui_obs_subject.POP_TABLE_RULE, null);

			}
			else if (e.fromGameObj.Equals(_obj_anew_yes)) {
                // Starting a different table while one is ongoing joins at once, with no money
                // check.
                cs_main.getInstance.tryJoinGameArea(cs_ngui_obs_subject.MNPL_TABLE, _anew_bet_id, 0);
				
			}
			else if (e.fromGameObj.Equals(_obj_anew_no)) {
				_obj_anew_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
				_twa_anew_black.ResetToBeginning();
			}
			else if (e.fromGameObj.Equals(_obj_quit_yes)) {
				// Guards the 1-based ID before it is used as an array index below.
				if (_quit_bet_id < 1 || _quit_bet_id > 4) {
					Debug.LogError("[Monopolobby] Quit game error. _quit_bet_id = " + _quit_bet_id);
					return true;
				}
				
				cs_net_sender.getInstance.SendMonopolyCancelUnfinished();

				_obj_quit_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
				_twa_quit_black.ResetToBeginning();
				
				int idx = _quit_bet_id - 1;
				// Clears the ongoing flag locally after sending the cancel and resets this
				// option's visuals, so the lobby updates without waiting for the next table list.
				cs_main.getInstance.getCsMonopoly.TableBetInfos[idx].bOngoing = false;
				
				_options[idx].Icon.enabled = true;
				_options[idx].HighLight.SetActive(false);
				_options[idx].Options.SetActive(false);
				_options[idx].Ongoing.SetActive(false);
				
				_ongoing_bet_id = 0;
				_quit_bet_id = 0;
				// With _ongoing_bet_id now 0, UpdateBetOptions makes every active table clickable
				// again.
				UpdateBetOptions();
				return true;
			}
			else if (e.fromGameObj.Equals(_obj_quit_no)) {
				_obj_quit_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
				_twa_quit_black.ResetToBeginning();
				return true;
			}
			else if (e.fromGameObj.Equals(_obj_low_yes)) {
                // Accepting the low-funds warning joins even though money is below three times the
                // buy-in.
                cs_main.getInstance.tryJoinGameArea(cs_ngui_obs_subject.MNPL_TABLE, _low_bet_id, 0);
			}
			else if (e.fromGameObj.Equals(_obj_low_no)) {
				_obj_low_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
				_twa_low_black.ResetToBeginning();
			}
			else {
				for (int i=0; i<_options.Length; ++i) {
					if (e.fromGameObj.Equals(_options[i].MainObj)) {
						// With a game ongoing elsewhere, the new-game dialog opens; for example,
						// ongoing ID 2 and a click on option 0 stores ID 1. Clicking the ongoing
						// table itself does nothing.
						if (_ongoing_bet_id != 0) {
							if (_ongoing_bet_id != i+1) {
								_anew_bet_id = i+1;
								_obj_anew_root.transform.localPosition = Vector3.zero;
								_twa_anew_black.PlayForward();
							} else {
								
							}
						} else {
							TryJoinGameArea(i+1, true);
						}
						return true;
					}
					else if (e.fromGameObj.Equals(_options[i].Continue)) {
						// Continue resumes the table and skips the money checks.
						TryJoinGameArea(i+1, false);
						return true;
					}
					else if (e.fromGameObj.Equals(_options[i].QuitGame)) {
						_quit_bet_id = i+1;
						
						_obj_quit_root.transform.localPosition = Vector3.zero;
						_twa_quit_black.PlayForward();
						return true;
					}
				}
			}
			
			// Every click is consumed, whether handled or not.
			return true;
		}
		return false;
	}
	
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE) {
			switch (notify_kind) {
				
			case cs_ngui_obs_subject.SELECT_TABLE_LOBBY: 	// get monopoly table information from server
				
				// Recomputes the ongoing state before showing, so the options are right on first
				// display.
				UpdateEntrenceFee();
				_panelGameObj.SetActive(true);
				
				break;
				
			case cs_ngui_obs_subject.TABLE_BACK_LOBBY:
			case cs_ngui_obs_subject.POP_TABLE_RULE_BACK:
			case cs_ngui_obs_subject.POP_TABLE_RULE_MENU:
				TempDestroy();
				break;
			}
		}
	}
	
	protected override void V_Destroy() {}
	
	public void Update()
	{
		// Nothing is bound until creation finishes, so polling waits for it.
		if (!_createFinished)
			return;

		TimeSpan ts = DateTime.UtcNow.Subtract(UpdateTime);

		if (ts.TotalSeconds > 5)
		{
			UpdateTime = DateTime.UtcNow;
			
			if (cs_net_sender.getInstance.isNetConnected() == true) {				
				uint locale_tempo = (uint)cs_player_self_data.getInstance.GetLocaleTempo();
                // This only requests a fresh list; the refresh below uses whatever TableBetInfos
                // holds now.
                cs_net_sender.getInstance.sendRequestGameTableList(true, (uint)cs_ngui_obs_subject.MNPL_TABLE, 1, locale_tempo, 0);
			}
			
			UpdateBetOptions();
		}
	}
	
	
	void UpdateBetOptions()
	{
		for (int i = 0; i < 4; i++)
		{
			MONOPOLY_TABLE_BET_INFO tableInfo = cs_main.getInstance.getCsMonopoly.TableBetInfos[i];
			BetOption op = _options[i];
			
			// Inactive tables are grey and unclickable. Active tables are clickable when nothing
			// is ongoing, and the ongoing table keeps its colour but loses its collider. Other
			// active tables are clickable only while the ongoing one is stuck, otherwise grey. For
			// example, an ongoing game on active ID 2 greys IDs 1, 3 and 4.
			if (tableInfo.bActive)
			{
				if (_ongoing_bet_id == 0)
				{
					op.OptionColorControl.Restore();
					op.Collider.enabled = true;
				}
				else if (tableInfo.bOngoing)
				{
					op.OptionColorControl.Restore();
					op.Collider.enabled = false;
				}
				else if (!tableInfo.bOngoing && _stucked)
				{
					op.OptionColorControl.Restore();
					op.Collider.enabled = true;
				}
				else
				{
					op.OptionColorControl.color = Color.gray;
					op.Collider.enabled = false;
				}
			}
			else
			{
				op.OptionColorControl.color = Color.gray;
				op.Collider.enabled = false;
			}
		}
	}
	
	
	void UpdateEntrenceFee()
	{
		// Reset before the scan. Only the first table with bOngoing is recorded, and it counts as
		// stuck when it is not active.
		_ongoing_bet_id = 0;
		_stucked = false;
		
		for (int i=0; i<4; ++i)
		{
			MONOPOLY_TABLE_BET_INFO tableBetInfo = cs_main.getInstance.getCsMonopoly.TableBetInfos[i];
			
			if (tableBetInfo.bOngoing) {
				_ongoing_bet_id = i+1;
				_stucked = !tableBetInfo.bActive;
				break;
			}
		}
		
		// Restarting the timer delays Update's next poll by five seconds.
		UpdateTime = DateTime.UtcNow;
		UpdateBetOptions();
		
		for (int i=0; i<4; ++i)
		{
			MONOPOLY_TABLE_BET_INFO tableBetInfo = cs_main.getInstance.getCsMonopoly.TableBetInfos[i];
			BetOption op = _options[i];
			
			op.Index = i;
			op.FreeGame = tableBetInfo.nFreePlayTimes;
			op.Bet = tableBetInfo.bet_buyin;
			
			if (i < 2) {
				// jackpot(前2格)不支援freegame
				op.FreePlayes.text = string.Format(Localization.Get("1234", true), tableBetInfo.nFreePlayTimes);
			}
			else {
				// The item-chance marker shows only when nItemChance is positive.
				if (tableBetInfo.nItemChance <= 0) {
					op.ItemChance.SetActive(false);
				} else {
					op.ItemChance.SetActive(true);
				}
			}
			
			op.ButtonText.text = string.Format(Localization.Get("1233", true), GMethod.conversionCash(tableBetInfo.bet_buyin, 0));
			
			// Each flag bit picks key 1268 when set and 1269 when clear, for its own part of the
			// rule text.
			string str1 = ((tableBetInfo.nRuleFlag & MONOPOLY_TABLE_BET_INFO.MASK_BUY_IN) > 0) ? "1268" : "1269";
			string str2 = ((tableBetInfo.nRuleFlag & MONOPOLY_TABLE_BET_INFO.MASK_SNATCH) > 0) ? "1268" : "1269";
			op.Rule.text = string.Format(Localization.Get("1273", true), Localization.Get("1270", true), Localization.Get(str1, true), Localization.Get("1271", true), Localization.Get(str2, true));
			
			op.Icon.enabled = !tableBetInfo.bOngoing;
			op.HighLight.SetActive(tableBetInfo.bOngoing);
			op.Options.SetActive(tableBetInfo.bOngoing);
			op.Ongoing.SetActive(tableBetInfo.bOngoing);
			
			// 一局遊戲中，若沒有道具可用，又被對方偷走道具 => Icon=0, Ongoing=1
			if (tableBetInfo.bOngoing && !tableBetInfo.bActive) {
				// A stuck table is drawn like one with no game: icon on, and highlight, options
				// and ongoing marker off.
				op.Icon.enabled = true;
				op.HighLight.SetActive(false);
				op.Options.SetActive(false);
				op.Ongoing.SetActive(false);
			}
		}
	}


    void TryJoinGameArea(int BetID, bool checkMoney)
	{
		if (BetID<1 || BetID > 4) {
			Debug.LogError("[Monopolobby] TryJoinGameArea error. BetID = " + BetID);
			return;
		}
		
		MONOPOLY_TABLE_BET_INFO tableInfo = cs_main.getInstance.getCsMonopoly.TableBetInfos[BetID - 1];
		// Tables with free plays left skip the money checks.
		if (tableInfo.nFreePlayTimes > 0)
			checkMoney = false;
		
		if (checkMoney == true)
		{
			double playerMoney = cs_player_self_data.getInstance.full_show_info.money;
			double bet = tableInfo.bet_buyin;

            bool bCheckMin = playerMoney < bet; ;
            // With a buy-in of 1000, money 900 fires the discount purchase trigger, 2500 opens the
            // low-funds dialog showing the buy-in, and 3000 or more joins directly.
            bool bCheckMax = playerMoney < bet * 3; ;

			if (bCheckMin) {
				DiscountPurchaseDatas.Trigger( DiscountPurchaseDatas.TriggerType.Trigger_8 );
				return;
			}
			
			if (bCheckMax)
			{
				// Remembered so the dialog's yes button joins this table.
				_low_bet_id = BetID;
				
				_obj_low_root.transform.localPosition = Vector3.zero;
				_label_low.text = string.Format(Localization.Get("1280", true), GMethod.conversionCashPoint(bet, 3, ","));
				
				// Resetting before playing makes the fade start from its beginning each time.
				_twa_low_black.ResetToBeginning();
				_twa_low_black.PlayForward();
				
				return;
			}
		}
		
        cs_main.getInstance.tryJoinGameArea(cs_ngui_obs_subject.MNPL_TABLE, BetID, 0);
	}


    void TempDestroy()
	{
		// Registers with the creation subject again after destroy so a later notification can
		// rebuild the lobby.
		destroy();
		attachObesrvCb(SelectTableCreationObs.Instance);
	}
}
