// Stand-in of the game server: the account and profile jobs: phone login steps, binding, rename, avatar and frames, achievements, bag, new character (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool AccountRequest(StandInPacket p)
    {
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool AccountAction(StandInPacket p, int type, int a, int b)
    {
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void AccountLogin()
    {
    }
}
