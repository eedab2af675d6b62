/// <summary>
/// Client action of the mahjong bingo auto-skip setting: the set-extra-flag action (42).
/// </summary>
public enum GameClientAction
{
    CLIENT_AUTO_SKIP_SETTING = (int)cs_proto.Action.SKIP_SPEED_OPTION,
}
