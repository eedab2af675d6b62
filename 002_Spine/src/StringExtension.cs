/*
 * String helpers for display and parsing. They cover null and empty checks, numbered-placeholder
 * substitution used by the number formatters, extension splitting, date and thousands formatting,
 * MD5 and Base64 over UTF-8, and parsing of number-range lists. They also count display width and
 * convert between half-width and full-width characters.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// stirng 擴充方法
/// </summary>
public static class StringExtension
{
    #region CheckNullOrEmpty檢查是否為空或Null
    /// <summary>
    /// 檢查是否為空或Null
    /// </summary>
    /// <returns></returns>
    public static bool ExIsNullOrEmpty(this string str)
    {
        // The literal text "null" also counts as empty, so ExJoin's placeholder for null values
        // reads as empty here.
        return str == null || str.Length == 0 || str == "null";
    }

    /// <summary>
    /// 檢查是否為空或Null，是的話則返回replace值
    /// </summary>
    /// <param name="str"></param>
    /// <param name="replace"></param>
    /// <returns></returns>
    public static string ExIfNullOrEmptyThen(this string str, string replace)
    {
        if (str == null || str.Length == 0)
        {
            return replace;
        }
        else
        {
            return str;
        }
    }
    #endregion

    #region ExCombineString字串組合取代
    /// <summary>
    /// 組合字串
    /// 
    ///  Example
    ///     string.ExCombineString("{1}:{2}", "time", "price");
    ///     替換{1} 與 {2}
    /// </summary>
    /// <returns></returns>
    public static string ExCombineString(this string str, params object[] replaces)
    {
        string _string = str;
        for (int i = 0; i < replaces.Length; i++)
        {
            // Placeholders are 1-based, so {1} takes replaces[0] and {0} is left alone; a null
            // replacement throws on ToString. Replacements run in order, so a value that contains
            // a later marker such as {2} is replaced too.
            _string = _string.Replace("{" + (i + 1) + "}", replaces[i].ToString());
        }
        return _string;
    }
    #endregion

    #region 取得副檔名
    /// <summary>
    /// 去除副檔名 Ex: abc.rar -> abc
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string ExRemoveExtension(this string path)
    {
        // Only the last dot counts, so archive.tar.gz gives archive.tar; a dot in a folder name
        // also counts when the file name has none.
        int dot = path.LastIndexOf('.');
        if (dot == -1)
        {
            return path;
        }
        return path.Substring(0, dot);
    }

    /// <summary>
    /// 取得附檔名
    /// </summary>
    /// <returns>The extension.</returns>
    /// <param name="path">Path.</param>
    public static string GetExtension(this string path)
    {
        int dot = path.LastIndexOf('.');
        if (dot == -1)
        {
            return string.Empty;
        }
        // The extension keeps its dot, e.g. abc.rar gives .rar.
        return path.Substring(dot, path.Length - dot);
    }
    #endregion

    #region 組合兩個字串並換行
    /// <summary>
    /// 組合兩個字串並換行
    /// </summary>
    public static string ExComboWithBreak(this string str1, string str2)
    {
        // The newline is added only when both parts are non-empty, so "a" with "" gives "a".
        return str1 + (str1.ExIsNullOrEmpty() || str2.ExIsNullOrEmpty() ? string.Empty : "\n") + str2;
    }
    #endregion

    #region 20160101轉換為2016/01/01
    /// <summary>
    /// 20160101轉換為2016/01/01
    /// </summary>
    public static string ExGetYYYYMMDD(this string date)
    {
        // Only the first eight characters are used, split 4/2/2 without checking they are digits;
        // null or shorter input gives an empty string.
        if (string.IsNullOrEmpty(date) || date.Length < 8)
        {
            return string.Empty;
        }
        else
        {
            string[] dateString = new string[3]{
                date.Substring(0,4),
                date.Substring(4,2),
                date.Substring(6,2)
            };
            return dateString.ExJoin("/");
        }
    }
    #endregion

    #region 檢查字串是否有包含特殊符號
    /// <summary>
    /// 檢查字串是否有包含特殊符號
    /// </summary>
    /// <returns>true 有包含    false 沒有</returns>
    public static bool ExIncludeSpecialSymbol(this string str)
    {
        // \W matches any non-word character, and _ is added because \w accepts it. Letters and
        // digits of any script therefore pass, while spaces and punctuation count as symbols.
        return Regex.IsMatch(str, @"[\W_]+");
    }
    #endregion

    #region MD5Sum
    /// <summary>
    /// MD5雜湊演算法
    /// </summary>
    public static string ExMd5Sum(this string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hashed bytes back to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits with single-digit bytes zero-padded, so
            // the 16-byte digest yields 32 characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
    #endregion

    #region base64編碼與解碼
    /// <summary>
    ///  Base64編碼
    /// </summary>
    /// <param name="strToEncrypt"></param>
    /// <returns></returns>
    public static string ExBase64Encode(this string strToEncrypt)
    {
        // Text is encoded as UTF-8 before Base64 and ExBase64Decode reverses it; invalid Base64
        // makes FromBase64String throw.
        byte[] encbuff = System.Text.Encoding.UTF8.GetBytes(strToEncrypt);
        return Convert.ToBase64String(encbuff);
    }

    /// <summary>
    /// Base64解碼
    /// </summary>
    public static string ExBase64Decode(this string encodedText)
    {
        byte[] decbuff = Convert.FromBase64String(encodedText);
        return System.Text.Encoding.UTF8.GetString(decbuff);
    }
    #endregion

    #region 解析包含","跟"-"的字串
    /// <summary>
    /// 解析字串包含","跟"-"
    /// </summary>
    public static List<int> ExAnalyticsStringNum(this string strToEncrypt)
    {
        List<int> _data = new List<int>();
        if (strToEncrypt.ExIsNullOrEmpty()) return _data;

        // Items are single ints or inclusive ranges, so "1,3-5" gives 1, 3, 4, 5. A range with an
        // empty side such as "-2" is skipped, a reversed range adds nothing, and non-numeric or
        // empty items make Convert.ToInt32 throw.
        string[] _full = strToEncrypt.Split(',');

        for (int i = 0, iMax = _full.Length; i < iMax; i++)
        {
            string _num = _full[i];
            if (_num.Contains("-"))
            {
                string[] toStirng = _num.Split('-');
                if (toStirng[0] == string.Empty || toStirng[1] == string.Empty) continue;

                int num1 = Convert.ToInt32(toStirng[0]);
                int num2 = Convert.ToInt32(toStirng[1]);

                for (int j = num1; j <= num2; j++)
                {
                    _data.Add(j);
                }
            }
            else
            {
                _data.Add(Convert.ToInt32(_num));
            }
        }

        return _data;

    }
    #endregion

    #region 取得字串對照數
    /// <summary>
    /// 取得字串對照數
    /// 全型字為2個長度;半型字為1個長度
    /// 控制字元為0
    /// 
    /// </summary>
    /// <returns></returns>
    public static int ExGetCharLen(this string str)
    {
        int len = 0;
        foreach (char ch in str)
        {
            int ascNum = ch;
            // Characters below a space count 0, the rest up to U+1FFF count 1, and U+2000 to
            // U+FF60 (including CJK and full-width forms) count 2. Half-width katakana U+FF61 to
            // U+FF9F count 1 and anything from U+FFA0 counts 2, so "ab中" measures 4.
            if ('\x0000' <= ch && ch <= '\x0019')//0:null
            {
            }
            else if ('\x0020' <= ch && ch <= '\x1fff')//1
            {
                len++;
            }
            else if ('\x2000' <= ch && ch <= '\xFF60')//2
            {
                len += 2;
            }
            else if ('\xFF61' <= ch && ch <= '\xFF9f')//1
            {
                len++;
            }
            else if ('\xFFA0' <= ch)//2
            {
                len += 2;
            }
        }
        return len;
    }
    #endregion

    #region 判斷字串是否為數字
    /// <summary>
    /// 判斷字串是否為數字
    /// </summary>
    /// <returns></returns>
    public static bool ExIsNum(this string str)
    {
        ulong outResult = 0;
        // Only unsigned whole numbers parse, so "-1", "1.5" and values above ulong.MaxValue return
        // false.
        return ulong.TryParse(str, out outResult);
    }

    #endregion

    #region 驗證Email格式
    /// <summary>
    /// 驗證Email格式
    /// </summary>
    /// <returns></returns>
    public static bool ExIsValidEmail(this string str)
    {
        return Regex.IsMatch(str, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
    }
    #endregion

    #region 切分全形半形符號
    /// <summary>
    /// 半形轉全形
    /// </summary>
    /// <param name="input">任意字符串</param>
    /// <returns>全形字符串</returns>
    public static string ToSBC(string input)
    {
        //半形轉全形：
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            // A space maps to 12288, and every other char below 127 shifts up by 65248, so 'A'
            // (65) becomes 65313; control characters below 32 shift too.
            if (c[i] == 32)
            {
                c[i] = (char)12288;
                continue;
            }
            if (c[i] < 127)
            {
                c[i] = (char)(c[i] + 65248);
            }
        }
        return new string(c);
    }

    /// <summary>
    /// 轉半形的函數 
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string ExToDBC(this string input)
    {
        //全形轉半形：
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            // The reverse mapping: 12288 becomes a space, and 65281 to 65374 shift down by 65248
            // to '!' through '~'; everything else is kept.
            if (c[i] == 12288)
            {
                c[i] = (char)32;
                continue;
            }
            if (c[i] > 65280 && c[i] < 65375)
            {
                c[i] = (char)(c[i] - 65248);
            }
        }
        return new string(c);
    }
    #endregion

    #region 每三碼插入符號
    /// <summary>
    /// 將字串由右至左轉換，並從右側向左側算起3碼加上逗號
    /// 
    /// Example
    ///     00001000 to 00,001,000
    ///     
    ///     "00001000".ExConversion(3, ",");
    /// </summary>
    /// <returns></returns>
    public static string ExConversion(this string str, int offset, string insert)
    {
        int lenght = str.Length;
        // iMax counts the separators that fit without one at the front: length 8 with offset 3
        // gives 2, and offset must be non-zero. Positions are taken from the original length and
        // filled right to left, so each insert lands left of the earlier ones and never shifts
        // them.
        int iMax = (lenght - 1) / offset;

        for (int i = 1; i <= iMax; i++)
        {
            str = str.Insert(lenght - (offset * i), insert);
        }

        return str;
    }

    /// <summary>
    /// 千位數,號
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ExFormatNumberWithComma(this string str)
    {
        // Groups the raw characters in threes from the right, e.g. "1234567" gives "1,234,567".
        return ExConversion(str, 3, ",");
    }
    #endregion

}
