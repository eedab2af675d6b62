/// <summary>
/// Animation checks of the rich diva slot.
/// </summary>
public enum SlotAnimationCheckID
{
	CHECK_LINE = 0,
	CHECK_BIGPRIZE,
	CHECK_FREESPIN,
	CHECK_SUPERBONUS,
	CHECK_FULLSUPERBONUS,
	CHECK_SUPERRICH,
	CHECK_OTHER,
}
