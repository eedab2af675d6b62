/// <summary>
/// Game state notice for closing the free spin message.
/// </summary>
public enum GameStateNotify
{
	FY_MESSAGE_STATE_CHANGE = GameStateSubject.NotifyKind_FreeSpinMsgClosed,
}
