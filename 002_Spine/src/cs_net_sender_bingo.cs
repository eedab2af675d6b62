/*
 * Builds bingo requests and sends them through cs_net_agent from a lazily created singleton.
 * Unlike the senders that wrap a sub-command inside MSG_APP_ACTIVE, each method here creates a
 * packet whose own message id names the request. The fields follow directly after that id.
 * Card-level requests identify a card by a group byte plus an 8-byte double card number. The write
 * order in each method is the layout the server receives.
 */
using System.Net.Sockets;

using TcpNet;


public class cs_net_sender_bingo
{
    static private cs_net_sender_bingo _instance = null;

    public cs_net_sender_bingo() { }

    /// <summary>
    /// Returns the single shared sender, creating it the first time it is read.
    /// </summary>
    public static cs_net_sender_bingo getInstance
    {
        get
        {
            if (_instance == null)
                _instance = new cs_net_sender_bingo();
            return _instance;
        }
    }

    // 要求賓果遊戲盤資料 58
    public void SendBingoRequest(int nType ,int nValueA)
    {
        // The body is two bytes: the request type, then the value that the existing comment says
        // is the play mode.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_REQUEST);
        sendRequest.writeByte(nType);                                                               // 類型 , 0 : 正常使用 , 1 : 重新洗牌
        sendRequest.writeByte(nValueA);                                                             // 目前用途 : 玩法類型
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 賓果遊戲買卡 59
    public void SendBingoBuy(int nType, int nValueA,int nAuto)
    {
        FlashRequestWithStr nRequest = new FlashRequestWithStr(protocol.MSG_BINGO_BUY);
        // The buy packet starts with the tempo byte read from cs_player_self_data. The type,
        // play-mode and nAuto bytes follow, for a 4-byte body.
        nRequest.writeByte(cs_player_self_data.getInstance.GetLocaleTempo());	        // ( * ) 送出目前使用腳步值
        nRequest.writeByte(nType);                                                      // 類型 , 自動買卡用
        nRequest.writeByte(nValueA);                                                    // 玩法類型
        nRequest.writeByte(nAuto);
        cs_net_agent.getInstance.send(nRequest);
    }

    // 取消自動購買請求
    public void SendBingoBuyCancel(int nType)
    {
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_BUY_CANCEL);
        // The cancel request carries only the type byte.
        sendRequest.writeByte(nType);
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 賓果開球資訊要求 61
    public void SendBingoHitNumber(int nGroupID, double CardID, int nIndex, int nState)
    {
        // Body layout: group byte, 8-byte double card id, index byte, state byte, which is 11
        // bytes in all.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_HIT_NUMBER);
        sendRequest.writeByte(nGroupID);	                                            // 卡片儲存區塊
        sendRequest.writeDouble(CardID);				                                // 卡片編號
        sendRequest.writeByte(nIndex);					                                // 要設定的卡片索引值
        sendRequest.writeByte(nState);                                                  // 索引內值
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 賓果要求確認是否有賓果 62
    public void SendBingoHitBingo(int nGroupID,double nCardID,int nBingoID)
    {
        // Uses the same group and card prefix as the hit-number request, then one byte naming the
        // single bingo pattern to check in this request.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_BONUS_HIT);
        sendRequest.writeByte(nGroupID);                                                // 卡片儲存區塊
        sendRequest.writeDouble(nCardID);                                                // 卡片編號
        sendRequest.writeByte(nBingoID);                                                // 目前要檢查的賓果模式編號(0 -> 1 -> 2 -> 3 -> 4 -> 5 -> 6)
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 要求賓果道具資料
    public void SendBingoItemInfoRequset(int nType)
    {
        // The item-info query has a one-byte body holding the type.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_ITEM_INFO);
        sendRequest.writeByte(nType);
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 賓果購買道具請求
    public void SendBingoBuyItem(int nBuyID,int nNumbers)
    {
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_BUY_ITEM);
        sendRequest.writeByte(nBuyID);                                                  // 送出想要購買道具類型
        // Written after the item type as a second single byte.
        sendRequest.writeByte(nNumbers);
        cs_net_agent.getInstance.send(sendRequest);
    }
    // 道具使用 65
    public void SendBingoUseItem(int nGroupID,int nItemType)
    {
        // The use-item packet is the group byte followed by the item type byte.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_ITEM_USE);
        sendRequest.writeByte(nGroupID);                                                // 卡片儲存區塊
        sendRequest.writeByte(nItemType);                                               // 使用道具類型
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 要求座標值 (65)
    public void SendBingoItemIndexRequest(int nGroupID)
    {
        // Sends the same MSG_BINGO_ITEM_USE message as SendBingoUseItem with the second byte fixed
        // at 0. On the wire it is identical to SendBingoUseItem(nGroupID, 0).
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_ITEM_USE);
        sendRequest.writeByte(nGroupID);                                                // 卡片儲存區塊
        sendRequest.writeByte(0);                                                      // 索引值
        cs_net_agent.getInstance.send(sendRequest);
    }

    // 結束遊戲請求
    public void SendBingoInGameExit(int nGroupID)
    {
        // The exit request carries only the group byte.
        FlashRequestWithStr sendRequest = new FlashRequestWithStr(protocol.MSG_BINGO_ONGAME_OFF);
        sendRequest.writeByte(nGroupID);                                                // 卡片儲存區塊
        cs_net_agent.getInstance.send(sendRequest);
    }
}
