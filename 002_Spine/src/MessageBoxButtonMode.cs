/// <summary>
/// First item of a message box's content list, telling how the next item is read (see
/// UIBaseMessageControl.LoadMsgContent): MBB_NONE a localized string id, MBB_OK finished text.
/// </summary>
public class MessageBoxButtonMode
{
    public enum MBBList
    {
        MBB_NONE = 0,
        MBB_OK = 2,
    }
}
