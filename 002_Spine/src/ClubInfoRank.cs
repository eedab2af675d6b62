/*
 * Holds one club's row in a ranking list, with constants naming the four ranking types and the row
 * slots.
 */
using UnityEngine;

public class ClubInfoRank
{
	public const int typeThisWeek 	= 0;
	public const int typeLastWeek 	= 1;
	public const int typeLevel 		= 2;
	public const int typeTotal 		= 3;
	
	/// <summary>
	/// Slots 0 to 2 are the top three and slots 3 to 5 are the three surrounding rows; keyTopTotal
	/// plus keyAroundTotal gives keyTotal, 6.
	/// </summary>
	public const int keyTop1 = 0;
	public const int keyTop2 = 1;
	public const int keyTop3 = 2;
	public const int keyMiddle = 3;
	public const int keyUpper = 4;
	public const int keyBottom = 5;
	public const int keyTopTotal = 3;
	public const int keyAroundTotal = 3;
	public const int keyTotal = 6;
	
	public uint				rank_number;
	public double			score1;
	public double			score2;
	
	public uint 			club_id;
	public string 			club_name;
	public int 				club_level;
	public int				club_avatar_baner;
	public int				club_avatar_pattern;
	public uint				club_avatar_color;
}
