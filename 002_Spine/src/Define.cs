/// <summary>
/// Ids used by cs_main's item card, jackpot, binding and activity handlers. A subject event code is
/// the notify kind its listening window handles, or else a code of its own (4000 and up).
/// </summary>
public class Define
{
    // Message ids of cs_g_message_manager.addMessage.
    public class FunType
    {
        public const int FUN_MESSAGE_YN_NORMAL = (int)MessageId.NoCoinsPanel;
        public const int FUN_GM_MESSAGE = 4;
        public const int FUN_GETCOINTOWIINBACK = (int)MessageId.coinsToWinBack;
        public const int FUN_UNIONSBATTLE = (int)MessageId.unionsbattle_pickinfo;
    }

    // First entry of a cs_ngui_message_0 content: 1 string id of the string table, 2 plain text.
    public enum MsgMsgType
    {
        MSG_1POP = 1,
        MSG_2POP_YN = 2,
    }

    public class CommonSubjectEvent
    {
        public const int CMN_DATERANK_DISABLE = 4000;
        public const int JACKPOT_FIRE_EFFECT_OPEN = 4001;
        public const int ITEMCARD_MYCARD_REFRESH = 4002;
        public const int NGUI_PANEL_INFO_SETVALUE = CommonSubject.NotifyKind_OnReturnBaseInfo;
        public const int CMN_DAILY_REWARD_DATA = CommonSubject.NotifyKind_ShowDayReward;
    }

    public class GameStateSubjectEvent
    {
        // The buy-in's notice of too little money (cs_main.onOpenBuyIn, no args): the idle every slot menu reads without
        // args (the video slot's CHANGE_GAMESTATE + GAME_START), which gives the menu back and switches auto spin off.
        public const int M20X_0003 = GameStateSubject.NotifyKind_Idle;
        public const int M20X_0014 = 4021;
    }

    public class LobbyTableSubjectEvent
    {
        public const int CAN_ENTER_THE_TABLE = 4040;
        // The lobby cards' pools: Monopoly's (type, value) and the fish hunter's (value), read by GameTableDatas.
        public const int LOBBY_JACKPOT_UPDATE = LobbyTableSubject.NotifyKind_MonopolyJP;
        public const int LOBBY_FREE_UPDATE = LobbyTableSubject.NotifyKind_FishHunterJP;
    }

    public class LoginSubjectEvent
    {
        public const int GET_BINDING_TOKEN_SUCESS = LoginSubject.NotifyKind_ReceivedBindToken;
    }

    public class PlayInfoSubjectEvent
    {
        public const int JACKPOT_COINS_UPDATE = PlayInfoSubject.NotifyKind_SetJackpot;
        public const int SHOW_COIN_REWARD = 4061;
    }

    public class CollectBonusSubjectEvent
    {
        public const int GET_BONUS = CollectBonusSubject.NotifyKind_CoinEffect;
    }

    // Activity numbers of ActivityManager (17 union battle ranking, 18 beginner login bonus);
    // battle royale and the lucky star have no activity page of their own.
    public enum Activity_id
    {
        UNIONSBATTLE = 17,
        LOGIN_BONUS = 18,
        BATTLE_ROYALE = 20,
        TOURNAMENT_LUCKY_STAR = 22,
    }

    // Game ids of the jackpot updates (RTS_FC2C_UPDATEJACKPOTCOINS): the lobby asks for the slot pool (3), Monopoly's
    // two pools (18, themes 1 and 2) and the fish hunter's (21) (cs_lobby_main.FixedUpdate).
    public enum currency_exchange_from_web_game_type
    {
        LOUNGE = DefGameID.MONOPOLY,
        FREE_WHEEL = DefGameID.FISHHUNTER,
        MEGA888_SLOT = DefGameID.SLOT,
        SUPER_ACE_SLOT = 4,
        PLAYGO_JACKPOT_SLOT = 5,
        PLAYGO_SUPERACE_SLOT = 6,
        SUPER_EIGHT_SLOT = 7,
        SUPER_TEN_SLOT = 8,
        VOLCANO_TSUNAMI_SLOT = 9,
        UNCHARTED_SEAS_SLOT = 10,
    }

    // Bet id of the first Super Ace theme; theme n has SuperAce_BET_00_1 + n.
    public enum SuperACEBetID
    {
        SuperAce_BET_00_1 = 50000,
    }

    public class TableFunctionSubject
    {
        // Keys of cs_game_control.isAutoSpinSkip filled from the player's ex-flags.
        public enum TableID
        {
            MEGA = 1,
            FREE_WHEEL = 4,
            CLASSIC_SLOT = 5,
            MEGAJACKPOT_SLOT = 6,
            SuperEight_SLOT = 11,
            SuperTen_SLOT = 12,
            PlAYGO_MEGAJACKPOT_SLOT = 13,
            PlAYGO_SUPERACE_SLOT = 14,
            SUPERACE_SLOT = 15,
            VolcanoTsunami_SLOT = 17,
            UnchartedSeas_SLOT = 18,
            NEW_SLOT = 20,
        }
    }
}
