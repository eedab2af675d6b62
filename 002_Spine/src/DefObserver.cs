/// <summary>
/// Codes of the tournament lobby: tournament and lobby table notices, and the lobby window notices.
/// </summary>
public class DefObserver
{
    public class NOTIFY_KIND
    {
        /// <summary>
        /// The first five codes alias TournamentSubject, LobbyTableSubject and LobbyTableObs
        /// values, so each is meaningful only on its own subject.
        /// </summary>
        public const int TOURNAMENT_ALL_INFO = TournamentSubject.NotifyKind_UpdateInfo;
        public const int TOURNAMENK_AREA_PDATE_RANK = TournamentSubject.NotifyKind_UpdateRank;
        public const int TOURNAMENT_RANKINNG = TournamentSubject.NotifyKind_UpdateOverRall;
        public const int UPDATE_BUTTON_PROCESS = LobbyTableSubject.NotifyKind_Progress;
        public const int DOWNLOAD_FINISH = LobbyTableObs.event_type.FINISH_DOWNLOAD_ADD_GAME;
        /// <summary>
        /// From here on the codes are plain literals, counting from 4517 up to 4522, and the count
        /// carries on into WIN_LOSE_TAG.
        /// </summary>
        public const int USER_LEVEL_UP = 4517;
        public const int CLOSE_SET_GAME_INFO = 4518;
        public const int OPEN_SET_GAME_INFO = 4519;
        public const int LOBBY_COLESS_CHOUSE_TABLE = 4520;
        public const int LOBBY_SEE_CHONES_TABLE = 4521;
    }

    public class WIN_LOSE_TAG
    {
        public const int ON_OPEN = 4522;
    }
}
