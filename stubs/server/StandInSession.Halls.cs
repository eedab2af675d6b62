// Stand-in of the game server: scratch cards, bingo, blackjack and horse betting (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool HallRequest(StandInPacket p)
    {
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool HallAction(StandInPacket p, int type, int a, int b)
    {
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void HallLogin()
    {
    }
}
