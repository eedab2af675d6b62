/// <summary>
/// Pay table of the lottery: the bingo pay table window (slides in, close button) on the lottery
/// prefab.
/// </summary>
public class cs_ngui_paytable_lottery : cs_ngui_paytable_bingo
{
	public cs_ngui_paytable_lottery(string prefab_name) : base(prefab_name)
	{
	}
}
