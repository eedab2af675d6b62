/*
 * Turns the language names held in Localization.language into the short codes used as file name
 * suffixes, and strips such a suffix back off a name. FILE_NAME covers all sixteen languages, and
 * LANGUAGE_LOCALE gives locale codes for fourteen of them. Each getter reads Localization.language
 * when it is called. GetFileName looks the language up directly, while the TCU, TU and CU variants
 * keep only certain Chinese choices and send every other language to the English suffix.
 * DeleteFileName goes the other way and removes a trailing underscore and code.
 */
using System;
using System.Collections.Generic;

public class DefMultiLang
{
    public const string CHINESE = "Chinese"; //繁體
    public const string ENGLISH = "English"; //English
    public const string JAPAN = "Japan"; //日文
    public const string INDONESIA = "Indonesia"; //印尼
    public const string FRENCH = "French"; //法文
    public const string SIMPLIFIED = "Simplified"; //簡體
    public const string GERMAN = "German"; //德文
    public const string ITALIAN = "Italian"; //義大利文
    public const string PORTUGUESE = "Portuguese"; //葡萄牙文
    public const string SPANISH = "Spanish"; //西班牙文
    public const string TURKISH = "Turkish"; //土耳其文
    public const string RUSSIAN = "Russian"; //俄文
    public const string POLISH = "Polish"; //波蘭文
    public const string DUTCH = "Dutch"; //荷蘭文
    public const string THAILAND = "Thailand"; //泰文
    public const string VIETNAM = "Vietnam"; //越南文

    /// <summary>
    /// Every suffix is exactly two characters, and DeleteFileName depends on that when it cuts
    /// three characters off a name.
    /// </summary>
    public const string TW = "tw"; //繁體
    public const string US = "us"; //English
    public const string JP = "jp"; //日文
    public const string ID = "id"; //印尼
    public const string FR = "fr"; //法文
    public const string CN = "cn"; //簡體
    public const string DE = "de"; //德文
    public const string IT = "it"; //義大利文
    public const string PT = "pt"; //葡萄牙文
    public const string ES = "es"; //西班牙文
    public const string TR = "tr"; //土耳其文
    public const string RU = "ru"; //俄文
    public const string PL = "pl"; //波蘭文
    public const string NL = "nl"; //荷蘭文
    public const string TH = "th"; //泰文
    public const string VN = "vn"; //越南文

    /// <summary>
    /// Keyed by the language names above; an indexer lookup with any other key throws
    /// KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<string, string> FILE_NAME = new Dictionary<string, string>
    {
        {CHINESE, TW},
        {ENGLISH, US},
        {JAPAN, JP},
        {INDONESIA, ID},
        {FRENCH, FR},
        {SIMPLIFIED, CN},
        {GERMAN, DE},
        {ITALIAN, IT},
        {PORTUGUESE, PT},
        {SPANISH, ES},
        {TURKISH, TR},
        {RUSSIAN, RU},
        {POLISH, PL},
        {DUTCH, NL},
        {THAILAND, TH},
        {VIETNAM, VN}
    };
    
    /// <summary>
    /// Chinese and Simplified have no entry here, so indexing with either throws
    /// KeyNotFoundException; some locale codes differ from the file suffixes, e.g. Vietnam is vi
    /// here but vn in FILE_NAME.
    /// </summary>
    public static readonly Dictionary<string, string> LANGUAGE_LOCALE = new Dictionary<string, string>
    {
        {ENGLISH, "en"},
        {JAPAN, "ja"},
        {INDONESIA, "id"},
        {FRENCH, "fr"},
        {GERMAN, "de"},
        {ITALIAN, "it"},
        {PORTUGUESE, "pt"},
        {SPANISH, "es"},
        {TURKISH, "tr"},
        {RUSSIAN, "ru"},
        {POLISH, "pl"},
        {DUTCH, "nl"},
        {THAILAND, "th"},
        {VIETNAM, "vi"}
    };

    /// <summary>
    /// Gives the same result as GetFileNameTCU: tw, cn, or us for any other language.
    /// </summary>
    public static string GetFileNameWithFishCase()
    {
        return GetFileNameTCU();
    }

    public static string GetFileName()
    {
        // Indexes directly, so the current language has to be one of the sixteen FILE_NAME keys.
        return FILE_NAME[Localization.language];
    }
    
    public static string GetFileNameTCU()
    {
        // Only Chinese and Simplified keep their own suffix; e.g. Japan falls to the default and
        // gives us.
        switch (Localization.language)
        {
            case CHINESE:
                return FILE_NAME[CHINESE];
            case SIMPLIFIED:
                return FILE_NAME[SIMPLIFIED];
            default:
                return FILE_NAME[ENGLISH];
        }
    }
    
    public static string GetFileNameTU()
    {
        // Both Chinese variants map to tw; e.g. Simplified gives tw and French gives us.
        switch (Localization.language)
        {
            case CHINESE:
            case SIMPLIFIED:
                return FILE_NAME[CHINESE];
            default:
                return FILE_NAME[ENGLISH];
        }
    }

    public static string GetFileNameCU()
    {
        // Only Simplified keeps its suffix; Chinese falls to the default and gives us.
        switch (Localization.language)
        {
            case SIMPLIFIED:
                return FILE_NAME[SIMPLIFIED];
            default:
                return FILE_NAME[ENGLISH];
        }
    }

    public static string DeleteFileName(string str)
    {
        // Only the last underscore-separated piece is tested; e.g. bg_main_tw yields tw and the
        // method returns bg_main.
        string[] ary = str.Split('_');

        switch (ary[ary.Length - 1])
        {
            case TW:
            case US:
            case JP:
            case ID:
            case FR:
            case CN:
            case DE:
            case IT:
            case PT:
            case ES:
            case TR:
            case RU:
            case PL:
            case NL:
            case TH:
            case VN:
                // Drops three characters, which are the underscore and the two-letter code.
                return str.Substring(0, str.Length - 3);
            default:
                // Names whose last piece is not a known code, such as bg_main_xx, come back
                // unchanged.
                return str;
        }
    }
}
