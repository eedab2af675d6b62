/// <summary>
/// Message codes the client sends to the login server for device, Facebook, phone, WeChat, QQ and
/// Apple logins, for config, country and existence queries, and for account binding. Every code is
/// even, and the matching reply in DefLoginProtocolRecv is the next odd number.
/// </summary>
internal class DefLoginProtocolSend
{
  // Send
  public const int AskDeviceTryPlayKey                  =  2;
  public const int LoginUseDeviceTryPlayKey             =  4;
  public const int LoginUseFBAccessToken                =  6;
  public const int GetResourcesBundleURL                = 10;
  public const int GetMyCountry                         = 12;
  public const int ResetSMSCount                        = 14;
  public const int GetRemoteConfig                      = 16;
  public const int IsPhoneNumberExist                   = 18;
  public const int AskSMSByPhoneNumber                  = 20;
  public const int LoginUsePhoneNumber                  = 22;
  public const int LoginUsePELMEVOToken                     = 24;
  public const int LogoutPELMEVOToken                       = 26;
  public const int LoginUseWeChat                       = 28;
  public const int IsSocialIDExist                       = 30;
  public const int LoginQQAccessToken = 32;
  public const int LoginAppleToken = 34;
  /// <summary>
  /// Bind requests are numbered from 100, kept apart from the login and query requests below 100.
  /// </summary>
  public const int BindFBAccountFromAnyLogin            = 100;
  public const int BindPhoneFromAnyLogin                = 102;
  public const int BindPhoneFromFBLogin                 = 104;
  public const int BindWeChatFromAnyLogin               = 106;
  public const int BindAppleFromAnyLogin               = 110;
}
