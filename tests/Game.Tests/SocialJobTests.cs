extern alias server;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using TcpNet;
using UnityEngine;
using Xunit;
using static GameTestKit;
using StandInAccount = server::StandInAccount;
using StandInTournamentPlay = server::StandInTournamentPlay;

/// <summary>
/// Jobs of social play and competition: the lobby's buttons and windows, the requests they send, and cs_main's
/// handlers fed with the server's replies in the layout their readers read.
/// </summary>
public class SocialJobTests
{

    // The activities (activity.xml ids) the stand-in runs for the logins of a test: every one again after it.
    sealed class Running : IDisposable
    {
        public Running(params int[] ids) { Server.RunningActivities = new System.Collections.Generic.HashSet<int>(ids); }
        public void Dispose() { Server.RunningActivities = null; }
    }

    // One received gift as GiftHead sub 1/8 carries it: f64 id, u32 sender, u16 reason, u16 shop, u16 item, u16 count,
    // u64 coins, u64 time left, the sender (name[129], u16 web type, uid[129], u16 level, u64 money, u16 sort level,
    // u16 mail flags, u16 frame), then the message (u16 length, bytes).
    static Pkt Gift(Pkt p, double id, uint sender, int reason, int item)
    {
        return p.F64(id).U32(sender).U16(reason).U16(0).U16(item).U16(1).I64(1000).I64(86400)
            .Fixed("Friend" + sender, (int)FriendInfoDef.NAME_MAX_BYTES).U16(2).Fixed(sender.ToString(), (int)GameSocialDef.USER_WEB_UID_BYTES_MAX)
            .U16(5).I64(5000).U16(1).U16(0).U16(0).Str("hi");
    }

    [Fact]
    public void GuestsBefriendByIdAndGiveAndReceiveAGift()
    {
        // The first guest, whom a second guest (with the experience of level 3) finds by id (the ten-digit public id)
        // and invites; a second invite is refused while the first waits.
        GuestLoginToLobby();
        string first = SystemInfo.deviceUniqueIdentifier;
        uint firstId = cs_player_self_data.getInstance.full_show_info.accID;
        string firstName = cs_player_self_data.getInstance.full_show_info.nickname.Trim('\0');
        GuestLoginToLobby();
        string second = SystemInfo.deviceUniqueIdentifier;
        uint secondId = cs_player_self_data.getInstance.full_show_info.accID;
        string secondName = cs_player_self_data.getInstance.full_show_info.nickname.Trim('\0');
        Server.ById(secondId).Exp = 3000;
        Click("ButtonFriend");
        Invite(firstId, firstName, "Friend invite sent.");
        Invite(firstId, firstName, "You have already invited this player.");
        // A third guest invites the first too.
        GuestLoginToLobby();
        uint thirdId = cs_player_self_data.getInstance.full_show_info.accID;
        Click("ButtonFriend");
        Invite(firstId, firstName, "Friend invite sent.");

        // The first guest again, at level 6 (level.xml): the invites are counted on the friend button and listed once
        // each, the second's with its level; the page's accept all (the server's switch shows the one-click buttons)
        // takes both: they leave the list, all are friends (the count shows two; an invite is refused), and the friend
        // list's send all (string 10851) gives each friend a gift: at level 6 the gold coins (unlocked at 5).
        StandInAccount giver = Server.ById(firstId);
        giver.Exp = 15000;
        giver.Level = 6;
        GuestLoginToLobby(first);
        RunUntil(() => Shown("ButtonFriend/RequestNotify"), "the invite counted");
        Click("ButtonFriend");
        Click("Main/ButtonFriendRequest");
        RunUntil(() => Label("FriendRequest/Content/svi00/LabelName") == secondName, "the request listed");
        Assert.Equal("3", Label("FriendRequest/Content/svi00/LabelLevel"));
        Assert.Equal(2, cs_main.getInstance.getCsGy.getMapRecvFriendRequestGiftData.Count);
        Click("Main/FriendRequestOneClickAll/ButtonYes");
        RunUntil(() => !Shown("FriendRequest/Content/svi00/Buttons/ButtonAccept") && Label("FriendCountInfo/Count").StartsWith("2/"), "the requests gone, the friends counted");
        RunUntil(() => cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(secondId) != null && cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(thirdId) != null, "the friends' profiles");
        Invite(secondId, secondName, "This player is already your friend.");
        Click("Main/ButtonFriend");
        RunUntil(() => Label("Main/GiftOneClickAll/Button/Label") == "Send all" && Find("Main/GiftOneClickAll/Button").GetComponent<Collider>().enabled, "send all offered");
        Click("Main/GiftOneClickAll/Button");
        Click("PanelMessageYesNo(Clone)/ButtonYes");
        RunUntil(() => Label("PanelMessageYes(Clone)/Content") == "Gift sent.", "the gifts sent");
        Click("PanelMessageYes(Clone)/ButtonYes");
        Assert.All(new[] { secondId, thirdId }, id => Assert.Single(Server.ById(id).Gifts, g => g.Sender == firstId && g.Reason == 1));
        // Given, the second's button asks: the second's box holds the ask beside the gift.
        string row = "Friend/Content/svi0" + (Label("Friend/Content/svi00/LabelName") == secondName ? 0 : 1);
        RunUntil(() => Find(row + "/ButtonGift/Label").GetComponent<UISprite>().spriteName == "btn_ask", "the button asking");
        Click(row + "/ButtonGift");
        RunUntil(() => Label("PanelMessageYes(Clone)/Content") == "Your gift request has been sent.", "the ask sent");
        Click("PanelMessageYes(Clone)/ButtonYes");

        // The second guest again: the gift is counted and listed from the first, the ask after it; accept all (taking
        // every gift but the ask) pays the coins item.xml names for the gold coin gift (amount 5000) into the top bar's
        // money, and the row leaves the box: the accept text told to the window is not drawn (the handled reply right
        // after drops the row); then the summary window shows the coins taken, and OK closes it.
        GuestLoginToLobby(second);
        RunUntil(() => Shown("ButtonFriend/GiftNotify"), "the gift counted");
        Click("ButtonFriend");
        Click("Main/ButtonGift");
        RunUntil(() => Label("GiftBox/Content/svi00/LabelTitle") == firstName && Shown("GiftBox/Content/svi01/ButtonYes"), "the gift and the ask listed");
        double gift = cs_main.getInstance.getCsGy.getMapRecvGiftData.Values.Single(g => g.reason == 1).giftID;
        double money = cs_player_self_data.getInstance.full_show_info.money;
        using var heard = new Heard(GiftObs.Instance);
        Click("Main/GiftOneClickAll/Button");
        RunUntil(() => Label("PanelTopBar(Clone)/Content/LabelCoin") == (money + 5000).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture), "the gift's coins");
        Assert.Equal(gift, (double)heard.Of(GiftObs.NOTI_HANDLE_GIFT_RESULT)[0]);
        Assert.False(Shown("GiftBox/Content/svi00/ButtonAccept"));
        RunUntil(() => Label("panel_message_TakeAllGifts(Clone)/ScrollView/TouchBackground/TakeAllGiftItem(Clone)/MoneyAnchor/Money") == "5,000", "the summary");
        Click("panel_message_TakeAllGifts(Clone)/ButtonOk");
        RunUntil(() => Find("panel_message_TakeAllGifts(Clone)") == null, "the summary closed");
        // The ask is left, and the button sends back all: the box is empty and the first has the gift asked for.
        Assert.Equal("Asks you for a gift of 5,000 coins.", Label("GiftBox/Content/svi00/LabelContent"));
        Assert.Equal("Send back all", Label("Main/GiftOneClickAll/Button/Label"));
        Click("Main/GiftOneClickAll/Button");
        RunUntil(() => Shown("GiftBox/NotAnyGift"), "the ask sent back");
        Assert.Single(giver.Gifts, g => g.Sender == secondId && g.Proto == 602);
        Assert.False(Shown("ButtonFriend/GiftNotify"));

        // The friend's face opens their profile, whose delete asks (string 7015) and parts both players: the window's
        // row and count follow.
        Click("Main/ButtonFriend");
        Click("Friend/Content/svi00/ButtonFriendFace");
        Click("PointProfile/ObjectProfile(Clone)/ButtonDelFriend");
        RunUntil(() => Label("PanelMessageYesNo(Clone)/Content") == "Remove this friend?", "the delete asked");
        Click("PanelMessageYesNo(Clone)/ButtonYes");
        RunUntil(() => Label("FriendCountInfo/Count").StartsWith("0/") && !Shown("Friend/Content/svi00/ButtonFriendFace"), "the friend gone");
        Assert.DoesNotContain(secondId, giver.Friends);
    }

    // Finds a player by public id in the open friend window (the input cleared of an earlier search's id), invites them
    // and closes the answer, which shows this text.
    static void Invite(uint id, string name, string answer)
    {
        Click("FriendCountInfo/ButtonFriendSearch");
        Assert.True(GameHost.TypeText("PanelSearchFriend/Tween/Anchor/Input/Label", ""));
        Assert.True(GameHost.TypeText("PanelSearchFriend/Tween/Anchor/Input/Label", (1000000000 + id).ToString()));
        Click("PanelSearchFriend/Tween/Anchor/ButtonYes");
        RunUntil(() => Label("panel_message_friends_request(Clone)/label_nickname_value") == name, "the player found");
        Click("panel_message_friends_request(Clone)/button_ok");
        RunUntil(() => Shown("PanelMessageYes(Clone)/ButtonYes"), "the answer");
        Assert.Equal(answer, Label("PanelMessageYes(Clone)/Content"));
        Click("PanelMessageYes(Clone)/ButtonYes");
    }

    [Fact]
    public void FriendHasOneGiftADayAndShowsTheLevelOfItsExperience()
    {
        // Two guests the server keeps as friends; the second, with the experience of level 3, had the first's gift today.
        GuestLoginToLobby();
        string first = SystemInfo.deviceUniqueIdentifier;
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        GuestLoginToLobby();
        StandInAccount friend = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        friend.Exp = 3000;
        me.Friends.Add(friend.Id);
        friend.Friends.Add(me.Id);
        me.SentToday.Add(friend.Id);
        me.SentDay = DateTime.UtcNow.Date;

        // The first again: the friend shows level 3. Before the day's sends are asked for, the row still offers the
        // gift; the server refuses it (hint 62) and tells the day's sends, which turn the button to asking.
        GuestLoginToLobby(first);
        Click("ButtonFriend");
        Click("Main/ButtonFriend");
        RunUntil(() => Label("Friend/Content/svi00/LabelName") == friend.Name, "the friend listed");
        Assert.Equal("3", Label("Friend/Content/svi00/LabelLevel"));
        Func<string> button = () => Find("Friend/Content/svi00/ButtonGift/Label").GetComponent<UISprite>().spriteName;
        Assert.Equal("btn_send", button());
        Click("Friend/Content/svi00/ButtonGift");
        RunUntil(() => button() == "btn_ask", "the day's sends told");
        Assert.Empty(friend.Gifts);
        Click("PanelMessageYes(Clone)/ButtonYes");

        // A new day: closing the window asks for the day's sends, now none, and the gift goes.
        me.SentDay = DateTime.UtcNow.Date.AddDays(-1);
        Click("Main/ButtonClose");
        RunUntil(() => cs_main.getInstance.getCsGy.getDailySendNum() == 0, "the new day's sends");
        Run(30);
        Click("ButtonFriend");
        Click("Main/ButtonFriend");
        RunUntil(() => button() == "btn_send", "the new day's gift offered");
        Click("Friend/Content/svi00/ButtonGift");
        RunUntil(() => friend.Gifts.Count == 1, "the gift sent");
    }

    [Fact]
    public void GiftBoxKeepsSystemGiftsDropsUnknownItemsAndFollowsRemovals()
    {
        // Branches the server stand-in never sends: a system coin gift (reason 6), a gift of an item the tables do not
        // know, and a removal from the box.
        using var net = NetCapture.LoginToLobby();
        Click("ButtonFriend");
        RunUntil(() => Shown("PanelGiftAndFriend(Clone)"), "the gift and friend window");
        // Sub 1, the full list: u8 clear, u16 n, the gifts; a daily gift (reason 1) beside them.
        var p = new Pkt(RTSFlag.RTS_FC2C_GiftHead).U16(1).U8(1).U16(3);
        Gift(p, 11, 501, 6, 601); Gift(p, 12, 502, 1, 601); Gift(p, 14, 504, 6, 999);
        Feed(p);
        cs_gift_system gifts = cs_main.getInstance.getCsGy;
        Assert.Equal(new[] { 11.0, 12.0 }, gifts.getMapRecvGiftData.Keys.OrderBy(k => k));

        // Sub 8, an update: u16 deleted, u16 added, the deleted ids, then the added gifts.
        Feed(new Pkt(RTSFlag.RTS_FC2C_GiftHead).U16(8).U16(1).U16(0).F64(12));
        Assert.Equal(new[] { 11.0 }, gifts.getMapRecvGiftData.Keys);
    }

    [Fact]
    public void AnInviteTheServerRemovesLeavesTheRequests()
    {
        // Sub 1 lists a friend invite (reason 7); sub 8 then removes it: it leaves the requests.
        using var net = NetCapture.LoginToLobby();
        Click("ButtonFriend");
        RunUntil(() => Shown("PanelGiftAndFriend(Clone)"), "the gift and friend window");
        Feed(Gift(new Pkt(RTSFlag.RTS_FC2C_GiftHead).U16(1).U8(1).U16(1), 13, 503, 7, 601));
        cs_gift_system gifts = cs_main.getInstance.getCsGy;
        Assert.Equal(new[] { 13.0 }, gifts.getMapRecvFriendRequestGiftData.Keys);
        Feed(new Pkt(RTSFlag.RTS_FC2C_GiftHead).U16(8).U16(1).U16(0).F64(13));
        Assert.Empty(gifts.getMapRecvFriendRequestGiftData);
    }

    [Fact]
    public void TheEmptyRequestPageListsARecommendedPlayerWhoseAcceptInvitesThem()
    {
        // The first guest is recommended to a second (RTS_FC2C_RECOMMEND_PLAYER, which the stand-in does not send: u16 web
        // type, u16 uid length, u32 account, u16 name length, f64 exp, f64 money, u32 points, f64 logout, f64, u8 image,
        // u16 frame, 20 u16 and a u8, 10 of u16 u8 u16 f64, the uid, the name).
        GuestLoginToLobby();
        uint firstId = cs_player_self_data.getInstance.full_show_info.accID;
        string firstName = cs_player_self_data.getInstance.full_show_info.nickname.Trim('\0');
        GuestLoginToLobby();
        byte[] uid = Encoding.UTF8.GetBytes(firstId.ToString()), name = Encoding.UTF8.GetBytes(firstName);
        Feed(new Pkt(RTSFlag.RTS_FC2C_RECOMMEND_PLAYER).U16(2).U16(uid.Length).U32(firstId).U16(name.Length).F64(0).F64(0).U32(0)
            .F64(0).F64(0).U8(0).U16(0).Zero(2 * 20 + 1 + 13 * 10).Bytes(uid).Bytes(name));
        // With no request the page lists the recommended player, whose accept invites them (no full-list notice).
        Click("ButtonFriend");
        Click("Main/ButtonFriendRequest");
        RunUntil(() => Label("FriendRequest/Content/svi00/LabelName") == firstName, "the recommended player listed");
        Click("FriendRequest/Content/svi00/Buttons/ButtonAccept");
        RunUntil(() => Label("PanelMessageYes(Clone)/Content") == "Friend invite sent.", "the invite's answer");
        Assert.Single(Server.ById(firstId).Gifts, g => g.Reason == 7);
    }

    [Fact]
    public void AFriendWhoseProfileHasNotComeIsCountedAndListedOnceItComes()
    {
        // A friend added (RTS_FC2C_SYNC_FRIEND_RESPONSE: u8 operation, u32 n, the accounts) whose shared profile this
        // server does not answer: the friend page counts them and lists no row for them.
        using var net = NetCapture.LoginToLobby();
        Feed(new Pkt(RTSFlag.RTS_FC2C_SYNC_FRIEND_RESPONSE).U8(1).U32(1).U32(77));
        Click("ButtonFriend");
        Click("Main/ButtonFriend");
        RunUntil(() => Label("FriendCountInfo/Count") == "1/1000", "the friend counted");
        Assert.False(Shown("Friend/Content/svi00/ButtonFriendFace"));
        lock (Errors) Assert.DoesNotContain(Errors, e => e.Contains("Exception"));
        // Their profile (RTS_FC2C_SHARE, in the recommended player's layout) lists them when the page is drawn again.
        byte[] name = Encoding.UTF8.GetBytes("Pal");
        Feed(new Pkt(RTSFlag.RTS_FC2C_SHARE).U16(2).U16(0).U32(77).U16(name.Length).F64(0).F64(0).U32(0)
            .F64(0).F64(0).U8(0).U16(0).Zero(2 * 20 + 1 + 13 * 10).Bytes(name));
        Click("Main/ButtonFriendRequest");
        Click("Main/ButtonFriend");
        RunUntil(() => Label("Friend/Content/svi00/LabelName") == "Pal", "the friend listed");
    }

    [Fact]
    public void FacebookShareWithoutSignInStillCollectsTheDailyReward()
    {
        GuestLoginToLobby();
        Assert.False(cs_main.getInstance.getCsGs.isFacebookLogin());
        cs_player_self_data me = cs_player_self_data.getInstance;
        double start = me.full_show_info.money;
        for (int i = 0; i < 4; i++) Click("panel_day_reward(Clone)/level_1/button_item_" + i);
        RunUntil(() => Shown("panel_day_reward(Clone)/level_2/button_share"), "the reward summary");
        // Share closes the window and takes the day's coins (level 1's day reward) as the close button does.
        Click("level_2/button_share");
        RunUntil(() => me.full_show_info.money != start, "the day reward", 30);
        Assert.Equal(start + 1000, me.full_show_info.money);
        Assert.Null(Find("panel_day_reward(Clone)"));
    }

    [Fact]
    public void ChatRoomSaysFilteredLinesToTheRoomAndDropsAnEmptyOne()
    {
        GuestLoginToLobby();
        var lines = cs_main.getInstance.getChatMgr.RecvDate_N.GetChatBuf;
        // No lobby screen opens the chat: the lobby's own opener, as the select table's chat button calls it.
        cs_lobby_main.getInstance.showChat();
        RunUntil(() => Shown("chat_main/panel_input/button_enter") && cs_main.getInstance.getChatMgr.RoomID > 0, "the chat room");
        // A line with a word of chatfilter.xml comes back from the room masked.
        Assert.True(GameHost.TypeText("chat_main/panel_input/Input", "no scam here"));
        Click("chat_main/panel_input/button_enter");
        RunUntil(() => lines.Any(l => l.Content == "no * here"), "the first line said in the room");
        int said = lines.Count;
        Assert.True(GameHost.TypeText("chat_main/panel_input/Input", ""));
        Click("chat_main/panel_input/button_enter");
        System.Threading.Thread.Sleep(1100); // one line a second
        Assert.True(GameHost.TypeText("chat_main/panel_input/Input", "second"));
        Click("chat_main/panel_input/button_enter");
        RunUntil(() => lines.Last().Content == "second", "the second line");
        Assert.Equal(said + 1, lines.Count);
        // The room's view shows the lines.
        Transform rows = Find("chatView_Lobby/scroll_content/anchor").transform;
        RunUntil(() => Enumerable.Range(0, rows.childCount).Any(r => rows.GetChild(r).Find("Label_content").GetComponent<UILabel>().text == "second"), "the line shown");
    }

    [Fact]
    public void ChatFollowsTheServersSilenceAndLevelAndKeepsNoLinesWhenTurnedOff()
    {
        GuestLoginToLobby();
        cs_chat_manager chat = cs_main.getInstance.getChatMgr;
        RunUntil(() => chat.RoomID > 0, "the chat room");
        Assert.False(chat.IsStopChat);
        // What the stand-in never sends: a silence, a least level to say, a player who turned chat off.
        using var heard = new Heard(ChatObs.Instance);
        Feed(new Pkt(RTSFlag.RTS_FC2C_SILENT).U32(30));
        Assert.Equal(30, (int)heard.Of(BattleProtoType.ProtoType_Get_Silent_Time)[0]);
        Feed(new Pkt(RTSFlag.RTS_FC2C_REQUIRE).U16((int)eValueAType.CHENNEL_SAY_LEVEL).I32(5).I32(0));
        Assert.Equal(5, chat.MinChatLv);

        // The player turned chat off (flag 3 of the player's flags, u8 n and a byte each): a line of the room (u8 channel,
        // u8 face, u16 frame, u16 login type, u32 account, i16 x3 lengths, name, text, uid) is no longer kept.
        Feed(new Pkt(RTSFlag.RTS_FC2C_PLAYER_EX_FLAGS_DATA).U8(15).Zero(3).U8(1).Zero(11));
        Assert.True(chat.IsStopChat);
        int kept = chat.RecvDate_N.GetChatBuf.Count;
        byte[] name = Encoding.UTF8.GetBytes("Ann"), text = Encoding.UTF8.GetBytes("hello all"), uid = Encoding.UTF8.GetBytes("77");
        Feed(new Pkt(RTSFlag.RTS_FC2C_CHAT).U8((int)CMD_FLASH.C_CID_ROOM).U8(3).U16(0).U16(2).U32(77)
            .U16(name.Length).U16(text.Length).U16(uid.Length).Bytes(name).Bytes(text).Bytes(uid));
        Assert.Equal(kept, chat.RecvDate_N.GetChatBuf.Count);
    }

    [Fact]
    public void GuestCreatesAClubThatAnotherGuestListsJoinsDonatesToAndQuits()
    {
        GuestLoginToLobby();
        uint president = cs_player_self_data.getInstance.full_show_info.accID;
        string title = "Club" + president;
        Click("ButtonClub");
        Click("page_join/button_create");
        // No title: the server's refusal (reason 1) shows; with a title the window shows the player's club.
        Click("page_create/button_create");
        RunUntil(() => Label("page_create/label_failed") == "Please enter a club name.", "the refusal of an empty title");
        Assert.True(GameHost.TypeText("page_create/input_title", title));
        Assert.True(GameHost.TypeText("page_create/input_announcement", "hello"));
        Click("page_create/button_create");
        RunUntil(() => Shown("page_my_club") && Label("page_my_club/label_title") == title, "the created club");
        Assert.Equal("hello", Label("page_my_club/label_announcement"));
        RunUntil(() => Label("page_my_club/label_members") == Server.ById(president).Name + "\n", "the president listed");
        Assert.True(Shown("page_my_club/button_level_up"));
        // The president may not leave (ClubClass.canLeave), so the page offers no Quit.
        Assert.False(Shown("page_my_club/button_quit"));
        // The president raises the level (no shipped table names its cost).
        Click("page_my_club/button_level_up");
        RunUntil(() => Label("page_my_club/label_level") == "2", "the club's next level");
        // Another member, online on a second connection (a console login), joins and quits while the president's page
        // is open: the page adds them to and drops them from its size and members.
        string uid = "member" + president;
        const short console = 1; // DefLoginType.LOGIN_WEB_TYPE_CONSOLE
        StandInAccount other = Server.AccountFor("uid:" + uid, console, uid, null);
        using (var member = new System.Net.Sockets.TcpClient("127.0.0.1", Server.TcpPort))
        {
            // Each packet: u16 length, u16 command, u8 strings, the fields, the strings (u16 length, bytes with a 0).
            var w = new System.IO.BinaryWriter(member.GetStream());
            w.Write((ushort)(3 + 2 + 28 + 2 + uid.Length + 1)); w.Write((ushort)NET_CMD.CS_LOGIN_REQUEST); w.Write((byte)1);
            w.Write(console); w.Write(new byte[28]); w.Write((ushort)(uid.Length + 1)); w.Write(Encoding.UTF8.GetBytes(uid + "\0"));
            w.Write((ushort)7); w.Write((ushort)NET_CMD.CS_CLUB_APPLY_JOIN); w.Write((byte)0); w.Write(Server.Clubs.First(c => c.Title == title).Id);
            RunUntil(() => Label("page_my_club/label_size") == "2" && Label("page_my_club/label_members").Contains(uid), "the other member listed");
            w.Write((ushort)7); w.Write((ushort)NET_CMD.CS_CLUB_QUIT); w.Write((byte)0); w.Write(other.Id);
            RunUntil(() => Label("page_my_club/label_size") == "1" && Label("page_my_club/label_members") == Server.ById(president).Name + "\n", "the member gone");
        }

        // Another guest lists it, cannot take its title (reason 2), and fast join puts them in it beside its president.
        GuestLoginToLobby();
        Click("ButtonClub");
        RunUntil(() => Label("grid_clubs/item_template(Clone)/label_name") == title, "the club in the list");
        Click("page_join/button_create");
        Assert.True(GameHost.TypeText("page_create/input_title", title));
        Click("page_create/button_create");
        RunUntil(() => Label("page_create/label_failed") == "That club name is taken.", "the refusal of a title taken");
        Click("button_close");
        // The bottom bar takes a click again after its delay (UIButtonBaseEx.DelayTime, 0.3 s).
        Run(10);
        Click("ButtonClub");
        Click("page_join/button_fast_join");
        RunUntil(() => Shown("page_my_club") && Label("page_my_club/label_title") == title, "the joined club");
        Assert.Equal("2", Label("page_my_club/label_size"));
        Assert.False(Shown("page_my_club/button_level_up"));
        string members = Server.ById(president).Name + "\n" + Server.ById(cs_player_self_data.getInstance.full_show_info.accID).Name + "\n";
        RunUntil(() => Label("page_my_club/label_members") == members, "both members");
        Assert.Equal("2", Label("page_my_club/label_level"));

        // The member gives the window's 10,000 to the club's funds out of the money, then leaves the club (the console
        // member back in it): the join page lists the club again, with its size now.
        double money = cs_player_self_data.getInstance.full_show_info.money;
        Click("page_my_club/button_donate");
        RunUntil(() => Label("page_my_club/label_money") == "10,000", "the club's funds");
        RunUntil(() => Label("PanelTopBar(Clone)/Content/LabelCoin") == (money - 10000).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture), "the money given");
        lock (Server.Clubs) Server.Clubs.First(c => c.Title == title).Members.Add(other.Id);
        Click("page_my_club/button_quit");
        RunUntil(() => Shown("page_join") && Label("grid_clubs/item_template(Clone)/label_size") == "2", "the club left");
        Assert.False(cs_main.getInstance.getCC.hasClub);
    }

    [Fact]
    public void UnionsBattleBoardOpensWithThePlayersStanding()
    {
        // The server runs the unions battle without the boss fight, which would take the bottom bar's place.
        using var running = new Running(ActivityDef.ACT_UNIONSBATTLE);
        GuestLoginToLobby();
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        cs_unionsbattle_control battle = cs_main.getInstance.getCsUnionsBattle;
        Click("ButtonUnionsBattle");
        // The board opens with the server's five camps, the player in camp id % 5; its arrow lists that camp's players.
        RunUntil(() => Shown("panel_unionsbattle_rank(Clone)/button_x"), "the unions battle board");
        RunUntil(() => battle.SelfName == me.Name, "the player's standing");
        Assert.Equal(5, battle.UnionsBattleNumberNow);
        Assert.Equal((int)(me.Id % 5), battle.UnionsBattleMyTeam);
        Assert.Equal("Camp ranking", Label("background/LeagueRank"));
        RunUntil(() => Label("RankTeamTag/team_1/title_name") == "Red camp", "the camps' names");
        Click("RankTeamTag/button_arrow_" + (me.Id % 5 + 1));
        RunUntil(() => battle.SingleRankData.Any(d => d.PersonAccid == me.Id), "the player's camp");
        RunUntil(() => (Label("RankTeamTag/obj_content/obj_scroll_view/svi00/label_reward") ?? "").StartsWith("Score:"), "the row's score");
        Assert.StartsWith("Coins won:", Label("RankTeamTag/obj_content/obj_scroll_view/svi00/label_record"));
        // The arrow again closes the list: the camps' board comes back and stays.
        var camp = battle.LeagueRankData[0];
        Click("RankTeamTag/button_arrow_" + (me.Id % 5 + 1));
        RunUntil(() => battle.LeagueRankData[0] != camp, "the camps again");
        Assert.False(Shown("RankTeamTag/obj_content"));
        Assert.True(Shown("RankTeamTag/team_" + ((me.Id + 1) % 5 + 1)));
    }

    [Fact]
    public void TournamentMenuShowsTheLeaderTheStandingAndTheRanksAndBackClosesIt()
    {
        // The server runs neither the boss fight nor the unions battle, which would take the bottom bar's place.
        using var running = new Running();
        GuestLoginToLobby();
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        // The player has scored in this round of tournament 1 (its slot's spins), more than any other player.
        int left;
        long round = StandInServer.TournamentRound(Server.Tournaments[0], out left);
        me.Tournaments[1] = new StandInTournamentPlay { Round = round, Score = 1e12, Bets = 5000, Spins = 2 };
        // In tournament 2 the player has bet and won nothing; another player the server knows never played.
        me.Tournaments[2] = new StandInTournamentPlay { Round = StandInServer.TournamentRound(Server.Tournaments[1], out left), Bets = 5000 };
        StandInAccount idle = Server.AccountFor("qp:never played", me.WebType, null, "Guest");
        Click("ButtonTournament");
        RunUntil(() => Label("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/LabelName") == me.Name, "the leader of tournament 1");
        Assert.Equal("Slots Tournament", Label("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/LabelTitle"));
        // Tournament 3, where no one has scored (no game of it is scored), names no leader yet.
        RunUntil(() => Label("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/LabelTitle#3") == "Scratch Card Tournament"
            && Label("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/LabelName#3") == "Leader (none yet)", "no leader of tournament 3");
        // The pool is the round's bets of every player the server knows (the run's other tests play slot 2 too).
        double pool = Server.Known().Sum(a => a.Tournaments.TryGetValue(1, out var p) && p.Round == round ? p.Bets : 0);
        Assert.Equal("$ " + pool.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture), Label("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/LabelGold"));
        Click("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/ButtonInfo");
        RunUntil(() => Label("ObjectTournamentDetail(Clone)/group_player/LabelPlayerRank") == "NO. 1", "the player's standing");
        // Rank 1's prize is its share of the pool: half (tournamentprize.xml 5000 at PRIZE_RATE 0.0001).
        Assert.Equal(GMethod.conversionCash(pool / 2, 1), Label("ObjectTournamentDetail(Clone)/group_player/LabelPlayerPirze"));
        // In tournament 2 the player has no score: unranked (rank 0 reads 999+), no share of the pool.
        Click("ObjectTournamentDetail(Clone)/ButtonClose");
        Click("TournamentsPage/ObjectTournamentRow(Clone)/GroupInfo/ButtonInfo#2");
        RunUntil(() => Label("ObjectTournamentDetail(Clone)/group_player/LabelPlayerRank") == "No. 999+", "the player unranked in tournament 2");
        Assert.Equal(GMethod.conversionCash(0, 1), Label("ObjectTournamentDetail(Clone)/group_player/LabelPlayerPirze"));
        Click("PanelTournamentMenu(Clone)/ButtonPageRank");
        RunUntil(() => Label("RankPage/ScrollView/svi00/LabelName") == me.Name, "the overall ranks");
        // Only players who scored are ranked.
        Assert.DoesNotContain(idle.Name, Find("PanelTournamentMenu(Clone)/RankPage/ScrollView").GetComponentsInChildren<UILabel>().Select(l => l.text));
        Assert.Equal("Rank", Label("PanelTournamentMenu(Clone)/RankPage/LabelRanking"));
        // The top bar's back closes the menu.
        Click("Content/ButtonBacklobby");
        RunUntil(() => !Shown("PanelTournamentMenu(Clone)"), "the menu closed");
    }

    [Fact]
    public void TournamentMachineSpinsScoreInTheRunningRound()
    {
        // The server runs no boss fight, which would put its own board in the slot.
        using var running = new Running();
        GuestLoginToLobby();
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        // The big table is slot 2, a machine of tournament 1 (slots.xml tournament_machine).
        EnterBigTableSlot();
        using var heard = new Heard(TournamentObs.Instance);
        double money = me.Money;
        int left;
        StandInServer.TournamentRound(Server.Tournaments[0], out left);
        Click("panel_slot_menu(Clone)/menu_button_3/button_spin", 30);
        RunUntil(() => me.Money != money, "the spin");
        if (left == 0)
        {
            // Between rounds a spin is not scored.
            Assert.True(!me.Tournaments.ContainsKey(1) || me.Tournaments[1].Spins == 0);
            return;
        }
        // The spin counts in the round, and the machine's board is told the player's score and spins (TOURNAMENT_SELF).
        RunUntil(() => heard.Has((int)NotifyCode.UPDATE_SELF), "the player's tournament score");
        Assert.Equal(1, me.Tournaments[1].Spins);
        Assert.Equal(1, (int)heard.Of((int)NotifyCode.UPDATE_SELF)[1]);
    }

    [Fact]
    public void LeaderboardShowsTheDaysBestSlotPlayersTheServerKnows()
    {
        GuestLoginToLobby();
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        // The player has won more on the slots today than any other player.
        me.SlotWinsDay = DateTime.UtcNow.Date;
        me.SlotWins[2] = 1e12;
        Click("Content/ButtonLeaderboard");
        RunUntil(() => Label("PanelRank(Clone)/Top/No1/LabelName") == me.Name, "the day's best slot player");
        Assert.Equal(cs_rank_def.GetRankStrV2(1), Label("PanelRank(Clone)/Self/LabelRank"));
        // Its texts are string rows, not their ids: the kinds, the time's title and the award button (no rank last week).
        Assert.Contains("Tournament champions", Find("PanelRank(Clone)/SubType/ScrollView").GetComponentsInChildren<UILabel>().Select(l => l.text));
        Assert.Equal("Resets in", Label("PanelRank(Clone)/Time/LabelRankTimeTitle"));
        RunUntil(() => Label("PanelRank(Clone)/BtnGetAward/Label") == "No rank last week", "the award button's text");
        // Two kinds to the left (the strip's turn settled in between), the level kind shows the player's level.
        Click("PanelRank(Clone)/SubType/BtnLeft");
        Run(300);
        Click("PanelRank(Clone)/SubType/BtnLeft");
        RunUntil(() => Label("PanelRank(Clone)/Self/LabelPoint") == "1", "the level kind");
        Click("PanelRank(Clone)/MainType/BtnHallOfFame");
        Assert.Equal("Updates in", Label("PanelRank(Clone)/Time/LabelRankTimeTitle"));
        Assert.Contains("Tournament champions' hall", Find("PanelRank(Clone)/SubType/ScrollView").GetComponentsInChildren<UILabel>().Select(l => l.text));
        Click("PanelRank(Clone)/BtnGetAward");
        RunUntil(() => Label("PanelRankReward(Clone)/LabelTitle") == "Weekly rank rewards", "the award window's title");
        Click("PanelRankReward(Clone)/BtnClose");
        Click("PanelRank(Clone)/BtnClose");
        RunUntil(() => !Shown("PanelRank(Clone)"), "the leaderboard closed");
        me.SlotWins.Clear(); // the run's other boards rank this server's players too
    }

    [Fact]
    public void DailyRankBoardRanksTheDaysWinsOnItsMachines()
    {
        // The server runs the daily rank without marbles and the lucky box, which would take the bottom bar's place.
        using var running = new Running(ActivityDef.ACT_GAMBLEGODFIGHT);
        GuestLoginToLobby();
        StandInAccount me = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        // The player has won the most today on the board's machine (dailyboardicon.xml: slot 2).
        me.SlotWinsDay = DateTime.UtcNow.Date;
        me.SlotWins[2] = 1e12;
        Click("ButtonDailyRank");
        RunUntil(() => Label("obj_scroll_view/svi00/label_level") == "1", "the board");
        cs_dailyRank_control board = cs_main.getInstance.getCsDailyRank;
        Assert.Equal(1, board.myRank);
        Assert.Equal(me.Id, board.getDailyRankData(0).AccId);
        // Its titles are string rows, not their ids.
        Assert.Equal("Ends in", Label("panel_dailyRank(Clone)/left/forward_page/time/label_info_2"));
        // Today's page shows first; the prize page and yesterday's wait behind.
        Assert.False(Shown("panel_dailyRank(Clone)/left/behind_page/label_reward") || Shown("right_main/button_today_bg"));
        Assert.Matches(@"^Back in \d", Label("panel_dailyRank(Clone)/left/forward_page/time/label_info"));
        // Yesterday's board has ended: its titles and time line.
        Click("right_main/button_yesterday_bg");
        RunUntil(() => Label("left/forward_page/time/label_info_1") == "Results in", "yesterday's board");
        Assert.Matches(@"^Ends in \d", Label("left/forward_page/time/label_info"));
        Click("left/button_unsolved");
        RunUntil(() => Label("left/behind_page/label_reward") == "Prize", "the prize page");
        me.SlotWins.Clear(); // the run's other boards rank this server's players too
    }

    [Fact]
    public void VipWindowShowsTheTiersOfTheServer()
    {
        GuestLoginToLobby();
        Click("ButtonVip");
        RunUntil(() => Shown("PanelVip(Clone)/ContentPage/PageInfo/scroll_menu/content/page0"), "the VIP window");
        // vipfactor.xml's three tiers fill one page; the player's tier 1 is unmasked.
        Assert.Equal(3, cs_main.getInstance.getVipMaxLv);
        Assert.Equal(3, Find("PanelVip(Clone)/ContentPage/PageInfo/scroll_menu/content/page0").transform.childCount);
        Assert.False(Find("PanelVip(Clone)/ContentPage/PageInfo").transform.Find("vip_black_mask_0").gameObject.activeSelf);
        Click("PanelVip(Clone)/ButtonClose");
    }

    [Fact]
    public void VipTopLevelIsAtLeastOne()
    {
        // The stand-in sends vipfactor.xml's tiers (VipWindowShowsTheTiersOfTheServer); a top level of none is taken as one.
        GuestLoginToLobby();
        Feed(new Pkt(RTSFlag.RTS_FC2C_SET_VIP_MAX_LEVEL).U32(0));
        Assert.Equal(1, cs_main.getInstance.getVipMaxLv);
    }

    [Fact]
    public void NewsOfAllAreasReachTheMarqueeAndOthersAreDropped()
    {
        using var net = NetCapture.LoginToLobby();
        StandInPacket ask = net.WaitForAction(22);
        Assert.Equal(1, ask.I32());
        using var heard = new Heard(NewsObs.Instance);
        int tempo = cs_player_self_data.getInstance.GetLocaleTempo();
        // u16 n, per item u64 expiry, u32 table, u8 game, u16 area, u32 account, u16 type, u32 A, u32 B, u16 length, text.
        Pkt News(Pkt p, int game, int area, int a, string text) { byte[] t = Encoding.UTF8.GetBytes(text); return p.I64(0).U32(0).U8(game).U16(area).U32(9).U16(1).U32((uint)a).U32(0).U16(t.Length).Bytes(t); }
        var pkt = new Pkt(RTSFlag.RTS_FC2C_UPDATE_NEWS).U16(4);
        News(pkt, 0, (int)PlayAreaID.MACHINE_JACKPOT, 0, "jackpot");
        News(pkt, 3, (int)PlayAreaID.MACHINE_JACKPOT, 0, "one game only");
        News(pkt, 0, 99, tempo + 1, "other tempo");
        News(pkt, 0, 99, tempo, "same tempo");
        Feed(pkt);
        var shown = heard.Notes.Where(n => n.Kind == (int)NotifyCode.NEWS_NEW_NOTIFY).Select(n => ((cs_news_content)n.Args[0]).news_param_str);
        Assert.Equal(new[] { "jackpot", "same tempo" }, shown);
    }
}
