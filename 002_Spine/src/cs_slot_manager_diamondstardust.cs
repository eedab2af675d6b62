/// <summary>
/// Reel manager of the diamond stardust (match 4) machine; its plates roll between READY_Y and
/// FINAL_Y of cs_slot_manager.
/// </summary>
public class cs_slot_manager_diamondstardust : cs_slot_manager
{
}
