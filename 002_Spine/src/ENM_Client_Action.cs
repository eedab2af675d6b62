/// <summary>
/// Client actions sent on entering the lobby and on changing slot machines.
/// </summary>
public enum ENM_Client_Action
{
    ENM_client_action_enter_lobby = 169,
    ENM_client_action_mylist_disaply_first = 170,
    ENM_client_action_mylist_checked_first = 171,
    ENM_client_action_change_slot = 172,
}
