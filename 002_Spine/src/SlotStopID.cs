/// <summary>
/// Nine-square reel columns.
/// </summary>
public enum SlotStopID
{
	COLUMN_FIRST = 0,
	COLUMN_SECOND = 1,
	COLUMN_THIRD = 2,
}
