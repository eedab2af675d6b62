using UnityEngine;

/// <summary>
/// Row view of the friend request list: the sender's face, name and level with accept and reject
/// buttons (under "Buttons", so a click's parent.parent is the row).
/// </summary>
public class FriendRequestItemUI
{
	Transform _transform;
	ObjectFaceControl _friendFace;
	UILabel _labelName;
	UILabel _labelLevel;

	public FriendRequestItemUI(Transform t)
	{
		_transform = t;
		ButtonAccept = t.Find("Buttons/ButtonAccept").gameObject;
		ButtonReject = t.Find("Buttons/ButtonReject").gameObject;
		ButtonFriendFace = t.Find("Buttons/ButtonFriendFace").gameObject;
		_labelName = t.Find("LabelName").GetComponent<UILabel>();
		_labelLevel = t.Find("LabelLevel").GetComponent<UILabel>();
		_friendFace = FriendItemUI.BindFace(ButtonFriendFace);
	}

	public FriendRequestItemUIData FRUIData { get; private set; }

	public GameObject ButtonFriendFace { get; private set; }

	public GameObject ButtonAccept { get; private set; }

	public GameObject ButtonReject { get; private set; }

	public void Update(FriendRequestItemUIData data)
	{
		FRUIData = data;
		_labelName.text = data.GetSenderName();
		_labelLevel.text = data.GetSenderLevel().ToString();
		_friendFace.Show();
		_friendFace.SetData(data);
	}
}
