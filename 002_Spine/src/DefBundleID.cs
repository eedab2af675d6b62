/// <summary>
/// Slot ids of the other games' bundles on the lobby's other-game page (keys of its buttons and of
/// cs_g_assetbundle_manager.addDownloadFromWeb).
/// </summary>
class DefBundleID
{
    public const int LOTTERY = 201;
    public const int BINGO = 202;
    public const int VOLLEYBALL = 203;
    public const int KOF = 204;
    public const int LOBBY_BINGO = 205;
    public const int HORSE_RACING = 206;
    public const int MONOPOLY = 207;
    public const int MJBINGO = 208;
    public const int LOBBY_SCRATCH = 209;
}
