// Stand-in of the game server and of the account and patch web service: the command line start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

/// <summary>
/// Takes ports from the environment, lets command-line flags override them, starts StandInServer
/// and blocks until Ctrl+C or process exit, then stops it.
/// </summary>
public static class Program
{
    private const string Usage = "usage: Server [--http-port N] [--tcp-port N] [--data DIR] [--country CC] [--activities ID,ID,...]\n" +
        "  defaults: the port of GAME_WEB_SERVICE_ROOT (18080), GAME_SERVER_PORT (17401), 002_Spine/Data above\n" +
        "  the working directory, US, every activity of activity.xml running; port 0 picks a free port.\n" +
        "  Runs until stopped (Ctrl+C).";

    public static int Main(string[] args)
    {
        Uri root;
        int httpPort = Uri.TryCreate(Environment.GetEnvironmentVariable("GAME_WEB_SERVICE_ROOT"), UriKind.Absolute, out root) ? root.Port : 18080;
        int tcpPort;
        if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out tcpPort)) tcpPort = 17401;
        string dataDir = null, country = "US";
        HashSet<int> activities = null;
        for (int i = 0; i < args.Length; i++)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            switch (args[i])
            {
                case "--http-port": httpPort = int.Parse(value); i++; break;
                case "--tcp-port": tcpPort = int.Parse(value); i++; break;
                case "--data": dataDir = value; i++; break;
                case "--country": country = value; i++; break;
                case "--activities": activities = new HashSet<int>(value.Split(',').Select(int.Parse)); i++; break;
                // An unknown flag prints the usage and exits with 2; --help or -h exits with 0.
                default: Console.WriteLine(Usage); return args[i] == "--help" || args[i] == "-h" ? 0 : 2;
            }
        }

        StandInServer server = new StandInServer(httpPort, tcpPort, dataDir ?? StandInServer.FindDataDir());
        server.Country = country;
        server.RunningActivities = activities;
        server.Start();
        ManualResetEventSlim stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
        stop.Wait();
        server.Stop();
        return 0;
    }
}
