/// <summary>
/// How a login-bonus window was opened, sent with the info request (the login-bonus type).
/// </summary>
public class LoginBonusNguiParameter
{
    public enum NguiOpenWay
    {
        BeginnerActivity = LoginBonusType.BEGINNER,
        Activity = LoginBonusType.ACTIVITY,
    }
}

/// <summary>
/// Login-bonus kinds the windows ask LoginBonusManager for.
/// </summary>
public static class cs__LoginBonusManager
{
    public const int LOGINBONUS_TYPE_BEGINNER = LoginBonusType.BEGINNER;
    public const int LOGINBONUS_TYPE_ACTIVITY = LoginBonusType.ACTIVITY;
}
