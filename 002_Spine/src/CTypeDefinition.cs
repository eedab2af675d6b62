/// <summary>
/// Client action types of the classic menu's game settings (the extra-flag switch, action 42).
/// </summary>
public class CTypeDefinition
{
    public enum ACTION_TYPE
    {
        GAME_SETTING = GameClientAction.CLIENT_AUTO_SKIP_SETTING,
    }
}
