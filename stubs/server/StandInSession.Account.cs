// Stand-in of the game server: the account and profile jobs: phone login steps, binding, rename, avatar and frames, achievements, bag, new character (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    // REQUIRE types (eValueAType) of this job: the first scene of a new character (valueA eStatementState.UNITY), the
    // right to rename, and the answer to an avatar frame choice (valueA the frame, valueB 0 = done, 1 = refused).
    private const int RequireEnterProc = 5, EnterProcUnity = 31, RequireRename = 24, RequireSelectFrame = 57;
    // String action of the rename window (cs_lobby_main.RenamePostProcess): 2 = the new name.
    private const int StringActionName = 2;
    // CLIENT_ACTION types: 43 = the profile picture (valueA), 65 = the bag (valueA 0 the list, 1 a card's info, 2 use,
    // 3 throw away; valueB the card), valueB 1 of 10 = a player's achievements (DATA_TYPE.ACH).
    private const int ActionProfileImage = 43, ActionItemCards = 65, PlayerInfoAchievements = 1;
    private const int ItemCardList = 0, ItemCardInfo = 1, ItemCardUse = 2, ItemCardThrow = 3;

    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool AccountRequest(StandInPacket p)
    {
        switch (p.Cmd)
        {
            case (int)NET_CMD.CS_GET_BIND_TOKEN:
                // A new token for each bind; the web service's bind commands would name it.
                _account.BindToken = ((ulong)(uint)_random.Next() << 32) | (uint)_random.Next();
                Send(new StandInReply(RTSFlag.RTS_FC2C_GETBINDTOKEN).U8(0).U64(_account.BindToken));
                return true;
            case (int)NET_CMD.CS_STRING_COMMAND_REQUEST:
            {
                // i16 type, then the name as a string of the table; an account renames once.
                if (p.I16() != StringActionName || _account.Renamed) return false;
                p.I32();
                string name = p.Strings()[0].Trim();
                if (name.Length == 0) return false;
                Log(string.Format("rename \"{0}\" to \"{1}\"", _account.Name, name));
                _account.Name = name;
                _account.Renamed = true;
                return true;
            }
            case (int)NET_CMD.CS_GET_GID:
            {
                // u32 account, u32 key the answer carries back.
                StandInAccount a = _server.ById((uint)p.I32());
                if (a == null) return false;
                byte[] gid = Encoding.UTF8.GetBytes(a.Gid);
                Send(new StandInReply(RTSFlag.RTS_FC2C_GID).U32(a.Id).U32((uint)p.I32()).U16(gid.Length).Bytes(gid));
                return true;
            }
        }
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool AccountAction(StandInPacket p, int type, int a, int b)
    {
        if (type == ActionProfileImage)
        {
            _account.Face = a;
            return true;
        }
        if (type == ActionPlayerInfo && b == PlayerInfoAchievements && _server.ById((uint)a) != null)
        {
            // Every achievement id present, none done.
            Send(new StandInReply(RTSFlag.RTS_FC2C_ACHIEVEMENTDATA).U32(_netId).U32((uint)a).U8(0)
                .U16(_server.AchievementWords).Zero(4 * _server.AchievementWords));
            return true;
        }
        if (type == ActionAvaterFrames && a == 0)
        {
            // The frames of the data: u16 id, u8 locked, u32 seconds left (0: for good); then u8 a new one to show.
            StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_AVATER_FRAME_DATAS).U16(_server.AvaterFrames.Count);
            foreach (XElement row in _server.AvaterFrames)
                r.U16(StandInServer.Int(row, "id")).U8(_account.AvaterFrames.Contains(StandInServer.Int(row, "id")) ? 0 : 1).U32(0);
            Send(r.U8(0));
            return true;
        }
        if (type == ActionAvaterFrames && a == 1)
        {
            bool owned = _account.AvaterFrames.Contains(b);
            if (owned) _account.AvaterFrame = b;
            Send(Require(RequireSelectFrame, b, owned ? 0 : 1));
            return true;
        }
        if (type == ActionItemCards)
            return ItemCards(a, b);
        return false;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void AccountLogin()
    {
        // A new account's first login makes its character; a name not changed yet may be changed.
        if (!_account.Entered) Send(Require(RequireEnterProc, EnterProcUnity, 0));
        _account.Entered = true;
        if (!_account.Renamed) Send(Require(RequireRename, 0, 0));
    }

    /// <summary>The web service bound something to this account: a session of it gets the bind data again.</summary>
    public void BindDataChanged(StandInAccount a)
    {
        if (_account == a) Send(AccountBinding());
    }

    private static StandInReply Require(int type, int a, int b)
    {
        return new StandInReply(RTSFlag.RTS_FC2C_REQUIRE).U16(type).I32(a).I32(b);
    }

    /// <summary>The bag: the list (u8 count; u32 id, u16 card, u16 count, u8 timed out), a card's info, use, throw away.</summary>
    private bool ItemCards(int op, int id)
    {
        List<int[]> cards = _account.ItemCards;
        lock (cards)
        {
            int[] card = cards.FirstOrDefault(c => c[0] == id);
            if (op != ItemCardList && card == null) return false;
            if (op == ItemCardInfo)
            {
                // u32 id, u16 card, u16 count, u8 timed out, u32 lifetime (itemcard.xml life_limited), u8 rewards.
                XElement row = _server.ItemCards.FirstOrDefault(r => StandInServer.Int(r, "id") == card[1]);
                Send(new StandInReply(RTSFlag.RTS_FC2C_GETITEMCARDINFO).U32((uint)card[0]).U16(card[1]).U16(card[2]).U8(0)
                    .U32((uint)Math.Max(0, row == null ? 0 : StandInServer.Int(row, "life_limited"))).U8(0));
                return true;
            }
            if (op == ItemCardUse)
                // The card takes the player to its game (the client does that); it pays no reward here.
                Send(new StandInReply(RTSFlag.RTS_FC2C_GETITEMUSERESULT).U32((uint)card[0]).U8(0));
            if ((op == ItemCardUse && --card[2] <= 0) || op == ItemCardThrow)
                cards.Remove(card);
            else if (op != ItemCardList && op != ItemCardUse)
                return false;
            StandInReply list = new StandInReply(RTSFlag.RTS_FC2C_GETITEMCARDLIST).U8(cards.Count);
            foreach (int[] c in cards) list.U32((uint)c[0]).U16(c[1]).U16(c[2]).U8(0);
            Send(list);
            return true;
        }
    }
}
