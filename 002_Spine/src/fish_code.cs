/// <summary>
/// Sub-command ids written after the server type in the game control packets of the table games,
/// the mahjong bingo control, the monopoly actions and the gift head.
/// </summary>
public class fish_code
{
    /// <summary>
    /// protocol_game and protocol_game_mjbingo each nest a class named fish_game_type_client_to_gs,
    /// so callers tell the two sets apart only by the outer class.
    /// </summary>
    public class protocol_game
    {
        /// <summary>
        /// All these games share one numbering: BJ 1–3, FISH 4–7, MARIO 8–24, PACHISLOT 25–27 and
        /// MONO 28. Every id is therefore unique within this class, and the next free value is 29.
        /// Changing a value changes the id written into the packet.
        /// </summary>
        public class fish_game_type_client_to_gs
        {
            public const int BJ_CS_ACTION = 1;
            public const int BJ_CS_REBET = 2;
            public const int BJ_CS_GM = 3;

            public const int FISH_CS_TRY_DEAL = 4;
            public const int FISH_CS_ACTION = 5;
            public const int FISH_CS_BET = 6;
            public const int FISH_CS_EXCHANGE = 7;

            public const int MARIO_CS_INIT = 8;
            public const int MARIO_CS_SIT_DOWN = 9;
            public const int MARIO_CS_STANDUP = 10;
            public const int MARIO_CS_SPIN = 11;
            public const int MARIO_CS_SPIN_MARIO3 = 12;
            public const int MARIO_CS_MARIO3_GAMBLE = 13;
            public const int MARIO_CS_MARIO3_FREE_LIGHT_END = 14;
            public const int MARIO_CS_MARIO3_GET_TRAIN_AWARD_NEXT = 15;
            public const int MARIO_CS_MARIO3_SPIN_START = 16;
            public const int MARIO_CS_MARIO3_CHECK_WIN = 17;
            public const int MARIO_CS_SPIN_END = 18;
            public const int MARIO_CS_GAMBLE_OPEN = 19;
            public const int MARIO_CS_GAMBLE_SELECT = 20;
            public const int MARIO_CS_GAMBLE_GET = 21;
            public const int MARIO_CS_GAMBLE_END = 22;
            public const int MARIO_CS_BIG_WIN_END = 23;
            public const int MARIO_CS_BUY_BET = 24;

            public const int PACHISLOT_CS_ACTION = 25;
            public const int PACHISLOT_CS_STANDUP = 26;
            public const int PACHISLOT_CS_SPIN = 27;

            public const int MONO_ACTION = 28;
        }
    }

    /// <summary>
    /// Mahjong bingo sub-commands. Join (2) and exit (3) are sent as bare numbers by their callers,
    /// so those two values stay free here.
    /// </summary>
    public class protocol_game_mjbingo
    {
        public class fish_game_type_client_to_gs
        {
            /// <summary>
            /// Values 1 and 4–7 here overlap those in protocol_game, so the same number means a
            /// different command depending on which set the caller writes it under.
            /// </summary>
            public const int MSG_MJBINGO_OPEN = 1;
            public const int MJB_SPIN = 4;
            public const int MJB_CS_SPIN_END = 5;
            public const int MSG_DEV_SRH = 6;
            public const int MSG_MJBINGO_NEXT = 7;
        }
    }

    /// <summary>
    /// These commands are numbered 1–10 on their own, overlapping both game sets above. MONO_ACTION
    /// (28) is a separate id in protocol_game.
    /// </summary>
    public class cmd_monopoly_client_to_gs
    {
        public const int CMD_CLIENT_ROLLDICE = 1;
        public const int CMD_CLIENT_BUILD = 2;
        public const int CMD_CLIENT_SELL = 3;
        public const int CMD_CLIENT_SELMAP = 4;
        public const int CMD_CLIENT_AUTOPLAY = 5;
        public const int CMD_CLIENT_OPEN_CHEST = 6;
        public const int CMD_CLIENT_GET_ORDER = 7;
        public const int CMD_CLIENT_USE_CARD = 8;
        public const int CMD_CLIENT_REPLAY = 9;
        public const int CMD_CLIENT_OPENEND = 10;
    }

    /// <summary>
    /// The gift sub-commands 1–5 are another independent numbering that repeats values used by the
    /// other classes.
    /// </summary>
    public class protocol_gift
    {
        public const int MSG_FG_GIFT_QUERY = 1;
        public const int MSG_FG_GIFT_SEND = 2;
        public const int MSG_FG_GIFT_HANDLE = 3;
        public const int MSG_FG_GIFT_HANDLE_BATCH = 4;
        public const int MSG_FG_GIFT_ACCEPT_ALL = 5;
    }
}
