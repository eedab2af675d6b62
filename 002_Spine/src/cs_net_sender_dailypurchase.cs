/*
 * Sends two queries through a lazily created singleton exposed as GetInstance. Each query is a
 * packet holding only its message id, with no body.
 */
using System.Net.Sockets;

using TcpNet;


public class cs_net_sender_dailypurchase
{
    static private cs_net_sender_dailypurchase _instance = null;

    public cs_net_sender_dailypurchase() { }

    public static cs_net_sender_dailypurchase GetInstance
    {
        get
        {
            if (_instance == null)
                _instance = new cs_net_sender_dailypurchase();
            return _instance;
        }
    }

    public void SendQueryPayitemData()
    {
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_FG_QUERY_PAYITEMTRIGGER_DATA);
        cs_net_agent.getInstance.send(sendRequest);
    }

    /// <summary>
    /// Like the payitem query, this sends immediately; no reply is read here.
    /// </summary>
    public void SendGetState()
    {
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_QUERY_PUSH_STATE);
        cs_net_agent.getInstance.send(sendRequest);
    }
}
