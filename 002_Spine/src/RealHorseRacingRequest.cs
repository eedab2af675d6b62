/// <summary>
/// Requests the platerealhorseracing bundle with no language suffix, loading one object per Key
/// name.
/// </summary>
public class RealHorseRacingRequest : GameBundleRequest
{
    public enum Key
    {
        horse_racing_anchor,
        patch_music,
        scene_c01,
    }

    public RealHorseRacingRequest()
        : base("platerealhorseracing", System.Enum.GetNames(typeof(Key)))
    {
    }
}
