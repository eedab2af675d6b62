/// <summary>
/// Singleton observer of LobbyTableSubject whose constructor attaches it to
/// LobbyTableSubject.Instance. Its constants rename lobby codes between 1000 and 1018 for the
/// slot-lobby pages, with one CommonSubject code mixed in, and event_type adds standalone codes
/// 4337–4339.
/// </summary>
public class LobbyTableObs : Observer
{	
    // LobbyTableSubject kinds under the names the slot and VIP hall pages use.
    public const int SHOW_DOWNLOAD_PROGRESS = LobbyTableSubject.NotifyKind_Progress;
    public const int HIDE_DOWNLOAD = LobbyTableSubject.NotifyKind_DownloadFailed;
    public const int RELOAD_UNLOCK_LEVEL = LobbyTableSubject.NotifyKind_SetLuck;
    public const int SHOW_THEME_MAXWIN = LobbyTableSubject.NotifyKind_SetTableVisible;
    public const int HIDE_THEME_MAXWIN = LobbyTableSubject.NotifyKind_SetTableComingSoon;
    public const int SHOW_SPECIAL_CARD = LobbyTableSubject.NotifyKind_GoLobby2;
    public const int HIDE_DEPOSIT = LobbyTableSubject.NotifyKind_BackLobby1;
    /// <summary>
    /// Takes Msg.vipLobbyShow, 1008, a value that has no NotifyKind constant of its own in
    /// LobbyTableSubject.
    /// </summary>
    public const int HideTopBar = LobbyTableSubject.Msg.vipLobbyShow;
    public const int SHOW_GAMEAREA_INTRODUCE = LobbyTableSubject.NotifyKind_Slot;
    /// <summary>
    /// 1014, known in LobbyTableSubject only through Msg.showSlotsCircleSelfLight.
    /// </summary>
    public const int HIDE_GAMEAREA_INTRODUCE = LobbyTableSubject.Msg.showSlotsCircleSelfLight;
    public const int UPDATE_FAVORITE_DATA = LobbyTableSubject.NotifyKind_SetFavorite;
    public const int MachineJPValueScroll = LobbyTableSubject.NotifyKind_MachineJP;
    // A CommonSubject kind: a locked VIP machine opens the VIP info.
    public const int SHOW_DIALOG_VIP_UNLOCK = CommonSubject.NotifyKind_ShowVipInfo;

    // LobbyTableSubject codes under the names of the tournament screens.
    public class event_type
    {
        /// <summary>
        /// ADD_PROGRESS_SLOT equals SHOW_DOWNLOAD_PROGRESS, 1000, and CANCEL_PROGRESS_SLOT equals
        /// HIDE_DOWNLOAD, 1001.
        /// </summary>
        public const int ADD_PROGRESS_SLOT = LobbyTableSubject.NotifyKind_Progress;
        public const int CANCEL_PROGRESS_SLOT = LobbyTableSubject.NotifyKind_DownloadFailed;
        /// <summary>
        /// 4337–4339 are standalone codes, outside LobbyTableSubject's 1000–1034 kinds and its
        /// 4322–4324 codes.
        /// </summary>
        public const int UNLOCK_SLOT = 4337;
        public const int FINISH_DOWNLOAD_ADD_GAME = 4338;
        public const int FINISH_DOWNLOAD_gameView = 4339;
    }
    public enum Notify_kind
    {
        /// <summary>
        /// ESCAPE is 1007, the same value as HIDE_DEPOSIT.
        /// </summary>
        ESCAPE = LobbyTableSubject.NotifyKind_BackLobby1,
    }

	public LobbyTableObs()
	{
		//このObserverではLobbyTableSubjectからの通知を受けとりたいので
		//あらかじめアタッチしておく
		LobbyTableSubject.Instance.attachObserver( this );
	}

	public static LobbyTableObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	private class Soloist
	{
		internal static readonly LobbyTableObs instance = new LobbyTableObs();
	}
}
