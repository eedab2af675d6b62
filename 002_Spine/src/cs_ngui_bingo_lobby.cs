using System.Collections;
using UnityEngine;

/// <summary>
/// Bingo hall of the lobby (opened by the table select screen): one row per bingo room with its
/// players, state and time to the next game; a room's button enters the bingo scene with that bet.
/// </summary>
public class cs_ngui_bingo_lobby : cs_ngui_base
{
	GameObject[] _btn_enter;
	UILabel[] _label_players;
	UILabel[] _label_state;
	UILabel[] _label_time;
	GameObject _btn_back;
	float _secTimer;

	public cs_ngui_bingo_lobby() : base(false, false)
	{
		_prefabName = "lobby/panel_bingo_lobby";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
	}

	protected override void V_Create()
	{
		int count = 0;
		while (_panelGameObj.transform.Find("group_" + count) != null)
			count++;
		_btn_enter = new GameObject[count];
		_label_players = new UILabel[count];
		_label_state = new UILabel[count];
		_label_time = new UILabel[count];
		for (int i = 0; i < count; i++)
		{
			_btn_enter[i] = bindGameObject("group_" + i + "/button_enter");
			_label_players[i] = bindLabel("group_" + i + "/label_players");
			_label_state[i] = bindLabel("group_" + i + "/label_state");
			_label_time[i] = bindLabel("group_" + i + "/label_time");
		}
		_btn_back = bindGameObject("button_back");
		setOrder(DefNguiOrder.BASE);
		_panelGameObj.SetActive(false);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_back))
		{
			_panelGameObj.SetActive(false);
			LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.NotifyKind_BackLobby1, null);
			return true;
		}
		int index = System.Array.IndexOf(_btn_enter, e.fromGameObj);
		if (index >= 0 && GMethod.checkMoneyEnoughJoinGame())
			enter(cs_xml_data.getInstance.getBingoGroupInfoData(index).bingo_id);
		return true;
	}

	/// <summary>Enters the bingo scene in the room of this bet, as the tournament lobby does.</summary>
	void enter(int bingo_id)
	{
		cs_main.getInstance.getCsBingo.BetSelection = bingo_id;
		cs_player_self_data.getInstance.table_Info.game_id = (int)cs_player_self_data.GM_STATUS.GAME_BINGO_JOINED;
		cs_main.getInstance.getPM.next_scene = "_InGameBingo";
		cs_net_sender_bingo.getInstance.SendBingoRequest((byte)cs_net_bingo_command.BingoCommand.SET_BET_ID, bingo_id);
		cs_lobby_main.getInstance.onSvrConnectSuccess();
		cs_main.getInstance.getPM.runScene("loadBingoWithAssetbundle");
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		// The lobby's bingo entry (LobbyTableScript MainMenu_EnterBingo, the same code) hides the table list: the
		// hall opens in its place.
		if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE && notify_kind == Bingo_NotifyType.S2C_Bingo_Information_After_EnterScene)
		{
			_panelGameObj.SetActive(true);
			showGroups();
		}
		// The top bar's back from the hall (house Bingo) shows the other games in its place.
		else if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE && notify_kind == LobbyTableSubject.NotifyKind_GoOtherGame)
			_panelGameObj.SetActive(false);
		else if (suject.getSubjectKind() == SubjectKind.GAME_STATE && notify_kind == Bingo_NotifyType.S2C_Bingo_Info_Lobby)
		{
			int index = groupIndex((int)args[0]);
			if (index >= 0)
				_label_state[index].text = ((int)args[1]).ToString();
		}
	}

	int groupIndex(int bingo_id)
	{
		for (int i = 0; i < _btn_enter.Length; i++)
			if (cs_xml_data.getInstance.getBingoGroupInfoData(i).bingo_id == bingo_id)
				return i;
		return -1;
	}

	void showGroups()
	{
		foreach (cs_bingo_group_info info in cs_main.getInstance.getCsBingo.Group_Info)
		{
			int index = groupIndex(info.GroupID);
			if (index < 0)
				continue;
			_label_players[index].text = info.Players.ToString();
			_label_state[index].text = info.State.ToString();
			_label_time[index].text = GMethod.getTimeFromSec((int)info.Timer);
		}
	}

	/// <summary>Called each frame by the lobby: the rooms' timers count down once a second.</summary>
	public void Update()
	{
		if (!_createFinished || !_panelGameObj.activeSelf)
			return;
		_secTimer += Time.deltaTime;
		if (_secTimer < 1f)
			return;
		_secTimer -= 1f;
		foreach (cs_bingo_group_info info in cs_main.getInstance.getCsBingo.Group_Info)
			if (info.Timer > 0)
				info.Timer--;
		showGroups();
	}
}
