/// <summary>
/// Names win combo type 2 as the fever combo.
/// </summary>
public enum WinComboType
{
	WIN_COMBO_TYPE_FEVER = 2,
}
