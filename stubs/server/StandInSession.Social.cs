// Stand-in of the game server: the social jobs: gifts and friends, chat, club, unions battle, tournaments, leaderboard, daily rank, VIP (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    // CLIENT_ACTION types: the VIP sale state asked at lobby entry (cs_net_sender.sendVipActivity).
    private const int ActionVipActivity = 40;
    // Gift replies (GiftHead sub, cs_gift_system.initNetGiftCallbackFunctions): the box, a handled gift, an accepted
    // gift's item, a sent gift, the day's sends and asks, what accept all took, the box's changes.
    private const int GiftBox = 1, GiftHandled = 2, GiftAccepted = 3, GiftSent = 4, GiftDaySends = 5, GiftDayAsks = 6, GiftAllAccepted = 7, GiftBoxUpdate = 8;
    // The gift type of coins in what accept all took (cs_ngui_message_TakeAllGifts: the money row).
    private const int TakenCoins = 1;
    // Gift reasons (cs_gift_recv_data.reason): a friend's gift, a friend's ask, a friend invite; handle types: accept, reject.
    private const int GiftFromFriend = 1, GiftAsk = 4, GiftInvite = 7, HandleAccept = 1, HandleReject = 2;
    // Gift results: done, and a gift no longer in the box. An invite's answer (cs_gift_system.doHandleFriendRequestResponse)
    // is 0, no hint: 1 and up are the refusals, 1 the full friend list.
    private const int GiftDone = 1, GiftGone = 2;
    // A send refused as the friend has had the day's gift (cs_gift_def.GIFTSEND_ACK_REACH_DAILY_LIMIT: hint 62); an
    // invite refused as one already waits (hint 7026) or they are already friends (hint 7027).
    private const int GiftDayLimit = 12, GiftInvited = 19, GiftFriended = 20;
    // FRIEND_MODIFY_RESPONSE's type for friends removed (cs_main.onFriendModifyResponse).
    private const int FriendRemoved = 2;
    // A day's list whose high nibble is set clears the list and whose low nibble is set marks it complete.
    private const int DayListWhole = 0xFF;
    // A public id (GID): ten digits made from the account id.
    private const uint GidBase = 1000000000;
    // The shop's gift tab (eTabTypes.GIFT); the fixed name and uid fields (FriendInfoDef.NAME_MAX_BYTES,
    // GameSocialDef.USER_WEB_UID_BYTES_MAX).
    private const int ShopGiftTab = 4, NameBytes = 129, UidBytes = 129;
    // The join answers (cs_club_control.onApplyClubForClubJoin): not joined (no club took the player) and joined
    // (cs_ngui_club: 2 would be the cool down); a club's room (no shipped table names one) and the president's and a
    // member's class (ClubClass). Create refusals (the reason byte cs_ngui_club shows): no title, a title another club
    // has, a player already in a club.
    private const int ClubJoinRefused = 0, ClubJoined = 1, ClubRoom = 50, ClassLeader = 1, ClassMember = 0;
    private const int ClubNoTitle = 1, ClubTitleTaken = 2, ClubAlreadyIn = 3;
    // CLIENT_ACTION 41 (ClientAction.TOURNAMENT_REQUEST_DATA), valueA: every tournament's info, the player's standing in
    // tournament valueB, the overall top ranks (PanelTournamentMenuControl).
    private const int ActionTournament = 41, TournamentAll = 0, TournamentSelf = 1, TournamentTop = 2;
    // A tournament row's kind: a player (0 would be a club); the overall list's length and the machine board's
    // (cs_ngui_tournament_inFishHunterGame: six frames, the player's last).
    private const int TournamentPlayer = 1, TournamentTopRows = 10, TournamentGameRows = 6;
    // CLIENT_ACTION 27 (cs_net_sender.sendRankActType), valueA: close, open, opened and switched (valueB main kind *
    // 100 + sub kind); REQUIRE type 1 (eValueAType.OPEN_HIT_PARADE) with valueA 1 (cs_rank_def.RANK_REQ_OPEN) opens it.
    private const int ActionRank = 27, RankClose = 0, RankOpen = 1, RankOpened = 2, RankSwitch = 3, RequireOpenHitParade = 1, RankReqOpen = 1;
    // Main kinds (cs_rank_def.MAIN_TYPE) and the sub kinds this server keeps: a day of slots (RANKING_REGION and
    // RANKING_GLOBAL 2) and the tournaments (1; RANKING_HOF 0); the ladder's length (RANK_COUNT.COUNT_NEW) and the
    // rows around the player (RANKING_LADDER_RANGE).
    // Chat channels (CMD_FLASH): a room of a language (each language has ChatRooms rooms of ChatRoomSize players; a
    // room's state byte is 0, or 70 when full), and a club's channel; a new player joins the first room of language 0
    // with space.
    private const int ChatRoomChannel = 9, ChatRooms = 10, ChatRoomSize = 50, ChatRoomFull = 70;
    private int _chatLanguage = -1, _chatRoom = -1;
    // The player's extra flags (PLAYER_EX_FLAGS_DATA, cs_player_exflag_server_type): fifteen, 3 is chat turned off,
    // 4-6 the slots' auto-skips, set by client action 42 (flag, value) from the side bar and the slot menu.
    private const int ExFlags = 15, ActionSetExFlag = 42;
    // CLIENT_ACTION 62, the daily board (cs_ngui_dailyRank_view, cs_lobby_main): valueA 1 its prizes, 2 its info at lobby
    // entry; CS_GET_DAILY_RANK day 1 is today (DefDailyRank), state 0 running, 1 ended (DefDailyRank.ST_*).
    private const int ActionDailyBoard = 62, DailyBoardPrizes = 1, DailyBoardInfo = 2, DailyToday = 1, DailyRunning = 0, DailyEnded = 1, DailyRows = 20;
    // CLIENT_ACTION 81 (cs_net_protocol.TYPE_REQUEST.UNION_BAT): the unions battle board, valueA 1 all or 2 the battle,
    // valueB 1 the camps or 2..6 one camp's players. The battle (activity.xml 17, ActivityDef.ACT_UNIONSBATTLE) has the
    // client's five camps (cs_unionsbattle_control: five, colours 1..5); each player the server knows is in camp id % 5.
    // UNIONS_BATTLE_GLOBAL_INFO blocks: 3 the camps (u8 n, a colour each), 4 the player's camp.
    private const int ActionUnionsBattle = 81, ActivityUnionsBattle = 17, UnionsCamps = 5, UnionsAllCamps = 1, UnionsCampsBlock = 3, UnionsOwnCampBlock = 4;
    private const int RankHallOfFame = 2, RankLevel = 0, RankSlotsWin = 2, RankTournament = 1, RankHofTournament = 0, RankRows = 50, RankAround = 3;

    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool SocialRequest(StandInPacket p)
    {
        switch (p.Cmd)
        {
            case ProtocolSend.CMD_GIFT_HEAD:
                Gift(p, p.I16());
                return true;
            case (int)NET_CMD.CS_GET_GID:
            {
                // u32 account, u32 key: the key is sent back with the account's public id.
                uint id = (uint)p.I32(), key = (uint)p.I32();
                byte[] gid = Encoding.UTF8.GetBytes((GidBase + id).ToString());
                Send(new StandInReply(RTSFlag.RTS_FC2C_GID).U32(id).U32(key).U16(gid.Length).Bytes(gid));
                return true;
            }
            case (int)NET_CMD.CS_SEARCH_PLAYER:
            {
                p.I32();
                uint gid;
                StandInAccount found = uint.TryParse(p.Strings()[0], out gid) && gid > GidBase ? _server.ById(gid - GidBase) : null;
                Send(Share(new StandInReply(RTSFlag.RTS_FC2C_SEARCH_FRIEND), found));
                return true;
            }
            case (int)NET_CMD.CS_DEL_FRIEND:
            {
                // u16 n, the public ids (string indexes): each friend among them leaves both lists, told to both
                // (FRIEND_MODIFY_RESPONSE: u8 type 2 (removed), u8 result, u16 n, u16 upgrades, the accounts removed).
                for (int i = p.U16(); i > 0; i--) p.I32();
                foreach (string s in p.Strings())
                {
                    uint gid, me = _account.Id;
                    StandInAccount other = uint.TryParse(s, out gid) && gid > GidBase ? _server.ById(gid - GidBase) : null;
                    bool removed;
                    lock (_account.Friends) removed = other != null && _account.Friends.Remove(other.Id);
                    if (!removed) continue;
                    lock (other.Friends) other.Friends.Remove(me);
                    Send(new StandInReply(RTSFlag.RTS_FC2C_FRIEND_MODIFY_RESPONSE).U8(FriendRemoved).U8(0).U16(1).U16(0).U32(other.Id));
                    SendTo(other.Id, x => new StandInReply(RTSFlag.RTS_FC2C_FRIEND_MODIFY_RESPONSE).U8(FriendRemoved).U8(0).U16(1).U16(0).U32(me));
                    Log(string.Format("friends {0} and {1} parted", me, other.Id));
                }
                return true;
            }
            case (int)NET_CMD.CS_GET_FRIEND_SHARE_BY_AID:
            {
                int n = p.U16();
                for (int i = 0; i < n; i++)
                {
                    uint id = (uint)p.I32();
                    StandInAccount a = _server.ById(id);
                    if (a != null) Send(Share(new StandInReply(RTSFlag.RTS_FC2C_SHARE), a));
                    else Send(new StandInReply(RTSFlag.RTS_FC2C_LOADSHARE_FAILED).U32(id).U16(0).U16(0));
                }
                return true;
            }
            case (int)NET_CMD.CS_CLUB_RANDOM_CLUBID:
            {
                // u16 n, the clubs.
                StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GET_CLUB_MEMBER);
                lock (_server.Clubs)
                {
                    r.U16(_server.Clubs.Count);
                    foreach (StandInClub c in _server.Clubs) Club(r, c);
                }
                Send(r);
                return true;
            }
            case (int)NET_CMD.CS_CREATE_CLUB:
            {
                // Title, purpose, announcement (u16 length, bytes), u16 flag style and pattern, u32 flag colour, u8 apply.
                StandInClub club = new StandInClub { Title = p.Serial(), Purpose = p.Serial(), Announcement = p.Serial(),
                    FlagStyle = p.U16(), FlagPattern = p.U16(), FlagColour = (uint)p.I32(), Apply = p.U8() };
                int refused = 0;
                lock (_server.Clubs)
                {
                    if (club.Title.Length == 0) refused = ClubNoTitle;
                    else if (_server.Clubs.Any(c => c.Title == club.Title)) refused = ClubTitleTaken;
                    else if (MyClub() != null) refused = ClubAlreadyIn;
                    else
                    {
                        club.Id = (uint)_server.Clubs.Count + 1;
                        club.Members.Add(_account.Id);
                        _server.Clubs.Add(club);
                    }
                }
                // Failed: u8 reason; done: the club (the player its president).
                Send(refused != 0 ? new StandInReply(RTSFlag.RTS_FC2C_CREATE_CLUB_FAILED).U8(refused)
                    : Club(new StandInReply(RTSFlag.RTS_FC2C_CREATE_CLUB_SUCCESS), club));
                if (refused == 0) Log(string.Format("club {0} \"{1}\" created", club.Id, club.Title));
                return true;
            }
            case (int)NET_CMD.CS_GET_CLUB_SELFCLUB_INFO:
                Send(SelfClub());
                return true;
            case (int)NET_CMD.CS_GET_CLUB_MEMBERS:
            {
                // u16 n, the accounts of the player's club.
                StandInClub c = MyClub();
                StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GET_CLUB_MEMBERS);
                lock (_server.Clubs)
                {
                    r.U16(c == null ? 0 : c.Members.Count);
                    if (c != null) foreach (uint id in c.Members) r.U32(id);
                }
                Send(r);
                return true;
            }
            case (int)NET_CMD.CS_GET_CLUB_MEMBERS_INFO:
            {
                // i32 n, the accounts: u16 n, per member of the player's club among them u16 login type, uid, u32
                // account, name, f64 exp, money, u32 achievement points, u8 face, u32 club, u8 class, u32 reputation,
                // f64 today's total.
                StandInClub c = MyClub();
                List<StandInAccount> members = new List<StandInAccount>();
                for (int i = p.I32(); i > 0; i--)
                {
                    uint id = (uint)p.I32();
                    StandInAccount a = _server.ById(id);
                    lock (_server.Clubs) if (a != null && c != null && c.Members.Contains(id)) members.Add(a);
                }
                StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GET_CLUB_MEMBER_INFO).U16(members.Count);
                foreach (StandInAccount a in members)
                    Text(Text(r.U16(a.WebType), a.Uid).U32(a.Id), a.Name).F64(a.Exp).F64(a.Money).U32(0).U8(a.Face)
                        .U32(c.Id).U8(c.Members[0] == a.Id ? ClassLeader : ClassMember).U32(0).F64(0);
                Send(r);
                return true;
            }
            case (int)NET_CMD.NET_CHANNEL_CHANGE:
                ChatEnter(p.I16(), p.I16());
                return true;
            case (int)NET_CMD.NET_CHANNEL_ASK_ROOM:
            {
                // i16 language, i32 rooms, u16 length, a state byte per room.
                int language = p.I16();
                StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_CHANNEL_STATE).U16(language).I32(ChatRooms).U16(ChatRooms);
                for (int room = 1; room <= ChatRooms; room++) r.U8(ChatRoomCount(language, room) >= ChatRoomSize ? ChatRoomFull : 0);
                Send(r);
                return true;
            }
            case (int)NET_CMD.NET_CHANNEL_ASK_SILENT_TIME:
                // u32 seconds the player is kept silent: none.
                Send(new StandInReply(RTSFlag.RTS_FC2C_SILENT).U32(0));
                return true;
            case (int)NET_CMD.NET_CHANNEL_SAY:
            {
                // u8 channel, the text (a string index): said to every player in the speaker's room.
                int channel = p.U8();
                p.I32();
                string text = p.Strings()[0];
                if (channel != ChatRoomChannel || _chatRoom < 0)
                {
                    Unanswered(p, "channel " + channel);
                    return true;
                }
                byte[] name = Encoding.UTF8.GetBytes(_account.Name), said = Encoding.UTF8.GetBytes(text), uid = Encoding.UTF8.GetBytes(_account.Uid);
                // u8 channel, u8 face, u16 frame, u16 login type, u32 account, i16 lengths of the name, text and uid, them.
                StandInReply line = new StandInReply(RTSFlag.RTS_FC2C_CHAT).U8(channel).U8(0).U16(0).U16(_account.WebType).U32(_account.Id)
                    .U16(name.Length).U16(said.Length).U16(uid.Length).Bytes(name).Bytes(said).Bytes(uid);
                foreach (StandInSession s in _server.Online())
                    if (s._chatLanguage == _chatLanguage && s._chatRoom == _chatRoom) s.Send(line);
                Log(string.Format("chat room {0}-{1}: \"{2}\"", _chatLanguage, _chatRoom, text));
                return true;
            }
            case (int)NET_CMD.CS_GET_DAILY_RANK:
            {
                // u8 day, u8 update, u16 first and last rank.
                int day = p.U8();
                p.U8();
                int first = p.U16(), last = p.U16();
                DailyBoard(day, first, last);
                return true;
            }
            case (int)NET_CMD.CS_CLUB_FAST_JOIN:
                // The first club with room.
                lock (_server.Clubs) ClubJoin(_server.Clubs.FirstOrDefault(c => c.Members.Count < ClubRoom));
                return true;
            case (int)NET_CMD.CS_CLUB_APPLY_JOIN:
            {
                // u32 club: joined when it has room.
                uint id = (uint)p.I32();
                lock (_server.Clubs) ClubJoin(_server.Clubs.FirstOrDefault(c => c.Id == id && c.Members.Count < ClubRoom));
                return true;
            }
            case (int)NET_CMD.CS_CLUB_DONATE:
                ClubDonate(BitConverter.Int64BitsToDouble(p.I64()));
                return true;
            case (int)NET_CMD.CS_CLUB_LEVELUP:
                ClubLevelUp();
                return true;
            case (int)NET_CMD.CS_CLUB_QUIT:
                ClubQuit((uint)p.I32());
                return true;
        }
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool SocialAction(StandInPacket p, int type, int a, int b)
    {
        if (type == ActionTournament && a >= TournamentAll && a <= TournamentTop)
        {
            Tournament(a, b);
            return true;
        }
        if (type == ActionSetExFlag && a >= 0 && a < ExFlags)
        {
            _account.ExFlags[a] = (byte)b;
            return true;
        }
        if (type == ActionDailyBoard && a == DailyBoardInfo)
        {
            DailyBoard(DailyToday, 0, DailyRows - 1);
            return true;
        }
        if (type == ActionDailyBoard && a == DailyBoardPrizes)
        {
            // u8 n, per prize u16 first and last rank, u64 prize: the shipped data has no prize table.
            Send(new StandInReply(RTSFlag.RTS_FC2C_DAILYBOARDPRIZEINFO).U8(0));
            return true;
        }
        if (type == ActionUnionsBattle)
        {
            UnionsBattleBoard(a, b);
            return true;
        }
        if (type == ActionRank && a == RankClose)
            return true;
        if (type == ActionRank && a == RankOpen)
        {
            // u16 type, i32 valueA, i32 valueB: the board's seconds left.
            Send(new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16(RequireOpenHitParade).I32(RankReqOpen).I32(RankDayLeft()));
            return true;
        }
        if (type == ActionRank && (a == RankOpened || a == RankSwitch))
        {
            Ladder(b / 100, b % 100);
            return true;
        }
        if (type == ActionVipActivity)
        {
            // u8 VIP tier, u32 bonus, u8 sale running: the player's tier (Self sends tier 1), no sale.
            Send(new StandInReply(RTSFlag.RTS_FC2C_VIP_LIMITEDTIMESALE_DATA).U8(1).U32(0).U8(0));
            return true;
        }
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void SocialLogin()
    {
        // The top VIP tier: the tiers of vipfactor.xml.
        Send(new StandInReply(RTSFlag.RTS_FC2C_SET_VIP_MAX_LEVEL).U32((uint)_server.VipTiers.Count));
        // The shop's gift tab, from which a friend's gift is chosen (cs_gift_system.setBestGift).
        Send(ShopItems());
        // The player's extra flags (u8 n, a byte each), then the chat room the player is placed in.
        StandInReply flags = new StandInReply(RTSFlag.RTS_FC2C_PLAYER_EX_FLAGS_DATA).U8(ExFlags);
        for (int i = 0; i < ExFlags; i++) flags.U8(_account.ExFlags[i]);
        Send(flags);
        int first = 1;
        while (first < ChatRooms && ChatRoomCount(0, first) >= ChatRoomSize) first++;
        ChatEnter(0, first);
        // While the unions battle runs: its camps and the player's.
        if (_server.Activities.Any(r => StandInServer.Int(r, "id") == ActivityUnionsBattle))
        {
            StandInReply camps = new StandInReply(RTSFlag.RTS_FC2C_UNIONS_BATTLE_GLOBAL_INFO).U8(UnionsCampsBlock).U8(UnionsCamps);
            for (int c = 1; c <= UnionsCamps; c++) camps.U8(c);
            Send(camps);
            Send(new StandInReply(RTSFlag.RTS_FC2C_UNIONS_BATTLE_GLOBAL_INFO).U8(UnionsOwnCampBlock).U8(UnionsCamp(_account)));
        }
        // The player's club, which the club window shows.
        Send(SelfClub());
        // The gift box's and the request page's one-click buttons on (i32 > 0).
        Send(new StandInReply(RTSFlag.RTS_FC2C_GIFTANDFRIENDSWITCH).I32(1));
    }

    /// <summary>
    /// A club (cs_club_control.readClubInfo): u32 id, u16 level, title, purpose, announcement, f64 funds, u8 banner,
    /// u8 apply, u16 size, u32 president, u16 flag style and pattern, u32 flag colour, u32 rank.
    /// </summary>
    private static StandInReply Club(StandInReply r, StandInClub c)
    {
        return Text(Text(Text(r.U32(c.Id).U16(c.Level), c.Title), c.Purpose), c.Announcement).F64(c.Funds).U8(0).U8(c.Apply)
            .U16(c.Members.Count).U32(c.Members[0]).U16(c.FlagStyle).U16(c.FlagPattern).U32(c.FlagColour).U32(0);
    }

    /// <summary>The club the player is in, or null.</summary>
    private StandInClub MyClub()
    {
        lock (_server.Clubs) return _server.Clubs.FirstOrDefault(c => c.Members.Contains(_account.Id));
    }

    /// <summary>The player's club: u8 result (0 in a club, 1 none), then the club, u8 class, u32 reputation.</summary>
    private StandInReply SelfClub()
    {
        StandInClub c = MyClub();
        if (c == null) return new StandInReply(RTSFlag.RTS_FC2C_GET_SELF_CLUB_INFO).U8(1);
        lock (_server.Clubs)
            return Club(new StandInReply(RTSFlag.RTS_FC2C_GET_SELF_CLUB_INFO).U8(0), c).U8(c.Members[0] == _account.Id ? ClassLeader : ClassMember).U32(0);
    }

    /// <summary>
    /// Puts the player in the club (then the player's club, the join answer: u8 result, u32 club), told to its other
    /// members online (ADD_CLUB_MEMBER_RESULT: u32 account, u8 1 added); no club, or a player already in one, is
    /// refused (club 0).
    /// </summary>
    private void ClubJoin(StandInClub club)
    {
        if (club == null || MyClub() != null)
        {
            Send(new StandInReply(RTSFlag.RTS_FC2C_APPLY_CLUB_FOR_CLUB_JOIN).U8(ClubJoinRefused).U32(0));
            return;
        }
        club.Members.Add(_account.Id);
        Send(SelfClub());
        Send(new StandInReply(RTSFlag.RTS_FC2C_APPLY_CLUB_FOR_CLUB_JOIN).U8(ClubJoined).U32(club.Id));
        foreach (uint m in club.Members.Where(x => x != _account.Id))
            SendTo(m, s => new StandInReply(RTSFlag.RTS_FC2C_ADD_CLUB_MEMBER_RESULT).U32(_account.Id).U8(1));
        Log(string.Format("club {0} joined", club.Id));
    }

    /// <summary>
    /// A member gives money to the club's funds (DONATE: f64 the funds, u32 the player's reputation); an amount the
    /// player does not hold is refused (left unanswered).
    /// </summary>
    private void ClubDonate(double money)
    {
        StandInClub c = MyClub();
        if (c == null || money <= 0 || money > _account.Money)
        {
            Log(string.Format("club donation of {0} refused", money));
            return;
        }
        _account.Money -= money;
        double funds;
        lock (_server.Clubs) funds = c.Funds += money;
        Send(MoneyUpdate());
        Send(new StandInReply(RTSFlag.RTS_FC2C_DONATE).F64(funds).U32(0));
        Log(string.Format("club {0} donated {1}", c.Id, money));
    }

    /// <summary>
    /// The president raises the club's level (LEVEL_UP: u16 level, f64 the funds left); no shipped table names the
    /// funds a level takes, so the funds stay. Anyone else is refused (ClubClass: members may not upgrade).
    /// </summary>
    private void ClubLevelUp()
    {
        StandInClub c = MyClub();
        int level;
        double funds;
        lock (_server.Clubs)
        {
            if (c == null || c.Members[0] != _account.Id)
            {
                Log("club level up refused");
                return;
            }
            level = ++c.Level;
            funds = c.Funds;
        }
        Send(new StandInReply(RTSFlag.RTS_FC2C_LEVEL_UP).U16(level).F64(funds));
        Log(string.Format("club {0} at level {1}", c.Id, level));
    }

    /// <summary>
    /// A member leaves the club (QUIT_CLUB: u32 the account that left, sent to every member online). The president may
    /// not leave (ClubClass: the leader has no leave privilege), nor take another out this way.
    /// </summary>
    private void ClubQuit(uint id)
    {
        StandInClub c = MyClub();
        uint[] members;
        lock (_server.Clubs)
        {
            if (c == null || id != _account.Id || c.Members[0] == id)
            {
                Log("club quit refused");
                return;
            }
            members = c.Members.ToArray();
            c.Members.Remove(id);
        }
        foreach (uint m in members) SendTo(m, s => new StandInReply(RTSFlag.RTS_FC2C_QUIT_CLUB).U32(id));
        Log(string.Format("club {0} left", c.Id));
    }

    private int ChatRoomCount(int language, int room)
    {
        return _server.Online().Count(s => s != this && s._chatLanguage == language && s._chatRoom == room);
    }

    /// <summary>Puts the player in a room (CHANNEL_ENTER: i16 result, u8 channel, i32 language, i32 room); a full or unknown room is refused (-1).</summary>
    private void ChatEnter(int language, int room)
    {
        bool ok = language >= 0 && room >= 1 && room <= ChatRooms && ChatRoomCount(language, room) < ChatRoomSize;
        if (ok)
        {
            _chatLanguage = language;
            _chatRoom = room;
        }
        Send(new StandInReply(RTSFlag.RTS_FC2C_CHANNEL_ENTER).U16(0).U8(ChatRoomChannel).I32(ok ? language : -1).I32(ok ? room : -1));
    }

    /// <summary>The shop's gift tab (page group 4, page 0): one entry per item that can be given, its id the item's.</summary>
    private StandInReply ShopItems()
    {
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_SHOPITEM).U16(_server.GiftItems.Count);
        foreach (XElement item in _server.GiftItems)
            r.U16(StandInServer.Int(item, "id")).U16(StandInServer.Int(item, "id")).U8(ShopGiftTab).U8(0);
        return r;
    }

    /// <summary>The friends of the player (u32 n, the accounts).</summary>
    private StandInReply FriendRoster()
    {
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_FRIEND_ROSTER);
        lock (_account.Friends)
        {
            r.U32((uint)_account.Friends.Count);
            foreach (uint f in _account.Friends) r.U32(f);
        }
        return r;
    }

    /// <summary>A string as FlashResponseBase.readString reads it: u16 length, the bytes.</summary>
    private static StandInReply Text(StandInReply r, string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s);
        return r.U16(b.Length).Bytes(b);
    }

    private static StandInReply Fixed(StandInReply r, string s, int size)
    {
        byte[] b = new byte[size];
        byte[] text = Encoding.UTF8.GetBytes(s);
        Array.Copy(text, b, Math.Min(text.Length, size - 1));
        return r.Bytes(b);
    }

    /// <summary>
    /// A player's shared profile (cs_main.onFriendShareData, onSearchFriend): u16 login type, u16 uid length, u32
    /// account, u16 name length, f64 exp, money, u32 achievement points, f64 logout time, f64, u8 image, u16 frame,
    /// 20 u16 and a u8, 10 records of u16 u8 u16 f64, the uid and the name. No player: account 0.
    /// </summary>
    private static StandInReply Share(StandInReply r, StandInAccount a)
    {
        byte[] uid = Encoding.UTF8.GetBytes(a == null ? "" : a.Uid), name = Encoding.UTF8.GetBytes(a == null ? "" : a.Name);
        return r.U16(a == null ? 0 : a.WebType).U16(uid.Length).U32(a == null ? 0 : a.Id).U16(name.Length)
            .F64(a == null ? 0 : a.Exp).F64(a == null ? 0 : a.Money).U32(0).F64(DateTimeOffset.UtcNow.ToUnixTimeSeconds()).F64(0).U8(0).U16(0)
            .Zero(2 * 20 + 1).Zero((2 + 1 + 2 + 8) * 10).Bytes(uid).Bytes(name);
    }

    /// <summary>
    /// A gift as the box lists it: f64 id, u32 sender, u16 reason, shop, item, count, u64 coins, u64 seconds left,
    /// the sender (name[129], u16 login type, uid[129], u16 level (of the sender's experience), u64 money, u16 sort
    /// level, u16 mail flags, u16 frame); the box adds the message (u16 length, bytes).
    /// </summary>
    private StandInReply GiftRecord(StandInReply r, StandInGift g)
    {
        StandInAccount from = _server.ById(g.Sender);
        r.F64(g.Id).U32(g.Sender).U16(g.Reason).U16(g.Shop).U16(g.Proto).U16(g.Count).U64((ulong)GiftCoins(g)).U64(86400);
        Fixed(r, from == null ? "" : from.Name, NameBytes).U16(from == null ? 0 : from.WebType);
        Fixed(r, from == null ? "" : from.Uid, UidBytes);
        return r.U16(_server.LevelOf(from == null ? 0 : from.Exp)).U64(from == null ? 0 : (ulong)from.Money).U16(1).U16(0).U16(0);
    }

    /// <summary>A gift's coins: the amount item.xml names for its item, times the count (an invite pays none).</summary>
    private long GiftCoins(StandInGift g)
    {
        XElement item = _server.GiftItems.FirstOrDefault(i => StandInServer.Int(i, "id") == g.Proto);
        return item == null ? 0 : Math.Max(0, StandInServer.Int(item, "amount")) * (long)g.Count;
    }

    /// <summary>A friend as the day's send list names it: the account id for a guest account, else its uid.</summary>
    private static string DayListUid(StandInAccount a)
    {
        return a.WebType == DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC ? a.Id.ToString() : a.Uid;
    }

    /// <summary>The friends the player has given a gift today (the list starts again on a new day).</summary>
    private List<uint> SentToday()
    {
        lock (_account.SentToday)
        {
            if (_account.SentDay != DateTime.UtcNow.Date) { _account.SentDay = DateTime.UtcNow.Date; _account.SentToday.Clear(); }
            return _account.SentToday;
        }
    }

    /// <summary>The day's list of friends given a gift: u8 op, u16 n, per friend u16 login type and uid length, then the uids.</summary>
    private StandInReply DaySends(int op, IEnumerable<StandInAccount> friends)
    {
        List<byte[]> uids = friends.Select(f => Encoding.UTF8.GetBytes(DayListUid(f))).ToList();
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftDaySends).U8(op).U16(uids.Count);
        foreach (StandInAccount f in friends) r.U16(f.WebType).U16(Encoding.UTF8.GetByteCount(DayListUid(f)));
        foreach (byte[] u in uids) r.Bytes(u);
        return r;
    }

    /// <summary>Sends to the sessions of this account, if it is logged in.</summary>
    private void SendTo(uint account, Func<StandInSession, StandInReply> reply)
    {
        foreach (StandInSession s in _server.Online())
            if (s._account != null && s._account.Id == account) s.Send(reply(s));
    }

    /// <summary>The gift requests (CMD_GIFT_HEAD, then i16 sub: 1 query, 2 send, 3 handle, 4 handle several, 5 accept all).</summary>
    private void Gift(StandInPacket p, int sub)
    {
        if (sub == fish_code.protocol_gift.MSG_FG_GIFT_QUERY)
        {
            // The whole box, then the day's sends and asks (none asked).
            StandInGift[] gifts;
            lock (_account.Gifts) gifts = _account.Gifts.ToArray();
            StandInReply box = new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftBox).U8(1).U16(gifts.Length);
            foreach (StandInGift g in gifts) GiftRecord(box, g).U16(0);
            Send(box);
            Send(DaySends(DayListWhole, SentToday().Select(_server.ById).Where(a => a != null)));
            Send(new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftDayAsks).U8(DayListWhole).U16(0));
        }
        else if (sub == fish_code.protocol_gift.MSG_FG_GIFT_SEND)
        {
            // u16 reason, shop, item, count, f64, u16, 400 bytes, u16, u16, i64, u16 frame; u16 n, per receiver
            // u16 login type, a uid (string index), u32 account.
            int reason = p.U16(), shop = p.U16(), proto = p.U16(), count = p.U16();
            p.Pos += 8 + 2 + 400 + 2 + 2 + 8 + 2;
            int n = p.U16();
            List<StandInAccount> sentTo = new List<StandInAccount>(), given = new List<StandInAccount>();
            int refused = GiftGone;
            for (int i = 0; i < n; i++)
            {
                p.U16();
                p.I32();
                StandInAccount to = _server.ById((uint)p.I32());
                if (to == null || to == _account) continue;
                // A friend has one gift a day.
                if (reason == GiftFromFriend && SentToday().Contains(to.Id))
                {
                    given.Add(to);
                    continue;
                }
                // An invite waits once, and none goes to a friend.
                if (reason == GiftInvite)
                {
                    bool friend, invited;
                    lock (_account.Friends) friend = _account.Friends.Contains(to.Id);
                    lock (to.Gifts) invited = to.Gifts.Any(x => x.Reason == GiftInvite && x.Sender == _account.Id);
                    if (friend || invited)
                    {
                        refused = friend ? GiftFriended : GiftInvited;
                        continue;
                    }
                }
                GiveGift(to, reason, shop, proto, count);
                sentTo.Add(to);
            }
            Log(string.Format("gift (reason {0}, item {1}) to {2}", reason, proto, string.Join(", ", sentTo.Select(a => a.Id))));
            Send(new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftSent).U16(sentTo.Count > 0 ? GiftDone : given.Count > 0 ? GiftDayLimit : refused)
                .U16(reason).U16(shop).U16(proto).U16(count));
            if (reason == GiftFromFriend && sentTo.Count + given.Count > 0)
            {
                lock (_account.SentToday) SentToday().AddRange(sentTo.Select(a => a.Id));
                // The friends given a gift today, which the friend list no longer offers a gift to.
                Send(DaySends(0, sentTo.Concat(given)));
            }
        }
        else if (sub == fish_code.protocol_gift.MSG_FG_GIFT_HANDLE)
        {
            HandleGift(BitConverter.Int64BitsToDouble(p.I64()), p.U16());
        }
        else if (sub == fish_code.protocol_gift.MSG_FG_GIFT_HANDLE_BATCH)
        {
            int n = p.U16();
            for (int i = 0; i < n; i++)
            {
                double id = BitConverter.Int64BitsToDouble(p.I64());
                int handle = p.U16();
                p.U16();
                HandleGift(id, handle);
            }
        }
        else if (sub == fish_code.protocol_gift.MSG_FG_GIFT_ACCEPT_ALL)
        {
            // Every gift of the box but the asks and invites, each accepted as one alone.
            StandInGift[] gifts;
            lock (_account.Gifts) gifts = _account.Gifts.Where(g => g.Reason != GiftAsk && g.Reason != GiftInvite).ToArray();
            foreach (StandInGift g in gifts) HandleGift(g.Id, HandleAccept);
            // Then what was taken: i32 n, per record u32 gift type, u32 id, u64 count. The money row shows one count
            // and a repeated id is dropped, so the coins of all the gifts are one record (its id is not read).
            if (gifts.Length > 0)
                Send(new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftAllAccepted).I32(1).U32(TakenCoins).U32(0).U64((ulong)gifts.Sum(GiftCoins)));
        }
        else
        {
            Unanswered(p, "gift " + sub);
        }
    }

    /// <summary>A gift from this player put in a receiver's box and told to them (the box's changes: one gift).</summary>
    private void GiveGift(StandInAccount to, int reason, int shop, int proto, int count)
    {
        StandInGift g = new StandInGift { Id = _server.NewGiftId(), Sender = _account.Id, Reason = reason, Shop = shop, Proto = proto, Count = count };
        lock (to.Gifts) to.Gifts.Add(g);
        SendTo(to.Id, s => s.GiftRecord(new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftBoxUpdate).U16(0).U16(1), g).U16(0));
    }

    /// <summary>
    /// Accepts or rejects a gift of the box: u16 result, u16 handle type, f64 id, then the gift (an invite adds the
    /// answer). An accepted invite makes both players friends, told before the handled reply drops the invite (whose
    /// count notice redraws the window's friend count); an accepted gift pays its coins, told (sub 3) while the client
    /// still holds the gift, before the handled reply drops it; an accepted ask gives the asker the gift asked for, a
    /// friend's gift of the day (counted in the day's sends).
    /// </summary>
    private void HandleGift(double id, int handle)
    {
        StandInGift g;
        lock (_account.Gifts)
        {
            g = _account.Gifts.FirstOrDefault(x => x.Id == id);
            if (g != null) _account.Gifts.Remove(g);
        }
        if (g == null)
        {
            Send(new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftHandled).U16(GiftGone).U16(handle).F64(id));
            return;
        }
        bool befriend = handle == HandleAccept && g.Reason == GiftInvite;
        StandInAccount asker = handle == HandleAccept && g.Reason == GiftAsk ? _server.ById(g.Sender) : null;
        if (asker != null)
        {
            GiveGift(asker, GiftFromFriend, g.Shop, g.Proto, g.Count);
            lock (_account.SentToday) if (!SentToday().Contains(asker.Id)) SentToday().Add(asker.Id);
            Send(DaySends(0, new[] { asker }));
        }
        else if (handle == HandleAccept && !befriend && g.Reason != GiftAsk)
        {
            // f64 id, i32 item, u64 count (the coins paid), u8 doubled.
            long coins = GiftCoins(g);
            _account.Money += coins;
            Send(new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftAccepted).F64(id).I32(g.Proto).U64((ulong)coins).U8(0));
            Send(MoneyUpdate());
        }
        if (befriend)
        {
            StandInAccount other = _server.ById(g.Sender);
            lock (_account.Friends) if (!_account.Friends.Contains(g.Sender)) _account.Friends.Add(g.Sender);
            if (other != null) lock (other.Friends) if (!other.Friends.Contains(_account.Id)) other.Friends.Add(_account.Id);
            // u8 operation, u32 n, the accounts now friends.
            Send(new StandInReply(RTSFlag.RTS_FC2C_SYNC_FRIEND_RESPONSE).U8(1).U32(1).U32(g.Sender));
            uint me = _account.Id;
            SendTo(g.Sender, s => new StandInReply(RTSFlag.RTS_FC2C_SYNC_FRIEND_RESPONSE).U8(1).U32(1).U32(me));
        }
        StandInReply r = GiftRecord(new StandInReply(RTSFlag.RTS_FC2C_GiftHead).U16(GiftHandled).U16(GiftDone).U16(handle).F64(id), g);
        if (g.Reason == GiftInvite) r.U16(0);
        Send(r);
    }

    /// <summary>The score of a player in this round of a tournament type (0 when not played).</summary>
    private static StandInTournamentPlay TournamentPlay(StandInAccount a, int type, long round)
    {
        StandInTournamentPlay play;
        lock (a.Tournaments) return a.Tournaments.TryGetValue(type, out play) && play.Round == round ? play : new StandInTournamentPlay();
    }

    /// <summary>The players this server knows who have scored, best score first (ties by account) in these rounds of these tournaments.</summary>
    private List<StandInAccount> TournamentStanding(IEnumerable<XElement> tournaments)
    {
        var rounds = tournaments.Select(t => { int left; return new { Type = StandInServer.Int(t, "tournament_id"), Round = StandInServer.TournamentRound(t, out left) }; }).ToList();
        Func<StandInAccount, double> score = a => rounds.Sum(r => TournamentPlay(a, r.Type, r.Round).Score);
        return _server.Known().Where(a => score(a) > 0).OrderByDescending(score).ThenBy(a => a.Id).ToList();
    }

    /// <summary>A player in a tournament packet: u32 account, u16 login type, uid[129], u8 image, u16 frame, u16 name length, name.</summary>
    private static StandInReply TournamentPerson(StandInReply r, StandInAccount a)
    {
        byte[] name = Encoding.UTF8.GetBytes(a.Name);
        return Fixed(r.U32(a.Id).U16(a.WebType), a.Uid, UidBytes).U8(0).U16(0).U16(name.Length).Bytes(name);
    }

    /// <summary>
    /// The tournament requests: each open tournament's info (TOURNAMENT_INFO: u16 type, u64 pool (the round's bets),
    /// i32 seconds left, f64 the leader's score, u8 kind, the leader); the player's standing in one
    /// (TOURNAMENT_INFO_RESPONSE: u16 type, i32 rank (0 unranked), u8 kind, f64 score twice, the name); the overall top
    /// (TOURNAMENT_INFO_OVERALL: u8 n, per row f64 score, i32 rank, i32 spins played and counted, u8 kind, the player).
    /// </summary>
    private void Tournament(int kind, int type)
    {
        List<XElement> tournaments = kind == TournamentSelf
            ? _server.Tournaments.Where(t => StandInServer.Int(t, "tournament_id") == type).ToList()
            : _server.Tournaments;
        if (kind == TournamentTop)
        {
            List<StandInAccount> top = TournamentStanding(tournaments).Take(TournamentTopRows).ToList();
            StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_TOURNAMENT_INFO_OVERALL).U8(top.Count);
            for (int i = 0; i < top.Count; i++)
            {
                List<StandInTournamentPlay> plays = tournaments.Select(t => { int left; return TournamentPlay(top[i], StandInServer.Int(t, "tournament_id"), StandInServer.TournamentRound(t, out left)); }).ToList();
                int spins = plays.Sum(p => p.Spins);
                TournamentPerson(r.F64(plays.Sum(p => p.Score)).I32(i + 1).I32(spins).I32(spins).U8(TournamentPlayer), top[i]);
            }
            Send(r);
            return;
        }
        foreach (XElement t in tournaments)
        {
            int id = StandInServer.Int(t, "tournament_id"), left;
            long round = StandInServer.TournamentRound(t, out left);
            List<StandInAccount> standing = TournamentStanding(new[] { t });
            if (kind == TournamentAll)
            {
                Send(TournamentInfo(id, round, left, standing));
            }
            else
            {
                double score = TournamentPlay(_account, id, round).Score;
                Send(Text(new StandInReply(RTSFlag.RTS_FC2C_TOURNAMENT_INFO_RESPONSE).U16(id).I32(standing.IndexOf(_account) + 1)
                    .U8(TournamentPlayer).F64(score).F64(score), _account.Name));
            }
        }
    }

    /// <summary>A tournament's info; its leader is the best player once someone has scored, until then none (a nameless player, all 0).</summary>
    private StandInReply TournamentInfo(int id, long round, int left, List<StandInAccount> standing)
    {
        StandInAccount leader = standing.FirstOrDefault() ?? new StandInAccount { Uid = "", Name = "" };
        double pool = _server.Known().Sum(a => TournamentPlay(a, id, round).Bets), best = TournamentPlay(leader, id, round).Score;
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_TOURNAMENT_INFO).U16(id).U64((ulong)pool).I32(left).F64(best).U8(TournamentPlayer);
        return TournamentPerson(r, leader);
    }

    /// <summary>
    /// Counts a play in tournament <paramref name="type"/> while its round runs: the bet goes to the pool, the win to the
    /// player's score. Returns the tournament, or null when none of that type runs.
    /// </summary>
    private XElement CountTournament(int type, double bet, double win)
    {
        int left;
        XElement t = _server.Tournaments.FirstOrDefault(x => StandInServer.Int(x, "tournament_id") == type);
        if (t == null) return null;
        long round = StandInServer.TournamentRound(t, out left);
        if (left <= 0) return null;
        lock (_account.Tournaments)
        {
            StandInTournamentPlay play;
            if (!_account.Tournaments.TryGetValue(type, out play) || play.Round != round)
                _account.Tournaments[type] = play = new StandInTournamentPlay { Round = round };
            play.Score += win;
            play.Bets += bet;
            play.Spins++;
        }
        return t;
    }

    /// <summary>
    /// Scores a slot spin: its win counts in the player's day of slots, and in the tournament its machine belongs to
    /// (slots.xml tournament_machine, tournament_id) while that tournament's round runs: the bet goes to the pool, the
    /// win to the player's score.
    /// </summary>
    private void ScoreSpin(XElement machine, double bet, double win)
    {
        // The day's slot wins (the leaderboard's day of slots, the daily board, the unions battle).
        lock (_account.SlotWins)
        {
            if (_account.SlotWinsDay != DateTime.UtcNow.Date) { _account.SlotWinsDay = DateTime.UtcNow.Date; _account.SlotWins.Clear(); }
            double sum;
            _account.SlotWins.TryGetValue(StandInServer.Int(machine, "id"), out sum);
            _account.SlotWins[StandInServer.Int(machine, "id")] = sum + win;
        }
        int type = StandInServer.Int(machine, "tournament_id"), left;
        if (StandInServer.Int(machine, "tournament_machine") != 1) return;
        XElement t = CountTournament(type, bet, win);
        if (t == null) return;
        long round = StandInServer.TournamentRound(t, out left);
        // The machine's tournament board: the round, its ranks (the best five others, then the player: TOURNAMENT_RANK
        // u16 type, u8 n, rows as the overall list's), and the player's own (TOURNAMENT_SELF: f64 score, i32 spins
        // played and counted, then the same three of the player's side, which the board shows as the player's row
        // (cs_ngui_tournament_inFishHunterGame: sumScore, sumSpin, sumTotalSpins; a player's own in a personal
        // tournament), u8 in bonus, u8 lucky star).
        List<StandInAccount> standing = TournamentStanding(new[] { t });
        List<StandInAccount> rows = standing.Where(a => a != _account).Take(TournamentGameRows - 1).Concat(new[] { _account }).ToList();
        StandInReply rank = new StandInReply(RTSFlag.RTS_FC2C_TOURNAMENT_RANK).U16(type).U8(rows.Count);
        foreach (StandInAccount a in rows)
        {
            StandInTournamentPlay p = TournamentPlay(a, type, round);
            TournamentPerson(rank.F64(p.Score).I32(standing.IndexOf(a) + 1).I32(p.Spins).I32(p.Spins).U8(TournamentPlayer), a);
        }
        StandInTournamentPlay mine = TournamentPlay(_account, type, round);
        Send(TournamentInfo(type, round, left, standing));
        Send(rank);
        Send(new StandInReply(RTSFlag.RTS_FC2C_TOURNAMENT_SELF).F64(mine.Score).I32(mine.Spins).I32(mine.Spins).F64(mine.Score)
            .I32(mine.Spins).I32(mine.Spins).U8(0).U8(0));
    }

    private static int RankDayLeft()
    {
        return (int)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
    }

    /// <summary>
    /// A player's score on a leaderboard: the level (in whole 1e10s, as cs_rank_manager reads the level kind's score)
    /// and the experience, the day's slot wins, this round's tournament scores, else none kept.
    /// </summary>
    private double RankScore(StandInAccount a, int main, int sub)
    {
        if (main != RankHallOfFame && sub == RankLevel)
            return a.Level * 1e10 + a.Exp;
        if (main == RankHallOfFame ? sub == RankHofTournament : sub == RankTournament)
            return _server.Tournaments.Sum(t => { int left; return TournamentPlay(a, StandInServer.Int(t, "tournament_id"), StandInServer.TournamentRound(t, out left)).Score; });
        if (main != RankHallOfFame && sub == RankSlotsWin)
            return DaySlotWins(a, null);
        return 0;
    }

    /// <summary>
    /// A leaderboard of the players this server knows, best first: RANK_LADDER (u16 main, u16 sub, i32 seconds left,
    /// u16 uid size, u16 name size, u16 n, the rows) and RANK_PERSONAL (u16 main, u16 sub, the sizes, the three rows
    /// around the player). A row: u32 account, name, u16 level, u8 image, u16 frame, u32 club, u16 login type, uid,
    /// f64 score, u32 rank, u32 move, u32 club colour, u16 pattern, u16 banner.
    /// </summary>
    private void Ladder(int main, int sub)
    {
        List<StandInAccount> ladder = _server.Known().OrderByDescending(a => RankScore(a, main, sub)).ThenBy(a => a.Id).ToList();
        Func<StandInReply, int, StandInReply> row = (r, i) => i < 0 || i >= ladder.Count
            ? r.Zero(4 + NameBytes + 2 + 1 + 2 + 4 + 2 + UidBytes + 8 + 4 + 4 + 4 + 2 + 2)
            : Fixed(Fixed(r.U32(ladder[i].Id), ladder[i].Name, NameBytes).U16(1).U8(0).U16(0).U32(0).U16(ladder[i].WebType), ladder[i].Uid, UidBytes)
                .F64(RankScore(ladder[i], main, sub)).U32((uint)(i + 1)).U32(0).U32(0).U16(0).U16(0);
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_RANK_LADDER).U16(main).U16(sub).I32(RankDayLeft()).U16(UidBytes).U16(NameBytes)
            .U16(Math.Min(ladder.Count, RankRows));
        for (int i = 0; i < Math.Min(ladder.Count, RankRows); i++) row(r, i);
        Send(r);
        int first = Math.Max(0, Math.Min(ladder.IndexOf(_account) - 1, ladder.Count - RankAround));
        StandInReply around = new StandInReply(RTSFlag.RTS_FC2C_RANK_PERSONAL).U16(main).U16(sub).U16(UidBytes).U16(NameBytes);
        for (int i = first; i < first + RankAround; i++) row(around, i);
        Send(around);
    }

    /// <summary>A player's slot wins today, on these machines only when given.</summary>
    private static double DaySlotWins(StandInAccount a, ICollection<int> machines)
    {
        lock (a.SlotWins)
            return a.SlotWinsDay != DateTime.UtcNow.Date ? 0 : a.SlotWins.Where(w => machines == null || machines.Contains(w.Key)).Sum(w => w.Value);
    }

    private static int UnionsCamp(StandInAccount a)
    {
        return (int)(a.Id % UnionsCamps);
    }

    /// <summary>
    /// The unions battle board of the players this server knows (UNIONS_BATTLE_RANKINFO): u8 kind, u8 board, the player's
    /// row, u8 camps, per camp u64 score (its players' sum) and on board 1 u8 n and its best players' rows; on boards 2..6
    /// then u16 n and the rows of camp board - 2. A row: u16 rank in its camp, u32 account, u64 score (the day's wins on
    /// the battle's machines, slots.xml unions_battle_ui 1), u64 winnings, name, u16 level, u8 sex, u16 frame, u16 face,
    /// uid (strings u16 length, bytes).
    /// </summary>
    private void UnionsBattleBoard(int kind, int board)
    {
        StandInAccount[] known = _server.Known();
        HashSet<int> machines = _server.UnionsBattleMachines;
        Func<StandInAccount, double> score = a => DaySlotWins(a, machines);
        List<List<StandInAccount>> camps = Enumerable.Range(0, UnionsCamps)
            .Select(c => known.Where(a => UnionsCamp(a) == c).OrderByDescending(score).ThenBy(a => a.Id).ToList()).ToList();
        Func<StandInReply, StandInAccount, StandInReply> row = (r, a) => Text(Text(r.U16(camps[UnionsCamp(a)].IndexOf(a) + 1).U32(a.Id)
            .U64((ulong)score(a)).U64(0), a.Name).U16(a.Level).U8(0).U16(0).U16(0), a.Uid);
        StandInReply reply = row(new StandInReply(RTSFlag.RTS_FC2C_UNIONS_BATTLE_RANKINFO).U8(kind).U8(board), _account).U8(UnionsCamps);
        foreach (List<StandInAccount> camp in camps)
        {
            reply.U64((ulong)camp.Sum(score));
            if (board != UnionsAllCamps) continue;
            reply.U8(Math.Min(camp.Count, RankRows));
            foreach (StandInAccount a in camp.Take(RankRows)) row(reply, a);
        }
        if (board != UnionsAllCamps)
        {
            List<StandInAccount> camp = board - 2 >= 0 && board - 2 < UnionsCamps ? camps[board - 2] : new List<StandInAccount>();
            reply.U16(Math.Min(camp.Count, RankRows));
            foreach (StandInAccount a in camp.Take(RankRows)) row(reply, a);
        }
        Send(reply);
    }

    /// <summary>
    /// The daily board of dailyboard.xml, its games and machines from dailyboardicon.xml, ranked by the day's wins on
    /// them of the players this server knows (today only: it keeps no other day). DAILYBOARDINFO: u32 seconds left,
    /// u16 board, u8 games, u16 rows, u16 own rank, u64 own score, u64 own prize, u8 state, u16 version, u16 first rank
    /// index; per game u16 game, u8 n, u16 machines; per row u32 account, u16 login type, uid[129], u8 image, u16 frame,
    /// u64 prize, u64 score, u8 no picture.
    /// </summary>
    private void DailyBoard(int day, int first, int last)
    {
        XElement board = _server.DailyBoards.FirstOrDefault();
        var games = _server.DailyBoardGames.GroupBy(g => StandInServer.Int(g, "game_id")).ToList();
        HashSet<int> machines = new HashSet<int>(_server.DailyBoardGames.Select(g => StandInServer.Int(g, "theme_id")));
        List<StandInAccount> ranks = day == DailyToday
            ? _server.Known().OrderByDescending(a => DaySlotWins(a, machines)).ThenBy(a => a.Id).ToList()
            : new List<StandInAccount>();
        first = Math.Max(0, first);
        List<StandInAccount> rows = ranks.Skip(first).Take(Math.Max(0, last - first + 1)).ToList();
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_DAILYBOARDINFO).U32((uint)RankDayLeft()).U16(board == null ? 0 : StandInServer.Int(board, "id"))
            .U8(games.Count).U16(rows.Count).U16(ranks.IndexOf(_account) + 1).U64((ulong)DaySlotWins(_account, machines)).U64(0)
            .U8(day == DailyToday ? DailyRunning : DailyEnded).U16(DateTime.UtcNow.DayOfYear).U16(first);
        foreach (var g in games)
        {
            r.U16(g.Key).U8(g.Count());
            foreach (XElement m in g) r.U16(StandInServer.Int(m, "theme_id"));
        }
        foreach (StandInAccount a in rows)
            Fixed(r.U32(a.Id).U16(a.WebType), a.Uid, UidBytes).U8(0).U16(0).U64(0).U64((ulong)DaySlotWins(a, machines))
                .U8(a.WebType == DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC ? 1 : 0);
        Send(r);
    }
}
