using System;
using System.Linq;
using System.Text;
using TcpNet;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of entry, account and meta (the guest login itself is LoginJobTests'): each through the game's own
/// scene scripts, panels and cs_main's handlers, from the guest login against the stand-in server, or with the
/// server's part played on a NetCapture where a test needs answers the stand-in does not give.
/// </summary>
public class EntryJobTests
{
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
    public void LobbyOpensTheServersTablesAndItsFavourite()
    {
        GameTestKit.GuestLoginToLobby();
        // The lobby asks for the slot tables; the server's list opens the big card's machine.
        int slot = cs_xml_data.getInstance.XmlBigIconMachineList[0], bet = cs_xml_data.getInstance.getBetID(slot);
        GameTestKit.RunUntil(() => GameHost.IsClickable(GameTestKit.Find("ObjectBigMainTable(Clone)/ButtonIn")) && GMethod.CanJoin(3, bet), "the big table");
        var table = (SlotTableData)DatasManager.Get<GameTableDatas>().GetDataBySlotId(slot);

        // A machine added to the favourites (as a card's favourite button sends it) comes back in the server's list.
        cs_net_sender.getInstance.sendAddFavoriteGame(3, (uint)slot);
        cs_net_sender.getInstance.sendInquiryFavoriteGame();
        GameTestKit.RunUntil(() => table.IsFavorite, "the favourite");
        Assert.True(table.FavoriteSortID > 0);
    }

    [Fact]
    public void ANewAccountsFirstLoginMakesItsCharacter()
    {
        GameTestKit.GuestLoginToLobby();
        // The server's ENTER_PROC made the new character: its first lobby starts the new player's status count.
        Assert.True(PlayerPrefs.HasKey(cs_player_self_data.getInstance.full_show_info.accID.ToString()));
    }

    [Fact]
    public void SettingsSideBarTogglesTheSoundOpensContactAndCloses()
    {
        GameTestKit.GuestLoginToLobby();
        Assert.True(cs_main.getInstance.getCsAudioM.isOn);
        GameTestKit.Click("Content/ButtonSetting");
        GameTestKit.Click("SettingSelect");
        // Each kind of SideBarDef is filed under its own number: log out (10) shows outside a table.
        Assert.True(GameTestKit.Shown("Setting10"));
        GameTestKit.Click("Setting2");
        GameTestKit.Click("panel_webview(Clone)/button_close");
        Assert.False(GameTestKit.Shown("panel_webview(Clone)/button_close"));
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
    public void SideBarsLogOutAsksInWordsAndYesGoesBackToTheTitle()
    {
        GameTestKit.GuestLoginToLobby();
        GameTestKit.Click("Content/ButtonSetting");
        GameTestKit.Click("SettingSelect");
        GameTestKit.Click("Setting10");
        GameTestKit.RunUntil(() => GameTestKit.Shown("PanelMessageYesNo(Clone)/ButtonYes"), "the log out question");
        Assert.Equal("Log out now?", GameTestKit.Label("PanelMessageYesNo(Clone)/Content"));
        GameTestKit.Click("PanelMessageYesNo(Clone)/ButtonYes");
        GameTestKit.RunUntil(() => GameTestKit.Shown("Anywhere"), "the title screen");
    }

    [Fact]
    public void RenameIsOfferedOnceAndTheNextLoginShowsTheNewNameAndFace()
    {
        GameTestKit.GuestLoginToLobby();
        cs_player_self_data self = cs_player_self_data.getInstance;
        GameTestKit.RunUntil(() => self.CanRename, "the rename right");
        GameTestKit.Click("Content/ButtonPlayer");
        GameTestKit.Click("ObjectProfile(Clone)/ButtonRename");
        GameTestKit.RunUntil(() => GameTestKit.Shown("panel_rename(Clone)/input_name"), "the rename window");

        // An empty name and an emoji are refused in words and the window stays.
        GameHost.TypeText("panel_rename(Clone)/input_name", "  ");
        GameTestKit.Click("panel_rename(Clone)/button_ok");
        Assert.Equal("Please enter a name.", GameTestKit.Label("panel_rename(Clone)/label_error"));
        GameHost.TypeText("panel_rename(Clone)/input_name", "Lucky \U0001F600");
        GameTestKit.Click("panel_rename(Clone)/button_ok");
        Assert.Equal("A name cannot hold emoji or special symbols.", GameTestKit.Label("panel_rename(Clone)/label_error"));

        GameTestKit.Click("panel_rename(Clone)/button_face_right");
        GameHost.TypeText("panel_rename(Clone)/input_name", "Lucky Star");
        GameTestKit.Click("panel_rename(Clone)/button_ok");
        int face = self.full_show_info.profileImage;
        Assert.False(self.CanRename);
        Assert.False(GameTestKit.Shown("panel_rename(Clone)/input_name"));

        // The program starts again on this device and logs in as its guest again: the server kept the name and face;
        // the day reward not taken yet is the level's (2 here, as after four spins): its time_reward in level.xml.
        GameTestKit.Server.ById(self.full_show_info.accID).Level = 2;
        GameTestKit.GuestLoginToLobby(sameDevice: true);
        Assert.Equal("Lucky Star", self.full_show_info.nickname);
        Assert.Equal(face, self.full_show_info.profileImage);
        for (int i = 0; i < 4; i++) GameTestKit.Click("panel_day_reward(Clone)/level_1/button_item_" + i);
        GameTestKit.RunUntil(() => GameTestKit.Shown("panel_day_reward(Clone)/level_2/button_x"), "the reward summary");
        Assert.Equal("$ 2,000", GameTestKit.Label("level_2/Label_today_num"));
        GameTestKit.Run(30);
        Assert.False(self.CanRename);
    }

    [Fact]
    public void BindingAPhoneWithItsCodeLetsAPhoneLoginReachTheAccount()
    {
        // The phone choice shows in Taiwan; the web service prints the codes it sends in its log.
        StandInServer server = GameTestKit.Server;
        Action<string> log = server.Log;
        string code = null;
        server.Country = "TW";
        server.Log = line => { var m = System.Text.RegularExpressions.Regex.Match(line, "SMS code for \\d+: (\\d+)"); if (m.Success) code = m.Groups[1].Value; };
        try
        {
            GameTestKit.GuestLoginToLobby();
            cs_player_self_data self = cs_player_self_data.getInstance;
            uint acc = self.full_show_info.accID;
            string phone = "09" + (acc % 100000000).ToString("D8");
            GameTestKit.Click("Content/ButtonSetting");
            GameTestKit.Click("SettingSelect");
            GameTestKit.Click("Setting1");
            GameTestKit.Run(30); // the choices fade in
            GameTestKit.Click("PanelLoginType(Clone)/Options/SMS");
            // The phone window asks the web service to send a code to the number.
            void AskCode()
            {
                code = null;
                Assert.True(GameHost.TypeText("PhoneNumberInput/Label", phone));
                GameTestKit.Click("PanelPhoneLogin(Clone)/Options/Verify");
                GameTestKit.RunUntil(() => code != null && GameTestKit.Label("PanelPhoneLogin(Clone)/Options/Verify/Label") == Localization.Get("739"), "the SMS code");
            }
            AskCode();

            // A wrong code is refused and the window goes back to the number; the code field takes the right one.
            Assert.True(GameHost.TypeText("SMSCodeInput/Label", ((int.Parse(code) + 1) % 1000000).ToString("D6")));
            GameTestKit.Run(10); // the button takes one press in 0.3 s
            GameTestKit.Click("PanelPhoneLogin(Clone)/Options/Verify");
            GameTestKit.RunUntil(() => GameTestKit.Label("PanelPhoneLogin(Clone)/Options/Verify/Label") == Localization.Get("17"), "the refusal");
            Assert.False(self.IsSMSBound());
            GameTestKit.Click("PanelPhoneLogin(Clone)/SMSCodeInput/Collider");
            Assert.True(GameHost.TypeText("SMSCodeInput/Label", code));
            GameTestKit.Run(10);
            GameTestKit.Click("PanelPhoneLogin(Clone)/Options/Verify");
            GameTestKit.RunUntil(() => self.IsSMSBound(), "the bound phone");
            // The bind window closes, and Bind account now offers only Facebook.
            GameTestKit.RunUntil(() => !GameTestKit.Shown("PanelPhoneLogin(Clone)/Options/Verify"), "the bind window closed");
            GameTestKit.Click("Content/ButtonSetting");
            GameTestKit.Click("SettingSelect");
            GameTestKit.Click("Setting1");
            GameTestKit.Run(30);
            Assert.True(GameTestKit.Shown("PanelLoginType(Clone)/Options/Facebook"));
            Assert.False(GameTestKit.Shown("PanelLoginType(Clone)/Options/SMS"));

            // On another device the number logs in to the same account, which the bind choices know as bound.
            GameTestKit.Boot("_Login");
            GameTestKit.RunUntil(() => GameTestKit.Shown("Anywhere"), "the title screen");
            GameTestKit.Run(30);
            PlayerPrefs.SetInt("AgeConfirmed", 1);
            GameTestKit.Click("Anywhere");
            GameTestKit.Click("Options/SMS");
            AskCode();
            Assert.True(GameHost.TypeText("SMSCodeInput/Label", code));
            GameTestKit.Run(10);
            GameTestKit.Click("PanelPhoneLogin(Clone)/Options/Verify");
            GameTestKit.RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 90);
            self = cs_player_self_data.getInstance;
            Assert.Equal(acc, self.full_show_info.accID);
            Assert.True(self.IsSMSBound());
        }
        finally
        {
            server.Country = "US";
            server.Log = log;
        }
    }

    [Fact]
    public void ARefusedBindTokenIsShownToThePlayer()
    {
        GameTestKit.GuestLoginToLobby();
        // The stand-in always gives a token: a refusal (cAck 1) is the server's part played here.
        Assert.False(cs_main.getInstance.getCsMM.isWorkMsg());
        GameTestKit.Feed(new Pkt(RTSFlag.RTS_FC2C_GETBINDTOKEN).U8(1).I64(0));
        GameTestKit.RunUntil(() => cs_main.getInstance.getCsMM.isWorkMsg(), "the failure message");
        Assert.Equal(0, cs_player_self_data.getInstance.BindToken);
    }

    [Fact]
    public void ProfileShowsTheIdTheNextLevelTheAchievementsAndTheBagsCards()
    {
        GameTestKit.GuestLoginToLobby();
        uint acc = cs_player_self_data.getInstance.full_show_info.accID;
        // The stand-in account holds two of the data's item card.
        GameTestKit.Server.ById(acc).ItemCards.Add(new[] { 11, 1, 2 });
        GameTestKit.Click("Content/ButtonPlayer");
        GameTestKit.RunUntil(() => GameTestKit.Label("ObjectProfile(Clone)/LabelId") == GameTestKit.Server.ById(acc).Gid, "the profile id");

        // The level button shows the machines the next level unlocks (a rename hint, when given, comes first).
        if (GameTestKit.Shown("PanelMessageYes(Clone)/ButtonYes")) GameTestKit.Click("PanelMessageYes(Clone)/ButtonYes");
        GameTestKit.Click("ObjectProfile(Clone)/ButtonLevel");
        GameTestKit.RunUntil(() => GameTestKit.Shown("PanelMessageLevelUp(Clone)/GridUnlockSlot/ObjectLevelUpIcon(Clone)"), "the next level");
        GameTestKit.Click("PanelMessageLevelUp(Clone)/ButtonOk");

        GameTestKit.Click("Tabs/TabAchievement");
        GameTestKit.RunUntil(() => GameTestKit.Shown("ScrollViewAch/SourceKind(Clone)/ObjectAchIcon(Clone)"), "the achievements");
        // An achievement opens its detail, which closes.
        GameTestKit.Click("ScrollViewAch/SourceKind(Clone)/ObjectAchIcon(Clone)");
        GameTestKit.RunUntil(() => GameTestKit.Label("PanelMessageAchInfo(Clone)/LabelTitle") == GameTestKit.Label("ObjectAchIcon(Clone)/Label"), "its detail");
        GameTestKit.Click("PanelMessageAchInfo(Clone)/ButtonX");

        GameTestKit.Click("Tabs/TabBag");
        GameTestKit.RunUntil(() => cs_main.getInstance.itemCardListData.Count == 1, "the bag");
        Assert.Equal(2, cs_main.getInstance.itemCardListData[0].count);
        GameTestKit.Click("GridList/ObjectItemCard(Clone)/Button");
        GameTestKit.RunUntil(() => GameTestKit.Shown("ObjectBag(Clone)/CardInfo/ButtonUse"), "the card's info");
        GameTestKit.Click("ObjectBag(Clone)/CardInfo/ButtonUse");
        GameTestKit.RunUntil(() => cs_main.getInstance.itemCardListData[0].count == 1, "the used card");
        Assert.DoesNotContain(GameTestKit.Errors, e => e.Contains("Exception"));
    }

    [Fact]
    public void ProfileShowsTheExperienceOfTheLevelInWholePercent()
    {
        GameTestKit.GuestLoginToLobby();
        uint acc = cs_player_self_data.getInstance.full_show_info.accID;
        // 530 of level 1's 1,000 (level.xml: level 2 at exp 10, in hundreds) is 53%.
        GameTestKit.Server.ById(acc).Exp = 530;
        GameTestKit.Click("Content/ButtonPlayer");
        GameTestKit.RunUntil(() => GameTestKit.Label("ObjectProfile(Clone)/LabelId") == GameTestKit.Server.ById(acc).Gid, "the profile id");
        Assert.Equal("53%", GameTestKit.Label("ObjectProfile(Clone)/ButtonLevel/LabelExpPercent"));
    }

    [Fact]
    public void AvatarPickerShowsEveryFaceAndTheDataFramesAndTheServerConfirmsTheChoice()
    {
        GameTestKit.GuestLoginToLobby();
        GameTestKit.RunUntil(() => cs_player_self_data.getInstance.CanRename, "the rename right");
        AvaterDatas datas = DatasManager.Get<AvaterDatas>();
        Assert.True(datas.GetFrameData(1).IsAlive);
        var heard = new System.Collections.Generic.List<object[]>();
        PlayerDataRegister.Instance.Add(PlayerDataEvent.UpdateAvaterFrame_Event, heard.Add);
        try
        {
            GameTestKit.Click("Content/ButtonPlayer");
            GameTestKit.Click("ObjectProfile(Clone)/ButtonFace");
            // All 32 faces are on screen, in rows; the last one is the player's face.
            GameTestKit.Click("GridFace/FaceTemplate(Clone)#" + cs_rename_data.ICON_COUNT);
            Assert.Equal(cs_rename_data.ICON_COUNT - 1, cs_player_self_data.getInstance.full_show_info.profileImage);
            // The profile still offers Rename.
            Assert.True(GameTestKit.Shown("ObjectProfile(Clone)/ButtonRename"));
            GameTestKit.Click("GridFrame/ObjectAvaterFrame(Clone)/Button");
            GameTestKit.RunUntil(() => heard.Count > 0, "the chosen frame");
            Assert.Equal(new object[] { cs_player_self_data.getInstance.full_show_info.accID, 1 }, heard[0]);
            Assert.True(GameTestKit.Find("GridFrame/ObjectAvaterFrame(Clone)/Select").activeSelf);
            Assert.DoesNotContain(GameTestKit.Errors, e => e.Contains("Exception"));
        }
        finally { PlayerDataRegister.Instance.Remove(PlayerDataEvent.UpdateAvaterFrame_Event, heard.Add); }
    }

    [Fact]
    public void AFrameUnlockRaisesTheRedPoint()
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
