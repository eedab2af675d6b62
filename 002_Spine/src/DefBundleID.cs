/// <summary>
/// Slot ids of the other games' bundles on the lobby's other-game page (keys of its buttons and of
/// cs_g_assetbundle_manager.addDownloadFromWeb).
/// </summary>
class DefBundleID
{
    public const int LOTTERY = 40000;
    public const int BINGO = 10000;
    public const int VOLLEYBALL = 20000;
    public const int KOF = 30000;
    public const int LOBBY_BINGO = 60000;
    public const int HORSE_RACING = 80000;
    public const int MONOPOLY = 80001;
    public const int MJBINGO = 90001;
    public const int LOBBY_SCRATCH = 70000;
}
