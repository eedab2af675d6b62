// Stand-in of the game server: the activity windows: daily quest and quiz, lucky box, money rebound, marbles, big-win collect, time offer, boss fight, coin bank, daily and level bank, monthly card (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool ActivityRequest(StandInPacket p)
    {
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool ActivityAction(StandInPacket p, int type, int a, int b)
    {
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void ActivityLogin()
    {
    }
}
