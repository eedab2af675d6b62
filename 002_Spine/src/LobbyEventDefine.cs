/// <summary>
/// Download-complete event with the same value as DefObserver.NOTIFY_KIND.DOWNLOAD_FINISH.
/// </summary>
public class LobbyEventDefine
{
	public const int DOWNLOAD_COMPLETE = LobbyTableObs.event_type.FINISH_DOWNLOAD_ADD_GAME;
}
