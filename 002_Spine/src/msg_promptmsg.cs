/// <summary>
/// Prompt kinds of the select table notices.
/// </summary>
public class msg_promptmsg
{
    public enum PromptType
    {
        KICK = 2,
    }
}
