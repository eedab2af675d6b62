/*
 * Builds and sends the game's outgoing packets. Each send method starts a packet with
 * initGamePacket, which writes the shared game ID byte and a command number from ProtocolFH2Send.
 * The method then appends that command's fields in a fixed order and hands the packet to
 * CheckSendSocket. CheckSendSocket sends it only while FH2Data.bGameReady is true and otherwise
 * drops it. sendGameReady alone sends directly, whatever the state of that flag.
 */
using UnityEngine;

public class NetSenderFH2
{

    #region Getter
    /// <summary>
    /// Creates a single shared instance on first access.
    /// </summary>
    public static NetSenderFH2 getInstance {
        get {
            if (_instance == null)
                _instance = new NetSenderFH2();
            return _instance;    
        }
    }

    /// <summary>
    /// Reads and writes the static _gameID, so the value is shared by every instance and goes into
    /// every later packet header.
    /// </summary>
    public int setGameID {
        get {
            return _gameID;
        }
        set {
            _gameID = value;
        }
    }

    #endregion Getter

    #region Fields
    /// <summary>
    /// Default game ID, written as the first byte of every packet until setGameID changes it.
    /// </summary>
    private static int _gameID = 23;
    private static NetSenderFH2 _instance;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Header layout is the game ID as a byte, then the command as a short; senders append their
    /// fields after it.
    /// </summary>
    private TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type) {
        TcpNet.FlashRequestWithStr flashRequest = new TcpNet.FlashRequestWithStr(18u);
        flashRequest.writeByte(_gameID);
        flashRequest.writeShort(protocol_game_type);
        return flashRequest;
    }

    /// <summary>
    /// Packets built while FH2Data.bGameReady is false are discarded, not queued.
    /// </summary>
    private void CheckSendSocket(TcpNet.FlashRequestWithStr cmd) {
        if (FH2Data.bGameReady) {
            TcpNet.cs_net_agent.getInstance.send(cmd);
        }
    }

    /// <summary>
    /// 提出發射點的封裝
    /// </summary>
    public void sendShootPoint(int BetID, int pointX, int pointY, int nCount, long dlToken) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_SHOOT);
        flashRequest.writeInt(BetID);
        // Mode 2 marks a point shot, followed by x and y as shorts; sendShootDirection uses mode 1
        // with an int angle instead.
        flashRequest.writeByte(2);
        flashRequest.writeShort(pointX);
        flashRequest.writeShort(pointY);
        flashRequest.writeInt(nCount);
        // The token is written last, after the shot count.
        flashRequest.writeLong(dlToken);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 提出發射方向的封裝
    /// </summary>
    public void sendShootDirection(int BetID, int nRotate, int nCount, long dlToken) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_SHOOT);
        flashRequest.writeInt(BetID);
        // Mode byte 1 selects the direction layout of the shared shoot command.
        flashRequest.writeByte(1);
        flashRequest.writeInt(nRotate);
        flashRequest.writeInt(nCount);
        flashRequest.writeLong(dlToken);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 同步時間
    /// </summary>
    public void sendGetTime() {
        // Header only; no fields follow.
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_SYNC_TIME);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 擊中魚的封裝
    /// </summary>
    public void sendHitFish(int nBet, long dlToken) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_HIT_FISH);
        flashRequest.writeInt(nBet);
        flashRequest.writeLong(dlToken);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 使用卡片
    /// </summary>
    public void sendUseCard(int nCardID) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_USE_CARD);
        flashRequest.writeInt(nCardID);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 特殊武器方向
    /// </summary>
    public void sendRangeShootDirection(int weapon, int rotate) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_RANGE_SHOOT);
        flashRequest.writeByte(weapon);
        // Uses the same mode scheme as the shoot commands: 1 for direction, 2 for point.
        flashRequest.writeByte(1);
        flashRequest.writeInt(rotate);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 特殊武器打點
    /// </summary>
    public void sendRangeShootPoint(int weapon, int pointX, int pointY) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_RANGE_SHOOT);
        flashRequest.writeByte(weapon);
        flashRequest.writeByte(2);
        flashRequest.writeShort(pointX);
        flashRequest.writeShort(pointY);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 使用者打中特殊武器鎖定的魚
    /// </summary>
    public void sendRangeHit(long[] fishTokens) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_RANGE_HIT);

        // The count byte comes before the tokens; for example, three tokens send 3 and then three
        // longs.
        flashRequest.writeByte(fishTokens.Length);
        for (int i = 0; i < fishTokens.Length; i++) {
            flashRequest.writeLong(fishTokens[i]);
        }

        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 特殊武器沒有打到任何魚
    /// </summary>
    public void sendRangeHitWithNoTarget() {
        // Equivalent to sendRangeHit with an empty array.
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_RANGE_HIT);

        flashRequest.writeByte( 0 );        //表示列表沒有id

        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 詢問玩家三張卡
    /// </summary>
    public void sendGetCardList() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_GET_CARD_LIST);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 詢問取消
    /// </summary>
    public void sendCancelWeapon() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_CANCEL_WEAPON);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// Header-only request, like the finish requests below.
    /// </summary>
    public void sendGetFortList() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_GET_FORT_LIST);
        CheckSendSocket(flashRequest);
    }

    public void sendEquipFort( int id ) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_EQUIP_FORT);
        // The fort ID goes out as a short.
        flashRequest.writeShort( id );
        CheckSendSocket(flashRequest);
    }

    public void sendFinishTreasure() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_TREASURE_FINISH);
        CheckSendSocket(flashRequest);
    }

    public void sendFinishRoulette()
    {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_ROULETTE_FINISH);
        CheckSendSocket(flashRequest);
    }

    public void sendWeaponFinish()
    {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_WEAPON_FINISH);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// Same layout as sendEquipFort, with the buy command.
    /// </summary>
    public void sendButFort( int id ) {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_BUY_FORT);
        flashRequest.writeShort( id );
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 扭蛋詢問
    /// </summary>
    public void sendAskGachaList() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_GACHA_LIST);
        CheckSendSocket(flashRequest);
    }

    /// <summary>
    /// 扭蛋
    /// </summary>
    public void sendGacha( int nGachaID , int nCount ) {
        // Writes the gacha ID as a short, then the count as a byte.
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket( ProtocolFH2Send.GAMECMD_FISH2_GACHA );
        flashRequest.writeShort( nGachaID );
        flashRequest.writeByte( nCount );
        CheckSendSocket( flashRequest );
    }

    /// <summary>
    /// 扭蛋領取物品
    /// </summary>
    public void sendGachaGetItem() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket( ProtocolFH2Send.GAMECMD_FISH2_GACHA_END );
        CheckSendSocket( flashRequest );
    }

    /// <summary>
    /// 扭蛋暫時不領物品
    /// </summary>
    public void sendAskGachaUnGetItem() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket( ProtocolFH2Send.GAMECMD_FISH2_GACHA_STORED );
        CheckSendSocket( flashRequest );

    }


    /// <summary>
    /// 遊戲準備完成
    /// </summary>
    public void sendGameReady() {
        TcpNet.FlashRequestWithStr flashRequest = initGamePacket(ProtocolFH2Send.GAMECMD_FISH2_READY);
        // Calls the network agent directly, skipping the bGameReady check in CheckSendSocket.
        TcpNet.cs_net_agent.getInstance.send( flashRequest );
    }

    #endregion Methods

}
