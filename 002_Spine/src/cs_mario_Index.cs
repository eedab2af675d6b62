/// <summary>
/// Cells of the 24-cell Mario ring (clockwise from the top-left corner, 7 per side) that the
/// extra stops use: the small "again once" cell in the middle of the left side and the small
/// "once more" cell in the middle of the right side.
/// </summary>
public class cs_mario_Index
{
    public enum eIndex
    {
        ONCE_MORE_SMALL = 9,
        AGAIN_ONCE_SMALL = 21,
    }
}
