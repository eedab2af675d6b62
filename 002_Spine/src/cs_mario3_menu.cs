/// <summary>
/// Effects of the third Mario machine that cs_ngui_mario3_menu.initEffect shows: 1 the scatter
/// run, 2 the full-wild bonus train.
/// </summary>
public class cs_mario3_menu
{
    public enum DefMario3Effect
    {
        ScatterRun = 1,
        Full_wild_bonus = 2,
    }
}
