/// <summary>
/// Sub-functions written as valueA of client actions: 9 client functions, 51 activity game awards
/// and 65 item card operations (whose other sub-functions, 0 to 5, are sent by number).
/// </summary>
public class refu
{
    public enum ClientFun
    {
        SUB_FORCE_ANN = 2,
    }

    public enum CasinoActivityGameAwardFun
    {
        SUB_GAME_ACTIVITY_REQ = 1,
    }

    public enum ItemCardOperateFun
    {
        SUB_ITEM_CHANGE_SHOW_REQ = 6,
    }
}
