/*
 * Holds the player's club state and decodes the club packets. initNetClubCallbackFunctions fills a
 * table from packet code to handler, and onSvrPacketRcv looks the code up and runs the handler.
 * Each handler reads its fields in wire order through the static readers. It then updates the own
 * club, the member cache, the request list or the invitation count, and announces the change
 * through ClubSubject with an ArrayList of arguments. init resets the state for a new login. The
 * table must be filled before packets arrive, or every packet is only logged as unregistered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

/// <summary>
/// Who may join a club: the byte the apply setting request sends.
/// </summary>
public enum ClubApplySetting
{
    FREE = 0,
    REVIEW = 1,
    CLOSED = 2,
}

/// <summary>
/// The club data of the player: the own club, its members and requests, and the club packets.
/// cs_main hands every club packet to onSvrPacketRcv with its code (205..238); the handlers keep
/// the data and tell the club panel through ClubSubject. Strings are read as in the rest of the
/// protocol (FlashResponseBase.readString).
/// </summary>
public class cs_club_control
{
    /// <summary>
    /// Empty until initNetClubCallbackFunctions runs; onSvrPacketRcv only reads it.
    /// </summary>
    private Dictionary<int, ResponseFun> _responseFunc = new Dictionary<int, ResponseFun>();

    /// <summary>
    /// setMyClub, leaveMyClub and init assign a new object here instead of clearing this one, so a
    /// reference taken from myClub before such a call keeps the old data.
    /// </summary>
    private SelfClubInfo _myClub = new SelfClubInfo();
    /// <summary>The player's club; club_id 0 means none.</summary>
    public SelfClubInfo myClub { get { return _myClub; } }
    /// <summary>
    /// Follows club_id, which setMyClub takes from the club packet.
    /// </summary>
    public bool hasClub { get { return _myClub.club_id != 0; } }

    /// <summary>
    /// Set only by onIsClubSystemOpen and reset by init.
    /// </summary>
    private bool _isSystemOpen = false;
    public bool isSystemOpen { get { return _isSystemOpen; } }

    /// <summary>
    /// Cache of member data keyed by acc id. onGetClubMemberInfo adds to it, onQuitClub removes
    /// from it and leaveMyClub clears it; the id list of onGetClubMembers does not touch it.
    /// </summary>
    private Dictionary<uint, ClubMember> _members = new Dictionary<uint, ClubMember>();
    /// <summary>
    /// Replaced as a whole by onGetClubApplication; onAddClubMemberResult removes one id at a time.
    /// </summary>
    private List<uint> _requests = new List<uint>();
    /// <summary>
    /// Written both from the length of the invitation list (packet 225) and from the plain count
    /// packet (238), whichever arrived last.
    /// </summary>
    private int _invitationCount = 0;
    /// <summary>
    /// Kept from packet 223 and passed on in its notification.
    /// </summary>
    private int _joinCoolDownSec = 0;

    /// <summary>Clears the club state for a new login.</summary>
    public void init()
    {
        // _myClub gets a new object, but the collections are cleared in place.
        _myClub = new SelfClubInfo();
        _isSystemOpen = false;
        _members.Clear();
        _requests.Clear();
        _invitationCount = 0;
        _joinCoolDownSec = 0;
    }

    public void initNetClubCallbackFunctions()
    {
        // Clearing first lets this run again without Dictionary.Add throwing on a code that is
        // already there.
        _responseFunc.Clear();
        _responseFunc.Add(205, onGetClubMembers);
        _responseFunc.Add(206, onGetClubMemberInfo);
        _responseFunc.Add(207, onGetSelfClubInfo);
        _responseFunc.Add(208, onCreateClubFailed);
        _responseFunc.Add(209, onCreateClubSuccess);
        _responseFunc.Add(210, onAddClubMemberResult);
        _responseFunc.Add(211, onApplyClubForClubJoin);
        _responseFunc.Add(212, onGetClubApplication);
        _responseFunc.Add(213, onGetApplyPlayerData);
        _responseFunc.Add(214, onQuitClub);
        _responseFunc.Add(215, onDismissClub);
        _responseFunc.Add(216, onModifyClubClass);
        _responseFunc.Add(217, onClubDonate);
        _responseFunc.Add(218, onClubLevelUp);
        _responseFunc.Add(219, onClubApplySetting);
        _responseFunc.Add(220, onGetRandomClubForJoin);
        _responseFunc.Add(221, onGetClubPresidentInfo);
        // Codes 215 and 222 both end the club through the same handler. Codes 233 and 236 are not
        // registered, so they reach the error log.
        _responseFunc.Add(222, onDismissClub);
        _responseFunc.Add(223, onClubJoinCoolDown);
        _responseFunc.Add(224, onClubInvite);
        _responseFunc.Add(225, onGetClubInvitation);
        _responseFunc.Add(226, onGetInviteClubInfo);
        _responseFunc.Add(227, onModifyAnnouncement);
        _responseFunc.Add(228, onSearchClubByID);
        _responseFunc.Add(229, onGetPlayerInfoForClubInvite);
        _responseFunc.Add(230, onIsClubSystemOpen);
        _responseFunc.Add(231, onClubRankLadder);
        _responseFunc.Add(232, onClubRankAround);
        _responseFunc.Add(234, onHaveClubLadderReward);
        _responseFunc.Add(235, onGetClubLadderReward);
        _responseFunc.Add(237, onGetOneClubRank);
        _responseFunc.Add(238, onGetClubInvitationCount);
    }

    /// <summary>
    /// A code without a handler is logged and its packet is left unread.
    /// </summary>
    public void onSvrPacketRcv(int id, FlashResponseBase prt)
    {
        ResponseFun func;
        if (_responseFunc.TryGetValue(id, out func))
            func(prt);
        else
            Debug.LogError(string.Format("club packet not registered [{0}]", id));
    }

    /// <summary>
    /// Every club event goes to the one ClubSubject; the order of items in args is set by each
    /// handler and read by position.
    /// </summary>
    private static void notify(int kind, ArrayList args)
    {
        ClubSubject.Instance.SubjectNotify(kind, args);
    }

    #region readers
    /// <summary>
    /// u32 id, u16 level, str title, str purpose, str announcement, f64 property, u8 banner, u8
    /// apply, u16 size, u32 president acc id, u16 flag style, u16 flag pattern, u32 flag colour,
    /// u32 rank.
    /// </summary>
    private static ClubInfo readClubInfo(FlashResponseBase prt)
    {
        // The fields must be read in exactly this order, because a misplaced read shifts every
        // later field.
        ClubInfo info = new ClubInfo();
        info.club_id = prt.readUint();
        info.level = prt.readUnsignedShort();
        info.title = FlashResponseBase.readString(prt);
        info.purpose = FlashResponseBase.readString(prt);
        info.announcement = FlashResponseBase.readString(prt);
        info.property_money = prt.readDouble();
        info.banner = prt.readUnsignedByte();
        info.apply = prt.readUnsignedByte();
        info.club_size = prt.readUnsignedShort();
        info.club_president_acc_id = prt.readUint();
        info.flag_style = prt.readUnsignedShort();
        info.flag_pattern = prt.readUnsignedShort();
        info.flag_color = prt.readUint();
        info.rank = prt.readUint();
        // The view fields are copies taken here; the later club_size changes in onQuitClub and
        // onAddClubMemberResult do not update club_size_view.
        info.club_title_view = info.title;
        info.club_size_view = info.club_size.ToString();
        return info;
    }

    private static List<ClubInfo> readClubInfos(FlashResponseBase prt)
    {
        // The u16 count allows at most 65535 clubs; a count of 0 yields an empty list.
        int count = prt.readUnsignedShort();
        List<ClubInfo> list = new List<ClubInfo>(count);
        for (int i = 0; i < count; i++)
            list.Add(readClubInfo(prt));
        return list;
    }

    /// <summary>
    /// u16 login type, str web uid, u32 acc id, str nickname, f64 exp, f64 money, u32 achievement
    /// points, u8 face.
    /// </summary>
    private static cs_friend_share_data readShareData(FlashResponseBase prt)
    {
        cs_friend_share_data data = new cs_friend_share_data();
        data.login_web_type = prt.readUnsignedShort();
        data.login_web_UID = FlashResponseBase.readString(prt);
        data.acc_ID = prt.readUint();
        data.nickname = FlashResponseBase.readString(prt);
        data.main_exp = prt.readDouble();
        data.money = prt.readDouble();
        data.ach_points = prt.readUint();
        data.profileImage = prt.readUnsignedByte();
        return data;
    }

    /// <summary>Share data, then u32 club id, u8 class, u32 reputation, f64 today's total.</summary>
    private static ClubMember readMember(FlashResponseBase prt)
    {
        ClubMember member = new ClubMember();
        member.shareData = readShareData(prt);
        // Copied out of the share data so the member can key _members.
        member.acc_id = member.shareData.acc_ID;
        member.club_id = prt.readUint();
        member._class = prt.readUnsignedByte();
        member.reputation = prt.readUint();
        member.self_today_total = prt.readDouble();
        return member;
    }

    private static List<ClubMember> readMembers(FlashResponseBase prt)
    {
        int count = prt.readUnsignedShort();
        List<ClubMember> list = new List<ClubMember>(count);
        for (int i = 0; i < count; i++)
            list.Add(readMember(prt));
        return list;
    }

    /// <summary>
    /// A u16 count, then that many u32 ids.
    /// </summary>
    private static List<uint> readIds(FlashResponseBase prt)
    {
        int count = prt.readUnsignedShort();
        List<uint> ids = new List<uint>(count);
        for (int i = 0; i < count; i++)
            ids.Add(prt.readUint());
        return ids;
    }

    /// <summary>u32 rank, f64 score1, f64 score2, u32 club id, str name, u16 level, u16 banner,
    /// u16 pattern, u32 colour.</summary>
    private static ClubInfoRank readRank(FlashResponseBase prt)
    {
        ClubInfoRank rank = new ClubInfoRank();
        rank.rank_number = prt.readUint();
        rank.score1 = prt.readDouble();
        rank.score2 = prt.readDouble();
        rank.club_id = prt.readUint();
        rank.club_name = FlashResponseBase.readString(prt);
        rank.club_level = prt.readUnsignedShort();
        rank.club_avatar_baner = prt.readUnsignedShort();
        rank.club_avatar_pattern = prt.readUnsignedShort();
        rank.club_avatar_color = prt.readUint();
        return rank;
    }

    private static List<ClubInfoRank> readRanks(FlashResponseBase prt)
    {
        // Unlike the other lists, the rank count is a single byte, so one packet carries at most
        // 255 ranks.
        int count = prt.readUnsignedByte();
        List<ClubInfoRank> list = new List<ClubInfoRank>(count);
        for (int i = 0; i < count; i++)
            list.Add(readRank(prt));
        return list;
    }
    #endregion

    #region own club
    private void setMyClub(ClubInfo info, int club_class, uint reputation)
    {
        // The previous me object is carried over into the new SelfClubInfo and then restamped with
        // the player's acc id and the new club id.
        ClubMember me = _myClub.me;
        _myClub = new SelfClubInfo(info);
        _myClub.me = me;
        _myClub.me.acc_id = cs_player_self_data.getInstance.full_show_info.accID;
        _myClub.me.club_id = info.club_id;
        _myClub._class = club_class;
        _myClub.reputation = reputation;
    }

    private void leaveMyClub()
    {
        // Unlike setMyClub, this drops me as well. _invitationCount and _joinCoolDownSec are left
        // as they are.
        _myClub = new SelfClubInfo();
        _members.Clear();
        _requests.Clear();
    }

    /// <summary>u8 result (0 = in a club), then the club, u8 class, u32 reputation.</summary>
    private void onGetSelfClubInfo(FlashResponseBase prt)
    {
        // With a nonzero result no club data follows, so nothing more is read.
        int result = prt.readUnsignedByte();
        if (result == 0)
        {
            ClubInfo info = readClubInfo(prt);
            int club_class = prt.readUnsignedByte();
            setMyClub(info, club_class, prt.readUint());
        }
        else
        {
            leaveMyClub();
        }
        // Written after either branch so it lands on the object that now stands in _myClub.
        _myClub.result = result;
        notify(ClubSubject.NotifyKind_OnGetSelfClubInfo, new ArrayList { result });
    }

    private void onCreateClubSuccess(FlashResponseBase prt)
    {
        // Class and reputation are not on the wire here; the creator is set to leader with
        // reputation 0.
        setMyClub(readClubInfo(prt), ClubClass.LEADER, 0);
        notify(ClubSubject.NotifyKind_OnCreateClubSuccess, new ArrayList { _myClub.club_id });
    }

    /// <summary>u8 reason.</summary>
    private void onCreateClubFailed(FlashResponseBase prt)
    {
        notify(ClubSubject.NotifyKind_ShowCreateFailed, new ArrayList { prt.readUnsignedByte() });
    }

    /// <summary>The club was dismissed (also when it expired).</summary>
    private void onDismissClub(FlashResponseBase prt)
    {
        // The id is captured first because leaveMyClub replaces _myClub.
        uint club_id = _myClub.club_id;
        leaveMyClub();
        notify(ClubSubject.NotifyKind_OnClubDismiss, new ArrayList { club_id });
    }

    /// <summary>u32 acc id of the member who left; the player himself leaving or being kicked
    /// ends his club.</summary>
    private void onQuitClub(FlashResponseBase prt)
    {
        // If the id is someone else, that member is dropped and the size shrinks by one.
        uint acc_id = prt.readUint();
        if (acc_id == cs_player_self_data.getInstance.full_show_info.accID)
        {
            // A non-leader in a club counts as kicked. The leader, or a player whose club_id is
            // already 0, gets CloseClub instead.
            bool kicked = _myClub._class != ClubClass.LEADER && _myClub.club_id != 0;
            leaveMyClub();
            notify(kicked ? ClubSubject.NotifyKind_GetKicked : ClubSubject.NotifyKind_CloseClub, new ArrayList { acc_id });
            return;
        }
        _members.Remove(acc_id);
        // The guard stops the count at zero when removals outnumber the known size.
        if (_myClub.club_size > 0)
            _myClub.club_size--;
        notify(ClubSubject.NotifyKind_RemoveMember, new ArrayList { acc_id });
    }

    /// <summary>u32 acc id, u8 class.</summary>
    private void onModifyClubClass(FlashResponseBase prt)
    {
        uint acc_id = prt.readUint();
        int club_class = prt.readUnsignedByte();
        ClubMember member;
        // The cached member is updated only if it was loaded. The player's own class is set
        // separately because he may not be in _members.
        if (_members.TryGetValue(acc_id, out member))
            member._class = club_class;
        if (acc_id == cs_player_self_data.getInstance.full_show_info.accID)
            _myClub._class = club_class;
        notify(ClubSubject.NotifyKind_ModifyClass, new ArrayList { acc_id, club_class });
    }

    /// <summary>f64 the club's property, u32 the player's reputation.</summary>
    private void onClubDonate(FlashResponseBase prt)
    {
        _myClub.property_money = prt.readDouble();
        _myClub.reputation = prt.readUint();
        notify(ClubSubject.NotifyKind_OnDonateSuccessful, new ArrayList { _myClub.property_money, _myClub.reputation });
    }

    /// <summary>u16 level, f64 property left.</summary>
    private void onClubLevelUp(FlashResponseBase prt)
    {
        _myClub.level = prt.readUnsignedShort();
        _myClub.property_money = prt.readDouble();
        notify(ClubSubject.NotifyKind_OnClubLevelUp, new ArrayList { _myClub.level });
    }

    /// <summary>u8 ClubApplySetting.</summary>
    private void onClubApplySetting(FlashResponseBase prt)
    {
        // Stored without a notification.
        _myClub.apply = prt.readUnsignedByte();
    }

    /// <summary>str announcement.</summary>
    private void onModifyAnnouncement(FlashResponseBase prt)
    {
        _myClub.announcement = FlashResponseBase.readString(prt);
        notify(ClubSubject.NotifyKind_OnModifyAnnouncement, new ArrayList { _myClub.announcement });
    }
    #endregion

    #region members and requests
    /// <summary>The acc ids of the members; their data is asked for next.</summary>
    private void onGetClubMembers(FlashResponseBase prt)
    {
        // The ids are not kept; the panel asks for their data, which comes back through packet
        // 206.
        List<uint> ids = readIds(prt);
        notify(ClubSubject.NotifyKind_OnGetMembersAccIDs, new ArrayList { ids });
    }

    private void onGetClubMemberInfo(FlashResponseBase prt)
    {
        List<ClubMember> members = readMembers(prt);
        for (int i = 0; i < members.Count; i++)
            _members[members[i].acc_id] = members[i];
        notify(ClubSubject.NotifyKind_OnGetMembersInfo, new ArrayList { members });
    }

    /// <summary>u8 result (0 = applied, 1 = joined), u32 club id.</summary>
    private void onApplyClubForClubJoin(FlashResponseBase prt)
    {
        int result = prt.readUnsignedByte();
        uint club_id = prt.readUint();
        notify(ClubSubject.NotifyKind_OnApplyForClubResult, new ArrayList { result, club_id });
    }

    /// <summary>u32 acc id, u8 accepted (1) or refused (0).</summary>
    private void onAddClubMemberResult(FlashResponseBase prt)
    {
        uint acc_id = prt.readUint();
        int accept = prt.readUnsignedByte();
        // Removing an id that is not in the list does nothing. Only accept == 1 grows the club;
        // any other byte counts as refused.
        _requests.Remove(acc_id);
        if (accept == 1)
            _myClub.club_size++;
        // Two notifications go out: one for the request review list and one for the member list.
        notify(ClubSubject.NotifyKind_OnReviewOneRequest, new ArrayList { acc_id, accept });
        notify(ClubSubject.NotifyKind_OnAddMemberResult, new ArrayList { acc_id, accept });
    }

    /// <summary>The acc ids of the players asking to join.</summary>
    private void onGetClubApplication(FlashResponseBase prt)
    {
        // The list is replaced, and the new list is what the notification carries.
        _requests = readIds(prt);
        notify(ClubSubject.NotifyKind_OnGetRequests, new ArrayList { _requests });
    }

    private void onGetApplyPlayerData(FlashResponseBase prt)
    {
        // The applicants' data is passed on and not cached.
        notify(ClubSubject.NotifyKind_OnGetRequestInfo, new ArrayList { readMembers(prt) });
    }

    /// <summary>u16 count, count × (u32 acc id, share data).</summary>
    private void onGetClubPresidentInfo(FlashResponseBase prt)
    {
        int count = prt.readUnsignedShort();
        Dictionary<uint, cs_friend_share_data> presidents = new Dictionary<uint, cs_friend_share_data>();
        for (int i = 0; i < count; i++)
        {
            uint acc_id = prt.readUint();
            // A repeated acc id keeps the last entry read.
            presidents[acc_id] = readShareData(prt);
        }
        cs_friend_share_data own;
        // The player's own president data is filled in only when his club's president is in this
        // batch.
        if (presidents.TryGetValue(_myClub.club_president_acc_id, out own))
            _myClub.club_president_data = own;
        notify(ClubSubject.NotifyKind_OnGetPresidentInfo, new ArrayList { presidents });
    }
    #endregion

    #region finding a club
    private void onGetRandomClubForJoin(FlashResponseBase prt)
    {
        notify(ClubSubject.NotifyKind_ShowRandomClub, new ArrayList { readClubInfos(prt) });
    }

    /// <summary>u32 seconds before the player may join a club again.</summary>
    private void onClubJoinCoolDown(FlashResponseBase prt)
    {
        _joinCoolDownSec = (int)prt.readUint();
        // Reuses the apply-result notification with result 2 and the seconds in place of the club
        // id. For example, a packet of 300 sends { 2, 300 }.
        notify(ClubSubject.NotifyKind_OnApplyForClubResult, new ArrayList { 2, _joinCoolDownSec });
    }

    /// <summary>u8 result, 0 = sent.</summary>
    private void onClubInvite(FlashResponseBase prt)
    {
        int result = prt.readUnsignedByte();
        // Result 0 goes to InviteSuccess and any other code to InviteFail, with the code attached.
        notify(result == 0 ? ClubSubject.NotifyKind_InviteSuccess : ClubSubject.NotifyKind_InviteFail, new ArrayList { result });
    }

    /// <summary>The ids of the clubs that invited the player.</summary>
    private void onGetClubInvitation(FlashResponseBase prt)
    {
        List<uint> club_ids = readIds(prt);
        // The count comes from the length of the list; both the list and the new count are
        // announced.
        _invitationCount = club_ids.Count;
        notify(ClubSubject.NotifyKind_ShowClubInvitations, new ArrayList { club_ids });
        notify(ClubSubject.NotifyKind_OnGetInvitationUpdate, new ArrayList { _invitationCount });
    }

    private void onGetInviteClubInfo(FlashResponseBase prt)
    {
        notify(ClubSubject.NotifyKind_ShowInvitation, new ArrayList { readClubInfos(prt) });
    }

    /// <summary>u8 found, then the club when found.</summary>
    private void onSearchClubByID(FlashResponseBase prt)
    {
        // Only a byte of 1 means found; any other value sends null and reads nothing more.
        bool found = prt.readUnsignedByte() == 1;
        notify(ClubSubject.NotifyKind_OnGetSearchClub, new ArrayList { found ? readClubInfo(prt) : null });
    }

    /// <summary>u32 acc id (0 = not found), str nickname.</summary>
    private void onGetPlayerInfoForClubInvite(FlashResponseBase prt)
    {
        uint acc_id = prt.readUint();
        string name = FlashResponseBase.readString(prt);
        notify(ClubSubject.NotifyKind_OnGetPlayerInfoForClubInvite, new ArrayList { acc_id, name });
    }

    /// <summary>u16 count.</summary>
    private void onGetClubInvitationCount(FlashResponseBase prt)
    {
        _invitationCount = prt.readUnsignedShort();
        notify(ClubSubject.NotifyKind_OnGetInvitationCount, new ArrayList { _invitationCount });
    }

    /// <summary>u8 open.</summary>
    private void onIsClubSystemOpen(FlashResponseBase prt)
    {
        // Only a byte of 1 opens the system; 0 or any other value closes it.
        _isSystemOpen = prt.readUnsignedByte() == 1;
        notify(ClubSubject.NotifyKind_OnClubSystemOpen, new ArrayList { _isSystemOpen });
    }
    #endregion

    #region ranks and rewards
    /// <summary>u16 list type (ClubInfoRank.type*), then the ranks.</summary>
    private void onClubRankLadder(FlashResponseBase prt)
    {
        int type = prt.readUnsignedShort();
        // The list type comes before the ranks and is sent with them, so one handler serves every
        // ladder kind.
        notify(ClubSubject.NotifyKind_OnClubRankLadder, new ArrayList { type, readRanks(prt) });
    }

    private void onClubRankAround(FlashResponseBase prt)
    {
        int type = prt.readUnsignedShort();
        notify(ClubSubject.NotifyKind_OnClubRankAround, new ArrayList { type, readRanks(prt) });
    }

    /// <summary>u8 reward level (ClubReward.RANK_REWARD_LEVEL_*).</summary>
    private void onHaveClubLadderReward(FlashResponseBase prt)
    {
        int level = prt.readUnsignedByte();
        // RANK_REWARD_LEVEL_NONE switches the reward off; any other level announces a reward to
        // collect.
        notify(level == ClubReward.RANK_REWARD_LEVEL_NONE ? ClubSubject.NotifyKind_DisableReward : ClubSubject.NotifyKind_OnHaveClubRankReward, new ArrayList { level });
    }

    /// <summary>u8 reward level, f64 reward.</summary>
    private void onGetClubLadderReward(FlashResponseBase prt)
    {
        int level = prt.readUnsignedByte();
        double reward = prt.readDouble();
        notify(ClubSubject.NotifyKind_OnGetClubRankReward, new ArrayList { level, reward });
    }

    /// <summary>u32 function id of the request, then the rank.</summary>
    private void onGetOneClubRank(FlashResponseBase prt)
    {
        // The function id is passed back with the rank so the requester can tell which of its
        // requests this answers.
        uint func_id = prt.readUint();
        notify(ClubSubject.NotifyKind_OnGetOneClubRank, new ArrayList { func_id, readRank(prt) });
    }
    #endregion
}
