/// <summary>
/// Top slot lists of the lobby favourites.
/// </summary>
public class FavoriteList
{
    public enum TopSlotList
    {
        GPS_SLOTLIST = 0,
        GPS_LUCKYKETTLE_LIST = 1,
        GPS_SAMURAI_LIST = 2,
        GPS_SPONGEBOB_LIST = 3,
        GPS_HTR_LIST = 4,
        GPS_PA_LIST = 5,
        GPS_SPANISHTRIP_LIST = 6,
        Castle_LIST = 7,
        Gp_baymax_LIST = 8,
        Dragon = 9,
        Rapid_Fire = 10,
    }
}
