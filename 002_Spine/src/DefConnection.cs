/// <summary>
/// Country answers the login screen's debug buttons ask the web service to give instead of a
/// query.
/// </summary>
public class DefConnection
{
    public const string DEBUG_TAIWAN_RESPONSE = "TW";
    public const string DEBUG_CHINA_RESPONSE = "CN";
}
