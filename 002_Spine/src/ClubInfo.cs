/*
 * Plain data holders for clubs and their members. ClubInfo carries a club's details, and
 * ClubMember wraps a player's shared profile, adding club rank and reputation. SelfClubInfo
 * combines a copy of a ClubInfo with the viewer's own ClubMember record.
 */
using UnityEngine;

public class ClubInfo
{
	public cs_friend_share_data club_president_data;
	/// <summary>
	/// False until club_president_data is assigned, so callers can tell whether president details
	/// are present.
	/// </summary>
	public bool president_data_ready { get { return club_president_data != null; } }
	
	public uint 	club_id;
	
	public int 	level;
	public string 	title;
	public string 	purpose;
	public string	announcement;
	public double	property_money;
	public int		banner;
	public int		apply;
	public int		club_size;
	
	public uint		club_president_acc_id;
	
	public int flag_style;
	public int flag_pattern;
	public uint flag_color;
	
	public string	club_size_view;
	public string	club_title_view;
	public uint rank;
}

// this is a member in the club
public class ClubMember
{
	public cs_friend_share_data shareData;
	public cs_friend_online_info onlineInfo;
	
	public uint	acc_id;
	
	public uint club_id;
	
	/// <summary>
	/// Each of these reads through shareData, so any access before shareData is set throws
	/// NullReferenceException.
	/// </summary>
	public string web_uid			{ get { return shareData.login_web_UID;		} }
	public int web_type				{ get { return shareData.login_web_type;    } }
	public string nick_name			{ get { return shareData.nickname;          } }
	public int profile_image		{ get { return shareData.profileImage;      } }
	public int AvaterFrameId		{ get { return shareData.AvaterFrameId;		} }
	
	public double exp				{ get { return shareData.main_exp;			} }
	public uint achievement 		{ get { return shareData.ach_points;        } }
	public double money             { get { return shareData.money;             } }
	public int	_class;
	public uint reputation;
	
	public double self_today_total;

	public ClubMember()
	{
	}
}

public class SelfClubInfo : ClubInfo
{
	public int result;

	public ClubMember me = new ClubMember();
	/// <summary>
	/// Both are stored on me, so setting either one here also changes me.
	/// </summary>
	public int _class { get{ return me._class; } set{ me._class = value; } }
	public uint reputation { get{ return me.reputation; } set{ me.reputation = value; } }

	public SelfClubInfo() {}
	/// <summary>
	/// Copies every ClubInfo field from ci, which must not be null. The result and me fields keep
	/// their defaults, so _class reads 0 (MEMBER) until it is set.
	/// </summary>
	public SelfClubInfo(ClubInfo ci)
	{
		club_president_data = ci.club_president_data;
		club_president_acc_id = ci.club_president_acc_id;
		
		club_id = ci.club_id;
		level = ci.level;
		title = ci.title;
		purpose = ci.purpose;
		announcement = ci.announcement;
		property_money = ci.property_money;
		banner = ci.banner;
		apply = ci.apply;
		club_size = ci.club_size;
		
		flag_style = ci.flag_style;
		flag_pattern = ci.flag_pattern;
		flag_color = ci.flag_color;
		
		club_size_view = ci.club_size_view;
		club_title_view =ci.club_title_view;
		rank = ci.rank;
	}
}
