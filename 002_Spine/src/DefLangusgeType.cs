/// <summary>
/// Integer codes for casino languages, numbered 0 to 13 with no gaps, starting with US at 0 and TW
/// at 1.
/// </summary>
internal class DefLangusgeType
{
  // const
  public const int CASINO_LANGUAGE_TYPE_US = 0;
  public const int CASINO_LANGUAGE_TYPE_TW = 1;
  public const int CASINO_LANGUAGE_TYPE_DE = 2;
  public const int CASINO_LANGUAGE_TYPE_ES = 3;
  public const int CASINO_LANGUAGE_TYPE_FR = 4;
  public const int CASINO_LANGUAGE_TYPE_IT = 5;
  public const int CASINO_LANGUAGE_TYPE_PT = 6;
  public const int CASINO_LANGUAGE_TYPE_TR = 7;
  public const int CASINO_LANGUAGE_TYPE_CN = 8;
  public const int CASINO_LANGUAGE_TYPE_ID = 9;
  public const int CASINO_LANGUAGE_TYPE_JP = 10;
  public const int CASINO_LANGUAGE_TYPE_NL = 11;
  public const int CASINO_LANGUAGE_TYPE_PL = 12;
  /// <summary>
  /// RU is the highest code, so a new language would take 14 if the numbering stays without gaps.
  /// </summary>
  public const int CASINO_LANGUAGE_TYPE_RU = 13;
}
