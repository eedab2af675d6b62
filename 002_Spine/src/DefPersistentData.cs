using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// 2015/8/5 - 玩家手機端所儲存的檔名
/// </summary>
class DefPersistentData
{
    /// <summary>
    /// Folder and file names on the device; changing them loses tokens that were already stored.
    /// </summary>
    public const string FolderLogin = "folder_login";

    public const string FilePELMEVOTokens   = "pelmevo_tokens.bin";         // 認證碼
    public const string FileQuickPlayKeys = "quick_play_keys.bin";  // 卡密
    public const string FileSIWACredential= "siwa_credential.bin";  // SIWA憑證
}

/// <summary>
/// The personal token for various third party logins and light financial login
/// </summary>
[Serializable]
public class LoginTokens : Dictionary<int, string>
{
    /// <summary>
    /// The protected constructor lets binary deserialization rebuild the dictionary; without it,
    /// reading the saved file fails.
    /// </summary>
    public LoginTokens() : base() {}

    protected LoginTokens(SerializationInfo info, StreamingContext context) : base (info, context) {}
}

/// <summary>
/// The personal quickplay keys about light financial login access
/// </summary>
[Serializable]
public class QuickPlayKeys : Dictionary<string, string>
{
    /// <summary>
    /// Keyed by string, unlike LoginTokens, which is keyed by the int platform id.
    /// </summary>
    public QuickPlayKeys() : base() {}

    protected QuickPlayKeys(SerializationInfo info, StreamingContext context) : base (info, context) {}
}

/// <summary>
/// The personal token for SIWA login
/// </summary>
[Serializable]
public class SIWACredentials : Dictionary<string, string>
{
    public SIWACredentials() : base() {}

    protected SIWACredentials(SerializationInfo info, StreamingContext context) : base (info, context) {}
}
