// Stand-in of the game server: the running activities and the login-time bonuses: collect bonus, daily reward, login bonus, wheels, free spins (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool EventRequest(StandInPacket p)
    {
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool EventAction(StandInPacket p, int type, int a, int b)
    {
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void EventLogin()
    {
        Send(ActivityInfo());
    }

    /// <summary>
    /// The running activities (cs_main.OnGetActivityInfo): i32 count, then per activity i32 id, u8 shown,
    /// u8 kind (not read by the client: the side-bar category type), i32 red dots. Each of activity.xml runs.
    /// </summary>
    private StandInReply ActivityInfo()
    {
        StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_GETACTIVITYINFO).I32(_server.Activities.Count);
        foreach (XElement row in _server.Activities)
            r.I32(StandInServer.Int(row, "id")).U8(1).U8(StandInServer.Int(row, "side_category_type")).I32(0);
        return r;
    }
}
