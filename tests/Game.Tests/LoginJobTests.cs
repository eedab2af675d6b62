using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Tests that drive the engine's player loop; they share its static state, so they run one at a time.</summary>
[CollectionDefinition("PlayerLoop", DisableParallelization = true)]
public class PlayerLoopCollection { }

/// <summary>
/// The login job through the game's own code: the host's scene table and frame loop, the real cs_web_service and
/// cs_net_agent against the stand-in servers on 127.0.0.1; a new player taps to play, confirms the age, picks guest,
/// confirms, and reaches the lobby.
/// </summary>
[Collection("PlayerLoop")]
public class LoginJobTests
{
    [Fact]
    public void GuestLoginGoesFromLoginToLobby()
    {
        // A new player: empty saved data in a fresh working folder; the game's settings point at the stand-ins.
        StandInServer server = GameTestKit.Server;
        Assert.Equal("http://127.0.0.1:" + server.HttpPort + "/", GameConfig.LOCAL_WEB_SERVICE_ROOT);
        GameTestKit.Boot("_Login");
        Assert.Equal("_Login", SceneManager.GetActiveScene().name);

        // Tap to play once the intro has faded in: a new player is asked the age first.
        GameTestKit.RunUntil(() => GameTestKit.Shown("Anywhere"), "the title screen");
        GameTestKit.Run(30);
        GameTestKit.Click("Anywhere");
        GameTestKit.RunUntil(() => GameTestKit.Shown("PanelAgeConfirm(Clone)/AgeInput/Label"), "the age question");
        Assert.True(GameHost.TypeText("AgeInput/Label", "30"));
        GameTestKit.Click("PanelAgeConfirm(Clone)/Options/Confirm");
        Assert.Equal(1, PlayerPrefs.GetInt("AgeConfirmed", 0));

        // Tap again: the login choices; guest asks for a confirmation, then logs in.
        GameTestKit.Click("Anywhere");
        GameTestKit.Click("Options/Guest");
        GameTestKit.Click("PanelMessageYesNo(Clone)/ButtonYes");

        GameTestKit.RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 90);
        Assert.Equal("_Lobby", SceneManager.GetActiveScene().name);
        cs_player_self_data self = cs_player_self_data.getInstance;
        Assert.False(string.IsNullOrEmpty(self.full_show_info.nickname.Trim('\0')));
        Assert.Equal(StandInServer.StartingMoney, self.full_show_info.money);
        Assert.NotNull(GameHost.Find("PanelTopBar(Clone)"));
    }

    [Fact]
    public void PhoneLoginWithTheSmsCodeReachesTheLobby()
    {
        // The phone choice shows in Taiwan; the web service prints the code it sends in its log.
        StandInServer server = GameTestKit.Server;
        Action<string> log = server.Log;
        string code = null;
        server.Country = "TW";
        server.Log = line => { var m = System.Text.RegularExpressions.Regex.Match(line, "SMS code for 0912345678: (\\d+)"); if (m.Success) code = m.Groups[1].Value; };
        try
        {
            GameTestKit.Boot("_Login");
            GameTestKit.RunUntil(() => GameTestKit.Shown("Anywhere"), "the title screen");
            GameTestKit.Run(30);
            PlayerPrefs.SetInt("AgeConfirmed", 1);
            GameTestKit.Click("Anywhere");
            GameTestKit.Click("Options/SMS");
            Assert.True(GameHost.TypeText("PhoneNumberInput/Label", "0912345678"));
            GameTestKit.Click("PanelPhoneLogin(Clone)/Options/Verify");
            GameTestKit.RunUntil(() => code != null && GameTestKit.Label("PanelPhoneLogin(Clone)/Options/Verify/Label") == Localization.Get("739"), "the SMS code");
            Assert.True(GameHost.TypeText("SMSCodeInput/Label", code));
            GameTestKit.Run(10); // the button takes one press in 0.3 s
            GameTestKit.Click("PanelPhoneLogin(Clone)/Options/Verify");
            GameTestKit.RunUntil(() => cs_lobby_main.IsInstance, "the lobby", 90);
            Assert.Equal(LoginType.PhoneLogin, cs_player_self_data.getInstance.WebType);
            Assert.Equal("0912345678", PlayerPrefs.GetString("PhoneNumber", ""));
        }
        finally
        {
            server.Country = "US";
            server.Log = log;
        }
    }
}
