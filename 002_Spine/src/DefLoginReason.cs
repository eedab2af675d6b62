/// <summary>
/// Tells whether a login flow is a plain login (0) or an account bind (1).
/// </summary>
internal class DefLoginReason
{
  public const int LOGIN_REASON_LOGIN = 0;
  public const int LOGIN_REASON_BIND = 1;
}
