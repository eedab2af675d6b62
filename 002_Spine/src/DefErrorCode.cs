/// <summary>
/// Where a social login was started from, passed on to cs_game_social.loginFromSocialNetwork
/// (0 is a reconnect, 1 a bind).
/// </summary>
public class DefErrorCode
{
    public const int CODE_FROM_MANUAL_REFRESH = 2;
}
