/// <summary>
/// Xiangqi mahjong room themes.
/// </summary>
public enum theme_id
{
    Theme1 = 1,
}
