/*
 * Maps club ranks and action permissions to integer indices into fixed lookup tables. Ranks 0 to 4
 * and privileges 0 to 8 are range-checked before a table read, so bad input gives false, 0, MEMBER
 * or "N/A" instead of an exception. The can methods and hasPrivilege read one permission grid, and
 * canKickClass reads a grid of rank against rank. The promotion helpers give each target rank
 * three options, and an option's text key and its resulting rank share the same index.
 */
using UnityEngine;
public static class ClubClass
{
	public static readonly int MEMBER = 0;
	public static readonly int LEADER = 1;
	public static readonly int VLEADER = 2;
	public static readonly int DIRECTOR = 3;
	public static readonly int VISITOR = 4;


	/// <summary>
	/// ClassCnt must match the column count of _privilegeTable and both dimensions of
	/// _canKickClass.
	/// </summary>
	public static readonly int ClassCnt = 5;
	public static bool IsClassValid(int _class)
	{
		if(_class < 0 || _class >= ClassCnt) return false;
		return true;
	}

	public static readonly int DONATE = 0;
	public static readonly int UPGRADE = 1;
	public static readonly int ANNOUNCE = 2;
	public static readonly int LEAVE = 3;
	public static readonly int DISMISS = 4;
	public static readonly int PROMOTE = 5;
	public static readonly int KICK = 6;
	public static readonly int CONFIG = 7;
	public static readonly int REVIEW = 8;
	public static readonly int PrivilegeCnt = 9;
	public static bool IsPrivilegeValid(int privilege)
	{
		if(privilege < 0 || privilege >= PrivilegeCnt)  return false;
		return true;
	}

	/// <summary>
	/// Indexed [privilege, class], with one row per privilege constant and one column per rank. The
	/// VISITOR column is all false; row LEAVE is {true,false,true,true,false}, so only MEMBER,
	/// VLEADER and DIRECTOR may leave.
	/// </summary>
	private static bool[,] _privilegeTable = {
		{true,true,true,true,false},
		{false,true,true,false,false},
		{false,true,true,false,false},
		{true,false,true,true,false},
		{false,true,false,false,false},
		{false,true,false,false,false},
		{false,true,true,true,false},
		{false,true,false,false,false},
		{false,true,true,false,false}
	};
	public static bool canDonate(int _class)
	{
		if(!IsClassValid(_class)) return false;

		return _privilegeTable[DONATE,_class];
	}
	public static bool canUpgrade(int _class)
	{
		if(!IsClassValid(_class)) return false;

		return _privilegeTable[UPGRADE,_class];
	}
	public static bool canAnnounce(int _class)
	{
		if(!IsClassValid(_class)) return false;

		return _privilegeTable[ANNOUNCE,_class];
	}
	public static bool canLeave(int _class)
	{
		if(!IsClassValid(_class)) return false;

		return _privilegeTable[LEAVE,_class];
	}
	public static bool canDismiss(int _class)
	{
		if(!IsClassValid(_class)) return false;

		return _privilegeTable[DISMISS,_class];
	}
	public static bool canPromote(int _class)
	{
		if(!IsClassValid(_class)) return false;

		return _privilegeTable[PROMOTE,_class];
	}
	public static bool canKick(int _class)
	{
		if(!IsClassValid(_class)) return false;
		return _privilegeTable[KICK,_class];
	}
	public static bool canConfig(int _class)
	{
		if(!IsClassValid(_class)) return false;

		return _privilegeTable[CONFIG,_class];
	}
	public static bool canReview(int _class)
	{
		if(!IsClassValid(_class)) return false;
		return _privilegeTable[REVIEW,_class];
	}
	public static bool hasPrivilege(int _class, int privilege)
	{
		if(!IsClassValid(_class)) return false;
		if(!IsPrivilegeValid(privilege)) return false;
		return _privilegeTable[privilege,_class];
	}
	/// <summary>
	/// Indexed [actor rank, target rank]: LEADER may kick MEMBER, VLEADER and DIRECTOR; VLEADER may
	/// kick MEMBER and DIRECTOR; DIRECTOR may kick only MEMBER; no rank may kick a LEADER.
	/// </summary>
	static readonly bool[,] _canKickClass= {
		{false,false,false,false,false},
		{true,false,true,true,false},
		{true,false,false,true,false},
		{true,false,false,false,false},
		{false,false,false,false,false}
	};
	public static bool canKickClass(int myClass,int _class)
	{
		if(!IsClassValid(myClass)) return false;
		if(!IsClassValid(_class)) return false;
		return _canKickClass[myClass,_class];
	}

	/// <summary>
	/// Indexed by rank; the VISITOR entry is 0, the same value returned for an invalid rank.
	/// </summary>
	static readonly int[] _strkeyHelpTitle = {7380,7377,7378,7379,0};
	/// <summary>
	/// Indexed [rank][privilege]; 0 marks no entry, and the VISITOR row is all zeros by default
	/// initialisation.
	/// </summary>
	static readonly int[][] _strkeyClassInfo = {
		new int[9]{7367,0,0,7371,0,0,0,0,0},
		new int[9]{7367,7368,7369,0,7370,7372,7373,7375,7376},
		new int[9]{7367,7368,7369,7371,0,0,7374,0,7376},
		new int[9]{7367,0,0,7371,0,0,7374,0,0},
		new int[9]
	};

	/// <summary>
	/// Aligned by index with the _ipromote arrays below, so option i shows the text for the rank
	/// that option i assigns.
	/// </summary>
	static readonly int[] _spromoteForMember={7359,7360,7361};
	static readonly int[] _spromoteForVicePresident={7359,7361,7362};
	static readonly int[] _spromoteForDirector		 ={7359,7360,7362};

	/// <summary>
	/// A LEADER or VISITOR target, or an optionIndex outside 0 to 2, gives "N/A".
	/// </summary>
	public static string getPromoteStrByClass(int _targetClass,int optionIndex)
	{
		if(optionIndex < 0 || optionIndex > 2) return "N/A";
		if(_targetClass == MEMBER) return  cs_xml_data.getInstance.getStr(_spromoteForMember[optionIndex]);
		if(_targetClass == VLEADER) return cs_xml_data.getInstance.getStr(_spromoteForVicePresident[optionIndex]);
		if(_targetClass == DIRECTOR)return  cs_xml_data.getInstance.getStr(_spromoteForDirector[optionIndex]);
		return "N/A";
	}


	/// <summary>
	/// Each target's options are the other non-visitor ranks with LEADER first; e.g. a VLEADER
	/// target with optionIndex 2 becomes MEMBER.
	/// </summary>
	static readonly int[] _ipromoteForMember={LEADER,VLEADER,DIRECTOR};
	static readonly int[] _ipromoteForVicePresident={LEADER,DIRECTOR,MEMBER};
	static readonly int[] _ipromoteForDirector		 ={LEADER,VLEADER,MEMBER};

	/// <summary>
	/// The MEMBER fallback looks the same to callers as a real move to MEMBER.
	/// </summary>
	public static int getPromoteIntByClass(int _targetClass,int optionIndex)
	{
		if(optionIndex < 0 || optionIndex > 2) return MEMBER;
		if(_targetClass == MEMBER) 		return _ipromoteForMember[optionIndex];
		if(_targetClass == VLEADER) 	return _ipromoteForVicePresident[optionIndex];
		if(_targetClass == DIRECTOR)	return _ipromoteForDirector[optionIndex];
		return MEMBER;
	}

	public static int getHelpTitleKey(int targetClass)
	{
		if(IsClassValid(targetClass))
			return _strkeyHelpTitle[targetClass];
		else
			return 0;
	}

	/// <summary>
	/// Only the rank is checked; a privilege outside 0 to 8 throws IndexOutOfRangeException.
	/// </summary>
	public static int getPrivilegeStrKey(int targetClass, int privilege)
	{
		if(IsClassValid(targetClass))
			return _strkeyClassInfo[targetClass][privilege];
		else
			return 0;
	}

	static bool hasInitPrivilege = false;
}
