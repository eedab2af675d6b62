/// <summary>
/// One row of the friend request list: a friend request received as a gift record, or a
/// recommended player; both give the sender's account, login and face for the row.
/// </summary>
public class FriendRequestItemUIData
{
	public enum DefFriendRequestMode
	{
		Request = 0,
		Recommend = 1,
	}

	cs_gift_recv_data _data;
	cs_game_social_user_data _GSUData;

	public FriendRequestItemUIData(cs_gift_recv_data data)
	{
		_data = data;
		FriendRequestMode = DefFriendRequestMode.Request;
		_GSUData = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(data.senderAccID);
	}

	public FriendRequestItemUIData(cs_game_social_user_data data)
	{
		_GSUData = data;
		FriendRequestMode = DefFriendRequestMode.Recommend;
	}

	public DefFriendRequestMode FriendRequestMode { get; private set; }

	/// <summary>The request's gift record; null for a recommended player.</summary>
	public cs_gift_recv_data GetGiftData { get { return _data; } }

	public double GetGiftID()
	{
		return _data != null ? _data.giftID : 0;
	}

	public uint GetAccID()
	{
		return _data != null ? _data.senderAccID : _GSUData.getAccID();
	}

	public int GetSenderLoginWebType()
	{
		return _data != null ? _data.loginWebType : _GSUData.getLoginWebType();
	}

	public string GetSenderUID()
	{
		return _data != null ? _data.loginWebUID : _GSUData.getUid();
	}

	/// <summary>An empty sender name falls back to the social profile, without its trailing nulls.</summary>
	public string GetSenderName()
	{
		if (_data != null && (_data.senderName != string.Empty || _GSUData == null))
			return _data.senderName;
		return _GSUData.getName().Trim('\0');
	}

	/// <summary>98 is the system picture, shown when the sender has no social profile.</summary>
	public int GetProfileImage()
	{
		return _GSUData != null ? _GSUData.getProfileImage() : 98;
	}

	public int GetAvaterFrameId()
	{
		if (_data != null)
			return _data.AvaterFrameId;
		return _GSUData.getAvaterFrameId();
	}

	/// <summary>Sender's level: the gift record's, or the level of a recommended player's experience.</summary>
	public int GetSenderLevel()
	{
		return _data != null ? _data.senderLevel : cs_xml_data.getInstance.getLevelByExp(_GSUData.getMainExp());
	}
}
