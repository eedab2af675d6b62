/// <summary>
/// Names a win row count of three as type 3.
/// </summary>
public enum WinRowCountType
{
	WIN_ROW_COUNT_TYPE_3 = 3,
}
