/// <summary>
/// Message levels an activity can use, with INFO as zero.
/// </summary>
public enum ActivityMessageLevel
{
	INFO = 0,
	Query = 1,
}
