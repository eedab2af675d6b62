/// <summary>
/// Message box ids for cs_g_message_manager.addMessage.
/// </summary>
public class cs_def_xml
{
    public enum XML_BASE_MESSAGE_BOX
    {
        COMMON_CONFIRM_MESSAGE_BOX = 0,     // text: button mode, string id, has parameters
        BINGO_SELECT_NUMBER = 1,            // same text layout, no callback
        SHOW_LEVEL = 3,                     // text: seated flag, level
    }
}
