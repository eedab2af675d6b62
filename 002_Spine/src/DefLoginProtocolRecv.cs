/// <summary>
/// Message codes the client receives as login-server replies. Each reply code is its request code
/// in DefLoginProtocolSend plus one, so every reply code is odd: send 2 pairs with reply 3, and
/// send 100 pairs with reply 101.
/// </summary>
internal class DefLoginProtocolRecv
{
  // Recv
  public const int AskDeviceTryPlayKey_reply            =  3;
  public const int LoginUseDeviceTryPlayKey_reply       =  5;
  public const int LoginUseFBAccessToken_reply          =  7;
  public const int GetResourcesBundleURL_reply          = 11;
  public const int GetMyCountry_reply                   = 13;
  public const int ResetSMSCount_reply                  = 15;
  public const int GetRemoteConfig_reply                = 17;
  public const int IsPhoneNumberExist_reply                 = 19;
  public const int AskSMSByPhoneNumber_reply                = 21;
  public const int LoginUsePhoneNumber_reply                = 23;
  public const int LoginUsePELMEVOToken_reply                   = 25;
  public const int LogoutPELMEVOToken_reply                  = 27;
  public const int LoginUseWeChat_reply                     = 29;
  public const int IsSocialIDExist_reply                    = 31;
  public const int LoginQQAccessToken_reply = 33;
  public const int LoginAppleToken_reply = 35;
  /// <summary>
  /// Bind replies start at 101, apart from the login and query replies below 100; 109 is not used,
  /// and the Apple bind reply is 111 to pair with send code 110.
  /// </summary>
  public const int BindFBAccountFromAnyLogin_reply      = 101;
  public const int BindPhoneFromAnyLogin_reply          = 103;
  public const int BindPhoneFromFBLogin_reply           = 105;
  public const int BindWeChatFromAnyLogin_reply         = 107;
  public const int BindAppleFromAnyLogin_reply        = 111;
}
