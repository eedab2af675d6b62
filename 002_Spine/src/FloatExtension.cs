using System;

public static class FloatExtension
{
    /// <summary>
    /// Rate轉換Percent
    /// </summary>
    /// <returns></returns>
    public static int ExRateToPercent(this float rate)
    {
        decimal percentFloat = (decimal)rate * 100;
        // Going through decimal keeps 0.29 at 29; the cast truncates toward zero, e.g. 0.129 gives 12.
        // Casting NaN or infinity to decimal throws.
        return (int)percentFloat;
    }

    /// <summary>
    /// 無條件進位
    /// </summary>
    /// <param name="f"></param>
    /// <returns></returns>
    public static int ExCeiling(this float f)
    {
        // Convert.ToInt32 throws OverflowException when the ceiling falls outside the int range.
        return Convert.ToInt32(Math.Ceiling(f));
    }

    /// <summary>
    /// 四捨五入
    /// </summary>
    /// <param name="f"></param>
    /// <returns></returns>
    public static int ExRound(this float f)
    {
        // Goes through decimal so midpoints round away from zero, e.g. 2.5 → 3 and -2.5 → -3.
        // Casting NaN or infinity to decimal throws.
        decimal number = (decimal)f;
        return (int)Math.Round(number, 0, MidpointRounding.AwayFromZero);
    }
    /// <summary>
    /// 四捨五入
    /// </summary>
    /// <param name="f"></param>
    /// <param name="digit"></param>
    /// <returns></returns>
    public static float ExRound(this float f, int digit)
    {
        decimal number = (decimal)f;
        return (float)Math.Round(number, digit, MidpointRounding.AwayFromZero);
    }
}
