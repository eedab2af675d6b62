/// <summary>
/// Daily login activities (valueA of client action 50).
/// </summary>
public class DefDailyLogin
{
	public const int ActivityID_DailyLogin = 1;
	public const int ActivityID_OldPlayerComeBack = 2;
}
