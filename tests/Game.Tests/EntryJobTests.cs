using System;
using System.Linq;
using System.Text;
using TcpNet;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of entry, account and meta (the guest login itself is LoginJobTests'): each through the game's own
/// scene scripts, panels and cs_main's handlers, with the server's part played on a NetCapture.
/// </summary>
public class EntryJobTests
{
    const int ActionItemCards = 65, ActionAvatar = 43;

    static Pkt Require(eValueAType type, int a, int b = 0) => new Pkt(RTSFlag.RTS_FC2C_REQUIRE).U16((int)type).I32(a).I32(b);

    static string Str(StandInPacket p, int index) => p.Strings()[index];

    /// <summary>The top bar's face opens the player's own profile; the server answers CLIENT_ACTION 10 with the info and ranking log.</summary>
    static void OpenOwnProfile(NetCapture cap, string nick, int level, double money)
    {
        uint acc = cs_player_self_data.getInstance.full_show_info.accID;
        cap.Clear();
        GameTestKit.Click("Content/ButtonPlayer");
        StandInPacket ask = cap.WaitForAction(10);
        Assert.Equal(((int)acc, 0), (ask.I32(), ask.I32())); // 0: the profile page's data
        byte[] u = Encoding.UTF8.GetBytes(acc.ToString()), n = Encoding.UTF8.GetBytes(nick);
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_PLAYERINFO).U8(0).U32(acc).U16(2).U16(u.Length).U16(n.Length).I32(0).I32(0).F64(0)
            .U16(level).U16(0).U32(0).F64(money).F64(0).U32(0).F64(money).F64(0).Zero(2 * 10).Zero(8 * 14).U8(0).U8(3).U16(0).Bytes(u).Bytes(n));
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_RANK_PLAYERINFO).U32(acc).I32(1).U16(1).U16(3).U32(10).U8(1));
        GameTestKit.RunUntil(() => GameTestKit.Label("ObjectProfile(Clone)/LabelName") == nick, "the profile");
    }

    [Fact]
    public void AgeGateBansAfterTwoUnderageAnswers()
    {
        GameTestKit.Boot("_Login");
        GameTestKit.RunUntil(() => GameTestKit.Shown("Anywhere"), "the title screen");
        GameTestKit.Run(30);
        GameTestKit.Click("Anywhere");
        GameTestKit.RunUntil(() => GameTestKit.Shown("PanelAgeConfirm(Clone)/AgeInput/Label"), "the age question");
        for (int i = 0; i < 2; i++)
        {
            Assert.True(GameHost.TypeText("AgeInput/Label", "12"));
            GameTestKit.Click("PanelAgeConfirm(Clone)/Options/Confirm");
        }
        Assert.False(GameTestKit.Shown("PanelAgeConfirm(Clone)/AgeInput"));
        Assert.Equal(0, PlayerPrefs.GetInt("AgeConfirmed", 0));
        Assert.True(GMethod.PlayerPrefsGetLong("AgeBanTime", 0) > DateTime.UtcNow.Ticks);
        // A tap while banned shows the ban again instead of the login choices.
        GameTestKit.Click("PanelAgeConfirm(Clone)/Options/Confirm");
        GameTestKit.Run(30);
        GameTestKit.Click("Anywhere");
        Assert.False(GameTestKit.Shown("Options/Guest"));
        Assert.False(GameTestKit.Shown("PanelAgeConfirm(Clone)/AgeInput"));
    }

    [Fact]
    public void LobbyOpensTheServersTablesWithTheirJackpotAndFavourite()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        // The lobby asks for the slot tables (update 1, game 3); the big tile stays closed until the server lists it.
        Assert.Contains(cap.Received, p => p.Cmd == (int)NET_CMD.CS_REQUEST_DESK_LIST && p.U8() == 1 && p.U8() == 3);
        int slot = cs_xml_data.getInstance.XmlBigIconMachineList[0], bet = cs_xml_data.getInstance.getBetID(slot);
        GameObject tile = GameTestKit.Find("ObjectBigMainTable(Clone)/ButtonIn");
        Assert.False(GameHost.IsClickable(tile));
        Assert.False(GMethod.CanJoin(3, bet));

        GameTestKit.Feed(new Pkt(RTSFlag.RTS_FC2C_UPDATE_GAMETABLE_LIST).U8(1).U8(3).U8(0).U8(0).U8(bet).U16(5).U32(0).U8(0)
            .U8(3).U16(bet).U8(1).U16(100).U8(2).U8(10).U16(1000).U8(0));
        GameTestKit.Run(2);
        Assert.True(GameHost.IsClickable(tile));
        Assert.True(GMethod.CanJoin(3, bet));

        var table = (SlotTableData)DatasManager.Get<GameTableDatas>().GetDataBySlotId(slot);
        GameTestKit.Feed(new Pkt(RTSFlag.RTS_FC2C_GET_MACHINE_JACKPOT_INFO).U8(slot).U8(0).U8(0).F64(4321000));
        Assert.Equal(4321000, table.Jackpot);
        GameTestKit.Feed(new Pkt(RTSFlag.RTS_FC2C_GETFAVORITEGAMEINFO).I32(1).U32(123456).U32(7).U32(3).U32((uint)slot));
        Assert.True(table.IsFavorite);
        Assert.Equal(7u, table.FavoriteSortID);
    }

    [Fact]
    public void NewCharacterIsGivenTheStarterOutfit()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        Assert.False(cs_main.getInstance.isNewChar);
        cap.Send(Require(eValueAType.ENTER_PROC, (int)eStatementState.UNITY));
        StandInPacket outfit = cap.WaitFor((int)NET_CMD.CS_FREE_FITTING_ROOM);
        Assert.True(cs_main.getInstance.isNewChar);
        int[] parts = Enumerable.Range(0, 20).Select(_ => outfit.U8()).ToArray();
        Assert.Equal(new[] { 0, 18, 4, 4, 5, 0, 0, 0, 18, 18, 22, 0, 0, 0, 0, 2, 0, 0, 0, 2 }, parts);
    }

    [Fact]
    public void SettingsSideBarTogglesTheSoundAndCloses()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        Assert.True(cs_main.getInstance.getCsAudioM.isOn);
        GameTestKit.Click("Content/ButtonSetting");
        GameTestKit.Click("SettingSelect");
        GameTestKit.Click("Setting8");
        Assert.False(cs_main.getInstance.getCsAudioM.isOn);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", -1));
        GameTestKit.Click("Setting8");
        Assert.True(cs_main.getInstance.getCsAudioM.isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound", -1));
        // A press outside the menu closes it.
        Assert.True(GameTestKit.Shown("PanelSideBar(Clone)/MoveBackArea"));
        UICamera.Notify(GameTestKit.Find("PanelSideBar(Clone)/MoveBackArea"), "OnPress", true);
        GameTestKit.Run(30);
        Assert.False(GameTestKit.Shown("PanelSideBar(Clone)/MoveBackArea"));
    }

    [Fact]
    public void RenameFromTheProfileSendsTheNewNameAndFaceOnce()
    {
        using NetCapture cap = NetCapture.LoginToLobby(nick: "Guest1");
        cs_player_self_data self = cs_player_self_data.getInstance;
        OpenOwnProfile(cap, "Guest1", 1, 1000000);
        Assert.False(GameTestKit.Shown("ObjectProfile(Clone)/ButtonRename"));
        // The server grants a rename; the profile shown next offers it.
        cap.Send(Require(eValueAType.UPDATE_RENAME_STATE, 0));
        GameTestKit.RunUntil(() => self.CanRename, "the rename right");
        GameTestKit.Click("PanelPlayerInfo(Clone)/ButtonBack");
        OpenOwnProfile(cap, "Guest1", 1, 1000000);
        GameTestKit.Click("ObjectProfile(Clone)/ButtonRename");
        GameTestKit.RunUntil(() => GameTestKit.Shown("panel_rename(Clone)/input_name"), "the rename window");
        Assert.Equal("Guest1", GameTestKit.Find("panel_rename(Clone)/input_name").GetComponent<UIInput>().value);

        // An empty name is refused and the window stays.
        GameHost.TypeText("panel_rename(Clone)/input_name", "  ");
        GameTestKit.Click("panel_rename(Clone)/button_ok");
        Assert.NotEqual("", GameTestKit.Label("panel_rename(Clone)/label_error"));
        Assert.True(GameTestKit.Shown("panel_rename(Clone)/input_name"));

        GameTestKit.Click("panel_rename(Clone)/button_face_right");
        GameHost.TypeText("panel_rename(Clone)/input_name", "Lucky Star");
        GameTestKit.Click("panel_rename(Clone)/button_ok");
        StandInPacket name = cap.WaitFor((int)NET_CMD.CS_STRING_COMMAND_REQUEST);
        Assert.Equal(2, name.I16());
        name.I32();
        Assert.Equal("Lucky Star", Str(name, 0));
        StandInPacket face = cap.WaitForAction(ActionAvatar);
        Assert.Equal(1, face.I32());
        Assert.Equal("Lucky Star", self.full_show_info.nickname);
        Assert.False(self.CanRename);
        Assert.False(GameTestKit.Shown("panel_rename(Clone)/input_name"));
    }

    [Fact]
    public void BindingAsksForABindTokenThenSignsInOrShowsTheFailure()
    {
        using NetCapture cap = NetCapture.LoginToLobby();
        cs_player_self_data self = cs_player_self_data.getInstance;
        GameTestKit.Click("Content/ButtonSetting");
        GameTestKit.Click("SettingSelect");
        GameTestKit.Click("Setting1");
        GameTestKit.Click("PanelLoginType(Clone)/Options/Facebook");
        cap.WaitFor((int)NET_CMD.CS_GET_BIND_TOKEN);
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_GETBINDTOKEN).U8(0).I64(987654321));
        GameTestKit.RunUntil(() => self.BindToken == 987654321, "the bind token");
        Assert.False(self.IsFacebookBound());

        // The server's account data then names the bound Facebook account.
        byte[] fb = Encoding.UTF8.GetBytes("fb-42");
        GameTestKit.Feed(new Pkt(RTSFlag.RTS_FC2C_ACCBINDDATA).I64(123456).U16(5).U16(fb.Length).Bytes(fb).Zero(2 * 4));
        Assert.True(self.IsFacebookBound());

        // A refused token request is shown to the player.
        Assert.False(cs_main.getInstance.getCsMM.isWorkMsg());
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_GETBINDTOKEN).U8(1).I64(0));
        GameTestKit.RunUntil(() => cs_main.getInstance.getCsMM.isWorkMsg(), "the failure message");
        Assert.Equal(987654321, self.BindToken);
    }

    [Fact]
    public void ProfileShowsThePlayersInfoAndTheBagItsItemCards()
    {
        using NetCapture cap = NetCapture.LoginToLobby(nick: "Tester");
        OpenOwnProfile(cap, "Tester", 7, 12345);
        Assert.Equal("7", GameTestKit.Label("ObjectProfile(Clone)/ButtonLevel/LabelLevel"));
        Assert.Equal("12,345", GameTestKit.Label("ObjectProfile(Clone)/LabelCoin"));

        cap.Clear();
        GameTestKit.Click("Tabs/TabBag");
        cap.WaitForAction(ActionItemCards);
        cap.Send(new Pkt(RTSFlag.RTS_FC2C_GETITEMCARDLIST).U8(2).U32(11).U16(1).U16(3).U8(0).U32(12).U16(1).U16(1).U8(1));
        GameTestKit.RunUntil(() => GameTestKit.Shown("ObjectBag(Clone)/GridList"), "the bag");
        Assert.Equal(new[] { 11u, 12u }, cs_main.getInstance.itemCardListData.Select(c => c.ID));
        var cards = GameTestKit.Find("ObjectBag(Clone)/GridList").GetComponentsInChildren<ObjectItemCard>();
        Assert.Equal(2, cards.Count(c => c.SpriteIcon.gameObject.activeSelf));
        Assert.Equal("3", cards[0].LabelCount.text);
        Assert.False(cards[1].LabelCount.transform.parent.gameObject.activeSelf); // a single card shows no count
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f, 1f), cards[1].SpriteIcon.color);  // a timed-out card is greyed
    }

    [Fact]
    public void AvatarFramesComeWithTheLoginAndAnUnlockRaisesTheRedPoint()
    {
        // The one frame of the shipped data, locked.
        Pkt frames = new Pkt(RTSFlag.RTS_FC2C_AVATER_FRAME_DATAS).U16(1).U16(1).U8(1).U32(0).U8(0);
        using NetCapture cap = NetCapture.LoginToLobby(avaterFrames: frames);
        AvaterDatas datas = DatasManager.Get<AvaterDatas>();
        Assert.False(datas.GetFrameData(1).IsAlive);
        Assert.Equal(10001, datas.GetFrameData(1).SortId);
        Assert.Equal(0, PlayerPrefs.GetInt("GetNewAvaterFrame", 0));

        cap.Send(new Pkt(RTSFlag.RTS_FC2C_AVATER_FRAME_DATAS_UPDATE).U16(1).U8(0).U32(3600));
        GameTestKit.RunUntil(() => datas.GetFrameData(1).IsAlive, "the unlocked frame");
        Assert.Equal(1, PlayerPrefs.GetInt("GetNewAvaterFrame", 0));
        Assert.Equal(1, datas.GetFrameList().Single().SortId);
    }

    [Fact]
    public void PushRegistrationIsSentFromAPhone()
    {
        RuntimePlatform platform = PlayerLoopHost.Platform;
        try
        {
            PlayerLoopHost.Platform = RuntimePlatform.Android;
            using NetCapture cap = NetCapture.LoginToLobby();
            StandInPacket bind = cap.WaitFor((int)NET_CMD.CS_BIND_TW_STORAGE_ID2AccID);
            Assert.Equal(1, bind.I16()); // push on: PushReceive defaults to 1
            bind.Pos += 12;
            string[] s = bind.Strings();
            Assert.Equal("na", s[0]);          // no device token yet
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, s[1]);
            Assert.Equal("mlv_not_chinese", s[2]);
            Assert.Equal(1, PlayerPrefs.GetInt("PushReceive", -1));
        }
        finally { PlayerLoopHost.Platform = platform; }
    }
}
