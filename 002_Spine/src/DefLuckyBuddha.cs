/// <summary>
/// Three distinct IDs that count down by one from 65535.
/// </summary>
internal class DefLuckyBuddha
{
    public const int MAJOR_JACKPOT = 65535;
    public const int MINOR_BONUS = 65534;
    public const int MINI_BOUNS = 65533;
}
