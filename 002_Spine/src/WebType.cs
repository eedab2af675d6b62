/// <summary>
/// Login web type of a player shown on the monopoly map.
/// </summary>
public enum WebType
{
    Facebook = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK,
}
