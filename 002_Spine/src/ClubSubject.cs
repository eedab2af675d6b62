/*
 * Holds the club notification codes and one lazily built shared ClubSubject. The NotifyKind_
 * constants run from 1000 to 1036 with no gaps. Msg, FieldKind and NotifyID add alias names plus
 * two codes from the 43xx range. Soloist creates the instance on the first read of Instance.
 */
using UnityEngine;

public class ClubSubject : Subject
{
    /// <summary>
    /// Each Msg constant copies a NotifyKind_ value: showClubPageViaTableBtn is 1000,
    /// clubSwitchOpen is 1031, setNotifyNum is 1032 and addClubInvite is 1035, so a handler that
    /// matches either name receives the same code.
    /// </summary>
    public class Msg
    {
        public const int showClubPageViaTableBtn = NotifyKind_OpenMyClub;
        public const int clubSwitchOpen = NotifyKind_OnClubSystemOpen;
        public const int setNotifyNum = NotifyKind_OnGetInvitationCount;
        public const int addClubInvite = NotifyKind_OnGetInvitationUpdate;
    }
    /// <summary>
    /// FieldKind and NotifyID are enums, so 4351 and 4352 need an (int) cast before they can be
    /// compared with the int constants; neither value repeats any other 43xx code in these classes.
    /// </summary>
    public enum FieldKind
    {
        OpenClubMemberPanel = 4351,
    }
    public enum NotifyID
    {
        click_request_item = 4352,
    }

	/// <summary>
	/// These 1000-based values repeat in other subjects (GameStateSubject's NotifyKind_Idle is also
	/// 1000), so a code has to be read together with the subject that sent it.
	/// </summary>
	public const int NotifyKind_OpenMyClub					= 1000;
    public const int NotifyKind_CloseClub                   = 1001;
    public const int NotifyKind_ShowRandomClub              = 1002;
    public const int NotifyKind_ShowClubInvitations         = 1003;

	public const int NotifyKind_OnApplyForClubResult		= 1004;    
	public const int NotifyKind_OnGetSelfClubInfo			= 1005;
	public const int NotifyKind_ShowCreateFailed			= 1006;    
	public const int NotifyKind_OnGetMembersInfo			= 1007;        
	
	public const int NotifyKind_OnGetPlayerInfoForClubInvite = 1008;				// 取得玩家資訊後應該要向LiveConnect發送Invitation
	public const int NotifyKind_InviteSuccess                = 1009;
	public const int NotifyKind_InviteFail                   = 1010;
	public const int NotifyKind_RemoveMember                 = 1011;
	public const int NotifyKind_ShowInvitation               = 1012;
	
	public const int NotifyKind_ModifyClass                  = 1013;
	public const int NotifyKind_OnGetSearchClub              = 1014;
	public const int NotifyKind_OpenOthersClub               = 1015;

	public const int NotifyKind_OnGetPresidentInfo			= 1016;
	public const int NotifyKind_OnGetRequestInfo			= 1017;
	public const int NotifyKind_OnGetRequests				= 1018;
	public const int NotifyKind_OnAddMemberResult           = 1019;
	public const int NotifyKind_OnCreateClubSuccess         = 1020;
	public const int NotifyKind_OnModifyAnnouncement        = 1021;
	public const int NotifyKind_OnClubLevelUp				= 1022;
	public const int NotifyKind_OnClubRankLadder 			= 1023;
	public const int NotifyKind_OnClubRankAround 			= 1024;
	public const int NotifyKind_OnHaveClubRankReward        = 1025;
	public const int NotifyKind_OnGetClubRankReward			= 1026;
	public const int NotifyKind_OnClubDismiss				= 1027;
	public const int NotifyKind_GetKicked					= 1028;
	public const int NotifyKind_DisableReward				= 1029;
	public const int NotifyKind_OnDonateSuccessful			= 1030;
	public const int NotifyKind_OnClubSystemOpen			= 1031;
	public const int NotifyKind_OnGetInvitationCount		= 1032;
	public const int NotifyKind_OnGetOneClubRank			= 1033;
	public const int NotifyKind_OnGetMembersAccIDs			= 1034;
    
    /// <summary>
    /// Every value from 1000 to 1036 is taken, so a new code continues after 1036.
    /// </summary>
    public const int NotifyKind_OnGetInvitationUpdate       = 1035;
	public const int NotifyKind_OnReviewOneRequest          = 1036;

    public ClubSubject() : base( "ClubSubject" )
    {
    }

    public static ClubSubject Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly ClubSubject instance = new ClubSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.CLUB;
    }
}
