////+= ===========================================================================
/// For Unity layer
////+= ===========================================================================

class DefUnityLayer
{
    /// <summary>
    /// Unity allows layers 0 to 31, so these seven take the top of that range, 25 to 31, and no
    /// further layer can follow above them.
    /// </summary>
    public const int FishHunterFortLayer = 25;
    public const int UILayerUnder3D = 26;
    public const int AnimModel = 27;
    public const int EffectBigWin = 28;
    public const int MessageBox = 29;
    public const int UILayer = 30;
    public const int SpriteLayer = 31;
};
