/// <summary>
/// Shared utility values.
/// </summary>
public static class cs_util
{
    /// <summary>
    /// Decimal places for GMethod.conversionCash.
    /// </summary>
    public static class RoundParam
    {
        /// <summary>
        /// One decimal before the unit, e.g. "6.9M".
        /// </summary>
        public const int CHINESE_FORMAT = 1;
    }
}
