using UnityEngine;

/// <summary>
/// Row view of the friend list: face (a long press opens delete mode), name, level, coins and
/// online state, the gift button (send, or ask once today's send is used), the button that joins
/// the friend's machine, and the delete button of delete mode (under "DeleteMode").
/// </summary>
public class FriendItemUI
{
	public enum DefSendType
	{
		None = 0,
		Send = 1,
		Ask = 2,
	}

	Transform _transform;
	ObjectFaceControl _friendFace;
	UILabel _labelName;
	UILabel _labelLevel;
	UILabel _labelMoney;
	GameObject _online;
	GameObject _deleteMode;

	public FriendItemUI(Transform t)
	{
		_transform = t;
		ButtonGift = t.Find("ButtonGift").gameObject;
		ButtonMachine = t.Find("ButtonMachine").gameObject;
		ButtonFriendFace = t.Find("ButtonFriendFace").gameObject;
		ButtonDelete = t.Find("DeleteMode/ButtonDelete").gameObject;
		_deleteMode = t.Find("DeleteMode").gameObject;
		_online = t.Find("Online").gameObject;
		_labelName = t.Find("LabelName").GetComponent<UILabel>();
		_labelLevel = t.Find("LabelLevel").GetComponent<UILabel>();
		_labelMoney = t.Find("LabelMoney").GetComponent<UILabel>();
		LongPressController = ButtonFriendFace.GetComponent<FenmeRel_LongPressController>();
		_friendFace = BindFace(ButtonFriendFace);
	}

	/// <summary>
	/// The face under a row's face button: one left there by an earlier build of the row is
	/// reused, else a new one is created. Also used by FriendRequestItemUI.
	/// </summary>
	internal static ObjectFaceControl BindFace(GameObject button)
	{
		ObjectFace face = button.GetComponentInChildren<ObjectFace>(true);
		if (face != null)
			return (ObjectFaceControl)face.UIControl;
		ObjectFaceControl control = new ObjectFaceControl(button, ObjectFaceControl.GotoType.None);
		control.Create();
		return control;
	}

	public uint AccID { get; private set; }

	public DefSendType CurrentSendType { get; private set; }

	public GameObject ButtonGift { get; private set; }

	public GameObject ButtonMachine { get; private set; }

	public GameObject ButtonFriendFace { get; private set; }

	public GameObject ButtonDelete { get; private set; }

	public FenmeRel_LongPressController LongPressController { get; private set; }

	public void Update(uint accID, bool isDeleteMode)
	{
		AccID = accID;
		cs_game_social_user_data data = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(accID);
		_deleteMode.SetActive(isDeleteMode);
		if (data == null)
		{
			_transform.gameObject.SetActive(false);
			return;
		}
		_transform.gameObject.SetActive(true);
		_labelName.text = data.getName().Trim('\0');
		_labelLevel.text = cs_xml_data.getInstance.getLevelByExp(data.getMainExp()).ToString();
		_labelMoney.text = GMethod.conversionCashPoint(data.getMoney());
		_online.SetActive(data.isOnline());
		// The machine button leads to the friend's table, so it shows only while the friend plays one.
		ButtonMachine.SetActive(data.isOnline() && data.getOnlineGameID() > 0);
		_friendFace.Show();
		_friendFace.SetData(data);

		cs_gift_system gift = cs_main.getInstance.getCsGy;
		if (gift.isCanSendOrAskGiftToFriend((int)DefGiftBW._SENDING, data.getLoginWebType(), data.getUid(), accID))
			CurrentSendType = DefSendType.Send;
		else if (gift.isCanSendOrAskGiftToFriend((int)DefGiftBW._ASKING, data.getLoginWebType(), data.getUid(), accID))
			CurrentSendType = DefSendType.Ask;
		else
			CurrentSendType = DefSendType.None;
		ButtonGift.SetActive(!isDeleteMode && CurrentSendType != DefSendType.None);
		if (CurrentSendType != DefSendType.None)
			ButtonGift.transform.Find("Label").GetComponent<UISprite>().spriteName = CurrentSendType == DefSendType.Send ? "btn_send" : "btn_ask";
	}
}
