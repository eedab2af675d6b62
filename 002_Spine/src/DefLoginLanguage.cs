/// <summary>
/// System language names that the login screen maps, and the Localization languages it picks.
/// </summary>
public class DefLoginLanguage
{
    public const string SYSTEM_LANG_TRAD_CH = "ChineseTraditional";
    public const string SYSTEM_LANG_SIMPLE_CH = "ChineseSimplified";
    public const string SYSTEM_LANG_CH = "Chinese";

    public const string VALUE_LANG_CH = DefMultiLang.CHINESE;
    public const string VALUE_LANG_SIMPLIFIED = DefMultiLang.SIMPLIFIED;
    public const string VALUE_LANG_ENG = DefMultiLang.ENGLISH;
}
