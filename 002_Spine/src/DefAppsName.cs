/// <summary>
/// 安裝中的社交軟體
/// </summary>
class DefAppsName
{
    /// <summary>
    /// 社交軟體_Line
    /// </summary>
    public const string LINE = "jp.naver.line.android";

    /// <summary>
    /// 社交軟體_Facebook Messenger
    /// </summary>
    public const string FBMessenger = "com.facebook.orca";

    /// <summary>
    /// 社交軟體_Facebook
    /// </summary>
    public const string FB = "com.facebook.katana";

    /// <summary>
    /// 社交軟體_WhatsApp
    /// </summary>
    public const string WhatsApp = "com.whatsapp";

    /// <summary>
    /// 社交軟體_Skype
    /// </summary>
    public const string Skype = "com.skype.raider";

    /// <summary>
    /// 社交軟體_WeChat
    /// </summary>
    public const string WeChat = "com.tencent.mm";
}
