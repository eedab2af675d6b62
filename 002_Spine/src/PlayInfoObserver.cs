/// <summary>
/// PlayInfoSubject codes of the scratch table.
/// </summary>
public class PlayInfoObserver
{
    public class DELTA_VALUE_TYPE
    {
        public const int USER_INFO_LEVEL = PlayInfoSubject.NotifyKind_SetMainLevel;
        public const int USER_INFO_MONEY = PlayInfoSubject.NotifyKind_SetMoney;
    }
}
