/// <summary>
/// Sound effects of the fish hunter 2 weapons (FH2Tool.PlaySound index).
/// </summary>
public class EffectDef
{
    public enum E_EFT
    {
        PLS_9_S_EFF_EXT_FISH2_FROZEN_ICE_BURST = 34,
        PLS_9_S_EFF_EXT_FISH2_MORE_LIGHTNING = 35,
    }
}
