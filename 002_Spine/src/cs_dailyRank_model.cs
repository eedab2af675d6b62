/*
 * Holds one row of a daily rank board. cs_dailyRank_control sets Level as the 1-based position,
 * fills account, login type, web UID, profile image, avatar frame, reward and money from packets,
 * and blanks rows outside the current window.
 */
using UnityEngine;

public class cs_dailyRank_model  {
	private int _level;
	private uint _accid;
	private double _reward;
	private double _money;

	private int _loginType;
	private string _web_UID;
	private int _profileImage;
	/// <summary>
	/// Starts true, and the controller sets it back to true when it blanks a row, so empty rows
	/// read as image-less guests.
	/// </summary>
	private bool _isNoImageGuest = true;
	
	#region getter/setter
	public int  Level {
		get	{
			return this._level;
		}
		set	{
			this._level = value;
		}
	}

	public uint  AccId {
		get	{
			return this._accid;
		}
		set	{
			this._accid = value;
		}
	}

	public double  Reward {
		get	{
			return this._reward;
		}
		set	{
			this._reward = value;
		}
	}

	public double  Money {
		get	{
			return this._money;
		}
		set	{
			this._money = value;
		}
	}
	public bool  IsNoImageGuest {
		get	{
			return this._isNoImageGuest;
		}
		set	{
			this._isNoImageGuest = value;
		}
	}

	public int  LoginType {
		get	{
			return this._loginType;
		}
		set	{
			this._loginType = value;
		}
	}

	public string  WEB_UID {
		get	{
			return this._web_UID;
		}
		set	{
			this._web_UID = value;
		}
	}

	public int  ProfileImage {
		get	{
			return this._profileImage;
		}
		set	{
			this._profileImage = value;
		}
	}
	public int AvaterFrameId{ get; set; }
	#endregion
}
