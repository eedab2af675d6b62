/// <summary>
/// Sizes of friend fields in server packets.
/// </summary>
public enum FriendInfoDef
{
    /// <summary>
    /// Fixed byte length of a nickname (128 bytes and the terminating zero).
    /// </summary>
    NAME_MAX_BYTES = 129,
}

/// <summary>
/// Sizes of social-network fields in server packets.
/// </summary>
public enum GameSocialDef
{
    /// <summary>
    /// Fixed byte length of a login web UID (128 bytes and the terminating zero).
    /// </summary>
    USER_WEB_UID_BYTES_MAX = 129,
}
