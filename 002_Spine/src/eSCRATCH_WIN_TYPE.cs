/// <summary>
/// Prize types of a scratch card win.
/// </summary>
public enum eSCRATCH_WIN_TYPE
{
	LINK = 1,
	JP_1 = 2,
	JP_2 = 3,
	JP_3 = 4,
	JP_4 = 5,
	JP_5 = 6,
}
