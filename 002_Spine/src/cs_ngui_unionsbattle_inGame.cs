/*
 * Drives the in-game panel of a team battle: five team rockets with a rank table, six player
 * cards, a top bar with a total prize and a team prize, a loading overlay and a countdown.
 * V_Create binds every widget and wraps each team slot in a LeagueRankInfo and each player slot in
 * a PersonRankInfo, both keyed from 0. Battle notifications arrive in V_OnNguiBridge and copy data
 * from cs_main's unions-battle object into those slots. A one-second timer recomputes the
 * remaining time from the end time, and every third tick it asks for fresh data with client action
 * 80 unless polling has been switched off.
 */
#define UNITY_ASSERTIONS
using System;
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;
using System.Timers;
using Holoville.HOTween.Core;

// class:cs_ngui_unionsbattle_inGame
public class cs_ngui_unionsbattle_inGame : cs_ngui_base
{
	bool _isFull = false;
	/// <summary>
	/// Set by the close notification (1005) and cleared when state 3 reopens the panel, so that
	/// changeMode does not bring a closed panel back on screen when leaving full mode.
	/// </summary>
	bool _isCloseUI = false;

	// 互結盟戰專用WINDOW物件管理
	GameObject _go_my_team_tag;
	GameObject _go_league_rank_tag;
 	protected GameObject _go_btn_team;
	protected GameObject _go_btn_rank;
	GameObject _go_loadingTag;
	UILabel _lbl_loading_tex1;
	UILabel _lbl_loading_tex2;
	UILabel _lbl_loading_txt1;
	UILabel _lbl_loading_txt2;
	UISprite _sp_my_team_txt;
	UISprite _sp_my_team_txt_2;
	UISprite _sp_my_team_txt_3;
	UISprite _sp_my_team_txt_4;
	UISprite _sp_my_team_crown;
	UISprite _sp_my_team_btnline;
	UILabel _lbl_timer;
	UISprite _sp_top_title;
	UISprite _sp_top_unions_title;
	UILabel _lbl_top_prize;
	UILabel _lbl_top_unions_prize;
	/// <summary>
	/// Scroll-value components on the two prize labels; PlayScrollValue animates the number shown
	/// instead of setting the label text directly.
	/// </summary>
	cs_scroll_value _top_prize_ani;
	cs_scroll_value _top_unions_prize_ani;

	// LeagueRankData
	Dictionary<int,LeagueRankInfo> _leaguerank_buf = new Dictionary<int, LeagueRankInfo>();

	// InGameData
	Dictionary<int,PersonRankInfo> _personrank_buf = new Dictionary<int, PersonRankInfo>();

	string _str_langue;
	/// <summary>
	/// Called after notification 1005 has hidden and reset the panel; it may be left null.
	/// </summary>
	public System.Action CbGateClose;
	/// <summary>
	/// Ticks once a second while running; each tick in onDecSec recomputes the remaining seconds
	/// from EndTime instead of counting down, so a missed tick does not make the clock drift.
	/// </summary>
	PELMEVOTimer _collect_timer;
	int _collect_remain_sec;
	int _limitTime;
	/// <summary>
	/// Team index that the current button and crown colours were built from; notification 1010
	/// compares it with the live team index to decide whether to recolour.
	/// </summary>
	int _myTeamColorIndex;
	bool _isMove_BG_black;
	/// <summary>
	/// Position the panel goes back to after being moved to _hidePos; taken in V_Create and
	/// replaced by the CheckOpenUIPosition setter.
	/// </summary>
	Vector3 _oriPos;
	bool _is1600x800;
	/// <summary>
	/// The panel is hidden by moving it aside rather than deactivating it, so its widgets and timer
	/// keep running.
	/// </summary>
	Vector3 _hidePos = new Vector3( 1000f, 0f, 0f) ;
	Vector3 _setOpenUIPosition;
	/// <summary>
	/// Counts ticks and wraps to 0 on reaching 9, so it cycles through 0 to 8.
	/// </summary>
	int animation_sec;
	/// <summary>
	/// Counts setRemainSec calls; on reaching 3 it is cleared and a data request may be sent.
	/// </summary>
	int send_ingame_count;
	/// <summary>
	/// When false, the periodic data request in setRemainSec is skipped; notification 1011 sets it.
	/// </summary>
	bool _isUpDate = true;
	/// <summary>
	/// Kept so V_Destroy can kill the endlessly looping dot sequence.
	/// </summary>
	Sequence _loading_ani;

	/// <summary>
	/// Only sets the prefab path and layout flags and subscribes to the battle observer; widgets
	/// are not bound until V_Create runs.
	/// </summary>
	public cs_ngui_unionsbattle_inGame(int slotID, int gameID, bool is1600x800 = false) : base(false, false, null)
	{
		_prefabName = "unionsbattle/panel_unionsbattle_ingame";
		_pixelPerfect = false;
		_is1600x800 = is1600x800;

		if ( gameID == 20 || gameID == 8 || gameID == 22)
		{
			_isMove_BG_black = false;
		}

		attachObesrvCb( UnionsBattleObs.Instance);
	}

	public int CBRemainSec
	{
		get{ return _collect_remain_sec; }
		set{ _collect_remain_sec = value; }
	}

	public Vector3 CheckOpenUIPosition
	{
		get{ return _setOpenUIPosition; }
		// Also overwrites _oriPos, so later restores in changeMode and state 3 return to this
		// position; it touches _panelGameObj, so it needs the panel to exist.
		set{ 
			
			_setOpenUIPosition = value;
			_oriPos = _setOpenUIPosition;
			_panelGameObj.transform.localPosition = _setOpenUIPosition;
		}
	}

	// 抽象覆寫區 ////////////////////////////////////////
	protected override void V_Create()
	{
		// All paths are relative to the panel prefab; the tab roots must be bound before the loops
		// below, which look up children under them.
		_sp_top_title = bindSprite( "TopBar/top_prize");
		_sp_top_unions_title = bindSprite( "TopBar/unions_prize");
		_go_my_team_tag = bindGameObject("MyTeamTag");
		_go_league_rank_tag = bindGameObject("LeagueRankTag");
		_go_loadingTag = bindGameObject("LoadingTag");
		_go_btn_team = bindGameObject("LeagueRankTag/btn_league_team");
		_go_btn_rank = bindGameObject("MyTeamTag/btn_league_rank");
		_lbl_loading_tex1 = bindLabel("LoadingTag/dot1");
		_lbl_loading_tex2 = bindLabel("LoadingTag/dot2");
		_lbl_loading_txt1 = bindLabel("LoadingTag/text1");
		_lbl_loading_txt2 = bindLabel("LoadingTag/text2");
		_sp_my_team_txt = bindSprite("LeagueRankTag/btn_league_team/leaguerank_btn_txt");
		_sp_my_team_btnline = bindSprite("LeagueRankTag/btn_league_team/leaguerank_btn_bg");
		_sp_my_team_crown = bindSprite("MyTeamTag/leaguerank_wire");
		_sp_my_team_txt_2 = bindSprite("MyTeamTag/leaguerank_btn_txt");
		_sp_my_team_txt_3 = bindSprite("LeagueRankTag/leaguerank_btn_txt");
		_sp_my_team_txt_4 = bindSprite("MyTeamTag/btn_league_rank/leaguerank_btn_txt");
		_lbl_timer = bindLabel("TopBar/timer");
		_lbl_top_prize = bindLabel("TopBar/total_win");
		_lbl_top_unions_prize = bindLabel("TopBar/unions_win");

		// Both prize labels start at 0 so the first PlayScrollValue in updateTopPrizeData scrolls
		// up from zero.
		_lbl_top_prize.text = "0";
		_lbl_top_unions_prize.text = "0";
		_top_prize_ani = bindGameObject("TopBar/total_win").GetComponent<cs_scroll_value>();
		_top_unions_prize_ani = bindGameObject("TopBar/unions_win").GetComponent<cs_scroll_value>();

		// The wide-layout shift has to happen before _oriPos is captured, otherwise restoring the
		// panel would undo the shift.
		if ( _is1600x800 == true)
		{
			_panelGameObj.transform.localPosition = new Vector3( 165f , 0f, 0f);
		}
		_oriPos = _panelGameObj.transform.localPosition;

		// Builds the five team slots. Each starts with rank i+1, so updateTopPrizeData can find a
		// rank for the own team even before any score data has arrived.
		for ( int i = 0 ; i < 5 ; i++)
		{
			GameObject obj = bindGameObject("LeagueRankTag/InGameUpSence/target_distance/button_face_" + (i+1));
			GameObject obj_table = bindGameObject("LeagueRankTag/RankTable/team_data_" + (i+1));
			LeagueRankInfo info = new LeagueRankInfo(obj, obj_table);
			_leaguerank_buf.Add(i, info);
			_leaguerank_buf[i].setRank(i+1);
		}

		// Builds six player cards; card 5 also serves as the place where the player's own
		// zero-score entry is shown (see setPersonRankData).
		for ( int i = 0 ; i < 6 ; i++)
		{
			GameObject obj = bindGameObject("MyTeamTag/InGameSence/button_face_" + (i+1));
			PersonRankInfo info = new PersonRankInfo(obj);
			_personrank_buf.Add(i,info);
		}

		// 遊戲無法預載圖片，此處為暫時處理方法
		if ( _isMove_BG_black == true)
		{
			bindGameObject("share_BG_black").gameObject.transform.localPosition = new Vector3( 330f, -65f, 0f);
			_isMove_BG_black = false;
		}

		_lbl_loading_txt1.text = cs_xml_data.getInstance.getStr(11051);
		_lbl_loading_txt2.text = cs_xml_data.getInstance.getStr(11052);
		// These two sprites get the language suffix only here; their names are never reassigned,
		// so a second call would stack the suffix.
		setLanguageLocation(_sp_my_team_txt_3);
		setLanguageLocation(_sp_my_team_txt_4);
		// Clears every slot before the colours and team layout are applied on top.
		resetUnionsBattleInGame();

		// The loading overlay shows for battle states 0, 1 and 2 and is hidden for any other
		// state.
		if ( cs_main.getInstance.getCsUnionsBattle.UnionsBattleStateTimeAttack == 0
			|| cs_main.getInstance.getCsUnionsBattle.UnionsBattleStateTimeAttack == 1
			|| cs_main.getInstance.getCsUnionsBattle.UnionsBattleStateTimeAttack == 2)
		{
			_go_loadingTag.SetActive(true);
		}
		else{

			_go_loadingTag.SetActive(false);
		}
		// The base name is reassigned before the suffix is added so the "_tw" suffix cannot pile
		// up.
		_sp_top_title.spriteName = "top_prize";
		setLanguageLocation(_sp_top_title);
		// These two must run before updateTopPrizeData, which reads the _isMyTeam flags and ranks
		// they leave in the team slots.
		setMyTeamColor();
		setUnionsBattleInfo();

		// The league tab shows the total prize and the my-team tab shows the team prize; if
		// neither tab is active, the prefab's enable states stay as they are.
		if ( _go_league_rank_tag.activeSelf == true)
		{
			_sp_top_title.enabled = true;
			_lbl_top_prize.enabled = true;
			_sp_top_unions_title.enabled = false;
			_lbl_top_unions_prize.enabled = false;

		}else if ( _go_my_team_tag.activeSelf == true)
		{
			_sp_top_title.enabled = false;
			_lbl_top_prize.enabled = false;
			_sp_top_unions_title.enabled = true;
			_lbl_top_unions_prize.enabled = true;
		}

		updateTopPrizeData();
		loadingAnimation();
		// First data request; setRemainSec repeats the same request every third tick, and state 3
		// sends it again.
		cs_net_sender.getInstance.sendClientAction(80, 0, 0);

		setOrder(DefNguiOrder.UNIONSBATTLE_INGAME);

		// The Elapsed handler is attached before the timer runs. It is enabled and then stopped at
		// once, so nothing ticks until setInGameTime reaches setRemainSec, which restarts it with
		// a fresh one-second interval.
		_collect_timer = new PELMEVOTimer();
		_collect_timer.Elapsed += new ElapsedEventHandler(onDecSec);
		_collect_timer.Interval = 1000;
		_collect_timer.Enabled = true;
		_collect_timer.Stop();
		setInGameTime();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// The UIButtonColor check makes a disabled tab button do nothing. Switching tabs also
			// swaps which prize title and label the top bar shows.
			if ( e.fromGameObj.Equals(_go_btn_team) && _go_btn_team.GetComponent<UIButtonColor>().isEnabled == true)	// 我的隊伍頁面
			{
				_go_league_rank_tag.SetActive(false);
				_go_my_team_tag.SetActive(true);

				_sp_top_title.enabled = false;
				_lbl_top_prize.enabled = false;
				_sp_top_unions_title.enabled = true;
				_lbl_top_unions_prize.enabled = true;
			}else if ( e.fromGameObj.Equals(_go_btn_rank)  && _go_btn_rank.GetComponent<UIButtonColor>().isEnabled == true)	// 隊伍排名
			{
				_go_league_rank_tag.SetActive(true);
				_go_my_team_tag.SetActive(false);

				_sp_top_title.enabled = true;
				_lbl_top_prize.enabled = true;
				_sp_top_unions_title.enabled = false;
				_lbl_top_unions_prize.enabled = false;

			}else
			{
				// A click that is not on a tab button is matched against every rocket face and
				// then every player card; acc_id 0 marks an empty slot, so no profile opens for
				// it.
				foreach( KeyValuePair<int,LeagueRankInfo> item_info in _leaguerank_buf)
				{
					if ( e.fromGameObj.Equals(item_info.Value.btn_face))
					{
						if ( GameConfig.DEBUG)
						{
							Debug.Log("touch leaguerank accID = " + item_info.Value.acc_id);
						}

						if ( item_info.Value.acc_id != 0)
						{
							PanelPlayerInfoControl.ShowProfile(item_info.Value.acc_id);
						}
					}
				}

				foreach( KeyValuePair<int,PersonRankInfo> item_info in _personrank_buf)
				{
					if ( e.fromGameObj.Equals(item_info.Value.btn_face))
					{
						if ( GameConfig.DEBUG)
						{
							Debug.Log("touch person accID = " + item_info.Value.acc_id);
						}

						if ( item_info.Value.acc_id != 0)
						{
							PanelPlayerInfoControl.ShowProfile(item_info.Value.acc_id);
						}
					}
				}
			}
			// Every click is reported as handled, even one that matched nothing.
			return true;
		}

		return false;
	}

	protected override void V_OnNguiBridge(Subject suject,
		int notify_kind, System.Collections.ArrayList args)
	{
		// Only battle notifications are handled, and kinds not listed below are ignored.
		if(suject.getSubjectKind() == SubjectKind.UNIONSBATTLE)
		{
			switch(notify_kind)
			{
			// Full data refresh: faces first, then scores, sorting and rocket tweens, then the
			// player cards, which compare their old contents with the new data before updating.
			case 1000:
				_go_loadingTag.SetActive(false);
				setLeagueRankFaceData();
				setLeagueRankInfo();
				setPersonRankData();
				break;
			case 1008:
				// State 1 puts the panel back into its loading layout. State 3 reopens a panel
				// closed by 1005: it clears the close flag, restores the position and requests
				// data.
				if ( cs_main.getInstance.getCsUnionsBattle.UnionsBattleStateTimeAttack == 1)
				{
					_go_loadingTag.SetActive(true);
					resetUnionsBattleInGame();
					setMyTeamColor();
					setUnionsBattleInfo();

				}else if ( cs_main.getInstance.getCsUnionsBattle.UnionsBattleStateTimeAttack == 3)
				{
					_isCloseUI = false;
					_panelGameObj.transform.localPosition = _oriPos;
					cs_net_sender.getInstance.sendClientAction(80, 0, 0);
				}
				break;

			case 1012:
				// Re-syncs the countdown with the current end time and restarts the timer.
				setInGameTime();
				break;
			case 1009:
				// Refreshes only the top-bar prizes; it uses the ranks from the last
				// setLeagueRankInfo call.
				updateTopPrizeData();
				break;

			case 1010:

				// args carries a 1-based team id and its new score. For example, id 2 writes
				// InGameData[1]; ids larger than the team list are not written.
				int teamId = (int)args[0];
				double score = (double)args[1];
				if ( teamId <= cs_main.getInstance.getCsUnionsBattle.InGameData.Count)
				{
					cs_main.getInstance.getCsUnionsBattle.InGameData[teamId-1].Score = score;
				}

				// The own team index can change between updates, so the colours are rebuilt only
				// when it differs from the one last applied.
				if ( _myTeamColorIndex != cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam)
				{
					setMyTeamColor();
				}
				_go_loadingTag.SetActive(false);
				setLeagueRankFaceData();
				setLeagueRankInfo();
				setPersonRankData();
				break;
			case 1011:
				// Turns the periodic data request in setRemainSec on or off.
				bool isUpDate = (bool)args[0];
				_isUpDate = isUpDate;
				break;
			case 1005:
				// Closing resets everything to the loading layout and parks the panel at _hidePos
				// before the gate-close callback runs.
				_isCloseUI = true;
				_go_loadingTag.SetActive(true);
				resetUnionsBattleInGame();
				setMyTeamColor();
				setUnionsBattleInfo();
				_panelGameObj.transform.localPosition = _hidePos;

				if ( CbGateClose != null)
				{
					CbGateClose();
				}
				break;
			}
		}
	}

	protected override void V_Destroy()
	{
		// The timer and the infinite loading sequence must both be stopped, or they would keep
		// touching destroyed labels.
		_collect_timer.Stop();
		if ( _loading_ani != null)
		{
			_loading_ani.Kill();
			_loading_ani = null;
		}
	}

	void loadingAnimation()
	{
		// Four steps one second apart set both dot labels to "", ".", ".." and "..." in turn;
		// loops = -1 repeats this every 4 seconds until V_Destroy kills it.
		Sequence ani_s = new Sequence(new SequenceParms());

		ani_s.AppendCallback(dotAni);
		ani_s.AppendInterval(1f);
		ani_s.AppendCallback(dotAni2);
		ani_s.AppendInterval(1f);
		ani_s.AppendCallback(dotAni3);
		ani_s.AppendInterval(1f);
		ani_s.AppendCallback(dotAni4);
		ani_s.AppendInterval(1f);
		ani_s.loops = -1;
		ani_s.Play();
		_loading_ani = ani_s;
	}

	void dotAni()
	{
		_lbl_loading_tex1.text = string.Empty;
		_lbl_loading_tex2.text = string.Empty;
	}
	void dotAni2()
	{
		_lbl_loading_tex1.text = ".";
		_lbl_loading_tex2.text = ".";
	}
	void dotAni3()
	{
		_lbl_loading_tex1.text = "..";
		_lbl_loading_tex2.text = "..";
	}
	void dotAni4()
	{
		_lbl_loading_tex1.text = "...";
		_lbl_loading_tex2.text = "...";
	}

	void setLanguageLocation(UISprite tmp)
	{
		// Appends "_tw" to the sprite's current name for the Chinese and Simplified languages and
		// nothing otherwise, so callers must reset the base name before each call.
		string lang_str = string.Empty;

		var language = Localization.language;
		if (language == "Chinese" || language == "Simplified")
		{
			lang_str = "_tw";
		}
		else 
		{
			lang_str = string.Empty;
		}
		tmp.spriteName += lang_str;
	}

	void setMyTeamColor()
	{
		// The team index selects the colour code in UnionsBattleColoArray: 1 red, 2 yellow, 3
		// blue, 4 green, 5 purple. Other codes leave the sprites and colours unchanged.
		int teamID = cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam;
		int color = cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[ teamID];
		_myTeamColorIndex = teamID;

		switch ( color)
		{
		case 1:
			_sp_my_team_txt.spriteName = "teamred_btn_txt";
			_sp_my_team_txt_2.spriteName = "teamred_btn_txt";
			_sp_my_team_btnline.color = new Color( 0.643137255f, 0, 0f);
			_sp_my_team_crown.color = new Color( 0.643137255f, 0, 0f);
			break;
		case 2:
			_sp_my_team_txt.spriteName = "teamyellow_btn_txt";
			_sp_my_team_txt_2.spriteName = "teamyellow_btn_txt";
			_sp_my_team_btnline.color = new Color( 0.949019608f, 0.721568627f, 0.02745098f);
			_sp_my_team_crown.color = new Color( 0.949019608f, 0.721568627f, 0.02745098f);
			break;
		case 3:
			_sp_my_team_txt.spriteName = "teamblue_btn_txt";
			_sp_my_team_txt_2.spriteName = "teamblue_btn_txt";
			_sp_my_team_btnline.color = new Color( 0f, 1f, 1f);
			_sp_my_team_crown.color = new Color( 0f, 1f, 1f);
			break;
		case 4:
			_sp_my_team_txt.spriteName = "teamgreen_btn_txt";
			_sp_my_team_txt_2.spriteName = "teamgreen_btn_txt";
			_sp_my_team_btnline.color = new Color( 0.556862745f, 0.705882353f,0.231372549f);
			_sp_my_team_crown.color = new Color( 0.556862745f, 0.705882353f, 0.231372549f);
			break;
		case 5:
			_sp_my_team_txt.spriteName = "teampurple_btn_txt";
			_sp_my_team_txt_2.spriteName = "teampurple_btn_txt";
			_sp_my_team_btnline.color = new Color( 0.721568627f, 0.164705882f, 0.66274509f);
			_sp_my_team_crown.color = new Color( 0.721568627f, 0.164705882f, 0.66274509f);
			break;
		}
		setLanguageLocation(_sp_my_team_txt);
		setLanguageLocation(_sp_my_team_txt_2);
	}


	// 按照隊伍數量來顯示或隱藏隊伍資訊
	void setUnionsBattleInfo()
	{
		// With 3 teams, slots 3 and 4 are hidden; with 5, all are shown. Any other count leaves
		// visibility as it was but still sets the my-team flags below. Colours and titles come
		// from the same colour array, and scores are reset to 0.
		if ( cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow == 3)
		{
			_leaguerank_buf[0].setEnable(true);
			_leaguerank_buf[1].setEnable(true);
			_leaguerank_buf[2].setEnable(true);
			_leaguerank_buf[3].setEnable(false);
			_leaguerank_buf[4].setEnable(false);

			_leaguerank_buf[0].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
			_leaguerank_buf[1].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
			_leaguerank_buf[2].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);

			_leaguerank_buf[0].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
			_leaguerank_buf[1].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
			_leaguerank_buf[2].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);

			_leaguerank_buf[0].setScore(0);
			_leaguerank_buf[1].setScore(0);
			_leaguerank_buf[2].setScore(0);
		}
		else if ( cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow == 5)
		{
			_leaguerank_buf[0].setEnable(true);
			_leaguerank_buf[1].setEnable(true);
			_leaguerank_buf[2].setEnable(true);
			_leaguerank_buf[3].setEnable(true);
			_leaguerank_buf[4].setEnable(true);

			_leaguerank_buf[0].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
			_leaguerank_buf[1].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
			_leaguerank_buf[2].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
			_leaguerank_buf[3].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[3]);
			_leaguerank_buf[4].setColor( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[4]);

			_leaguerank_buf[0].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
			_leaguerank_buf[1].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
			_leaguerank_buf[2].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
			_leaguerank_buf[3].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[3]);
			_leaguerank_buf[4].setTitle( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[4]);

			_leaguerank_buf[0].setScore(0);
			_leaguerank_buf[1].setScore(0);
			_leaguerank_buf[2].setScore(0);
			_leaguerank_buf[3].setScore(0);
			_leaguerank_buf[4].setScore(0);
		}

		// All five slots, hidden ones included, get a flag; only the slot whose index equals the
		// own team index is marked. updateTopPrizeData and setFireIdle read this flag.
		for ( int i = 0 ; i < 5 ; i++)
		{
			if ( i == cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam)
			{
				_leaguerank_buf[i]._isMyTeam = true;
				_leaguerank_buf[i].setMyTeam(true);
			}else
			{
				_leaguerank_buf[i]._isMyTeam = false;
				_leaguerank_buf[i].setMyTeam(false);
			}
		}
	}

	// 排行榜前五名所獲積分顯示動畫
	void setLeagueRankAnimation( double upper_score, double lower_score, int[] level, double base_score)
	{
		// Rockets sit between y 0 and y 190, scaled by each team's lead over last place. Example
		// with scores 300, 200 and 100: the base is 200, the leader gets 200/200 × 180 + 10 = 190,
		// the middle team 100/200 × 180 + 10 = 100, and last place 10.
		float posY = 190;
		float focusPos = 0f;
		int firstPlace = level[0];
		int lastPlace = level[level.Length-1];

		for ( int i = 0 ; i < level.Length ; i++)
		{
			int key = level[i];
			double target = 0;
			double scorseDiff = 0;
			// Any team with a positive score is lifted 10 units above the floor, so a scoring
			// last-place rocket still sits above a team with zero.
			if( _leaguerank_buf[key].getScore() > 0)
			{
				focusPos = 10f;
			}else
			{
				focusPos = 0f;
			}
			scorseDiff = _leaguerank_buf[key].getScore() - _leaguerank_buf[lastPlace].getScore();

			// When every score is equal, or none is positive, target stays 0 and the rockets
			// settle at 0 or 10.
			if( upper_score > 0 && base_score > 0)
			{
				target = ( scorseDiff / base_score) * ( posY - focusPos);
			}

			// Signed travel distance (positive means moving up); setRocketFire passes it on so the
			// flame size matches the climb.
			float distance = (float)( target + focusPos) - _leaguerank_buf[key].getInstance.transform.localPosition.y;

			TweenParms ht_params = new TweenParms();
			ht_params.Prop("localPosition",new Vector3(_leaguerank_buf[key].getInstance.transform.localPosition.x,(float)target+focusPos,_leaguerank_buf[key].getInstance.transform.localPosition.z));
			// Each tween carries its own slot in parms, so the start and complete callbacks know
			// which rocket to animate.
			ht_params.OnStart( setRocketFire, new object[]{ _leaguerank_buf[key], distance});
			ht_params.OnComplete(setRocketIdle, new object[]{ _leaguerank_buf[key]});
			// Ranked order sets the stagger: first place starts at once and each following rocket
			// 0.3 s later, each moving for 2.5 s.
			ht_params.Delay(0.3f * i);
			HOTween.To(_leaguerank_buf[key].getInstance.transform, 2.5f, ht_params);
		}
	}
	void setRocketFire(TweenEvent data)
	{
		// Unpacks the slot and distance packed at tween creation.
		LeagueRankInfo _info = (LeagueRankInfo)((object[])data.parms)[0];
		float _offset = (float)((object[])data.parms)[1];

		_info.setFireAni( _offset);
	}
	void setRocketIdle( TweenEvent data)
	{
		// When the climb finishes, the rocket switches to the idle flame and its hover tweens.
		LeagueRankInfo _info = (LeagueRankInfo)((object[])data.parms)[0];
		_info.setFireIdle();
	}



	// 排序
	int[] doSort(Dictionary<int,double> sort_list)
	{
		// tmp_list is the caller's dictionary itself, so its values end up reordered in descending
		// order. Keys must run 0 to Count-1, because the loops index the dictionary by position.
		Dictionary<int, double> tmp_list = sort_list;
		int[] levelArray = new int[tmp_list.Count];
		// 將目前陣列排序由大至小(使用泡沫排序法) _leaguerank_buf[key].Score <----相對於-----> _leaguerank_buf[key+1].Score
		for ( int i = 0; i < levelArray.Length ; i++)
		{
			levelArray[i] = i;
		}
			
		double score_tmp = 0;
		int key_tmp = 0;
		// Bubble sort that swaps scores and slot keys together. Example: scores {100, 300, 200}
		// become {300, 200, 100} and the result is [1, 2, 0], slot keys from highest to lowest.
		for ( int i = 0; i < tmp_list.Count ; ++i)
		{
			for( int j = 0; j < tmp_list.Count-1-i ; ++j)
			{
				// Only a strictly smaller left value swaps, so tied teams keep their slot order.
				if( tmp_list[j] < tmp_list[j+1])
				{
					score_tmp = tmp_list[j];
					tmp_list[j] = tmp_list[j+1];
					tmp_list[j+1] = score_tmp;

					key_tmp = levelArray[j];
					levelArray[j] = levelArray[j+1];
					levelArray[j+1] = key_tmp ;
				}
			}
		}

		return levelArray;
	}

	void setLeagueRankInfo()
	{
		// upper_score starts at 0 and only rises, so it stays 0 unless some team has a positive
		// score, which turns off the height scaling in setLeagueRankAnimation.
		double upper_score = 0;
		double lower_score = 0;
		double num_score = 0;

		Dictionary<int, double> sort_list = new Dictionary<int, double>();

		// Only the active team count is read; each score goes into its slot's label and into the
		// sort input under the same index.
		for ( int i = 0 ; i < cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow ; i++)
		{
			cs_unionsbattle_ingame_model team_info = cs_main.getInstance.getCsUnionsBattle.InGameData[i];

			if ( upper_score < team_info.Score)
			{
				upper_score = team_info.Score;
			}

			if ( lower_score >= team_info.Score)
			{
				lower_score = team_info.Score;
			}

			double np = team_info.Score;

			_leaguerank_buf[i].setScore(np);
			sort_list.Add( i, np);
		}
			
		int[] levelArray = doSort(sort_list);

		// levelArray lists slot keys by rank, so the slot at position i gets rank i+1 and its
		// table row slides to that row's height.
		for ( int i = 0 ; i < levelArray.Length ; i++)
		{
			int key = levelArray[i];
			_leaguerank_buf[key].setRank(i+1);
		}

		// When every team has the same score, num_score is 0. setLeagueRankAnimation only divides
		// by it when both upper_score and num_score are positive.
		int firstPlace = levelArray[0];
		int LastPlace = levelArray[levelArray.Length-1];
		// Spread between first and last place, used as the height scale for the rockets.
		num_score = _leaguerank_buf[firstPlace].getScore() - _leaguerank_buf[LastPlace].getScore();

		setLeagueRankAnimation( upper_score, lower_score, levelArray, num_score);
	}



	// 隊伍成員FACE資訊
	void setLeagueRankFaceData()
	{
		// Team slot i takes InGameData[i]; hidden slots beyond the active count are not touched.
		for ( int i = 0 ; i < cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow ; i++)
		{
			cs_unionsbattle_ingame_model team_face_info = cs_main.getInstance.getCsUnionsBattle.InGameData[i];
			_leaguerank_buf[i].updateContent(team_face_info);
		}
	}

	void updateTopPrizeData()
	{
		// The total prize scrolls straight away. The team prize comes from ReservoirTimeUnion,
		// indexed by the own team's current rank minus one.
		double topPrize = cs_main.getInstance.getCsUnionsBattle.ReservoirTime;
		double[] teamTopPrize = cs_main.getInstance.getCsUnionsBattle.ReservoirTimeUnion;
		_top_prize_ani.PlayScrollValue(topPrize);

		int myRank = 0;
		int topUnionKey = 0;

		// Finds the own team's slot, marked by setUnionsBattleInfo, and takes the rank last given
		// to it by setRank.
		for ( int i = 0 ; i < _leaguerank_buf.Count ; i++)
		{
			if ( _leaguerank_buf[i]._isMyTeam == true)
			{
				myRank = _leaguerank_buf[i].rank;
				topUnionKey = myRank - 1;
				break;
			}
		}

		_top_unions_prize_ani.PlayScrollValue(teamTopPrize[topUnionKey]);

		string unionPrizeString = string.Empty;

		// The title sprite name is built from rank and colour. Example: rank 2 in red gives
		// "top_prize_02_red", plus "_tw" for the Chinese languages. Any rank other than 1 to 4
		// uses the 05 sprite.
		switch( myRank)
		{
		case 1:
			unionPrizeString += "top_prize_01";
			break;
		case 2:
			unionPrizeString += "top_prize_02";
			break;
		case 3:
			unionPrizeString += "top_prize_03";
			break;
		case 4:
			unionPrizeString += "top_prize_04";
			break;
		case 5:
			unionPrizeString += "top_prize_05";
			break;
		default:
			unionPrizeString += "top_prize_05";
			break;
		}

		int myteam = cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam;

		// The label's bottom gradient takes the team colour; the five values match those in
		// setMyTeamColor.
		switch( cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[myteam])
		{
		case 1:
			unionPrizeString += "_red";
			_lbl_top_unions_prize.gradientBottom = new Color( 0.643137255f, 0, 0f);
			break;
		case 2:
			unionPrizeString += "_yellow";
			_lbl_top_unions_prize.gradientBottom = new Color( 0.949019608f, 0.721568627f, 0.02745098f);
			break;
		case 3:
			unionPrizeString += "_blue";
			_lbl_top_unions_prize.gradientBottom = new Color( 0f, 1f, 1f);
			break;
		case 4:
			unionPrizeString += "_green";
			_lbl_top_unions_prize.gradientBottom = new Color( 0.556862745f, 0.705882353f,0.231372549f);
			break;
		case 5:
			unionPrizeString += "_purple";
			_lbl_top_unions_prize.gradientBottom = new Color( 0.721568627f, 0.164705882f, 0.66274509f);
			break;
		}
		_sp_top_unions_title.spriteName = unionPrizeString;
		setLanguageLocation(_sp_top_unions_title);
	}

	// 隊伍成員個人資訊
	void setPersonRankData()
	{
		// Must run before the cards change, because it compares each card's current account with
		// the incoming one to decide which cards flip.
		updateAnimation();
		bool hasMyScore = false;
		uint accID = cs_main.getInstance.getCsUnionsBattle.AccID;

		for ( int i = 0 ; i < 6 ; i++)
		{
			bool myLock = false;
			cs_unionsbattle_ingame_model item = cs_main.getInstance.getCsUnionsBattle.InGamePersonData[i];

			// The player's own entry with score 0 moves to card 5 with rank 1000, shown as ">999",
			// and its own slot is cleared. Example: own entry at index 2 with no score clears card
			// 2, fills card 5, and the data at index 5 is then skipped.
			if (( item.PersonData.ShowID == accID ) && ( item.PersonScore == 0))
			{
				_personrank_buf[5].updateContent( item );

				if ( item.PersonScore == 0)
				{
					_personrank_buf[5].setRank(1000);
				}

				if ( i != 5)
				{
					_personrank_buf[i].reSet();
				}

				myLock = true;
				hasMyScore = true;
			}

			// Before the own entry has been seen, any other zero-score entry leaves its card
			// blank.
			if ( item.PersonData.ShowID != accID && item.PersonScore == 0 && hasMyScore == false)
			{
				_personrank_buf[i].reSet();
				myLock = true;
			}

			if (myLock)
			{
				continue;
			}

			// Cards 0 to 4 take their entry directly; card 5 takes the sixth entry only if the own
			// entry has not already claimed it.
			if( i != 5)
			{
				_personrank_buf[i].updateContent( item );
			}else if (i == 5)
			{
				if ( hasMyScore == true)
				{
					continue;
				}

				_personrank_buf[i].updateContent( item );
			}
		}
	}

	void resetUnionsBattleInGame()
	{
		// Resets every slot in both collections; the sizes come from the five and six slots built
		// in V_Create.
		for ( int i = 0 ; i < _leaguerank_buf.Count ; i++) 
		{
			_leaguerank_buf[i].reSet();
		}

		for ( int i = 0 ; i < _personrank_buf.Count ; i++) 
		{
			_personrank_buf[i].reSet();
		}
	}



	/// <summary>
	/// One team slot: a rocket button on the track, driven by setLeagueRankAnimation, and its row
	/// in the rank table, which holds title, score and icon.
	/// </summary>
	class LeagueRankInfo
	{
		// 全部	POINTFACE
		GameObject _btn_face;
		/// <summary>
		/// The same object as _btn_face; the rocket tweens move this transform up and down the
		/// track.
		/// </summary>
		GameObject _instance;
		GameObject _obj_ranktable;
		int _acc_id;
		cs_unionsbattle_ingame_model _dataInfo;
		ObjectFaceControl _face;
		GameObject _btn_face_bg;
		GameObject _btn_face_main;
		GameObject _btn_face_main_show;
		GameObject _fire_ani;
		GameObject _rocket_ani;
		UILabel _lbl_title;
		UILabel _lbl_score;
		UISprite _sp_icon;
		UISprite _sp_glow;
		UISprite _sp_btn_face_main_icon;
		UISprite _sp_itemcardeffect;
		BoxCollider _boxCollider_btn;
		double _score;
		/// <summary>
		/// Set after the first idle start, so tweens of Once style play only on the first
		/// setFireIdle since the last init.
		/// </summary>
		bool _isOnce = false;
		int _rank;
		public bool _isMyTeam;
		/// <summary>
		/// Local positions captured at construction; init puts the icon, card effect and flame back
		/// there after tweens have moved them.
		/// </summary>
		Vector3 _pos_icon, _pos_itemcardeffect, _pos_fire_ani;

		public LeagueRankInfo(GameObject obj, GameObject obj_ranktable)
		{
			_instance = obj;
			_btn_face = obj;
			// The face widget is created once here and then only shown or hidden as accounts
			// change.
			_face = new ObjectFaceControl(_btn_face.transform.Find("PointFace").gameObject, ObjectFaceControl.GotoType.None);
			_face.Create();
			_face.OffsetDepth(7);
			_btn_face_bg = _btn_face.transform.Find("Background").gameObject;
			_rocket_ani = _btn_face.transform.Find("rocket_ani").gameObject;
			_fire_ani = _rocket_ani.transform.Find("fire_ani").gameObject;
			_sp_icon = _rocket_ani.transform.Find("Icon").GetComponent<UISprite>();
			_sp_glow = obj.transform.Find("glow").GetComponent<UISprite>();
			_sp_itemcardeffect = _rocket_ani.transform.Find("itemcardeffect").GetComponent<UISprite>();
			_boxCollider_btn = obj.GetComponent<BoxCollider>();

			_obj_ranktable = obj_ranktable;
			_btn_face_main = obj_ranktable.transform.Find("button_face_main").gameObject;
			_btn_face_main_show = _btn_face_main.transform.Find("face").gameObject;
			_sp_btn_face_main_icon = _btn_face_main.transform.Find("Icon").GetComponent<UISprite>();
			_lbl_title = obj_ranktable.transform.Find("label_table_title").GetComponent<UILabel>();
			_lbl_score = obj_ranktable.transform.Find("label_table_num").GetComponent<UILabel>();

			_fire_ani.SetActive(false);

			_pos_icon = _sp_icon.gameObject.transform.localPosition;
			_pos_itemcardeffect = _sp_itemcardeffect.gameObject.transform.localPosition;
			_pos_fire_ani = _fire_ani.gameObject.transform.localPosition;
		}

		public GameObject btn_face
		{
			get{ return _btn_face; }
		}

		public GameObject getInstance
		{
			get{ return _instance; }
		}

		public GameObject getRankTable
		{
			get{ return _obj_ranktable; }
		}

		public int acc_id
		{
			get{ return _acc_id;}
		}

		public cs_unionsbattle_ingame_model dataInfo
		{
			get{ return _dataInfo;}
		}

		public int rank
		{
			get{ return _rank; }
		}

		/// <summary>
		/// Returns the slot to its resting state: flag cleared, face hidden, flame off, every tween
		/// rewound and disabled, and children moved back to their captured positions.
		/// </summary>
		void init()
		{
			_isOnce = false;
			setMyTeam( false);
			_face.Hide( false, null);
			_fire_ani.SetActive( false);
			TweenPosition[] tweenPostion = _rocket_ani.gameObject.GetComponents<TweenPosition>();
			for ( int i = 0 ; i < tweenPostion.Length ; i++)
			{
				tweenPostion[i].ResetToBeginning();
				tweenPostion[i].enabled = false;
			}
			_rocket_ani.transform.localPosition = Vector3.zero;
			_sp_icon.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			_sp_icon.gameObject.GetComponent<TweenPosition>().enabled = false;
			_sp_itemcardeffect.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			_sp_itemcardeffect.gameObject.GetComponent<TweenPosition>().enabled = false;
			_fire_ani.GetComponent<TweenPosition>().ResetToBeginning();
			_fire_ani.GetComponent<TweenPosition>().enabled = false;

			_sp_icon.gameObject.transform.localPosition = _pos_icon;
			_sp_itemcardeffect.gameObject.transform.localPosition = _pos_itemcardeffect;
			_fire_ani.gameObject.transform.localPosition = _pos_fire_ani;
		}

		public void reSet()
		{
			init();
		}

		public void updateContent( cs_unionsbattle_ingame_model info)
		{
			_dataInfo = info;
			_btn_face.SetActive( true);
			// An id of 0 or less means no account, so the slot is not clickable and the face is
			// hidden.
			_acc_id = (int)info.LeagueRankData.ShowID;

			if( _acc_id > 0)
			{
				_boxCollider_btn.enabled = true;
				_face.SetData( info.LeagueRankData);
				_face.Show(null);
			}else
			{
				_boxCollider_btn.enabled = false;
				_face.Hide(false, null);
			}
		}

		public void setRank( int rank)
		{
			_rank = rank;

			// The table row slides over 1 s to y = -168 - 32 × (rank - 1): rank 1 at -168 and rank
			// 5 at -296. Other ranks store the value but do not move the row.
			switch( rank)
			{
			case 1:
				TweenParms tp_1 = new TweenParms();
				// The false argument makes the end position absolute, not relative to where the
				// row is now.
				tp_1.Prop("localPosition", new Vector3( _obj_ranktable.transform.localPosition.x, -168, _obj_ranktable.transform.localPosition.z), false);
				HOTween.To ( _obj_ranktable.transform, 1f, tp_1);
				break;
			case 2:
				TweenParms tp_2 = new TweenParms();
				tp_2.Prop("localPosition", new Vector3( _obj_ranktable.transform.localPosition.x, -200, _obj_ranktable.transform.localPosition.z), false);
				HOTween.To ( _obj_ranktable.transform, 1f, tp_2);
				break;
			case 3:
				TweenParms tp_3 = new TweenParms();
				tp_3.Prop("localPosition", new Vector3( _obj_ranktable.transform.localPosition.x, -232, _obj_ranktable.transform.localPosition.z), false);
				HOTween.To ( _obj_ranktable.transform, 1f, tp_3);
				break;
			case 4:
				TweenParms tp_4 = new TweenParms();
				tp_4.Prop("localPosition", new Vector3( _obj_ranktable.transform.localPosition.x, -264, _obj_ranktable.transform.localPosition.z), false);
				HOTween.To ( _obj_ranktable.transform, 1f, tp_4);
				break;
			case 5:
				TweenParms tp_5 = new TweenParms();
				tp_5.Prop("localPosition", new Vector3( _obj_ranktable.transform.localPosition.x, -296, _obj_ranktable.transform.localPosition.z), false);
				HOTween.To ( _obj_ranktable.transform, 1f, tp_5);
				break;
			}
		}

		public void setFireAni(float offset)
		{
			UISprite _sprite_fire = _fire_ani.transform.Find("fire").GetComponent<UISprite>();
			UISpriteAnimation _sprite_fire_ani = _fire_ani.transform.Find("fire_loop").GetComponent<UISpriteAnimation>();

			// The flame size follows the climb distance: 40 or more uses flame 01, 2 up to 40 uses
			// flame 02, and anything lower (small moves or drops) uses flame 03.
			if ( offset >= 40f)
			{
				_sprite_fire.spriteName = "rocketflame_01";
				_sprite_fire_ani.namePrefix = "rocketflame_01whitebg";
			}else if ( offset >= 2f)
			{
				_sprite_fire.spriteName = "rocketflame_02";
				_sprite_fire_ani.namePrefix = "rocketflame_02whitebg";
			}else if ( offset >= -2f)
			{
				_sprite_fire.spriteName = "rocketflame_03";
				_sprite_fire_ani.namePrefix = "rocketflame_03whitebg";
			}else if ( offset < -2f && offset >= -20f)
			{
				_sprite_fire.spriteName = "rocketflame_03";
				_sprite_fire_ani.namePrefix = "rocketflame_03whitebg";
			}else if ( offset < -20f)
			{
				_sprite_fire.spriteName = "rocketflame_03";
				_sprite_fire_ani.namePrefix = "rocketflame_03whitebg";
			}

			// The flame becomes visible only for a scoring team ranked 1 to 5; otherwise only its
			// sprite names change.
			if (_score > 0 && _rank <= 5 && _rank > 0)
			{
				_fire_ani.SetActive(true);
			}
		}

		public void setScore( double score)
		{
			// Stored for the rocket height calculation; a score of zero or less shows the
			// placeholder dashes.
			_score = score;
			string ds;
			if( score > 0)
			{
				ds = GMethod.conversionCashPoint( score, 3, ",");
			}else
			{
				ds = "-------";
			}

			_lbl_score.text = ds;
		}

		public double getScore()
		{
			return _score;
		}

		public void setColor( int color)
		{
			// The rocket and its table icon share one sprite per colour code 1 to 5; other codes
			// leave the sprites unchanged.
			switch( color)
			{
			case 1:
				_sp_icon.spriteName = "rocket_red";
				_sp_btn_face_main_icon.spriteName = "rocket_red";
				break;
			case 2:
				_sp_icon.spriteName = "rocket_yellow";
				_sp_btn_face_main_icon.spriteName = "rocket_yellow";
				break;
			case 3:
				_sp_icon.spriteName = "rocket_blue";
				_sp_btn_face_main_icon.spriteName = "rocket_blue";
				break;
			case 4:
				_sp_icon.spriteName = "rocket_green";
				_sp_btn_face_main_icon.spriteName = "rocket_green";
				break;
			case 5:
				_sp_icon.spriteName = "rocket_purple";
				_sp_btn_face_main_icon.spriteName = "rocket_purple";
				break;
			}
		}

		public void setFireIdle()
		{
			UISprite _sprite_fire = _fire_ani.transform.Find("fire").GetComponent<UISprite>();
			UISpriteAnimation _sprite_fire_ani = _fire_ani.transform.Find("fire_loop").GetComponent<UISpriteAnimation>();
			_sprite_fire.spriteName = "rocketflame_03";
			_sprite_fire_ani.namePrefix = "rocketflame_03whitebg";

			if (_score > 0 && _rank <= 5 && _rank > 0)
			{
				_fire_ani.SetActive(true);
				TweenPosition[] tweenPostion = _rocket_ani.gameObject.GetComponents<TweenPosition>();
				for ( int i = 0 ; i < tweenPostion.Length ; i++)
				{
					// Once-style tweens are skipped after the first idle start; looping ones are
					// enabled every time.
					if ( tweenPostion[i].style== UITweener.Style.Once && _isOnce == true)
					{
						continue;
					}

					tweenPostion[i].enabled = true;
				}
				_sp_icon.gameObject.GetComponent<TweenPosition>().enabled = true;
				if ( _isMyTeam == true)
				{
					// The card-effect tween only runs on the own team's rocket, matching
					// setMyTeam, which shows that effect only for it.
					_sp_itemcardeffect.gameObject.GetComponent<TweenPosition>().enabled = true;
				}
				_fire_ani.GetComponent<TweenPosition>().enabled = true;
				_isOnce = true;
			}
		}

		public void setMyTeam( bool isMy)
		{
			// The glow, card effect and table face are shown only for the own team; every call
			// also refreshes the own face picture.
			_sp_glow.enabled = isMy;
			_sp_itemcardeffect.enabled = isMy;
			_btn_face_main.SetActive(isMy);
			setMyFace();
		}

		public void setEnable( bool enable)
		{
			// Hides both the rocket and its table row together.
			_instance.SetActive( enable);
			_obj_ranktable.SetActive( enable);
		}

		public void setTitle( int title)
		{
			// Title text for colour codes 1 to 5 comes from the string table; any other code shows
			// dashes.
			switch (title)
			{
			case 1:
				_lbl_title.text = cs_xml_data.getInstance.getStr(11037);
				break;
			case 2:
				_lbl_title.text = cs_xml_data.getInstance.getStr(11038);
				break;
			case 3:
				_lbl_title.text = cs_xml_data.getInstance.getStr(11034);
				break;
			case 4:
				_lbl_title.text = cs_xml_data.getInstance.getStr(11035);
				break;
			case 5:
				_lbl_title.text = cs_xml_data.getInstance.getStr(11036);
				break;
			default:
				_lbl_title.text = "-------";
				break;
			}
		}

		public void setMyFace()
		{
			// The face object's name doubles as a cache key: once it holds the login UID, the
			// picture is not reloaded.
			cs_tournament_person_data _info = cs_main.getInstance.getCsUnionsBattle.SelfRankData;

			// 重複性確認
			if ( _btn_face_main_show.name == cs_player_self_data.getInstance.full_show_info.login_web_UID)
			{
				return;
			}

			if ( cs_player_self_data.getInstance.IsFacebookBound () == true) 
			{
				// The UID is written into the name before the request, so a later call returns
				// early.
				_btn_face_main_show.name = cs_player_self_data.getInstance.full_show_info.login_web_UID;
				cs_main.getInstance.getCsWS.showProfileImage( _btn_face_main_show, 0);
			}else if (cs_player_self_data.getInstance.full_show_info.nickname.Trim(new char[1]).CompareTo("Guest") != 0) 
			{
				// Trim(new char[1]) strips only '\0' characters from the nickname before it is
				// compared with "Guest".
				GMethod.showLocalProfileImage(_btn_face_main_show, cs_player_self_data.getInstance.full_show_info.profileImage, 0);
			}else
			{
				GMethod.showLocalProfileImage(_btn_face_main_show, 98, 0);
			}
		}
	}


	/// <summary>
	/// One player card, with score, gold and, in spin-limit mode, a spin count; two label sets
	/// exist, switched by IsSpinLimit.
	/// </summary>
	class PersonRankInfo
	{
		GameObject _btn_face;
		GameObject _instance;
		int _acc_id;
		uint _rank;
		double _score;
		cs_unionsbattle_ingame_model _dataInfo;
		GameObject _face;
		GameObject _btn_face_bg;
		GameObject _no_limit_tag;
		GameObject _limit_tag;
		UISprite _sp_crown;
		UISprite _sp_level;
		UILabel _lbl_level;
		UILabel _lbl_limit_score;
		UILabel _lbl_limit_gold;
		UILabel _lbl_count;
		UILabel _lbl_score;
		UILabel _lbl_gold;
		BoxCollider _boxCollider_btn;

		public PersonRankInfo(GameObject obj)
		{
			// Rocket and card share the same object; init runs at construction, so every card
			// starts blank and cannot be clicked.
			_instance = obj;
			_btn_face = obj;
			_btn_face_bg = _btn_face.transform.Find("Background").gameObject;
			_face = _btn_face.transform.Find("face").gameObject;
			_limit_tag = obj.transform.Find("limit_tag").gameObject;
			_no_limit_tag = obj.transform.Find("no_limit_tag").gameObject;
			_boxCollider_btn = obj.GetComponent<BoxCollider> ();
			_sp_crown = obj.transform.Find("bg").GetComponent<UISprite>();
			_lbl_level = obj.transform.Find("level").GetComponent<UILabel>();
			_lbl_score = _no_limit_tag.transform.Find("lbl_icon1").GetComponent<UILabel>();
			_lbl_gold = _no_limit_tag.transform.Find("lbl_icon2").GetComponent<UILabel>();
			_lbl_limit_score = _limit_tag.transform.Find("lbl_icon1").GetComponent<UILabel>();
			_lbl_limit_gold = _limit_tag.transform.Find("lbl_icon2").GetComponent<UILabel>();
			_lbl_count = _limit_tag.transform.Find("lbl_icon3").GetComponent<UILabel>();

			init();
		}

		public GameObject btn_face
		{
			get{ return _btn_face; }
		}

		public GameObject getInstance
		{
			get{ return _instance; }
		}

		public int acc_id
		{
			get{ return _acc_id;}
		}

		public int my_rank
		{
			get{ return (int)_rank;}
		}

		public double my_score
		{
			get{ return _score;}
		}

		public cs_unionsbattle_ingame_model dataInfo
		{
			get{ return _dataInfo; }
		}

		void init()
		{
			// Clears the stored rank, score and account, so updateAnimation treats the card as
			// empty.
			_rank = 0;
			_score = 0;
			_acc_id = 0;

			string temp = "-------";
			_lbl_score.text = string.Format( cs_xml_data.getInstance.getStr( 11031)+ ":{0}", temp);
			_lbl_gold.text = string.Format( cs_xml_data.getInstance.getStr( 11032)+ ":{0}", temp);
			_lbl_limit_score.text = string.Format( cs_xml_data.getInstance.getStr( 11031)+ ":{0}", temp);
			_lbl_limit_gold.text = string.Format( cs_xml_data.getInstance.getStr( 11032)+ ":{0}", temp);

			// The spin-limit flag is read at each reset and each update, so the visible label set
			// follows its current value.
			if ( cs_main.getInstance.getCsUnionsBattle.IsSpinLimit == true)
			{
				_limit_tag.SetActive(true);
				_no_limit_tag.SetActive(false);
				_lbl_count.text = string.Format(cs_xml_data.getInstance.getStr( 11033)+ ":{0}", temp);
			}else
			{
				_limit_tag.SetActive( false);
				_no_limit_tag.SetActive( true);
				_lbl_count.text = string.Empty;
			}

			_sp_crown.spriteName = "team_info_nomal";
			_face.name = "face";
			_face.SetActive(false);

			if( _lbl_level != null)
			{
				_lbl_level.enabled = false;
			}

			_boxCollider_btn.enabled = false;
		}

		public void reSet()
		{
			init();
		}

		public void updateContent( cs_unionsbattle_ingame_model info)
		{
			// A card with no positive account id falls back to init, which hides the face and
			// disables clicks.
			_dataInfo = info;
			_btn_face.SetActive( true);
			_face.SetActive(true);
			_acc_id = (int)info.PersonData.ShowID;

			if( _acc_id > 0)
			{
				_instance.SetActive(true);
				_boxCollider_btn.enabled = true;

				// Login type 0 loads the picture by UID through the web service; other types use
				// the local picture, or the fixed default for Guest.
				if( info.PersonData.LoginType == 0)
				{
					_face.name = info.PersonData.ShowUID;
					cs_main.getInstance.getCsWS.showProfileImage( _face, 0);
				}else if (info.PersonData.ShowName.CompareTo("Guest") != 0) 
				{
					GMethod.showLocalProfileImage(_face, info.PersonData.ShowProfileImage, 0);
				}else
				{
					GMethod.showLocalProfileImage(_face, 98, 0);
				}

				setMyCrown( info.PersonData.ShowID);
				setRank( info.PersonRank);
				setGold(info.PersonGold);
				setScore(info.PersonScore);

				if ( cs_main.getInstance.getCsUnionsBattle.IsSpinLimit == true)
				{
					_limit_tag.SetActive(true);
					_no_limit_tag.SetActive(false);
					int totalSpins = cs_main.getInstance.getCsUnionsBattle.SpinCount;
					setCount( info.PersonCount, totalSpins);
				}else
				{
					_limit_tag.SetActive(false);
					_no_limit_tag.SetActive(true);
				}
			}else
			{
				init();
			}
		}

		void setMyCrown( uint accid)
		{
			// Only the card holding the player's own account gets the glow frame.
			if( accid == cs_main.getInstance.getCsUnionsBattle.AccID)
			{
				_sp_crown.spriteName = "team_info_glow";
			}
			else
			{
				_sp_crown.spriteName = "team_info_nomal";
			}
		}

		public void setRank(uint rank)
		{
			_rank = rank;
			// Ranks 1 to 3 leave the level label as it is. Ranks 4 to 999 show the number,
			// anything above 999 shows ">999", and 0 changes nothing.
			switch ( rank)
			{
			case 1:
			case 2:
			case 3:
				break;

			default:
				if ( _lbl_level != null && rank > 0)
				{
					if ( rank > 999)
					{
						rank = 1000;
						_lbl_level.text = ">999";
						_lbl_level.enabled = true;
					}else
					{
						_lbl_level.text = rank.ToString();
						_lbl_level.enabled = true;
					}
				}
				break;
			}
		}

		void setScore(double score)
		{
			_score = score;
			string ds;
			// Zero or negative scores show dashes; the same text goes into both label sets so
			// switching modes shows current values.
			if(score > 0)
			{
				ds = GMethod.conversionCash(score, 1);
			}else
			{
				ds = "-------";
			}

			_lbl_score.text = string.Format( cs_xml_data.getInstance.getStr( 11031)+ ":{0}", ds);
			_lbl_limit_score.text = string.Format( cs_xml_data.getInstance.getStr( 11031)+ ":{0}", ds);
		}

		void setGold(double gold)
		{
			string dg;
			if(gold > 0)
			{
				dg = GMethod.conversionCash(gold, 1);
			}else
			{
				dg = "-------";
			}

			_lbl_gold.text = string.Format( cs_xml_data.getInstance.getStr( 11032)+ ":{0}", dg);
			_lbl_limit_gold.text = string.Format( cs_xml_data.getInstance.getStr( 11032)+ ":{0}", dg);
		}	

		void setCount( int count, int totalSpins)
		{
			string dg;
			// A positive count shows "count / total", with the total formatted by conversionCash;
			// otherwise it shows dashes.
			if(count > 0)
			{
				dg = count.ToString();
				string ts = GMethod.conversionCash(totalSpins, 2);
				_lbl_count.text = string.Format( cs_xml_data.getInstance.getStr(11033)+ ":{0} / {1}", dg, ts);
			}else
			{
				dg = "-------";
				_lbl_count.text = string.Format( cs_xml_data.getInstance.getStr( 11033)+ ":{0}",dg);
			}
		}
	}

	void updateAnimation()
	{
		// Flips a card when it currently shows a scoring account and the incoming data at that
		// index is a different account: it turns to 85 degrees in 0.3 s, holds 0.2 s, then turns
		// back over 1 s.
		for ( int i = 0 ; i < 6 ; i++)
		{
			cs_unionsbattle_ingame_model item = cs_main.getInstance.getCsUnionsBattle.InGamePersonData[i];
			if ( _personrank_buf[i].my_score > 0 && _personrank_buf[i].acc_id != item.PersonData.ShowID)
			{
				Sequence s_Sequence = new Sequence(new SequenceParms());
				s_Sequence.Append(HOTween.To(_personrank_buf[i].getInstance.transform, 0.3f, new TweenParms().Prop("localRotation", new Vector3(0f, 85f, 0f), false).Ease(EaseType.EaseOutCubic)));
				s_Sequence.AppendInterval(0.2f);
				s_Sequence.Append(HOTween.To(_personrank_buf[i].getInstance.transform, 1f, new TweenParms().Prop("localRotation", new Vector3(0f, 0f, 0f), false).Ease(EaseType.EaseOutCubic)));
				s_Sequence.Play ();
			}
		}
	}

	// 倒數計時，每累計三次便更新資料
	void setRemainSec( int sec)
	{
		// Both counters advance once per call, which is once per timer tick plus any direct
		// setInGameTime call.
		send_ingame_count += 1;
		animation_sec += 1;
		if ( animation_sec >= 9)
		{
			animation_sec = 0;
		}

		// 如果該筆資料為最新資料則不發送封包
		if ( send_ingame_count >= 3)
		{
			// Every third call sends the data request, unless notification 1011 has turned polling
			// off.
			send_ingame_count = 0;
			if ( _isUpDate == true)
			{
				cs_net_sender.getInstance.sendClientAction( 80, 0, 0);
			}
		}

		// Restarting here gives a full one-second interval from this moment; each tick reaches
		// here through onDecSec, so the timer keeps running.
		_collect_timer.Stop();
		_collect_timer.Interval = 1000;
		_collect_timer.Start();
		_collect_remain_sec = sec;

		if ( _lbl_timer != null)
		{
			_lbl_timer.text = GMethod.getTimeFromSec(sec);
			_lbl_timer.MakePixelPerfect();
		}

		// At zero or below, onDecSec runs at once and stops the timer that was just restarted.
		if ( _collect_remain_sec <= 0)
		{
			onDecSec( null, null);
		}
	}

	void onDecSec(object source, ElapsedEventArgs e)
	{
		// Runs on the main thread: PELMEVOTimer's ticks come from cs_timer's coroutine, so it may
		// reach into setRemainSec, which writes UI labels.
		if( _collect_remain_sec > 0)
		{
			long now = cs_main.getInstance.getCsUnionsBattle.NowTimeLocal();
			long end = cs_main.getInstance.getCsUnionsBattle.EndTime;
			long offset = cs_main.getInstance.getCsUnionsBattle.OffsetTime;
			// Remaining time is end minus (local now plus offset). Example: end 1000, local now
			// 940, offset 20 gives 40 seconds.
			_collect_remain_sec = (int)( end - (now + offset));
			setRemainSec( _collect_remain_sec);
		}else
		{
			// Ending here leaves the label showing its last value; setInGameTime starts the timer
			// again.
			_collect_timer.Stop();
		}
	}

	void setInGameTime()
	{
		// Uses the same formula as onDecSec, so a re-sync and a normal tick agree; the NowTime
		// value read here is not part of the result.
		long localNow = cs_main.getInstance.getCsUnionsBattle.NowTimeLocal();
		long now = cs_main.getInstance.getCsUnionsBattle.NowTime;
		long end = cs_main.getInstance.getCsUnionsBattle.EndTime;
		long limit = 0;
		long offset = cs_main.getInstance.getCsUnionsBattle.OffsetTime;
		limit = end - (localNow + offset);

		setRemainSec( (int)limit);
	}

	long NowTime()
	{
		// Seconds since 1970-01-01 from the UTC clock, computed as whole seconds now minus whole
		// seconds at the epoch.
		long unix_ticks = System.DateTimeOffset.UtcNow.Ticks / TimeSpan.TicksPerSecond;
		long unix_epoch_ticks = new System.DateTime(1970, 1, 1).Ticks / TimeSpan.TicksPerSecond;
		return unix_ticks - unix_epoch_ticks;

	}

	public void changeMode( bool isFull)
	{
		// Full mode always parks the panel aside. Leaving full mode restores it only if no close
		// notification has hidden it.
		_isFull = isFull;

		if ( isFull == true)
		{
			_panelGameObj.transform.localPosition = _hidePos;
		}else{
			if ( _isCloseUI == false)
			{
				_panelGameObj.transform.localPosition = _oriPos;
			}
		}
	}
}
