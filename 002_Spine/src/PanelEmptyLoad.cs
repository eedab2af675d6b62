
/// <summary>
/// Panel component with no members of its own, used through PanelEmptyLoadControl's prefab.
/// </summary>
public class PanelEmptyLoad : UIBasePanel
{
}
