using System.Collections.Generic;

/// <summary>
/// Two static lists of IDs; 117 is in both, and NOT_USE_MASK covers 114 through 118.
/// </summary>
internal class DefInGameMask
{
    public static readonly List<int> NOT_USE_MASK = new List<int>()
    {
        114,
        115,
        116,
        117,
        118,
    };

    public static readonly List<int> USE_BUNDLE_OTHER_PLAYER_MASK = new List<int>()
    {
        107,
        117
    };
}
