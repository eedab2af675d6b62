/// <summary>
/// Reel manager of the lucky Xmas machine; its plates report their stop and their prize through
/// the cs_slot_manager methods.
/// </summary>
public class cs_slot_manager_luckyXmas : cs_slot_manager
{
}
