/*
 * Builds binary request packets for a game server and hands each one to the shared TcpNet agent.
 * It also remembers the last login target so later reconnects can reuse it. The connect methods
 * store the IP, port, login type, UID and token in instance fields, build a first request packet,
 * keep it in _lastFirstRequestPacket and pass it to the agent's connect. connectToOtherServer and
 * connectToLastServer read those fields back, so one of the connect methods has to run before
 * them. Most other methods create a FlashRequestWithStr for one NET_CMD, write fields in a fixed
 * order and send it; many game actions go through sendClientAction as a short action code plus two
 * ints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TcpNet;
using UnityEngine;

/// <summary>
/// 提供網路發送封包後續的動作與判定
/// </summary>
public class cs_net_sender
{	
	/// <summary>
	/// Lazily created shared instance returned by getInstance. The constructor is public, so any
	/// separately created object keeps its own connection fields, apart from this one.
	/// </summary>
	private static cs_net_sender _instance;// link

	/// <summary>
	/// Target of the latest connect. The quick path of connectToLastServer reuses it,
	/// connectToOtherServer overwrites it, and sendLogout resets it to empty and 0.
	/// </summary>
	private string _IP = string.Empty;
	private int _port = 0;

    private string _external_account = string.Empty;
    
    /// <summary>
    /// Chooses the branch in connectToOtherServer: 1 rebuilds a normal login through
    /// connectToServer, and any other value uses the token packet. connectToServerByPELMEVOToken
    /// stores its loginType here even though its packet does not carry that value.
    /// </summary>
    private int _login_web_type = 0;		// 登入是使用第三方何種網頁登入
	/// <summary>
	/// Set by connectToServer and blanked by connectToServerByPELMEVOToken and sendLogout;
	/// connectToOtherServer passes it back to connectToServer on its type-1 branch.
	/// </summary>
	private string _login_web_UID = string.Empty;		// 用戶代號
	/// <summary>
	/// Holds either the auth code given to connectToServer or the token given to
	/// connectToServerByPELMEVOToken. The token branch of connectToOtherServer rebuilds its packet
	/// from this value.
	/// </summary>
	private string _login_pelmevo_token = string.Empty;		// 代發的Token

    /// <summary>
    /// The packet object passed to the most recent connect that stored one. The quick path of
    /// connectToLastServer sends this same object again instead of building a new one.
    /// </summary>
    private TcpNet.FlashRequestWithStr _lastFirstRequestPacket;

    /// <summary>
    /// Source of request keys for sendGetGID. It is pre-incremented, so the first key sent is 1,
    /// the next is 2, and so on.
    /// </summary>
    private uint _GIDFunctionKey = 0;

    public cs_net_sender()
    {
        
    }
	
	/// <summary>
	/// Creates the object on the first read and returns that same object on every later read.
	/// </summary>
	public static cs_net_sender getInstance
	{
		get
        {
            if (_instance == null)
            {
                _instance = new cs_net_sender();
            }
			return _instance;
		}
	}

    // 測試: 目前網路遊戲是否已經連線
    public bool isNetConnected()
    {
        // Answers from the agent's state; this class keeps no connected flag of its own.
        return TcpNet.cs_net_agent.getInstance.isConnected();
    }

    // 取得登入封包
    public FlashRequestWithStr getFirstRequestPacket(int login_web_type, string login_web_UID, string auth_code)
    {
        // Field order: short login type, UID, version string, auth code, two zero bytes, three
        // ints of -1, then short device type. Reordering or inserting writes changes the packet
        // layout.
        TcpNet.FlashRequestWithStr rq = new TcpNet.FlashRequestWithStr((uint)TcpNet.NET_CMD.CS_LOGIN_REQUEST);

        rq.writeShort(login_web_type);
        //書寫平台使用者ID
        rq.writeString(login_web_UID);
        //書寫App版本號碼
        rq.writeString("1.0.0.0");
        //以自定義的平台登入Code(GS3目前設計暫無機制傳送第三方的Token)
        rq.writeString(auth_code);
        // 書寫屬性黨 GM Flag
        rq.writeByte(0);

        rq.writeByte(0);

        // id, ClientVersion and nClientVersionTW are all sent as -1.
        int id = -1;
        int ClientVersion = -1;
        int nClientVersionTW = -1;
        rq.writeInt(id);
        rq.writeInt(ClientVersion);
        rq.writeInt(nClientVersionTW);

        // getLoginDeviceType returns a constant, so this short is 2000 for every login packet.
        int t = getLoginDeviceType();
        rq.writeShort(t);

        return rq;
    }

	public FlashRequestWithStr getFirstRequestPacketByPELMEVOToken(string auth_code)
	{
		// Token login packet with no login type and no UID. The token and version are written with
		// writeStringSerial rather than writeString, followed by the same two zero bytes, three -1
		// ints and device type as getFirstRequestPacket.
		TcpNet.FlashRequestWithStr rq = new TcpNet.FlashRequestWithStr((uint)TcpNet.NET_CMD.CS_LOGIN_REQUEST_BY_TOKEN);

		// 以自定義的平台登入Code(GS3目前設計暫無機制傳送第三方的Token)
		rq.writeStringSerial(auth_code);
		// 書寫App版本號碼
		rq.writeStringSerial("1.0.0.0");
		// 書寫屬性黨 GM Flag
		rq.writeByte(0);

		rq.writeByte(0);

		int id = -1;
		int ClientVersion = -1;
		int nClientVersionTW = -1;
		rq.writeInt(id);
		rq.writeInt(ClientVersion);
		rq.writeInt(nClientVersionTW);

		int t = getLoginDeviceType();
		rq.writeShort(t);

		return rq;
	}
    
    // 連線到server
    public void connectToServer(string IP, int port, int login_web_type, string login_web_UID, string login_auth_code)
    {
        // Stores the target and credentials before connecting, so connectToOtherServer and
        // connectToLastServer can read them afterwards.
        _IP = IP;
        _port = port;
		_external_account = string.Empty;	// 清除連線前的紀錄

        _login_web_type = login_web_type;
        _login_web_UID = login_web_UID;
		_login_pelmevo_token = login_auth_code;

		if (GameConfig.DEBUG)
		{
			// The auth code is written to the log only as "***".
			Debug.Log(string.Format("[NetSender Log]: Connect: ip: {0}:{1} WebType:{2} UID:{3} Code:{4}", _IP, _port, _login_web_type, _login_web_UID, "***"));
		}

        // Built once and remembered, so a quick reconnect sends this same packet object even if
        // the stored fields change later.
        _lastFirstRequestPacket = getFirstRequestPacket(_login_web_type, _login_web_UID, _login_pelmevo_token);
        TcpNet.cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
    }

	/// <summary>
	/// Token-based counterpart of connectToServer. Unlike connectToServer, it does not touch
	/// _external_account.
	/// </summary>
	public void connectToServerByPELMEVOToken(string IP, int port, string login_pelmevo_token, int loginType)
	{
		_IP = IP;
		_port = port;

		// 清除舊敘事
		_login_web_type = loginType;	// 登入裝置設備
		// The UID is blanked, so later reconnect logs show an empty UID after a token login.
		_login_web_UID = string.Empty;	// 沒有了這個設定
		_login_pelmevo_token = login_pelmevo_token;

		if (GameConfig.DEBUG)
		{
			Debug.Log(string.Format("[NetSender Log]: Connect: ip: {0}:{1} WebType:{2} Code:{3}", _IP, _port, _login_web_type, "***"));
		}

		// Also replaces _lastFirstRequestPacket, so a quick reconnect after a token login resends
		// the token packet.
		_lastFirstRequestPacket = getFirstRequestPacketByPELMEVOToken(_login_pelmevo_token);

		TcpNet.cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
	}

    // 連線到目標伺服器
    public void connectToOtherServer(string IP, int port, string login_auth_code)
    {
        // Disconnects first, before any target field changes.
        cs_net_agent.getInstance.disconnect(true);   // 重新連線

        _IP = IP;
        _port = port;

        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("[NetSender Log]: ReConnect: ip: {0}:{1} WebType:{2} UID:{3} Code:{4}", _IP, _port, _login_web_type, _login_web_UID, "***"));
        }

		// Type 1 rebuilds a normal login with the new login_auth_code and stores that packet as
		// the last one. Any other type builds a token packet from the stored _login_pelmevo_token,
		// does not use login_auth_code, and leaves _lastFirstRequestPacket as it was.
		if (_login_web_type == 1)
		{
			connectToServer(IP, port, _login_web_type, _login_web_UID, login_auth_code);
		}
		else
		{
			TcpNet.cs_net_agent.getInstance.connect(_IP, _port, getFirstRequestPacketByPELMEVOToken(_login_pelmevo_token));
		}
    }

    // 連線到最後正常的伺服器
    public void connectToLastServer()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log(string.Format("[NetSender Log]: Connect to Last: ip: {0}:{1} WebType:{2} UID:{3} Code:{4}", _IP, _port, _login_web_type, _login_web_UID, "***"));
        }
		
        // The load page is shown before any branch runs. Only case 3 and the default case hide it
        // in this method; the other paths leave it to the code they call.
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        
        // 需要重新優先連線
        if (cs_main.getInstance.getReConnectData.retryReConnectQuickly == true)
        {
            // Quick path: resends the remembered first packet to the remembered IP and port
            // without replaying the login flow.
            cs_net_agent.getInstance.connect(_IP, _port, _lastFirstRequestPacket);
        } 
        else   // 需要重新走流程
        {  
            // Otherwise the login flow is replayed according to the last login type: 0 social
            // network login, 1 console login, 2 quick play, 3 phone-number login UI.
            switch (cs_main.getInstance.getReConnectData.lastLoginType)
            {
                case 0:     // Facebook
                    cs_main.getInstance.getCsGs.loginFromSocialNetwork(0, 0);
                    break;
                    
                case 1:
                    cs_main.getInstance.getCsWS.LoginWithConsole();         // 遠端測試
                    break;

                case 2:
                    cs_main.getInstance.getCsWS.QuickPlay();                              // 遠端測試
                    break;

                case 3:     // 電話號碼
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    
                    // Notification 1003 carries the phone-number UI page followed by false.
                    ArrayList param = new ArrayList ();
                    param.Add(cs_ngui_login.ActiveUI.PhoneNumber);
                    param.Add(false);

                    LoginSubject.Instance.SubjectNotify(1003, param);
                    break;
                    
                default:
                    // An unrecognised login type turns reconnect off and hides the load page, so
                    // nothing is retried.
                    cs_main.getInstance.getReConnectData.DisableReConnect();
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    break;
            }
        }
    }
    
    // 送出正常登入(第一次連線後開始)
    public void sendLogin()
    {
        // The language index is the only payload; sendRelogin sends the same int under
        // CS_RE_LOGIN.
        int language = GMethod.GetLanguageIndex();
        
		// 顯示語系
		if (GameConfig.DEBUG)
		{
			// knownLanguages is indexed only when GameConfig.DEBUG is set.
			Debug.Log("[NetSender Log]: sendLogin() language " + Localization.knownLanguages[language]);
		}

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_S_LOGIN);

        // 語系
        rq.writeInt(language);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 送出重新登入(stand by to playing game)
    public void sendRelogin()
    {
        int language = GMethod.GetLanguageIndex();

		// 顯示語系
		if (GameConfig.DEBUG)
		{
			Debug.Log("[NetSender Log]: sendRelogin() language " + Localization.knownLanguages[language]);
		}

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_RE_LOGIN);

        // 語系
        rq.writeInt(language);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 使用者登出: 清除登入資料
    public void sendLogout()
    {
        // Resets only the stored fields and sends no packet, so a reconnect afterwards reads an
        // empty IP and port 0.
        _IP = string.Empty;
        _port = 0;
        _login_web_type = 0;
        _login_web_UID = string.Empty;
        _login_pelmevo_token = string.Empty;

        // 顯示訊息
        if (GameConfig.DEBUG)
        {
            Debug.Log("Connect: sendLogin");
        }
    }

    // 送出字串的一般行為封包
    public void sendStringAction(int type, string sStringData)
    {
        // Short type first, then the string.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_STRING_COMMAND_REQUEST);

        // 書寫物件類別
        rq.writeShort(type);
        //書寫字串參數
        rq.writeString(sStringData);

        // 送出至server
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    /// <summary>
    /// //送出Social覆蓋Server端已送資料
    /// </summary>
    public void sendSocialReady()
    {
        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SOCIAL_READY);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 送出FriendData封包請求要求社交網路分享功能
    public void sendGetFriendShareByAccID(uint[] acc_id_buf)
    {
        // A null or empty array returns early, so this packet is never sent with a count of 0.
        if (acc_id_buf == null)
            return;

        int length = acc_id_buf.Length;

        if (length <= 0)
            return;

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_FRIEND_SHARE_BY_AID);

        // Count as a short, then one dword per id; three ids become a short 3 followed by three
        // dwords.
        rq.writeShort(length);

        for (int k = 0; k < length; ++k)
        {
            rq.writeDword(acc_id_buf[k]);
        }

        // 送出至server
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 同步新增己方的好友表單
    public void sendSyncAddFriend(bool final_packet, int login_web_type, string[] friend_UID)
    {
        if (friend_UID == null)
            return;

        int length = friend_UID.Length;
        
        // More than 200 UIDs are refused with an error log and nothing is sent. Exactly 200 is
        // allowed, and an empty array is sent with a count of 0.
        if (length > 200)
        {
            Debug.LogError("Sync size err.");
            return;
        }

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SYNC_ADD_FRIEND);

        int nNetFriedTypeSet = 0;

        // The final batch sets the flag byte to 15 (the low four bits); every other batch sends 0.
        if (final_packet == true)
        {
            nNetFriedTypeSet |= 15;
        }

        // Order: flag byte, count short, login type short, then each UID string.
        rq.writeByte(nNetFriedTypeSet);

        rq.writeShort(length);
        rq.writeShort(login_web_type);

        for (int j = 0; j < length; ++j)
        {
            rq.writeString(friend_UID[j]);
        }

        // 送出至server
        TcpNet.cs_net_agent.getInstance.send(rq);
    }
    
    // 同步刪除己方的好友表單
    public void sendSyncDelFriend(List<uint> vAccID)
    {
        // Only null returns early; an empty list still sends a count of 0.
        if (vAccID == null)
            return;

        int length = vAccID.Count;

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SYNC_DEL_FRIEND);

        rq.writeShort(length);

        for (int j = 0; j < length; ++j)
        {
            rq.writeDword(vAccID[j]);
        }

        // 送出至server
        TcpNet.cs_net_agent.getInstance.send(rq);
    }    

    // 試由GID刪除好友表單
    public void sendDelFriend(List<string> vGID)
    {
        // Only null returns early; an empty list sends a count of 0 with no GIDs after it.
        if (vGID == null)
            return;

        int nCount = vGID.Count;

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_DEL_FRIEND);

        rq.writeShort(nCount);

        for (int j = 0; j < nCount; ++j)
        {
            rq.writeString(vGID[j]);
        }

        // 送出至server
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

	// 要求Server刪除好友
	public void sendDelFriend(string GID)
	{
		// Same command as the list overload, with the count fixed at 1, so the wire layout matches
		// a one-entry list.
		if (GID == null)
			return;

		FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_DEL_FRIEND);

		rq.writeShort(1);
		rq.writeString(GID);

		// 送出至server
		TcpNet.cs_net_agent.getInstance.send(rq);
	}

    // 詢問遊戲廳 之後由NET_SC_UPDATE_ROOM_LIST將接收資料
    public void sendRequestGameTableList(bool enable_update, uint game_id = 0, uint area = 0, uint tempo = 0, uint bet = 0)
    {
		if (GameConfig.DEBUG)
		{
			Debug.Log("SEND sendRequestGameTableList: game_id:" + game_id + " area:" + area + " tempo: " + tempo + " bet: " + bet);
		}
		
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_REQUEST_DESK_LIST);

		// The bool is sent as byte 1 or 0.
		int nUpdate = (enable_update ? 1 : 0);		// 選項是否要求遊戲的桌子選項
        
        // 書寫桌子類型
		rq.writeByte(nUpdate);
        // Each uint filter is cast to int and written with writeByte; the defaults send 0 for all
        // four.
        rq.writeByte((int)game_id);
        rq.writeByte((int)area);
        rq.writeByte((int)tempo);
        rq.writeByte((int)bet);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    //GS3線上人數改由hal來更新, 所以hal add CS_JACKPOT_INFO_REQUEST
    public void sendJackpotInfo(int game_id, int jackpot_handle_id)
    {
        // The game id and the jackpot handle id are each written as a byte.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_JACKPOT_INFO_REQUEST);

        // 書寫桌子類型
        rq.writeByte(game_id);
        rq.writeByte(jackpot_handle_id);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得 BindToken
    public void sendGetBindToken()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_BIND_TOKEN);

        rq.writeByte(1);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 送出 DeviceKey, DeviceToken 告知Server
    public void sendDTAndUDIDToServerBind(string deviceToken, string deviceUniqueId, string langGroup, short actType)
    {
        // Short action type first, then device token, unique id and language group strings.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_BIND_TW_STORAGE_ID2AccID);

        rq.writeShort(actType);
        rq.writeString(deviceToken);
        rq.writeString(deviceUniqueId);
        rq.writeString(langGroup);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 推薦好友:以GID搜尋ACC
    public void sendSearchPlayer(string GID)
    {
        // The payload is the single GID string.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SEARCH_PLAYER);

        //傳送GID
        rq.writeString(GID);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 推薦好友:透過acc_id 拿GID
    public void sendGetGID(uint wAccID, cs_gid_callback.DelegateFormat callback)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_GID);

        //書寫 AccID
		rq.writeDword(wAccID);

        // The key is incremented before use and written after the account id. The callback is
        // registered under the same key before the send, so it is already in place when the echoed
        // key returns.
        uint dwKey = ++_GIDFunctionKey;

        //書寫 dwKey, 回傳值會原封不動回來
        rq.writeDword(dwKey);
        cs_gid_callback.GetInstance.SetCallBack(dwKey, callback);

        //送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    /// <summary>
    /// Client action types named in this class: asking whether third-party game packages can be
    /// downloaded, and the tournament request (the action 41 the tournament windows send) with its
    /// sub-request for the top of the ranking.
    /// </summary>
    public enum FunctionFlag { DOWNLOAD_3RDGAME_APK = 174 }
    public enum ERROR_CODE_TYPE { REQUEST_TOURNE_INFO = 41 }
    public enum tournament_type { GET_RANK_TOP = 4 }

    // 遊戲中傳送動作事件
    public void sendClientAction(uint type, int valueA = 0, int valueB = 0)
    {
		if (GameConfig.DEBUG)
		{
			Debug.Log("SEND sendClientAction: type:" + type + " A:" + valueA + " B: " + valueB);
		}

        // Payload is the action code as a short followed by two ints; the uint type is cast to int
        // before it is written.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLIENT_ACTION);

        // 書寫賓果類別 Action_Defines.h
        rq.writeShort((int)type);
        // 書寫賓果參數 A
        rq.writeInt(valueA);
        // 書寫賓果參數 B
        rq.writeInt(valueB);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 使用者要求長長陣列中欲試穿的編號
    public void sendFreeFittingRoom(int[] vect)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_FREE_FITTING_ROOM);

        // One byte per entry with no count prefix, so only the entries follow the command.
        int nLength = vect.Length;
        for (int i = 0; i < nLength; ++i)
        {
            int nFind = vect[i];

            // 書寫編號
            rq.writeByte(nFind);
        }

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }
   
    // 試想參觀朋友遊戲
    public void sendVisitFriendsGame(uint acc_id)
    {
        // The account id to visit is sent as a dword.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_REQUEST_VISIT);

        // 書寫參觀ACC
        rq.writeDword(acc_id);

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 試想要直接加入遊戲(成功會進入NET_SC_SEND_CONFIG_RESULT)
    public void sendTryJoinOtherRoom(int try_counter)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("// 嘗試進入其他同類型的遊戲房間(只進房間不坐下)");
        }

		// Action 24, with the try counter as value A.
		sendClientAction(24, try_counter, 0);
    }

    // 試想要直接加入遊戲領取一次每日登入獎勵
    public void sendCollectDayReward()
    {
        if (GameConfig.DEBUG) { Debug.Log("// 嘗試領取每日登入獎勵"); }

        // Action 12 with both values 0.
        sendClientAction(12, 0, 0);
    }

    // 試想要fb點讚啦
    public void sendFBlike()
    {
        if (GameConfig.DEBUG) { Debug.Log("// 嘗試fb點讚"); }

        // Action 28 with value A set to 1.
        sendClientAction(28, 1, 0);
    }

    //送出新聞對server的的操作
    public void sendNewsAction(int news_action,int param=0)
    {        
        if (GameConfig.DEBUG){Debug.Log("// 要求再次拿取最新的新聞"); }

        // Action 22 passes news_action as value A and param as value B.
        sendClientAction(22, news_action, param);
    }

    // 系統字串命令模式
    public void sendStrCommand(string sStrCommand)
    {
        // The payload is the single command string.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_STR_COMMAND);
        rq.writeString(sStrCommand);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 試想架設一個遊戲房間
    public void sendRegGame(int game_id ,int area ,int tempo, int bet, string game_name, string password, uint flag)
    {
        // Layout: four bytes (game, area, tempo, bet), room name, password, flag dword, then five
        // zero dwords.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_REQUEST_REG);

        if (GameConfig.DEBUG)
        {
            // A non-empty password is logged only as "***".
            Debug.Log(" reg: " + game_id + " Area: " + area + " Tempo: " + tempo + " Bet: " + bet + " GameName: " + game_name + " sPW: " + (string.IsNullOrEmpty(password) ? string.Empty : "***") + " dwFlag: " + flag + " Param: null");
        }

        // 書寫賽動機編號, 地區, Tempo, Bet
        rq.writeByte(game_id);
        rq.writeByte(area);
        rq.writeByte(tempo);
        rq.writeByte(bet);

        // 書寫房間名稱
        rq.writeString(game_name);

        // 書寫密碼
        rq.writeString(password);

        // 書寫掃描旗標
        rq.writeDword(flag);

        // 書寫5個參數
        for (int i = 0; i < 5; ++i)
        {
            // Five zero dwords fill parameter slots that this packet always carries.
            rq.writeDword(0);
        }

        // 送出封包
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 嘗試由server端的AVL樹隨機挑選房間加入(失敗傳送NET_CS_TRY_JOIN_OTHER_ROOM_FAIL)
    // 0: 普通 1:大廳 2:單挑廳 3:豪華廳 4:鑽石廳 5:法拉利廳 6:快速樸克 7:單挑大廳(區域隨機參數) p:地區參數不理會不使用則-1
    public void sendTryJoinGameByArea(int area_group, int p)
    {
        // Both arguments go straight into action 15 as values A and B.
        sendClientAction(15, area_group, p);
    }

    // 完成Lobby大廳流程請求拿取Lobby DLL -> send CS_CLIENT_ACTION
    // 完成Lobby階段
    public void sendFinishEnterLobby()
    {
        // Action 32 with both values 0.
        sendClientAction(32, 0, 0);
    }

    //Vip 動態活動, google內購活動, 你要因為這樣才打開vip
    public void sendVipActivity()
    {
        // Action 40 with both values 0.
        sendClientAction(40, 0, 0);
    }

    // 促銷活動：連贏紀錄
    public void sendPromoEventBigwinAccu(int type, int param)
    {
        // Action 35, with type and param as values A and B.
        sendClientAction(35, type, param);
    }

    // ping 回應
    public void sendPingClientResponse()
    {
        // Action 36 with both values 0.
        sendClientAction(36, 0, 0);
    }

    // 子彈排行榜活動
    public void sendRankActType(int act, int type = 0)
    {
        // Action 27; type defaults to 0 when omitted.
        sendClientAction(27, act, type);
    }

    //試著分享給指定好友
    public void sendTryShareFinishedAchi(uint achiID, bool bDoShare)
    {
        // The bool becomes 1 or 0 for value B, and achiID is cast to int for value A.
        int nDoShare = (bDoShare ? 1 : 0);
        sendClientAction(19, (int)achiID, nDoShare);
    }

    // 試著送出付費點數購買 MDP
    public void sendMdpCreate(string strTProductID, int wPayItemID, uint dwPrizeUSD, int nPayItemValueWithBonus)
    {
        // Layout: product string, item id short, amount dword, point value int.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_MDP_CREATE);

        // 書寫《產品商店TW sOrderNO》
        rq.writeString(strTProductID);

        // 書寫 付款道具 item id
        rq.writeShort(wPayItemID);

        // 書寫 購物金額(*100:USD是美金但是送出用台幣送給Server)
        rq.writeDword(dwPrizeUSD);

        // 書寫 付款值商品值(已經算過Bonus的點數)
        rq.writeInt(nPayItemValueWithBonus);

        // 送出
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 試著完成付費送出訂單編號給Server做驗證
    public void sendMdpFinish(string strUJTradeID, string strTPOrderNO, string strTPVerifyJson, string strTPSignature)
    {
        // 沒有平台訂單編號時設成""
        if (strTPOrderNO == null)
        {
            // A null order number becomes an empty string; the other three strings are written
            // exactly as given.
            strTPOrderNO = string.Empty;
        }

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_MDP_FINISH);

        // 書寫 Trade 編號
        rq.writeString(strUJTradeID);

        // 平台的訂單編號
        rq.writeString(strTPOrderNO);

        // JSon 訂單內容
        rq.writeString(strTPVerifyJson);

        // 平台的數位簽章(專案填入Encoding.BigEndianUnicode字串, 由送出Server端解開得到用來比對JSon的簽名字串)
        rq.writeString(strTPSignature);

        // 送出
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 要求領取 免費金幣
    public void sendCoinBankFree(int kind)
    {
        // kind is written as a single byte.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_COIN_BANK_REQUEST_FREE);

        rq.writeByte(kind);

        // 送出
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 要求內購款打破金幣儲金罐
    // 【這操作是為了 『後面內購要拿他的物品，預先觸發金幣儲金罐打礎』的時機】
    //
    // 1. 這送出後，Server就會立刻打破Bytebase.coin_bank的金幣儲金罐進入待求使用中，接著就必須請求內購款提供ProductID
    // 2. 接著後面內購商店買下物品，才進入會進入 直走sendMdpCreate 的付款流程
    // 3. 而有時因為走【直走sendMdpCreate 的付款流程】後若不想要請求Server拿首購禮時就不會打破金幣撲滿，但Server之前以設定待求進入使用中，為免其他人受到干擾，只好用這個封包來清掉Server等待使用中的設定
    public void sendCoinBankPrepareBreakForOtherPay(int kind)
    {
        // Same one-byte layout as sendCoinBankFree, but under a different command.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_COIN_BANK_REQUEST_FORCE_OTHER_PAY);

        rq.writeByte(kind);

        // 送出
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 送出HeartBeat Packet
    public void sendLifePacket()
    {
		// Heartbeat with no payload.
		FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_DUMMY_REQUEST);

		// 送出
		TcpNet.cs_net_agent.getInstance.send(rq);
	}

	// 送出 walkcash LOGs
	public void sendWalkcashLog(string strWalkcashNo, string strUJNo, int price)
	{
		// The price is written first, even though it is the last parameter; the walkcash number
		// and then the UJ number follow.
		FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_WALKCASH_LOG);

		// 書寫金額值
		rq.writeInt(price);

		// 書寫 walkcash 交易內容
		rq.writeString(strWalkcashNo);

		// 書寫交易編號
		rq.writeString(strUJNo);

		// 送出
		TcpNet.cs_net_agent.getInstance.send(rq);
	}

    public static int getLoginDeviceType()
    {
		// Constant device type written by both first-packet builders.
		return 2000;
    }

    // 送出awspush服務廣告請求
    public void sendADSource(string ADSource)
    {
        // A null or empty source sends nothing.
        if (!string.IsNullOrEmpty(ADSource))
        {
            FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_UPDATE_ADSOURCE);
            rq.writeString(ADSource);
            TcpNet.cs_net_agent.getInstance.send(rq);
        }
    }
    
    // 改到現金season的渠道推薦起, 發現有重複安裝的使用者會存在很久, 所以需要判定是否為現金渠道的Apk安裝
    // GS3伺服器如果收到帳號會確認並建立一個一次性的Asychnociry事件, 跳出新手教學加入到點遊戲按鈕的前面
    public void sendIAmOtherPurchaseAPK()
    {
        // Action 88 with both values 0.
        sendClientAction(88, 0, 0);
    }

    // 小豬存錢罐取得資料
    public void sendGetCoinbankData()
    {
        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_COINBANK);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // LINE 活動推薦好友：取得URL代碼為回傳LOG
    public void sendGetUrlBonus(string sUrl)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_URLBONUS);
        // The URL code is the only payload.
        rq.writeString(sUrl);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    //----------------俱樂部----------------------
    // get俱樂部成員列表
    public void sendGetClubMembers()
    {
        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_CLUB_MEMBERS);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // get 俱樂部成員資料
    public void sendGetClubMemberInfo(List<uint> MembersIds)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_CLUB_MEMBERS_INFO);

        // Count as an int, then one dword per member id.
        rq.writeInt(MembersIds.Count);

        foreach (uint id in MembersIds)
        {
            rq.writeDword(id);
        }

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // get 俱樂部自己資訊
    public void sendGetSelfClubInfo()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_CLUB_SELFCLUB_INFO);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 創建俱樂部
    public void sendCreateClub(ClubInfo arg)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CREATE_CLUB);

        // Each text field is preceded by a short holding its byte count from getNumBytesUTF8, then
        // written as UTF-8: title, purpose, announcement.
        rq.writeShort(rq.getNumBytesUTF8(arg.title));
        rq.writeMultiByte(arg.title, "utf-8");

        rq.writeShort(rq.getNumBytesUTF8(arg.purpose));
        rq.writeMultiByte(arg.purpose, "utf-8");

        rq.writeShort(rq.getNumBytesUTF8(arg.announcement));
        rq.writeMultiByte(arg.announcement, "utf-8");

        // After the texts: style short, pattern short, color dword, apply byte.
        rq.writeShort(arg.flag_style);

        rq.writeShort(arg.flag_pattern);

        rq.writeDword(arg.flag_color);

        rq.writeByte(arg.apply);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 申請俱樂部加入
    public void sendApplyClubForClubJoin(uint clubID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_APPLY_JOIN);

        // The club id is the only payload.
        rq.writeDword(clubID);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得俱樂部申請者列表
    public void sendGetClubApplication(uint clubID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_GET_CLUB_APPLICATION);

        rq.writeDword(clubID);
        // The second dword is always sent as 0.
        rq.writeDword(0);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得申請者個人資訊
    public void sendGetApplyPlayerData(List<uint> arAccid)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_GET_APPLY_PLAYER_LIST);

        // The count here is a short, unlike the int counts in sendGetClubMemberInfo and
        // sendClubInvite.
        rq.writeShort(arAccid.Count);

        foreach (uint accid in arAccid)
        {
            rq.writeDword(accid);
        }

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    //處理申請者加入
    public void sendModifyApplyPlayer(uint accID, int accept)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_MODIFY_APPLY_PLAYER);

        rq.writeDword(accID);
        // The account id is a dword and the decision is a single byte.
        rq.writeByte(accept);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 俱樂部快速加入
    public void sendClubFastJoin()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_FAST_JOIN);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 離開俱樂部
    public void sendQuitClub(uint accID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_QUIT);

        // The account id of the member leaving is sent as a dword.
        rq.writeDword(accID);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 解散俱樂部(長老及會長)
    public void sendDismissClub()
    {
        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_DISMISS);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 會員升職
    public void sendModifyClubClass(uint accID, int _class)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_MODIFY_MEMBER_CLUB_CLASS);

        rq.writeDword(accID);
        // The account id is a dword and the class is an int.
        rq.writeInt(_class);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 捐贈
    public void sendClubDonate(double money)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_DONATE);

        // The amount goes out as a double, without conversion.
        rq.writeDouble(money);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 升級俱樂部
    public void sendClubLevelUp()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_LEVELUP);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 更改俱樂部加入設定
    public void sendClubApplySetting(ClubApplySetting apply)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_APPLY_SETTING);

        // The enum value is cast to int and written as a byte.
        rq.writeByte((int)apply);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 隨機取得俱樂部ID
    public void sendGetRandomClubForJoin()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_RANDOM_CLUBID);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得會長資訊
    public void sendGetClubPresidentInfo(List<uint> arAccid)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_GET_CLUB_PRESIDENT_INFO);

        // Count as an int, then one dword per account id.
        rq.writeInt(arAccid.Count);

        foreach (uint accid in arAccid)
        {
            rq.writeDword(accid);
        }

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 傳送邀請
    public void sendClubInvite(List<uint> listAccID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_INVITE);

        // Count as an int, then one dword per invited account id.
        rq.writeInt(listAccID.Count);

        foreach (uint accid in listAccID)
        {
            rq.writeDword(accid);
        }

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得俱樂部邀請
    public void sendGetClubInvitation()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_GET_CLUB_INVITATION);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 處理邀請
    public void sendModifyInvitation(uint clubID, int modify)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_MODIFY_INVITATION);

        rq.writeDword(clubID);
        // The club id is a dword and the decision is a single byte.
        rq.writeByte(modify);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得邀請ClubInfo
    public void sendGetInviteClubInfo(List<uint> listClubID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_GET_INVITE_CLUB_INFO);
        // Count as an int, then one dword per club id.
        rq.writeInt(listClubID.Count);

        foreach (uint clubId in listClubID)
        {
            rq.writeDword(clubId);
        }
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 公告修改
    public void sendModifyAnnouncement(string announcement)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_MODIFY_ANNOUNCEMENT);

        // The length prefix is the UTF-8 byte count, not the character count: "abc" gives 3, and
        // "公告" gives 6 because each of those characters takes three bytes. A null announcement
        // makes GetBytes throw before anything is sent.
        byte[] b = System.Text.Encoding.UTF8.GetBytes(announcement);

        rq.writeShort(b.Length);
        rq.writeMultiByte(announcement, "utf-8");

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 搜尋俱樂部
    public void sendSearchClubByID(uint clubID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLUB_SEARCH_CLUB_BY_ID);

        // The club id to look up is sent as a dword.
        rq.writeDword(clubID);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得玩家資訊(for 俱樂部邀請)
    public void sendGetPlayerInfoForClubInvite(string gid)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SEARCH_CLUB_INVITE_BY_GID);

        // The GID string is the only payload.
        rq.writeString(gid);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 取得俱樂部排行榜
    public void sendGetClubLadder(int type)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_CLUB_LADDER);

        // The ladder type is written as a short.
        rq.writeShort(type);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 請求自己的俱樂部是否有獎勵
    public void sendHaveClubLadderReward()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_HAVE_CLUB_LADDER_REWARD);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 請求自己俱樂部獎勵
    public void sendGetClubLadderReward()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_CLUB_LADDER_REWARD);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    public void sendGetOneClubRank(uint funcID, uint clubID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_GET_ONECLUB_RANK);

        // Two dwords: funcID first, then clubID.
        rq.writeDword(funcID);
        rq.writeDword(clubID);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    //----------------廣播頻道----------------------
    // 傳送文字
    public void sendChannelSay(int type, string content)
    {
        if (GameConfig.DEBUG)
        {
            // Logs the full content in debug builds.
            Debug.LogWarning("sendChannelSay...type = " + type + ",  content = " + content);
        }
        
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_CHANNEL_SAY);
        // Type byte, then the content string.
        rq.writeByte(type);
        rq.writeString(content);
        
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 切換頻道
    public void sendChangeChannel(int langID, int roomID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendChangeChannel...languageID = " + langID + ",  roomID = " + roomID);
        }
        
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_CHANNEL_CHANGE);
        // Two shorts: language id first, then room id.
        rq.writeShort(langID);
        rq.writeShort(roomID);
        
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 詢問各頻道狀態
    public void sendAskChannelState(int langID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskChannelState...languageID = " + langID);
        }
        
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_CHANNEL_ASK_ROOM);
        // The language id is written as a short.
        rq.writeShort(langID);
        
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 詢問沉默時間
    public void sendAskChannelSilentTime()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskChannelSilentTime");
        }

        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_CHANNEL_ASK_SILENT_TIME);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }


    //----------------刮刮樂遊戲----------------------
    // 要求刮刮樂基本資訊
    public void sendAskGetScratchAllInfo()
    {
        if (GameConfig.DEBUG) { Debug.LogWarning("sendAskGetScratchAllInfo"); }
        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_REQUEST_SCRATCH_ALL_INFO);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 加入遊戲,挑選編號與押注
    public void sendJoinScratch(int scratchID, int tempoID)
    {
        if (GameConfig.DEBUG) { Debug.LogWarning("sendJoinScratch"); }
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SCRATCH_JOIN);
        // The scratch id is an int and the tempo is a single byte.
        rq.writeInt(scratchID);
        rq.writeByte(tempoID);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 離開遊戲
    public void sendLeaveScratch()
    {
        if (GameConfig.DEBUG) { Debug.LogWarning("sendLeaveScratch"); }
        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SCRATCH_LEAVE);

        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 要求更新剩餘相關資訊
    public void sendAskScratchUpdateRemain()
    {
        if (GameConfig.DEBUG) { Debug.LogWarning("sendAskScratchUpdateRemain"); }
        // Command only, with no payload.
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SCRATCH_UPDATE_REMAIN);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 要求刮刮樂Server給圖示
    public void sendAskScratchResult(int scratchID, double bet, bool isAuto)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskScratchResult...scratchID = " + scratchID + ",  bet =" + bet);
        }

        // The bool is sent as byte 1 or 0.
        int nIsAuto = (isAuto == true ? 1 : 0);

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SCRATCH_REQUEST_RESULT);
        rq.writeInt(scratchID);
        // The double bet is cast to uint, which drops the fraction: 12.9 is sent as 12.
        rq.writeDword((uint)bet);
        rq.writeByte(nIsAuto);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 要求刮刮樂獎勵
    public void sendAskScratchClaim(int scratchID, double bet, double cotalCoin)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendAskScratchClaim...scratchID = " + scratchID + ",  bet =" + bet + ", cotalCoin = " + cotalCoin);
        }

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SCRATCH_REQUEST_CLAIM);
        rq.writeInt(scratchID);
        rq.writeDword((uint)bet);
        // The bet is truncated to uint the same way, but the total coin stays a double.
        rq.writeDouble(cotalCoin);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 發送玩家進入刮刮樂的方格大小
    public void sendScratchLayout(int scratchID, double bet, string strLog)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("sendScratchLayout...scratchID = " + scratchID + ",  bet =" + bet + ", strLog = " + strLog);
        }

        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_SCRATCH_LAYOUT);
        rq.writeInt(scratchID);
        rq.writeDword((uint)bet);
        // The log string follows the id and the truncated bet.
        rq.writeString(strLog);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 每日排行榜：要求拿取資料
    public void sendDailyRankResult(int _day, bool _isUpdate, int _begin, int _end)
    {
        // 記錄天數　UI選的 DefDailyRank.TODAY .YESTERDAY .MONTH
        cs_main.getInstance.getCsDailyRank.Day = _day;      

        // 要求拿取資料
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_GET_DAILY_RANK);
        // Day is stored on the daily-rank object before the request goes out. The packet is a day
        // byte, an update flag byte (1 or 0), then begin and end shorts.
        rq.writeByte(_day);
        rq.writeByte( _isUpdate ? 1:0 );
        rq.writeShort(_begin);
        rq.writeShort(_end);
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 啟動大富翁
    public void SendMonopolySettings()
    {
        // Action 69 with both values 0.
        sendClientAction(69, 0, 0);
    }

    // 大富翁取消未完成注單(只針對回合制go back取消)
    public void SendMonopolyCancelUnfinished()
    {
        // Action 70 with both values 0.
        sendClientAction(70, 0, 0);
    }

    // 請求機台樂透已啟動和進度
    public void sendMachineJackpotInfo(int gameID, int themeID, int tempo, int type)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_MACHINE_JACKPOT_INFO);
        // All four fields are written as single bytes.
        rq.writeByte(gameID);                                   // 編號
        rq.writeByte(themeID);                                  // 主題
        rq.writeByte(tempo);                                    // Tempo
        rq.writeByte(type);                                     // 請求資訊的哪個 0:共通主題 1:客製化
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 詢問個人最愛遊戲列表
    public void sendInquiryFavoriteGame()
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_MACHINE_FAVAORITE);
        // All three favorite operations share this command and layout; an inquiry sends zeros for
        // the serial, game and theme.
        rq.writeByte(1);     //操作型態:0.未知 1.詢問 2.增加遊戲 3.刪除遊戲
        rq.writeLong(0);     //操作用序號,只有刪除時需要,其他為0
        rq.writeDword(0);    //操作用game_id
        rq.writeDword(0);    //操作用theme,只有增加和刪除時需要,其他為0
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 增加個人最愛遊戲列表
    public void sendAddFavoriteGame(uint gameID, uint themeID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_MACHINE_FAVAORITE);
        // Add sends the game and theme with the serial set to 0.
        rq.writeByte(2);         //操作型態:0.未知 1.詢問 2.增加遊戲 3.刪除遊戲
        rq.writeLong(0);         //操作用序號,只有刪除時需要,其他為0
        rq.writeDword(gameID);   //操作用game_id
        rq.writeDword(themeID);  //操作用theme,只有增加和刪除時需要,其他為0
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

    // 刪除個人最愛遊戲列表
    public void sendDelFavoriteGame(double sortID)
    {
        FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.NET_MACHINE_FAVAORITE);
        rq.writeByte(3);                                //操作型態:0.未知 1.詢問 2.增加遊戲 3.刪除遊戲
        // The double serial is cast to long, which drops the fraction: 42.7 becomes 42.
        rq.writeLong((long)sortID);                     //操作用序號,只有刪除時需要,其他為0
        rq.writeDword(0);                               //操作用game_id
        rq.writeDword(0);                               //操作用theme,只有增加和刪除時需要,其他為0
        TcpNet.cs_net_agent.getInstance.send(rq);
    }

	// 強制介面記錄AD點擊，此方式不用考慮ID是否被Server淘汰
    public void sendADClickTime(int activityID, int placeID)
    {
        // Action 72, with activity id and place id as values A and B.
        sendClientAction(72, activityID, placeID);
    }

	// 根據玩家所進入的Slotdata紀錄玩家LOGs
	// param 是換幾號桌值 (-1 目前檯)
	public void sendNewPlayerLogMachineInGame(GameTableData data, int param)
    {
		// Scratch tables log the scratch-lobby button with parameter 0, and param is not used; all
		// other tables log the in-game button with param.
		if (data is ScratchsTableData)
		{
			sendNewPlayerLog(DefButtonID.MachineScratchLobby);
		}
		else
		{
			sendNewPlayerLog(DefButtonID.MachineInGame, param);
		}
    }

	// 玩家任意LOGs
	// btnID 是玩家所按的按鈕編號
	// param 是按鈕的參數
	public void sendNewPlayerLog(DefButtonID btnID, int param = 0)
	{
		//——————————新手期玩家LOG——————————//
		cs_player_self_data cpsdInstance = cs_player_self_data.getInstance;
		// Nothing is built or sent unless the player data says the new-status log is active.
		if (cpsdInstance.IsSendNewStatusLog())
		{
			// The count is incremented before it is read, so the sent value already includes this
			// click.
			cpsdInstance.ClickCountAddForStatusIsNew();

			int _click_count = cpsdInstance.GetClickCountForStatusIsNew();
			int _screen_id = 0;
			int _button_id = (int)btnID;
			int _button_param = param;

			// The screen id depends on the game id of the player's current table.
			switch (cpsdInstance.table_Info.game_id)
			{
				case (int)eGameID.EMPTY:
					{
						// With no game, the current house value is used as the screen id.
						_screen_id = (int)cs_main.getInstance.NowHouse;

					} break;
				case (int)eGameID.JUNGLE:
				case (int)eGameID.PHARAOH:
				case (int)eGameID.CORNUCOPIA:
				case (int)eGameID.MONOPOLY:
				case (int)eGameID.MAHJONG:
				case (int)eGameID.KENO:
				case (int)eGameID.ARISTOCRAT:
				case (int)eGameID.MUMMY:
				case (int)eGameID.OLYMPUS:
				// For the listed games and the literal 3, the bet id is turned into a slot id, and
				// that slot id is mapped to a log id.
				case 3:
					{
						int _nTableMachineID = cs_xml_data.getInstance.getSlotID((int)cpsdInstance.table_Info.getBetID());      // 是第幾號火車啦
                        _screen_id = GameTableData.GameIdToPlayerLogId(cpsdInstance.table_Info.game_id, _nTableMachineID);                            // 取得該遊戲第幾號機器成LOGID的編號

                    }
					break;
				case (int)eGameID.SCRATCH:
					{
						// 依玩家該刮刮樂遊戲狀態處理暫時LOG的ID
						if (cs_scratch_main.getInstance != null)
						{
							// Scratch: the enterScene state gives 15000, the base state maps the
							// current scratch id, and any other state, or a missing scratch main,
							// leaves the screen id at 0.
							if (cs_scratch_main.getInstance.getNguiTopBar.ScratchState == cs_scratch_topbar.eScratchState.enterScene)
							{
								_screen_id = 15000;
							}
							else if (cs_scratch_main.getInstance.getNguiTopBar.ScratchState == cs_scratch_topbar.eScratchState.@base)
							{
								_screen_id = GameTableData.GameIdToPlayerLogId((int)eGameID.SCRATCH, cs_scratch_main.getInstance.CurScratchID);
							}
						}
					} break;
				default:
					// Any other game id is mapped with machine number 1.
					_screen_id = GameTableData.GameIdToPlayerLogId(cpsdInstance.table_Info.game_id, 1);
					break;
			}

			//日志 CS_CLIENT_PLAYER_LOG = 154，
            //ushort _click_count , //点击次数
            //ushort _screen_id , // （每个遊戲需羅列编号，每个大厅都有编号），
            //ushort _button_id , // 在那个屏幕下，他点了哪一个按钮
            //ushort _button_param , //这个按钮有参数就在这写，比如进入一号桌，这里就写1，没有就写0
            //ushort _game_timerate ,// 目前送0
            //ushort _reserved // 目前保留使用

			FlashRequestWithStr rq = new FlashRequestWithStr((uint)NET_CMD.CS_CLIENT_PLAYER_LOG);

			// Six shorts in order: count, screen, button, parameter, then two zeros.
			rq.writeShort(_click_count);
			rq.writeShort(_screen_id);
			rq.writeShort(_button_id);
			rq.writeShort(_button_param);
			rq.writeShort(0);
			rq.writeShort(0);

			// 送出封包
			TcpNet.cs_net_agent.getInstance.send(rq);
		}

		//——————————新手期玩家LOG——————————//
	}

	public void SendFH2GetLobbySetting()
	{
		// Action 94 with both values 0.
		sendClientAction(94, 0, 0);
	}
}
