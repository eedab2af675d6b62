using System.Collections.Generic;

/// <summary>
/// A static list of integer IDs that holds one entry, 119.
/// </summary>
internal class DefPaytableUseLanguage
{
    public static readonly List<int> USE_LANGUAGE = new List<int>()
    {
        119,
    };
}
