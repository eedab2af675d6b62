/// <summary>
/// Reel manager of the medusa machine (slot 79). cs_game_control marks the last free spin in
/// _free_spin_end; when that spin has stopped, the free-spin end sound plays for the player.
/// </summary>
public class cs_slot_manager_medusa : cs_slot_manager
{
    public bool _free_spin_end = false;

    protected override void afterStop()
    {
        if (_free_spin_end && isPlayer())
        {
            _free_spin_end = false;
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_free_spin_end", false);
        }
        base.afterStop();
    }
}
