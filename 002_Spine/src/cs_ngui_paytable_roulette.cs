/// <summary>
/// Pay table of the roulette: the bingo pay table window (slides in, close button) on the
/// roulette prefab.
/// </summary>
public class cs_ngui_paytable_roulette : cs_ngui_paytable_bingo
{
	public cs_ngui_paytable_roulette(string prefab_name) : base(prefab_name)
	{
	}
}
