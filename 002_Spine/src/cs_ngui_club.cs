using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club window of every scene. A player without a club sees clubs to join (random ones, fast join,
/// the join cool down) or creates one (title, purpose, announcement; the flag and apply setting as
/// ClubInfo leaves them); a member sees the club (level, members, funds, announcement) and may donate,
/// raise the level or quit. Cs_ngui_club.Create() opens the window of the current scene.
/// </summary>
public class cs_ngui_club : cs_ngui_base
{
	/// <summary>Coins given with one tap on donate.</summary>
	const double DONATE_MONEY = 10000;
	/// <summary>Apply result that carries the join cool down (seconds) instead of a club.</summary>
	const int APPLY_COOL_DOWN = 2;

	static cs_ngui_club _current;

	GameObject _page_my_club;
	GameObject _page_join;
	GameObject _page_create;
	GameObject _btn_close;
	GameObject _btn_donate;
	GameObject _btn_level_up;
	GameObject _btn_quit;
	GameObject _btn_fast_join;
	GameObject _btn_refresh;
	GameObject _btn_create;
	GameObject _btn_create_ok;
	UIInput _input_title;
	UIInput _input_purpose;
	UIInput _input_announcement;
	UILabel _label_create_failed;
	UILabel _label_title;
	UILabel _label_level;
	UILabel _label_size;
	UILabel _label_money;
	UILabel _label_announcement;
	UILabel _label_members;
	UILabel _label_cool_down;
	UIGrid _grid_clubs;
	GameObject _club_template;
	Dictionary<GameObject, uint> _join_buttons = new Dictionary<GameObject, uint>();
	float _coolDown;

	public cs_ngui_club() : base(false, false)
	{
		_prefabName = "club/panel_club";
		_pixelPerfect = false;
		attachObesrvCb(ClubObs.Instance);
		_current = this;
	}

	/// <summary>Opens the club window of the current scene.</summary>
	public static void Create()
	{
		if (_current != null && !_current.beDestroyed)
			_current.open();
	}

	protected override void V_Create()
	{
		_page_my_club = bindGameObject("page_my_club");
		_page_join = bindGameObject("page_join");
		_page_create = bindGameObject("page_create");
		_btn_close = bindGameObject("button_close");
		_btn_donate = bindGameObject("page_my_club/button_donate");
		_btn_level_up = bindGameObject("page_my_club/button_level_up");
		_btn_quit = bindGameObject("page_my_club/button_quit");
		_label_title = bindLabel("page_my_club/label_title");
		_label_level = bindLabel("page_my_club/label_level");
		_label_size = bindLabel("page_my_club/label_size");
		_label_money = bindLabel("page_my_club/label_money");
		_label_announcement = bindLabel("page_my_club/label_announcement");
		_label_members = bindLabel("page_my_club/label_members");
		_btn_fast_join = bindGameObject("page_join/button_fast_join");
		_btn_refresh = bindGameObject("page_join/button_refresh");
		_label_cool_down = bindLabel("page_join/label_cool_down");
		_btn_create = bindGameObject("page_join/button_create");
		_input_title = bindInput("page_create/input_title");
		_input_purpose = bindInput("page_create/input_purpose");
		_input_announcement = bindInput("page_create/input_announcement");
		_label_create_failed = bindLabel("page_create/label_failed");
		_btn_create_ok = bindGameObject("page_create/button_create");
		_grid_clubs = bindGameObject("page_join/grid_clubs").GetComponent<UIGrid>();
		_club_template = bindGameObject("page_join/grid_clubs/item_template");
		_club_template.SetActive(false);
		setOrder(DefNguiOrder.FRIENDS_MENU);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
		if (_current == this)
			_current = null;
	}

	void open()
	{
		if (!createFinished)
			doCreate(false);
		visible = true;
		if (!cs_net_sender.getInstance.isNetConnected())
			return;
		if (cs_main.getInstance.getCC.hasClub)
		{
			showMyClub();
			cs_net_sender.getInstance.sendGetSelfClubInfo();
			cs_net_sender.getInstance.sendGetClubMembers();
		}
		else
		{
			showJoin();
			cs_net_sender.getInstance.sendGetRandomClubForJoin();
		}
	}

	void showMyClub()
	{
		_page_my_club.SetActive(true);
		_page_join.SetActive(false);
		_page_create.SetActive(false);
		SelfClubInfo club = cs_main.getInstance.getCC.myClub;
		_label_title.text = club.title;
		_label_level.text = club.level.ToString();
		_label_size.text = club.club_size.ToString();
		_label_money.text = GMethod.conversionCashPoint(club.property_money);
		_label_announcement.text = club.announcement;
		// Only the leader raises the level.
		_btn_level_up.SetActive(club._class == ClubClass.LEADER);
		// Quit shows to the classes the club privileges let leave (not the president).
		_btn_quit.SetActive(ClubClass.canLeave(club._class));
	}

	void showJoin()
	{
		_page_my_club.SetActive(false);
		_page_join.SetActive(true);
		_page_create.SetActive(false);
		_label_cool_down.gameObject.SetActive(_coolDown > 0);
	}

	void showCreate()
	{
		_page_join.SetActive(false);
		_page_create.SetActive(true);
		_label_create_failed.text = string.Empty;
	}

	void createClub()
	{
		ClubInfo club = new ClubInfo();
		club.title = _input_title.value;
		club.purpose = _input_purpose.value;
		club.announcement = _input_announcement.value;
		cs_net_sender.getInstance.sendCreateClub(club);
	}

	/// <summary>One row per club: name, members, and a join button.</summary>
	void showClubs(List<ClubInfo> clubs)
	{
		foreach (GameObject btn in _join_buttons.Keys)
			GameObject.Destroy(btn.transform.parent.gameObject);
		_join_buttons.Clear();
		foreach (ClubInfo club in clubs)
		{
			GameObject row = _grid_clubs.gameObject.ExAddChild(_club_template, true);
			row.transform.Find("label_name").GetComponent<UILabel>().text = club.club_title_view;
			row.transform.Find("label_size").GetComponent<UILabel>().text = club.club_size_view;
			_join_buttons.Add(row.transform.Find("button_join").gameObject, club.club_id);
		}
		_grid_clubs.Reposition();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		GameObject go = e.fromGameObj;
		uint club_id;
		if (go.Equals(_btn_close))
			visible = false;
		else if (go.Equals(_btn_donate))
			cs_net_sender.getInstance.sendClubDonate(DONATE_MONEY);
		else if (go.Equals(_btn_level_up))
			cs_net_sender.getInstance.sendClubLevelUp();
		else if (go.Equals(_btn_quit))
			cs_net_sender.getInstance.sendQuitClub(cs_player_self_data.getInstance.full_show_info.accID);
		else if (go.Equals(_btn_refresh))
			cs_net_sender.getInstance.sendGetRandomClubForJoin();
		else if (go.Equals(_btn_fast_join) && _coolDown <= 0)
			cs_net_sender.getInstance.sendClubFastJoin();
		else if (go.Equals(_btn_create))
			showCreate();
		else if (go.Equals(_btn_create_ok))
			createClub();
		else if (_join_buttons.TryGetValue(go, out club_id) && _coolDown <= 0)
			cs_net_sender.getInstance.sendApplyClubForClubJoin(club_id);
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.CLUB)
			return;
		switch (notify_kind)
		{
		case ClubSubject.NotifyKind_OpenMyClub:
			open();
			break;
		case ClubSubject.NotifyKind_CloseClub:
			// A member left; when it is the player, the window goes back to joining.
			if ((uint)args[0] == cs_player_self_data.getInstance.full_show_info.accID)
				showJoin();
			break;
		case ClubSubject.NotifyKind_OnAddMemberResult:
		case ClubSubject.NotifyKind_RemoveMember:
			// Another member joined or left: the page shows the club's size and asks for its members again.
			showMyClub();
			cs_net_sender.getInstance.sendGetClubMembers();
			break;
		case ClubSubject.NotifyKind_OnClubDismiss:
		case ClubSubject.NotifyKind_GetKicked:
			// Out of the club (a member's own quit too): the join page, with the clubs asked for again.
			showJoin();
			cs_net_sender.getInstance.sendGetRandomClubForJoin();
			break;
		case ClubSubject.NotifyKind_OnCreateClubSuccess:
			// The new club's page lists its members, as a joined club's does.
			open();
			break;
		case ClubSubject.NotifyKind_OnGetSelfClubInfo:
		case ClubSubject.NotifyKind_OnClubLevelUp:
		case ClubSubject.NotifyKind_OnDonateSuccessful:
		case ClubSubject.NotifyKind_OnModifyAnnouncement:
			if (cs_main.getInstance.getCC.hasClub)
				showMyClub();
			break;
		case ClubSubject.NotifyKind_ShowCreateFailed:
			// The reason byte of the server's refusal (1 no title, 2 title taken, 3 already in a club): string rows 7651-7653.
			_label_create_failed.text = cs_xml_data.getInstance.getStr(7650 + (int)args[0]);
			break;
		case ClubSubject.NotifyKind_ShowRandomClub:
			showClubs((List<ClubInfo>)args[0]);
			break;
		case ClubSubject.NotifyKind_OnGetMembersAccIDs:
			cs_net_sender.getInstance.sendGetClubMemberInfo((List<uint>)args[0]);
			break;
		case ClubSubject.NotifyKind_OnGetMembersInfo:
			string names = string.Empty;
			foreach (ClubMember member in (List<ClubMember>)args[0])
				names += member.nick_name.Trim('\0') + "\n";
			_label_members.text = names;
			break;
		case ClubSubject.NotifyKind_OnApplyForClubResult:
			if ((int)args[0] == APPLY_COOL_DOWN)
			{
				_coolDown = (int)args[1];
				showJoin();
			}
			else if (cs_main.getInstance.getCC.hasClub)
				open();
			break;
		}
	}

	/// <summary>Called each frame by the scene: counts the join cool down.</summary>
	public void Update()
	{
		if (_coolDown <= 0 || !createFinished)
			return;
		_coolDown -= Time.deltaTime;
		_label_cool_down.text = GMethod.getTimeFromSec(Mathf.CeilToInt(Mathf.Max(0f, _coolDown)));
		_label_cool_down.gameObject.SetActive(_coolDown > 0);
	}
}
