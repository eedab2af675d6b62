using TcpNet;
/// <summary>
/// 用來存放從服務器得到的reqRsp.
/// 主要是做queue之用，目前是給多桌遊戲使用。
/// </summary>
public class ServerResponse
{
    /// <summary>
    /// 1 is the local connection and 2 is the remote one.
    /// </summary>
    public int NetID; //來自於哪個server connection, 1是local, 2是remote.
    public FlashResponseBase prt;

    public ServerResponse(int netid, FlashResponseBase frb)
    {
        NetID = netid;
        prt = frb;
    }
}
