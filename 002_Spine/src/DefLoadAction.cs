/// <summary>
/// String action names for scene loading: one plain scene load, one scene load with XML, and one
/// per game family that loads its scene from an asset bundle. The values are matched as text, so
/// their spelling must agree with every place that reads them.
/// </summary>
internal class DefLoadAction
{
    public const string SCENE = "loadScene";
    public const string SCENE_WITH_XML = "loadSceneWithXML";
    public const string SCENE_WITH_ASSETBUNDLE = "loadSceneWithAssetbundle";
    public const string SCENE_LOTTERY = "loadLotteryWithAssetbundle";
    public const string SCENE_WITH_PACHISLOT = "loadPachislotWithAssetbundle";
    public const string SCENE_BINGO = "loadBingoWithAssetbundle";
    public const string SCENE_HORSEBET = "loadHorseBetWithAssetbundle";
    public const string SCENE_HORSERACING = "loadHorseRacingWithAssetbundle";
    public const string SCENE_SUPEREIGHT_ASSETBUNDLE = "loadSuperEightSceneWithAssetbundle";
    public const string SCENE_MONOPOLY = "loadMonopolySceneWithAssetbundle";
    public const string SCENE_MJBINGO = "loadMJBingoWithAssetbundle";
    public const string SCENE_FISHHUNTER = "loadFishHunterWithAssetbundle";
    public const string SCENE_XIANGQIMJ = "loadXiangqiMJWithAssetbundle";
    /// <summary>
    /// FishHunter2 has its own action string, separate from the FishHunter one above.
    /// </summary>
    public const string SCENE_FISHHUNTER2 = "loadFishHunter2WithAssetbundle";
}
