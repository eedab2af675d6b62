/// <summary>
/// Numbers of the Super Eight machine (slot 206 layout): the overall record frames (record types
/// 1..12 of DefSuperEight, frame = type - 1) and the sorting order of its front-most sprites.
/// </summary>
public class SlotMachine206
{
    public enum OVERALL_NONE
    {
        NONE = DefSuperEight.SUPER8_REC_OVERALL_NONE,
        FRAME_TYPE_1 = DefSuperEight.SUPER8_REC_OVERALL_FRUIT,
        MAX_FRAME_TYPE = DefSuperEight.SUPER8_REC_OVERALL_NUM,
    }

    public enum FRONTEST_SORTING
    {
        ORDER_8 = 800,
    }
}
