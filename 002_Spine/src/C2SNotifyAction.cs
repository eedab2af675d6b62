/// <summary>
/// Slot action telling the server that a free spin or fever result was shown.
/// </summary>
public enum C2SNotifyAction
{
    GAME_STATE_INEVITABLE_CHANGE = 13,
}
