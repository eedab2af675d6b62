/// <summary>
/// Daily login wheel kinds: the last two digits of the wheel result's valueA name the activity
/// that spun (daily login, returning player).
/// </summary>
public class DailyLoginControl
{
    public const int TYPE_WHEEL_1 = DefDailyLogin.ActivityID_DailyLogin;
    public const int TYPE_WHEEL_2 = DefDailyLogin.ActivityID_OldPlayerComeBack;
}
