using System;
using System.Diagnostics;
using System.IO;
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
    static readonly Stopwatch s_Clock = new Stopwatch();
    const double Deadline = 90; // seconds for the whole job

    static void RunUntil(Func<bool> done, string what)
    {
        while (!done())
        {
            Assert.True(s_Clock.Elapsed.TotalSeconds < Deadline, "timed out waiting for " + what + "\n" + string.Join("\n", GameHost.ScreenLines()));
            PlayerLoopHost.RunFrame(1f / 30f);
            System.Threading.Thread.Sleep(1);
        }
    }

    static bool Shown(string nameOrPath)
    {
        GameObject go = GameHost.Find(nameOrPath);
        return go != null && GameHost.IsShown(go);
    }

    static void Click(string nameOrPath)
    {
        RunUntil(() => Shown(nameOrPath), nameOrPath);
        Assert.True(GameHost.Click(nameOrPath), "click " + nameOrPath);
        PlayerLoopHost.RunFrame(1f / 30f);
    }

    [Fact]
    public void GuestLoginGoesFromLoginToLobby()
    {
        string oldDir = Directory.GetCurrentDirectory();
        string dir = Path.Combine(Path.GetTempPath(), "login-job-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var server = new StandInServer(0, 0, StandInServer.FindDataDir()) { Log = line => { } };
        try
        {
            // A new player: empty saved data under a fresh working directory; the game's settings point at the stand-ins.
            Directory.SetCurrentDirectory(dir);
            server.Start();
            Environment.SetEnvironmentVariable("GAME_WEB_SERVICE_ROOT", "http://127.0.0.1:" + server.HttpPort + "/");
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.TcpPort.ToString());
            Assert.Equal("http://127.0.0.1:" + server.HttpPort + "/", GameConfig.LOCAL_WEB_SERVICE_ROOT);
            PlayerLoopHost.Reset();
            s_Clock.Restart();

            GameHost.Setup();
            GameHost.Start();
            Assert.Equal("_Login", SceneManager.GetActiveScene().name);

            // Tap to play once the intro has faded in: a new player is asked the age first.
            RunUntil(() => Shown("Anywhere"), "the title screen");
            PlayerLoopHost.RunFrames(30, 1f / 30f);
            Click("Anywhere");
            RunUntil(() => Shown("PanelAgeConfirm(Clone)/AgeInput/Label"), "the age question");
            Assert.True(GameHost.TypeText("AgeInput/Label", "30"));
            Click("PanelAgeConfirm(Clone)/Options/Confirm");
            Assert.Equal(1, PlayerPrefs.GetInt("AgeConfirmed", 0));

            // Tap again: the login choices; guest asks for a confirmation, then logs in.
            Click("Anywhere");
            Click("Options/Guest");
            Click("PanelMessageYesNo(Clone)/ButtonYes");

            RunUntil(() => cs_lobby_main.IsInstance, "the lobby");
            Assert.Equal("_Lobby", SceneManager.GetActiveScene().name);
            cs_player_self_data self = cs_player_self_data.getInstance;
            Assert.False(string.IsNullOrEmpty(self.full_show_info.nickname.Trim('\0')));
            Assert.Equal(StandInServer.StartingMoney, self.full_show_info.money);
            Assert.NotNull(GameHost.Find("PanelTopBar(Clone)"));
        }
        finally
        {
            Application.Quit();
            PlayerLoopHost.RunFrame();
            server.Stop();
            PlayerLoopHost.Reset();
            Directory.SetCurrentDirectory(oldDir);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}
