/// <summary>
/// PlayInfoSubject codes under the names of the pachislot seats.
/// </summary>
public class PlayerInfoObs
{
    public enum NotifyKind
    {
        LEVEL_UP_REFRESH = PlayInfoSubject.NotifyKind_SetMainLevel,
        COIN_CHANGE = PlayInfoSubject.NotifyKind_SetMoney,
    }
}
