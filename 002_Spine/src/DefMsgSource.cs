
/// <summary>
/// Three codes, 0 to 2, naming where a message string comes from.
/// </summary>
class DefMsgSource
{
    public const int MSG_SOURCE_FROM_CLIENT_STR = 0;
    public const int MSG_SOURCE_FROM_SERVER_STR = 1;
    public const int MSG_SOURCE_FROM_CLIENT_INPUT = 2;
};
