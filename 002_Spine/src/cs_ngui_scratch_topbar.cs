/// <summary>
/// Scratch top bar state while a card is being played (PanelTopBarControl.ScratchState).
/// </summary>
public class cs_ngui_scratch_topbar
{
    public const int InGameState = cs_scratch_topbar.eScratchState.@base;
}
