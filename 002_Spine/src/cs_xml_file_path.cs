/// <summary>
/// Resource paths of shared prefabs.
/// </summary>
public class cs_xml_file_path
{
    /// <summary>
    /// The coin effect shown on a big win in a slot.
    /// </summary>
    public const string effect_coin = "_prefab/sm2/inGame/other_game_big_win";
}
