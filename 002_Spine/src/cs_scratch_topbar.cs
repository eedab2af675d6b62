/// <summary>
/// States of the scratch card top bar (PanelTopBarControl.ScratchState): 0 while the scratch hall
/// is shown after entering the scene, 1 while a card is being played.
/// </summary>
public class cs_scratch_topbar
{
    public static class eScratchState
    {
        public const int enterScene = 0;
        public const int @base = 1;
    }
}
