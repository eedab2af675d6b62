/*
 * Number helpers for display text and small maths. Second counts become clock strings or strings
 * with Chinese units, numbers get thousands separators or K/M/B/T abbreviations built on the
 * MONEY_ constants, and ints become Chinese numerals through recursion. Percent, division, chance,
 * power-of-two and away-from-zero rounding helpers round it out. Clock formats fill numbered {1},
 * {2}... slots through ExCombineString, so templates passed to the day variants must use those
 * markers.
 */
using System;

/// <summary>
/// 數字類型擴充方法
/// </summary>
public static class NumberExtension
{
    #region 千位數計算且轉換String

    // 1K
    public static readonly int MONEY_1K = 1000;
    // 10K
    public static readonly int MONEY_10K = 10000;
    // 100K
    public static readonly int MONEY_100K = 100000;
    // 1M
    public static readonly int MONEY_1M = 1000000;
    // 10M
    public static readonly int MONEY_10M = 10000000;
    // 100M
    public static readonly int MONEY_100M = 100000000;
    // 1B
    public static readonly int MONEY_1B = 1000000000;
    // 10B
    public static readonly long MONEY_10B = 10000000000;
    // 100B
    public static readonly long MONEY_100B = 100000000000;
    // 1T
    public static readonly long MONEY_1T = 1000000000000;

    /// <summary>
    /// Digits one to nine; the index is the digit minus one, so zero has no entry and is shown by
    /// leaving it out.
    /// </summary>
    private static readonly string[] ChineseNumber = new string[] { "一", "二", "三", "四", "五", "六", "七", "八", "九" };
    /// <summary>
    /// The unit for each place above the ones, indexed by recursion depth: index 0 is tens and
    /// index 3 is ten-thousands.
    /// </summary>
    private static readonly string[] TraditionalChineseUnit = new string[] { "十", "百", "千", "萬", "十萬", "百萬", "千萬", "億", "十億" };
    private static readonly string[] SimplifiedChineseUnit = new string[] { "十", "百", "千", "万", "十万", "百万", "千万", "亿", "十亿" };
    #endregion

    #region Time 將秒數轉換成時、分、秒
    /// <summary>
    /// 將秒數轉換成時、分、秒
    /// </summary>
    /// <returns></returns>
    public static string ExFormatTime(this int time)
    {

        // Minutes wrap at 60 but hours do not wrap at 24; e.g. 3725 gives 1時2分5秒, and 125 gives
        // 2分5秒 with the zero hour left out.
        var seconds = time % 60;
        var minute = (time / 60) % 60;
        var hour = time / 3600;

        string hourString = hour > 0 ? hour + "時" : string.Empty;
        string minuteString = minute > 0 ? minute + "分" : string.Empty;
        // Seconds always appear, even at zero, so 3600 gives 1時0秒; a negative remainder prints as
        // 0.
        string secondString = (seconds > 0 ? seconds : 0) + "秒";

        return hourString + minuteString + secondString;
    }

    /// <summary>
    /// 將秒數轉換成時、分
    /// </summary>
    /// <returns></returns>
    public static string ExFormatTimeHHMM(this int time)
    {

        var minute = (time / 60) % 60;
        var hour = time / 3600;

        // Seconds are dropped, not rounded, so 3725 gives 01:02; D2 pads to two digits, but 100
        // hours or more print in full.
        return "{1}:{2}".ExCombineString(string.Format("{0:D2}", hour), string.Format("{0:D2}", minute));
    }

    /// <summary>
    /// mm:ss
    /// </summary>
    public static string ExFormatTimeMMSS(this int time)
    {

        // Minutes are not folded into hours, so 3725 gives 62:05.
        int fm = (int)(time / 60);
        int ss = (int)(time % 60);

        return "{1}:{2}".ExCombineString(string.Format("{0:D2}", fm), string.Format("{0:D2}", ss));
    }

    /// <summary>
    /// 將秒數轉換成時、分、秒
    /// </summary>
    /// <returns></returns>
    public static string ExFormatTimeHHMMSS(this int time)
    {

        var seconds = time % 60;
        var minute = (time / 60) % 60;
        var hour = time / 3600;

        return "{1}:{2}:{3}".ExCombineString(string.Format("{0:D2}", hour), string.Format("{0:D2}", minute), string.Format("{0:D2}", seconds));
    }

    /// <summary>
    /// 將秒數轉換成日、時、分、秒
    /// </summary>
    /// <returns></returns>
    public static string ExFormatTimeDDHHMMSS(this int time, string input)
    {

        // From one full day upward, the template gets day, hour and minute, with seconds dropped,
        // so 90061 fills 01, 01, 01. Below a day, a fixed HH:MM:SS string is returned and input is
        // ignored.
        if (time >= 86400) //超過一天
        {
            var minute = (time / 60) % 60;
            var hour = time / 3600;
            var day = hour / 24;
            hour %= 24;
            return input.ExCombineString(string.Format("{0:D2}", day), string.Format("{0:D2}", hour), string.Format("{0:D2}", minute));
        }
        else
        {
            var seconds = time % 60;
            var minute = (time / 60) % 60;
            var hour = time / 3600;
            return "{1}:{2}:{3}".ExCombineString(string.Format("{0:D2}", hour), string.Format("{0:D2}", minute), string.Format("{0:D2}", seconds));
        }
    }



    /// <summary>
    /// 將秒數轉換成日、時、分
    /// </summary>
    /// <returns></returns>
    public static string ExFormatTimeDDHHMM(this int time, string input)
    {

        // Always uses the template, even below a day; e.g. 3725 fills 00, 01, 02.
        var minute = (time / 60) % 60;
        var hour = time / 3600;
        var day = hour / 24;
        hour %= 24;
        return input.ExCombineString(string.Format("{0:D2}", day), string.Format("{0:D2}", hour), string.Format("{0:D2}", minute));
    }

    /// <summary>
    /// 將秒數轉換成日、時、分、秒
    /// </summary>
    /// <param name="time"></param>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string ExFormatTimeDDHHMMSSV2(this int time, string input)
    {

        // Same split as above, but the day template also gets seconds as a fourth value, so 90061
        // fills 01, 01, 01, 01.
        if (time >= 86400) //超過一天
        {
            var minute = (time / 60) % 60;
            var seconds = time % 60;
            var hour = time / 3600;
            var day = hour / 24;
            hour %= 24;

            return input.ExCombineString(string.Format("{0:D2}", day), string.Format("{0:D2}", hour), string.Format("{0:D2}", minute), string.Format("{0:D2}", seconds));
        }
        else
        {
            var seconds = time % 60;
            var minute = (time / 60) % 60;
            var hour = time / 3600;
            return "{1}:{2}:{3}".ExCombineString(string.Format("{0:D2}", hour), string.Format("{0:D2}", minute), string.Format("{0:D2}", seconds));
        }
    }
    #endregion

    #region ExFormatNumberWithComma 數字加上千位符號 !!建議使用不要用自訂的方法避免POT轉換錯誤
    /// <summary>
    /// 數字加上千位符號
    /// </summary>
    /// <returns></returns>
    public static string ExFormatNumberWithComma(this double number)
    {
        // The value is floored before formatting, so 1234.9 shows 1,234; the "#,0" pattern uses
        // the current culture's group separator.
        return Math.Floor(number).ToString("#,0");
    }
    /// <summary>
    /// 數字加上千位符號
    /// </summary>
    /// <returns></returns>
    public static string ExFormatNumberWithComma(this int number)
    {
        return number.ToString("#,0");
    }

    /// <summary>
    /// 數字加上千位符號
    /// </summary>
    /// <returns></returns>
    public static string ExFormatNumberWithComma(this uint number)
    {
        return number.ToString("#,0");
    }

    /// <summary>
    /// 數字加上千位符號
    /// </summary>
    /// <returns></returns>
    public static string ExFormatNumberWithComma(this long number)
    {
        return number.ToString("#,0");
    }

    /// <summary>
    /// 數字加上千位符號
    /// </summary>
    /// <returns></returns>
    public static string ExFormatNumberWithComma(this ulong number)
    {
        return number.ToString("#,0");
    }
    #endregion

    #region Percent和Rate轉換
    /// <summary>
    /// Percent轉換Rate
    /// </summary>
    /// <returns></returns>
    public static float ExPercentToRate(this int percent)
    {
        return percent / 100f;
    }

    /// <summary>
    /// 依指定分母計算商
    /// </summary>
    /// <param name="denominator">分母</param>
    /// <returns></returns>
    public static float ExToDivide(this int num, int denominator)
    {
        // A zero denominator returns 0 instead of dividing.
        if (denominator == 0) return 0;
        return num / (float)denominator;
    }

    /// <summary>
    /// 數字乘上指定的Percent，無條件進位後回傳整數
    /// </summary>
    /// <param name="percent"></param>
    /// <returns></returns>
    public static int ExMultipliedByPercent(this int num, int percent)
    {
        // Rounds up after a float multiply, e.g. 7 at 15 percent is 1.05 and becomes 2.
        return (num * percent.ExPercentToRate()).ExCeiling();
    }
    #endregion

    #region 轉換成中文數值




    /// <summary>
    /// 轉換成中文數值
    /// </summary>
    /// <param name="number"></param>
    /// <param name="isTraditional">是否使用繁體中文</param>
    /// <param name="unitIndex">中文數值單位的Index, 給遞迴函式使用</param>
    public static string ExFormatChinese(this int number, bool isTraditional = true, int unitIndex = 0)
    {
        string[] chineseUnit;
        if (isTraditional)
        {
            chineseUnit = TraditionalChineseUnit;
        }
        else
        {
            chineseUnit = SimplifiedChineseUnit;
        }

        // Works from the lowest digit up. Each call renders number % 10 and puts the unit for its
        // depth in front when the next digit up is non-zero, then recurses on number / 10 with
        // unitIndex + 1, so 25 gives 二十五. Zero gives an empty string, and number must not be
        // negative or ChineseNumber is indexed out of range.
        int firstNumber = number % 10;
        string resultString = string.Empty;
        string resultUnit = string.Empty;

        if (firstNumber != 0)
        {
            resultString = ChineseNumber[firstNumber - 1];
        }

        if (number / 10 >= 1)
        {
            if ((number / 10) % 10 != 0)
            {
                resultString = chineseUnit[unitIndex] + resultString;
            }

            // Only at the top call do 10 to 19 drop the leading 一, so 15 gives 十五 while 115 gives
            // 一百一十五.
            if (unitIndex == 0 && number >= 10 && number < 20)
            {
                resultUnit = resultString;
            }
            else
            {
                string higherString = ExFormatChinese(number / 10, isTraditional, unitIndex + 1);
                if (unitIndex >= 3 && (number / 10) % 10 != 0)
                {
                    // From ten-thousands up the unit is compound, so its last character is removed
                    // from the higher part to keep it from repeating; e.g. 120000 gives 一十二萬.
                    higherString = higherString.Replace(chineseUnit[unitIndex].Substring(chineseUnit[unitIndex].Length - 1), string.Empty);
                }
                resultUnit = higherString + resultString;
            }
        }
        else
        {
            resultUnit = resultString;
        }


        return resultUnit;
    }

    #endregion

    #region 機率
    /// <summary>
    /// 成功機率 5% = 5
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static bool ExIsProbability(this int number)
    {
        return RandomEx.GetInt(0, 100) < number;
    }
    #endregion

    #region 2的次方數
    public static bool ExIsPowerOf2(this int number)
    {
        if (number < 1)
        {
            return false;
        }

        // A power of two has one set bit, and subtracting one clears that bit and sets all lower
        // bits, so the AND is zero: 8 & 7 is 0, but 6 & 5 is 4. Values below 1 are rejected first
        // because 0 would pass.
        return ((number & (number - 1)) == 0);
    }
    #endregion

    #region 四捨五入
    /// <summary>
    /// 四捨五入
    /// </summary>
    /// <param name="f"></param>
    /// <param name="decimals"></param>
    /// <returns></returns>
    public static double ExRound(this double f, int decimals = 0)
    {
        // The cast to decimal keeps the value as written, so 2.675 rounded to 2 decimals gives
        // 2.68 where double rounding could give 2.67. Midpoints go away from zero, so -2.5 becomes
        // -3; NaN, infinity and values outside decimal range throw on the cast.
        decimal number = (decimal)f;
        return (double)Math.Round(number, decimals, MidpointRounding.AwayFromZero);
    }
    #endregion

    #region B,M,K轉換符號
    /// <summary>
    /// 數值轉換為前兩位B,M,K的格式
    /// </summary>
    public static string ExTransferToBMK(this long number, long offset = 0)
    {
        // offset is an exponent: offset 1 multiplies every threshold by 10, so a value needs one
        // more digit before it is abbreviated.
        offset = (long)Math.Pow(10, offset);
        if (number >= MONEY_1T * offset)
        {
            return (number / MONEY_1T).ToString("#,0") + "T";
        }
        else if (number >= MONEY_1B * offset)
        {
            return (number / MONEY_1B).ToString("#,0") + "B";
        }
        else if (number >= MONEY_1M * offset)
        {
            return (number / MONEY_1M).ToString("#,0") + "M";
        }
        else if (number >= MONEY_10K * offset)
        {
            // The long version switches to K only from 10,000, so 9,999 stays 9,999 and 12,345
            // gives 12K.
            return (number / MONEY_1K).ToString("#,0") + "K";
        }
        else
        {
            return number.ToString("#,0");
        }
    }

    /// <summary>
    /// 數值轉換為前兩位B,M,K的格式
    /// </summary>
    public static string ExTransferToBMK(this double number, long offset = 0)
    {
        offset = (long)Math.Pow(10, offset);
        if (number >= MONEY_1T * offset)
        {
            // Each tier floors the quotient; K starts at 1,000 here, so 2,500 gives 2K and
            // 1,560,000 gives 1M.
            return (Math.Floor(number / MONEY_1T)).ToString("#,0") + "T";
        }
        else if (number >= MONEY_1B * offset)
        {
            return (Math.Floor(number / MONEY_1B)).ToString("#,0") + "B";
        }
        else if (number >= MONEY_1M * offset)
        {
            return (Math.Floor(number / MONEY_1M)).ToString("#,0") + "M";
        }
        else if (number >= MONEY_1K * offset)
        {
            return (Math.Floor(number / MONEY_1K)).ToString("#,0") + "K";
        }
        else
        {
            return Math.Floor(number).ToString("#,0");
        }
    }

    /// <summary>
    /// 数值转换为前两位B,M,K的格式
    /// </summary>
    /// <param name="number"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public static string ExTransferToBMK(this int number, long offset = 0)
    {
        return ((double)number).ExTransferToBMK(offset);
    }

    #endregion

    /// <summary>
    /// 把一个数字尾数转换为 0 或 5 (向下取值）
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static double ExTransferTo0or5(this double number)
    {
        // Positive values drop to the nearest multiple of 5 below: 47.9 gives 45 and 43 gives 40.
        var dec = (number % 10) >= 5;
        number = Math.Floor(number / 10) * 10;
        return (dec ? number + 5 : number);
    }
}
