/// <summary>
/// Messages of the asset bundle download: the confirm box with a callback (panel 0), the plain
/// notice box (panel 1), and the string id of the network failure text.
/// </summary>
public enum UImsgCmd
{
    USER_CONFIRM_MSG = 0,
    USER_SELECT_MSG = 1,
    NETWORK_FAIL_MSG = 4001,
}
