/// <summary>
/// Slot control numbers shared with the Mario 3 manager: the show types of a Mario 3 result have
/// the values of cs_mario_Number.eFlipCardShowType.
/// </summary>
public class cs_slot_ctrl
{
    public enum DefMario3ShowType
    {
        NoShow = cs_mario_Number.eFlipCardShowType.kNoShow,
        BasicShow = cs_mario_Number.eFlipCardShowType.kBasicShow,
        Train = cs_mario_Number.eFlipCardShowType.kTrain,
    }
}
