/// <summary>
/// Scene script of the bread winner slots (90, 106; machine type 18), whose free spins run a
/// small Mario reel on every seat. StopMarioSlot ends it when the free-spin end message closes.
/// </summary>
public class cs_slot_main_huga : cs_slot_main
{
    public void StopMarioSlot()
    {
        cs_slot_manager[] managers = getCsSlotManagers;
        if (managers == null)
            return;
        for (int i = 0; i < managers.Length; i++)
        {
            if (managers[i] == null)
                continue;
            managers[i].closeEffect();
            managers[i].initSlotState();
        }
    }
}
