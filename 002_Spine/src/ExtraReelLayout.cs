/// <summary>
/// Start symbols of one extra reel of a nine-square machine, as the join packet sends them.
/// </summary>
public struct ExtraReelLayout
{
    public int[] start_frame;
}
