using System.Collections;
using UnityEngine;

/// <summary>
/// Rename window of the player's own profile (RenameSubject open/finish): a new nickname, checked
/// by cs_rename_data, or a random one, and a profile picture chosen with the arrows. The lobby
/// applies the change (cs_lobby_main.RenamePostProcess), which finishes the rename.
/// </summary>
public class cs_ngui_rename : cs_ngui_base
{
	UIInput _input_name;
	UILabel _label_error;
	GameObject _obj_face;
	GameObject _btn_ok;
	GameObject _btn_cancel;
	GameObject _btn_random;
	GameObject _btn_face_left;
	GameObject _btn_face_right;
	int _face;

	public cs_ngui_rename() : base(false, false)
	{
		_prefabName = "rename/panel_rename";
		_pixelPerfect = false;
		attachObesrvCb(RenameObs.Instance);
	}

	protected override void V_Create()
	{
		_input_name = bindInput("input_name");
		_label_error = bindLabel("label_error");
		_obj_face = bindGameObject("face");
		_btn_ok = bindGameObject("button_ok");
		_btn_cancel = bindGameObject("button_cancel");
		_btn_random = bindGameObject("button_random");
		_btn_face_left = bindGameObject("button_face_left");
		_btn_face_right = bindGameObject("button_face_right");
		setOrder(DefNguiOrder.PLAYER_INFO - 1);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.RENAME)
			return;
		if (notify_kind == RenameSubject.NotifyKind_OpenRename)
		{
			cs_player_full_show_info info = cs_player_self_data.getInstance.full_show_info;
			_input_name.value = info.nickname.Trim('\0');
			_label_error.text = string.Empty;
			showFace(info.profileImage);
			visible = true;
		}
		else if (notify_kind == RenameSubject.NotifyKind_FinishRename)
			visible = false;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_ok))
			confirm();
		else if (e.fromGameObj.Equals(_btn_cancel))
			visible = false;
		else if (e.fromGameObj.Equals(_btn_random))
		{
			string[] names = cs_rename_data.rndNamePool;
			_input_name.value = names[Random.Range(0, names.Length)];
			_label_error.text = string.Empty;
		}
		else if (e.fromGameObj.Equals(_btn_face_left))
			showFace((_face + cs_rename_data.ICON_COUNT - 1) % cs_rename_data.ICON_COUNT);
		else if (e.fromGameObj.Equals(_btn_face_right))
			showFace((_face + 1) % cs_rename_data.ICON_COUNT);
		return true;
	}

	/// <summary>
	/// The text of cs_rename_data.Validate's reason: Localization row 2041 (an emoji or a symbol a name cannot
	/// hold), 2042 (no name), else 2043 with the blocked word.
	/// </summary>
	static string refusal(string error)
	{
		switch (error)
		{
			case "4byteutf8":
			case "2or3byteutf8":
				return GMethod.getLocalizeString("2041");
			case "empty":
			case "empty2":
				return GMethod.getLocalizeString("2042");
			default:
				return string.Format(GMethod.getLocalizeString("2043"), error);
		}
	}

	void showFace(int face)
	{
		_face = face;
		GMethod.showLocalProfileImage(_obj_face, face, 0);
	}

	/// <summary>A refused name shows the reason's text (with the blocked word) and keeps the window open.</summary>
	void confirm()
	{
		string name = _input_name.value.Trim();
		string error = name == string.Empty ? "empty" : cs_rename_data.Validate(name);
		if (error != string.Empty)
		{
			_label_error.text = refusal(error);
			return;
		}
		if (cs_lobby_main.getInstance != null)
			cs_lobby_main.getInstance.RenamePostProcess(name, _face);
		visible = false;
	}
}
