/*
 * Shows a friend request panel for the cs_friend_share_data taken from the first element of the
 * content list. It fills the face, nickname and a last-login line from logout_time, and asks the
 * server for the account's GID so that CallbackGID can fill the ID label once the server answers.
 * OK sends an invite with the account ID, login web type and web UID, then clears the message; No
 * clears through EscapeHandle.
 */
using System;
using System.Collections;
using UnityEngine;

public class cs_ngui_message_friend_request : cs_ngui_base
{
	private GameObject _btn_no;

	private GameObject _btn_ok;

	private UILabel _Label_ID_num;

	private UILabel _label_last_login_time_value;

	private UILabel _label_nickname_value;

	private UILabel _label_invitation_info;

	private UILabel _label_title;

	private UILabel _label_last_login_time;

	private cs_friend_share_data _fsDate;

	public cs_ngui_message_friend_request(ArrayList content)
		: base(msg: true, bundle: false)
	{
		base._prefabName = "message/panel_message_friends_request";
		base._pixelPerfect = false;
		// The list must have at least one element and its first element must be a
		// cs_friend_share_data, or the index or the cast throws.
		_fsDate = (cs_friend_share_data)content[0];
	}

	protected override void V_Create()
	{
		_btn_no = bindGameObject("button_no");
		_btn_ok = bindGameObject("button_ok");
		ObjectFaceControl objectFaceControl = new ObjectFaceControl(bindGameObject("texture_face"), ObjectFaceControl.GotoType.None);
		objectFaceControl.Create().Show(null);
		objectFaceControl.SetData(_fsDate);
		_label_title = bindLabel("obj_title/label_title");
		_label_title.text = cs_xml_data.getInstance.getStr(7020);
		_Label_ID_num = bindLabel("label_ID_num");
		_label_nickname_value = bindLabel("label_nickname_value");
		_label_last_login_time = bindLabel("label_last_login_time");
		_label_last_login_time.text = cs_xml_data.getInstance.getStr(7030);
		_label_last_login_time_value = bindLabel("label_last_login_time_value");
		_label_invitation_info = bindLabel("label_invitation_info");
		_label_invitation_info.text = cs_xml_data.getInstance.getStr(7013);
		// The ID label stays as the prefab left it until CallbackGID runs.
		cs_net_sender.getInstance.sendGetGID(_fsDate.acc_ID, CallbackGID);
		_label_nickname_value.text = _fsDate.nickname;
		System.DateTime dateTime = new System.DateTime(1970, 1, 1);
		// logout_time counts seconds from 1970-01-01 and is shown in device local time, e.g. 86400
		// becomes 02 01 1970 00:00 before the local offset is applied.
		System.DateTime dateTime2 = dateTime.AddSeconds(_fsDate.logout_time).ToLocalTime();
		_label_last_login_time_value.text = dateTime2.ToString("dd MM yyyy HH:mm");
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_ok))
			{
				cs_main.getInstance.getCsGy.sendInvite(_fsDate.acc_ID, _fsDate.login_web_type, _fsDate.login_web_UID);
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if (e.fromGameObj.Equals(_btn_no))
			{
				EscapeHandle();
			}
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
	}

	public void CallbackGID(uint accID, string gID)
	{
		_Label_ID_num.text = GMethod.conversionCashPoint(gID, 3, "-");
	}

	public override void EscapeHandle()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
}
