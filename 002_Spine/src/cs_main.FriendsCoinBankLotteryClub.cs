/*
 * Decodes server packets for tournaments, the lucky-star bonus, push-ID registration, friend
 * search and recommendation, coin banks, the lottery, monopoly table settings, clubs and world
 * chat. Most handlers read fields from the sequential TcpNet.FlashResponseBase reader in fixed
 * wire order. They then pack the values into a positional ArrayList for a subject, the message
 * manager or a controller. Every field has to be read in order, even one that is thrown away, so
 * that later reads land on the right bytes. The lucky-star popup runs onTournamentLuckyStarInfo,
 * then callTournamentLuckyStarMessage, then the checkMessageDelay coroutine, then
 * callTournamentRewardMessage, and shares _cs_tournament_data and _luckystar_timer_remain_sec
 * along that path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Firebase.Analytics;
using Facebook.Unity;
using UnityEngine.Networking;

public partial class cs_main : cs_proc_base
{
    /// <summary>
    /// Coroutine that holds a reward message back until the player is out of the "_Loading" and
    /// "_InGameHorseRacing" scenes and _cs_horseracing_control reports foreground, checking once a
    /// second. If those conditions already hold on the first check, the message is posted at once.
    /// It only does anything when started with StartCoroutine, as callTournamentLuckyStarMessage
    /// does.
    /// </summary>
    private IEnumerator checkMessageDelay(ArrayList args, int type)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("checkMessageDelay");
        }
        // Read once before the loop so that the first check needs no wait.
        string scene_name_first = SceneManager.GetActiveScene().name;
        while (scene_name_first == "_Loading" || scene_name_first == "_InGameHorseRacing" || !_cs_horseracing_control.IsForeground)
        {//當去賽馬的載入場景時間大約小於5秒，將等待賽馬場景載入完後將訊息設成可通知的狀態
            yield return new WaitForSeconds(1f);
            // Re-read on every pass because the active scene changes outside this coroutine, and
            // the loop condition depends on the fresh name.
            scene_name_first = SceneManager.GetActiveScene().name;
            if (GameConfig.DEBUG)
            {
                Debug.Log("wait loading...");
            }
        }
        // Runs only after the wait loop exits, so type 0, 1 and 2 messages all pass through the
        // same scene gate.
        callTournamentRewardMessage(args, type);
    }
    /// <summary>
    /// Maps a type code to a message ID and unique type for the message manager: 0 gives
    /// 53/TOURNAMENT, 1 gives 102/TOURNAMENT_STAR and 2 gives 107/BOSSFIGHT_REWARD. Any other code
    /// is dropped without a message.
    /// </summary>
    private void callTournamentRewardMessage(ArrayList args, int type)
    {
        switch (type)
        {
            case 0:
                getInstance.getCsMM.addMessage(53, args, MsgUniqueType.TOURNAMENT);
                break;
            case 1://處理幸運星開始的通知？
                // Replaces the first argument with the remaining lucky-star seconds held when the
                // message is actually posted, not the value captured when args was built before
                // the scene wait. Type 1 therefore needs args to already hold at least one
                // element, or this index assignment throws.
                args[0] = _luckystar_timer_remain_sec;
                getInstance.getCsMM.addMessage(102, args, MsgUniqueType.TOURNAMENT_STAR);
                break;
            case 2:
                getInstance.getCsMM.addMessage(107, args, MsgUniqueType.BOSSFIGHT_REWARD);
                break;
            default:
                break;
        }
    }



    #region//競賽系統Event
    //---------------------------------競賽系統的Event接收-------------------------------
    //競賽--客戶端向服務器請求自己的競賽排行與獎勵
    protected void onTournamentSelfInfo(TcpNet.FlashResponseBase prt)
    {
        // Wire order is result code (ushort), rank (int), ladder ID (byte), highest and current
        // score (doubles), then a ushort length followed by that many UTF bytes of reward text.
        int res_code = prt.readUnsignedShort();
        int rankIndex = prt.readInt();
        int ladderID = prt.readC_BYTE();
        double highest = prt.readDouble();
        double now = prt.readDouble();
        ushort iRewardStrLen = prt.readUnsignedShort();
        String reward = prt.readUTFBytes(iRewardStrLen);

        // Positional list for subject 1004: [res_code, rankIndex, ladderID, highest, now, reward].
        // Receivers read by index, so adding or reordering entries here breaks them.
        ArrayList args = new ArrayList();
        args.Add(res_code);
        args.Add(rankIndex);
        args.Add(ladderID);
        args.Add(highest);
        args.Add(now);
        args.Add(GMethod.HorseFy(reward));
        TournamentSubject.Instance.SubjectNotify(1004, args);
    }
    //競賽--服務器發送完整的前十名排行榜資訊
    protected void onTournamentOverRall(TcpNet.FlashResponseBase prt)
    {
        // Each entry has a fixed header (score, rank, used spins, total spins) followed by a type
        // byte. The type byte picks which extra block follows: 0 reads club fields into ClubData
        // and 1 reads player fields into PersonData. Any other type value reads nothing more for
        // that entry and leaves both unset.
        int count = prt.readC_BYTE();
        // A count of zero still sends subject 1005 with an empty array.
        cs_tournament_rank_data[] datas = new cs_tournament_rank_data[count];
        for (int i = 0; i < count; i++)
        {
            datas[i] = new cs_tournament_rank_data();
            datas[i].Score = prt.readDouble(); //分數
            datas[i].Rank = prt.readC_int(); //排名
            datas[i].UsedSpins = prt.readC_int(); //使用次數
            datas[i].TotalSpins = prt.readC_int(); //總次數

            datas[i].DataTpye = prt.readC_BYTE(); //角色是俱樂部還是玩家

            switch (datas[i].DataTpye)
            {
                case 0://俱樂部

                    // The club block is club ID, level, avatar icon index, creation time, then a
                    // length-prefixed club name.
                    uint c_id = prt.readC_DWORD(); //當資料為club則讀取
                    ushort Level = prt.readUnsignedShort(); //當資料為club則讀取
                    ushort iAvatarIconIdx = prt.readUnsignedShort(); //當資料為club則讀取
                    // The creation time arrives as a DWORD and is widened to ulong for the
                    // constructor.
                    ulong created_time = (ulong)prt.readC_DWORD(); //當資料為club則讀取
                    ushort iClubNameLen = prt.readUnsignedShort();
                    String club_name = prt.readUTFBytes(iClubNameLen); //當資料為club則讀取

                    datas[i].ClubData = new cs_tournament_club_data(c_id, Level, iAvatarIconIdx, created_time, iClubNameLen, club_name);
                    break;
                case 1://玩家

                    uint acc_id = prt.readC_DWORD(); //當角色為player則讀取
                    int level = prt.readC_WORD(); //當角色為player則讀取

                    // The player name is read with a fixed length of 129 instead of a length
                    // prefix like the other strings in this packet.
                    String name = prt.readUTFBytesCheckZero(129); //當角色為player則讀取

                    int login_web_type = prt.readUnsignedByte(); //當角色為player則讀取
                    // The avatar frame is read through _TestReadAvaterID, so its width on the wire
                    // is whatever that method consumes.
                    int AvaterFrameId = prt._TestReadAvaterID(); //當角色為player則讀TestReadAvaterID

                    // The web UID length is read just before its bytes, unlike the search packets
                    // where lengths come first and strings come last.
                    ushort iLoginWebUIDLen = prt.readUnsignedShort(); //當角色為player則讀取
                    String login_web_uid = prt.readUTFBytes(iLoginWebUIDLen); //當角色為player則讀取

                    datas[i].PersonData = new cs_tournament_person_data(acc_id, level, name, login_web_type, AvaterFrameId, iLoginWebUIDLen, login_web_uid);
                    break;
            }
        }

        // Subject 1005 receives [count, datas], with datas kept in wire order.
        ArrayList args = new ArrayList();
        args.Add(count);
        args.Add(datas);
        TournamentSubject.Instance.SubjectNotify(1005, args);
    }

    //競賽--服務器發送欲查詢的俱樂部前五名玩家排行榜資訊
    protected void onTournamenrClubRank(TcpNet.FlashResponseBase prt)
    {
        // Entries use the same club/player layout as onTournamentOverRall, but the header uses
        // readInt and readUnsignedByte where that method uses readC_int and readC_BYTE. The result
        // is stored in _cs_tournament_data instead of being sent to a subject.
        int type = prt.readC_WORD();
        int count = prt.readUnsignedByte();
        if (GameConfig.DEBUG)
        {
            Debug.LogError("競賽排行更新..." + "type:" + type + ",  " + "資料筆數:" + count);
        }
        cs_tournament_rank_data[] datas = new cs_tournament_rank_data[count]; //前五名玩家
        for (int i = 0; i < count; i++)
        {
            cs_tournament_rank_data data = new cs_tournament_rank_data();
            data.Score = prt.readDouble(); //分數
            data.Rank = prt.readInt(); //排名
            data.UsedSpins = prt.readInt(); //使用次數
            data.TotalSpins = prt.readInt(); //總次數

            data.DataTpye = prt.readUnsignedByte(); //角色是俱樂部還是玩家

            switch (data.DataTpye)
            {
                case 0://俱樂部
                    uint c_id = prt.readC_DWORD(); //當資料為club則讀取
                    ushort Level = prt.readUnsignedShort(); //當資料為club則讀取
                    ushort iAvatarIconIdx = prt.readUnsignedShort(); //當資料為club則讀取
                    ulong created_time = (ulong)prt.readC_DWORD(); //當資料為club則讀取
                    ushort iClubNameLen = prt.readUnsignedShort();
                    String club_name = prt.readUTFBytes(iClubNameLen); //當資料為club則讀取

                    data.ClubData = new cs_tournament_club_data(c_id, Level, iAvatarIconIdx, created_time, iClubNameLen, club_name);

                    break;
                case 1://玩家
                    uint acc_id = prt.readC_DWORD(); //當角色為player則讀取
                    int level = prt.readC_WORD(); //當角色為player則讀取

                    String name = prt.readUTFBytesCheckZero(129); //當角色為player則讀取

                    int login_web_type = prt.readUnsignedByte(); //當角色為player則讀取
                    int AvaterFrameId = prt._TestReadAvaterID(); //當角色為player則讀TestReadAvaterID

                    ushort iLoginWebUIDLen = prt.readUnsignedShort(); //當角色為player則讀取
                    String login_web_uid = prt.readUTFBytes(iLoginWebUIDLen); //當角色為player則讀取

                    data.PersonData = new cs_tournament_person_data(acc_id, level, name, login_web_type, AvaterFrameId, iLoginWebUIDLen, login_web_uid);
                    break;
            }
            // The entry is stored only after its branch finishes, so each slot holds a fully
            // parsed record.
            datas[i] = data;
            if (GameConfig.DEBUG)
            {
                Debug.Log("競賽排行更新_分數:" + data.Score + ",   排行:" + data.Rank);
            }
        }


        // An empty reply keeps the previous tournamentType and rank list instead of wiping them.
        if (count != 0)
        {
            //保存競賽排行資訊
            _cs_tournament_data.tournamentType = type;
            _cs_tournament_data.tournamentRankInfoInClub = datas;
        }
    }



    //競賽--關卡x的單次賽馬資料接收
    protected void onTournamentSpinFinish(TcpNet.FlashResponseBase prt)
    {
        // Wire order is club level, multiplier and single-race win. Message 101 receives [mult,
        // bonus].
        int ClubLV = prt.readC_WORD();//俱樂部等級
        int mult = prt.readInt(); //倍率
        double bonus = prt.readDouble(); //單次贏分

        ArrayList args = new ArrayList();
        args.Add(mult);
        args.Add(bonus);

        getInstance.getCsMM.addMessage(101, args, MsgUniqueType.TOURNAMENT);
    }



    //競賽--幸運星顯示資訊
    protected void onTournamentLuckyStarInfo(TcpNet.FlashResponseBase prt)
    {
        //0: 尚未起始資客戶端請求資訊
        //1: 沒有幸運星按鈕(按了某一次之後就會沒有幸運星)
        //2: 幸運星貓咪日常出現
        //3: 幸運星貓咪爆量出現
        int state = prt.readC_BYTE();
        // The DWORD time limit is cast to int before it is stored and forwarded.
        int timelimit = (int)prt.readC_DWORD();
        // The rate from the XML table is used here only in the debug log line;
        // callTournamentLuckyStarMessage reads it again itself.
        float fRate = cs_xml_data.getInstance.getTournamentLuckystarRate();



        // The state and remaining time are stored before the branch, so
        // callTournamentLuckyStarMessage checks this packet's values and not the previous ones.
        _cs_tournament_data.LuckyStarState = state;
        setRemainSec_luckystar(timelimit);

        // One-shot trigger: the popup path runs only when no message is open, a call was requested
        // and state is 2 or 3. For example, with IsMessageOpen false, IsCallMessage true and state
        // 2, the flags become true/false and the popup path runs. A later packet with state 3 then
        // takes the else branch and sends subject 1012 with [timelimit].
        if ((_cs_tournament_data.IsMessageOpen == false) && (_cs_tournament_data.IsCallMessage == true) && ((state == 2) || (state == 3)))
        {
            _cs_tournament_data.IsMessageOpen = true;
            _cs_tournament_data.IsCallMessage = false;
            callTournamentLuckyStarMessage();
        }
        else
        {
            ArrayList args = new ArrayList();
            args.Add(timelimit);
            TournamentSubject.Instance.SubjectNotify(1012, args);
        }


        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("應求_幸運星狀態(main) = " + state + ",  剩餘時間 = " + timelimit + ",  幸運星倍率(讀表) = " + fRate);
        }
    }
    //競賽--幸運星通知
    private void callTournamentLuckyStarMessage()
    {
        // The caller flips IsMessageOpen and IsCallMessage before calling this method, so
        // returning here on a zero or negative timer still leaves those flags changed.
        if (_luckystar_timer_remain_sec <= 0)
        {//當成為發光雲朵時判別剩餘時間是否已等於0，是的話不執行流程
            return;
        }
        // args starts as [remaining seconds, table rate]. The type-1 path in
        // callTournamentRewardMessage later overwrites index 0 with the remaining time at posting.
        if ((_cs_tournament_data.LuckyStarState == 2) || (_cs_tournament_data.LuckyStarState == 3))
        {
            ArrayList args = new ArrayList();
            args.Add(_luckystar_timer_remain_sec);
            args.Add(cs_xml_data.getInstance.getTournamentLuckystarRate());
            StartCoroutine(checkMessageDelay(args, 1));
        }
    }

    /// <summary>
    /// Reads a single int registration status and only logs it in debug builds; no state changes
    /// here. Codes outside the listed cases produce no log.
    /// </summary>
    protected void onPushIDRegType(TcpNet.FlashResponseBase prt)
    {
        int iRegType = prt.readInt();

        if (GameConfig.DEBUG)
        {
            switch (iRegType)
            {
                case 1://註冊中
                    Debug.Log("PushID 註冊中");
                    break;
                case 0://註冊完成(成功:訪問pushservice且註冊id到tbl_push；失敗number:str(201601211518))
                    Debug.Log("PushID 註冊完成");
                    break;
                case 2://DB 插入 PushID 失敗,pushservice已完成註冊id到tbl_push,
                    Debug.Log("DB 插入 PushID 失敗");
                    break;
                case 3://DB 更新 PushID 失敗,pushservice已完成註冊id到tbl_push,
                    Debug.Log("DB 更新 PushID 失敗");
                    break;
                case 4://HTTP連線 PushService 失敗
                    Debug.Log("HTTP 連線 PushService 失敗");
                    break;
                case 14://客戶端TCP連線時並未發送註冊消息
                    Debug.Log("PushID 沒有執行註冊");
                    break;
                case 11://加入主題群組失敗
                    Debug.Log("PushID 加入群組失敗");
                    break;
                case 8://IOS註冊相關錯誤
                    Debug.Log("PushID iOS 註冊失敗");
                    break;
                case 7://Android註冊相關錯誤
                    Debug.Log("PushID Android 註冊失敗");
                    break;
            }
        }
    }
    #endregion//競賽Event





    #region//社群分享系統Event
    /// <summary>
    /// Lengths for the web UID and the name are read near the start, but their string bytes come at
    /// the end of the packet. Both lengths must therefore be kept until the fixed blocks below have
    /// been read. An account ID of 0 is the not-found marker.
    /// </summary>
    protected void onSearchFriend(TcpNet.FlashResponseBase prt)
    {
        cs_friend_share_data data = new cs_friend_share_data();
        data.login_web_type = prt.readUnsignedShort();
        int webUIDLen = prt.readShort();
        data.acc_ID = prt.readUint();
        int nameLen = prt.readShort();
        data.main_exp = prt.readDouble();
        data.money = prt.readDouble();
        data.ach_points = prt.readUint();
        data.logout_time = prt.readDouble();
        // A double at this position is read and discarded so that the profile image byte is read
        // from the right offset.
        prt.readDouble();
        data.profileImage = prt.readUnsignedByte();
        data.AvaterFrameId = prt._TestReadAvaterID();

        ArrayList args = new ArrayList();
        // On not-found, message 1 is posted with [SEARCH_FRIEND_FAIL, 7014, false]. Parsing still
        // continues through the rest of the packet.
        if (data.acc_ID == 0)
        {
            args.Add((int)MSGBOXID.SEARCH_FRIEND_FAIL);
            args.Add(7014);
            args.Add(false);
            _cs_g_message_manager.addMessage(1, args, MsgUniqueType.NORMAL); //通知用戶搜尋結果
        }

        // Skips a block of 20 ushorts and one byte, then 10 records of (ushort, byte, ushort,
        // double). None of it is kept; it is read only to reach the string fields.
        for (int i = 0; i < 20; i++)
        {
            prt.readUnsignedShort();
        }
        prt.readUnsignedByte();
        //jp
        for (int j = 0; j < 10; j++)
        {
            prt.readUnsignedShort();
            prt.readUnsignedByte();
            prt.readUnsignedShort();
            prt.readDouble();
        }

        // The strings are decoded last, using the lengths captured at the top.
        data.login_web_UID = prt.readUTFBytes(webUIDLen);
        data.nickname = prt.readUTFBytes(nameLen);
		// args is still empty when the account was found, because the failure branch did not run.
		// Message 87 therefore receives [data].
		if (data.acc_ID != 0) {
			args.Add (data);
			_cs_g_message_manager.addMessage (87, args, MsgUniqueType.NORMAL); //搜尋到則製作元件
		}
    }

    /// <summary>
    /// Uses the same packet layout as onSearchFriend. Here an account ID of 0 logs and returns
    /// before the skip blocks and strings, leaving the rest of the packet unread. A found player
    /// goes to _cs_game_social.setRecommendPlayers, and is dropped if that object is null.
    /// </summary>
    protected void onRecommendPlayer(TcpNet.FlashResponseBase prt)
    {
        cs_friend_share_data data = new cs_friend_share_data();
        data.login_web_type = prt.readUnsignedShort();
        int webUIDLen = prt.readShort();
        data.acc_ID = prt.readUint();
        int nameLen = prt.readShort();
        data.main_exp = prt.readDouble();
        data.money = prt.readDouble();
        data.ach_points = prt.readUint();
        data.logout_time = prt.readDouble();
        prt.readDouble();
        data.profileImage = prt.readUnsignedByte();
        data.AvaterFrameId = prt._TestReadAvaterID();

        ArrayList args = new ArrayList();

        if (data.acc_ID == 0)
        {
            Debug.LogError("Recommend Player Error");
            return;
        }

        for (int i = 0; i < 20; i++)
        {
            prt.readUnsignedShort();
        }
        prt.readUnsignedByte();
        //jp
        for (int j = 0; j < 10; j++)
        {
            prt.readUnsignedShort();
            prt.readUnsignedByte();
            prt.readUnsignedShort();
            prt.readDouble();
        }

        data.login_web_UID = prt.readUTFBytes(webUIDLen);
        data.nickname = prt.readUTFBytes(nameLen);
        if (_cs_game_social != null)
            _cs_game_social.setRecommendPlayers(data);
    }


    protected void onFriendModifyResponse(TcpNet.FlashResponseBase prt)
    {
        // The header is modify type (byte), result (byte), removed count (word) and upgrade-value
        // count (word).
        int modity_type = prt.readC_BYTE();
        int res = prt.readC_BYTE();
        int num = prt.readC_WORD();
        int upgrade_num = prt.readC_WORD();

        //0x02 刪除好友 1byte標誌 1byte回應 2byte刪除num 4byte刪除好友的acc (依刪除num的數量重複4byte) 2byte升級變數num 4byte升級變數 (依升級變數num的數量重複4byte)
        int i = 0;
        uint a;
        // Only type 2, friend removal, is handled. It reads num account IDs as DWORDs and removes
        // each from _cs_game_social in wire order.
        if (modity_type == 2)
        {
            for (i = 0; i < num; i++)
            {
                a = prt.readC_DWORD();
                _cs_game_social.removeFriend(a);
            }
        }
    }
    #endregion


    #region//新增Coinbank-------------------------------------------------------------------
    /// <summary>
    /// Rebuilds the full coin-bank list from a snapshot. A count of 0 returns at once and leaves
    /// the existing data and view untouched.
    /// </summary>
    protected void onCoinBankInfo(TcpNet.FlashResponseBase prt)
    {
        //可能活動已經結束(理應不會收到封包)，或是還沒執行客戶端請求資訊，先等客戶端請求資訊後才出現存錢活動鈕
        if (GameConfig.DEBUG)
        {
            Debug.Log("===================onCoinbankInfo=================");
        }
        int coinNum = prt.readByte();
        if (coinNum == 0)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogError("CoinBankInfo is fail");
            }
            return;
        }

        // Old entries and view types are cleared before rebuilding, so a repeated info packet does
        // not leave duplicate banks.
        if (_cs_coinbank_manager.getCoinBankData.Count > 0)
        {
            _cs_coinbank_manager.getCoinBankData.Clear();
            _cs_coinbank_view.clearType();
        }
        int firstCoinBank = -1, maxRemainderSec = 0, isRun = 0, activeFlag = 1;

        for (int i = 0; i < coinNum; i++)
        {
            int icID = prt.readByte();
            // The 64-bit water amounts are converted to double for cs_coinbank_data.
            double dllNowWater = (double)prt.readC_DWORDLONG();
            double dllMaxWater = (double)prt.readC_DWORDLONG();
            int nPaymentItem = prt.readInt();
            int nRemainderSec = prt.readInt();
            int nStealTimeInterval = prt.readInt();
            int nStealNeedNumber = prt.readInt();
            // The current amount is clamped to the maximum. For example, now 1200 with max 1000 is
            // stored as 1000.
            if (dllNowWater > dllMaxWater)
            {
                dllNowWater = dllMaxWater;
            }

            // The constructor argument order differs from the wire order: the remaining seconds
            // come second here but are read fifth.
            cs_coinbank_data data = new cs_coinbank_data(icID, nRemainderSec, dllNowWater, dllMaxWater, nPaymentItem, nStealTimeInterval, nStealNeedNumber);


            _cs_coinbank_manager.addData(data);
            maxRemainderSec = nRemainderSec;
            firstCoinBank = icID;
            isRun = activeFlag;
            // The view type is added before doUpdateData so the view has a slot for this ID when
            // it refreshes.
            _cs_coinbank_view.addType(icID);

            _cs_coinbank_view.doUpdateData(icID);

            if (GameConfig.DEBUG)
            {
                Debug.Log("cID: " + icID);
                Debug.Log("nRemainderSec: " + nRemainderSec);
                Debug.Log("dllNowWater: " + dllNowWater);
                Debug.Log("dllMaxWater: " + dllMaxWater);
                Debug.Log("nPaymentItem: " + nPaymentItem);
            }
        }

        // Sorting runs once, after every bank has been added.
        _cs_coinbank_manager.doSort();

        if (coinNum == 1)
        {
            _cs_coinbank_manager.ActivityType = 0;
        }
        else if (maxRemainderSec > 0)
        {
            _cs_coinbank_manager.ActivityType = 0;
        }
        else
        {
            _cs_coinbank_manager.ActivityType = 0;
        }

        // With at least one entry, the loop has set isRun to activeFlag, so IsEnable below ends as
        // 1.
        _cs_coinbank_manager.TextureType = 0;

        _cs_coinbank_manager.IsEnable = isRun;
    }

    /// <summary>
    /// Reads bank ID, a result byte (any nonzero value means success) and a 64-bit money amount. On
    /// success, bank 2 disables the coin bank and completes the coin-bank event. Other IDs update
    /// the current coin and play the broken animation. On failure, onPurchaseFailedForFree is
    /// called with 2505 and [-999].
    /// </summary>
    protected void onCoinBankResult(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("===================onCoinBankResult=================");
        }
        int coinbankID = prt.readByte();
        bool breakageResult = (prt.readByte() == 0 ? false : true);
        double money = System.Convert.ToDouble(prt.readC_DWORDLONG());

        if (breakageResult)
        {
            if (coinbankID == 2)
            {//兌換酒吧的金錢
                _cs_coinbank_manager.IsEnable = 0;

                getActivityMng.getEvtCoinbank.collectComplete();

            }
            else
            {//兌換1,2存錢罐
                _cs_coinbank_manager.updateNowCoin(coinbankID, money);
                _cs_coinbank_view.doHitBroken(coinbankID);
            }
        }
        else
        {
            _cs_coinbank_manager.onPurchaseFailedForFree(2505, new object[] { -999 });
        }
    }

    protected void onCoinbankPrepareBreakForOtherPay(TcpNet.FlashResponseBase prt)
    {
        // The packet is passed on unread; the manager does all the parsing.
        _cs_coinbank_manager.onCoinbankPrepareBreakForPay(prt);
    }

    protected void onCoinBankWater(TcpNet.FlashResponseBase prt)
    {
        // Incremental update that carries only an ID and the current amount per bank. Unlike
        // onCoinBankInfo it does not clear or re-sort, so it relies on the IDs already being known
        // to the manager and view.
        int coinNum = prt.readByte();
        if (coinNum == 0)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogError("CoinBankInfo is fail");
            }
            return;
        }

        for (int i = 0; i < coinNum; i++)
        {
            int icID = prt.readByte();
            double dllNowWater = System.Convert.ToDouble(prt.readC_DWORDLONG());

            _cs_coinbank_manager.updateNowCoin(icID, dllNowWater);

            _cs_coinbank_view.doUpdateData(icID);
        }
    }

    #endregion


    #region//樂透系統Event------------------------------------------------------
    protected void onLotteryInfo(TcpNet.FlashResponseBase prt)
    {
        // The lobby is sent [40000] through subject 1003 before the packet is read, and only when
        // 40000 is in the open-machine list.
        if (DefOtherGame.OPEN_MACHINE.Contains(40000))
        {//當客戶端開啟的機台清單中含有樂透時才發送訊息
            ArrayList args = new ArrayList();

            
            args.Add(40000);
            

            LobbyTableSubject.Instance.SubjectNotify(1003, args);
        }

        int nFlag = prt.readC_BYTE();             // 0x0：無資訊 / 0x01 抽完未開選號 / 0x02 可下注 / 0x03 開選號中 / 0x04 開獎等待中 / 0x05 代表資訊不足前三個為 0
        int nRemainingSec = prt.readInt();        // 距離下次開選號的時間(sec)
        long llJackpot = prt.readC_DWORDLONG();           // 頭獎累計彩金
        long jackbotlimit = prt.readC_DWORDLONG();// 頭獎獎金上限
        // The lottery controller is updated before notifications 1063 and 1009 and the jackpot
        // broadcast are sent.
        instance.getCsLo.LotteryInfo(nFlag, nRemainingSec, llJackpot, jackbotlimit);


        GameStateSubject.Instance.SubjectNotify(1063);
        LobbyTableSubject.Instance.SubjectNotify(1009);

        ArrayList args2 = new ArrayList();
        // The jackpot is cast to double for the play-info subject.
        args2.Add((double)llJackpot);
        PlayInfoSubject.Instance.SubjectNotify(1004, args2);
    }


    protected void onLotteryBettingResult(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryBettingResult");
        // Same layout as the auto result below: a DWORD bet ID and a result byte. BettingResult is
        // called with false here and true there.
        long lBetID = prt.readC_DWORD();                // 這一張下注表的編號
        int nResult = prt.readC_BYTE();                    // 0x00：失敗 / 0x01：成功 / 0x02：金額不足


        instance.getCsLo.BettingResult(lBetID, nResult, false);
    }

    protected void onLotteryAutoResult(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryAutoResult");
        // This auto-bet variant differs from onLotteryBettingResult only in passing true as the
        // last argument.
        long lBetID = prt.readC_DWORD();                // 這一張下注表的編號
        int nResult = prt.readC_BYTE();                    // 0x00：失敗 / 0x01：成功 / 0x02：金額不足


        instance.getCsLo.BettingResult(lBetID, nResult, true);
    }


    /// <summary>
    /// Builds Arg as [count - 1, n1 - 1, n2 - 1, ...]. For example, count 3 with wire bytes 5, 12
    /// and 40 gives [2, 4, 11, 39]. A count of 0 gives [-1].
    /// </summary>
    protected void onLotteryWinningNumbers(TcpNet.FlashResponseBase prt)
    {
        ArrayList Arg = new ArrayList();
        int nCount = prt.readC_BYTE();                  //開出來的得獎號碼個數
        Arg.Add(nCount - 1); //前端的正數號碼個數x英文-1 的值要塞進list的第一格
        int[] number = new int[nCount];
        for (int i = 0; i < nCount; i++)
        {                // 這一次得獎號碼陣列
            number[i] = prt.readC_BYTE() - 1;             //封包額號碼加1為前端顯示號碼，所以要-1
            Arg.Add(number[i]);
        }
        GameStateSubject.Instance.SubjectNotify(1064,Arg);

    }
    protected void onLotteryFinalWinningInfo(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryFinalWinningInfo");
        // The flag is read but not branched on; the count and numbers are always read, so the
        // reader advances either way.
        int nFlag = prt.readC_BYTE();             // 0x1 有中獎號碼可顯示，之後5個參數有效 / 0x00 目前沒有得獎號碼可顯示，之後5個參數忽略
        int nFinalWinningNumberCount = prt.readC_BYTE();
        int[] nFinalWinningNumber = new int[nFinalWinningNumberCount];
        string strNumbers = string.Empty;
        for (int i = 0; i < nFinalWinningNumber.Length; i++)
        {                // 中獎號碼陣列
            nFinalWinningNumber[i] = prt.readC_BYTE();
            // Builds a two-digit, space-separated string, so 7 becomes "07 " and 23 becomes "23 ".
            strNumbers += ((nFinalWinningNumber[i] < 10) ? "0" + nFinalWinningNumber[i].ToString() + " " : nFinalWinningNumber[i].ToString() + " ");
        }
        // Subject 1065 is sent with no arguments.
        GameStateSubject.Instance.SubjectNotify(1065);
    }

    protected void onLotteryJPWinner(TcpNet.FlashResponseBase prt)
    {
        // Every winner's name occupies the same strLength bytes.
        int nJackpotWinnerConunt = prt.readC_BYTE();    //得獎者人數
        int strLength = prt.readC_WORD();               //依人數得出的字元陣列長度
        byte[][] szNickname = new byte[nJackpotWinnerConunt][];         //得獎者暱稱
        string[] nickname = new string[nJackpotWinnerConunt];
        for (int i = 0; i < nJackpotWinnerConunt; i++)
        {
            szNickname[i] = prt.readByteArray(strLength);
            // A name whose first byte is zero becomes empty. Indexing [0] requires strLength of at
            // least one whenever there is a winner.
            if (szNickname[i][0] == 0)
            {
                nickname[i] = string.Empty;
            }
            else
            {
                // Encoding.UTF8.GetString decodes the whole fixed buffer and does not stop at the
                // first zero byte.
                nickname[i] = Encoding.UTF8.GetString(szNickname[i]);
            }
        }
    }

    /// <summary>
    /// Arg is [resultID, flag, waterChange, times, numberCount, gradeCount] followed by one group
    /// per grade. Each group is resultId, resultVal, numberCount numbers, then numberCount
    /// (jackpot, water) pairs. For example, 2 grades with 3 numbers add 2 + 3 + 6 = 11 items per
    /// grade, for 28 items in all. Receivers must walk the list using indices 4 and 5.
    /// </summary>
    protected void onLotteryPastResults(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryPastResults");
        ArrayList Arg = new ArrayList();

        int nResultID = prt.readInt();                  //某期的唯一ID

        Arg.Add(nResultID);
        int nFlag = prt.readC_BYTE();
        Arg.Add(nFlag);
        int nWaterChange = prt.readC_BYTE();            //水池是否增加，0:跌破 1新高
        Arg.Add(nWaterChange);

        int nTimes = prt.readC_BYTE();                  //001~003
        Arg.Add(nTimes);
        int nWinningNumberCount = prt.readC_BYTE();
        Arg.Add(nWinningNumberCount);

        int iHitGradeCnt = prt.readC_BYTE();                //等級數
        Arg.Add(iHitGradeCnt);

        long[] lResultIDs = new long[iHitGradeCnt];
        long[] lResultVals = new long[iHitGradeCnt];
        int[][] number = new int[iHitGradeCnt][];
        int[][] lJackpot = new int[iHitGradeCnt][];
        long[][] lModifyBetWater = new long[iHitGradeCnt][];

        int i = 0;
        int j = 0;
        for (i = 0; i < iHitGradeCnt; i++)
        {
            lResultIDs[i] = prt.readC_DWORD();
            Arg.Add(lResultIDs[i]);
            lResultVals[i] = prt.readC_DWORDLONG();
            Arg.Add(lResultVals[i]);



            number[i] = new int[nWinningNumberCount];
            for (j = 0; j < nWinningNumberCount; j++)
            {
                number[i][j] = prt.readC_BYTE();
                Arg.Add(number[i][j]);
            }

            // Each grade's jackpot int and water long are read alternately and appended as
            // interleaved pairs, not as two separate runs.
            lJackpot[i] = new int[nWinningNumberCount];
            lModifyBetWater[i] = new long[nWinningNumberCount];
            for (j = 0; j < nWinningNumberCount; j++)
            {
                lJackpot[i][j] = prt.readInt();
                Arg.Add(lJackpot[i][j]);
                lModifyBetWater[i][j] = prt.readC_DWORDLONG();
                Arg.Add(lModifyBetWater[i][j]);
            }
        }
        GameStateSubject.Instance.SubjectNotify(1061, Arg);
    }

    protected void onLotteryBettingHistory(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryBettingHistory");
        // args is [betID, resultId, historyLen, minHistoryLen], then per entry: issue number, JP
        // amount, bet amount, bet-number count, the sorted bet numbers, then minHistoryLen sorted
        // custom numbers.
        ArrayList args = new ArrayList();
        int nBetID = prt.readInt();
        args.Add(nBetID);
        int nResultId = prt.readInt();                  //某期的唯一ID
        args.Add(nResultId);

        int iHistoryLen = prt.readC_BYTE();
        args.Add(iHistoryLen);
        int iMinHistoryLen = prt.readC_BYTE();              //號碼數量
        args.Add(iMinHistoryLen);
        long[] lIssueNum = new long[iHistoryLen];
        long[] lJpAmount = new long[iHistoryLen];
        double[] dBetAmount = new double[iHistoryLen];
        int[] nEffActive = new int[iHistoryLen];
        int[][] number = new int[iHistoryLen][];
        int[][] customNumber = new int[iHistoryLen][];

        for (int i = 0; i < iHistoryLen; i++)
        {
            List<int> listNumber = new List<int>();
            List<int> listCustomNumber = new List<int>();
            lIssueNum[i] = prt.readC_DWORD();               //期數
            args.Add(lIssueNum[i]);
            // The JP amount is read as a DWORD here, while onLotteryReward reads its JP amount as
            // a DWORDLONG.
            lJpAmount[i] = prt.readC_DWORD();
            args.Add(lJpAmount[i]);
            dBetAmount[i] = (double)prt.readC_DWORDLONG();               //投注金額
            args.Add(dBetAmount[i]);
            nEffActive[i] = prt.readC_BYTE();               //投注號碼數量
            args.Add(nEffActive[i]);
            number[i] = new int[nEffActive[i]];
            for (int j = 0; j < nEffActive[i]; j++)
            {
                number[i][j] = prt.readC_BYTE();            //投注號碼
                listNumber.Add(number[i][j]);
            }
            // Sorting changes only what goes into args; the number array keeps wire order. For
            // example, wire numbers 17, 3 and 9 appear in args as 3, 9, 17.
            listNumber.Sort();
            for (int k = 0; k < listNumber.Count; k++)
            {
                args.Add(listNumber[k]);
            }
            // Every entry reads exactly iMinHistoryLen custom numbers, so a wrong header value
            // shifts all later entries.
            customNumber[i] = new int[iMinHistoryLen];
            for (int k = 0; k < iMinHistoryLen; k++)
            {
                customNumber[i][k] = prt.readC_BYTE();          //自選號碼
                listCustomNumber.Add(customNumber[i][k]);
            }
            listCustomNumber.Sort();
            for (int l = 0; l < listCustomNumber.Count; l++)
            {
                args.Add(listCustomNumber[l]);
            }
        }
        GameStateSubject.Instance.SubjectNotify(1062, args);
    }

    protected void onLotteryFrequencyChart(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryFrequencyChart");
        // Reads the issue ID, the seconds to the next draw and a byte count, then that many int
        // counts. The controller stores them before subject 1066 fires.
        long lResultID = prt.readC_DWORD();               //期數
        int lLeftSec = prt.readInt();                    //最新出號計時
        int szlCount = prt.readC_BYTE();                //下個repeat的個數

        int[] szCount = new int[szlCount];              //一共有多少期
        for (int i = 0; i < szCount.Length; i++)
        {                // 期數陣列
            szCount[i] = prt.readInt();               //一段期數為單位的次數
        }

        instance.getCsLo.SetFrequencyChart(lResultID, lLeftSec, szlCount, szCount);

        GameStateSubject.Instance.SubjectNotify(1066);
    }

    protected void onLotteryReward(TcpNet.FlashResponseBase prt)
    {
        // Message 88 receives [betId, jpAmount, gradeCount] in wire order.
        long iBetId = prt.readC_DWORD();               //這張下注表的Unique id
        long iJpAmount = prt.readC_DWORDLONG();        //JP彩金
        int iHitGradeCnt = prt.readC_BYTE();           //中獎級數
        ArrayList args = new ArrayList();
        args.Add(iBetId);
        args.Add(iJpAmount);
        args.Add(iHitGradeCnt);
        getCsMM.addMessage(88, args, MsgUniqueType.NORMAL);
    }
    #endregion



    //強制發！！！------------------------------------------
    protected void onMonopolySettings(TcpNet.FlashResponseBase prt)
    {
        // Three parallel blocks follow, each with count ints: rule flags, then free-play counts,
        // then item chances. Only the first 4 go into TableBetInfos; values for any index 4 or
        // above are read and discarded so the next block stays aligned. Tables at or beyond count
        // keep their previous values.
        int count = prt.readByte();
        int runningTableNum = prt.readByte();
        if (count > 4)
        {
            UnityEngine.Debug.LogError("Too many monopoly settings: " + count);
        }
        var csMonopolyControl = getInstance.getCsMonopoly;
        for (int i = 0; i < count; ++i)
        {
            if (i >= 4)
            {
                prt.readC_int();
            }
            else
            {
                var betInfo = csMonopolyControl.TableBetInfos[i];
                betInfo.nRuleFlag = prt.readC_int();
                // runningTableNum is 1-based, so 0 marks no table as ongoing. For example,
                // runningTableNum 2 sets bOngoing only on index 1.
                if (i == (runningTableNum - 1))
                {
                    betInfo.bOngoing = true;
                }
                else
                {
                    betInfo.bOngoing = false;
                }
            }
        }

        for (int i = 0; i < count; ++i)
        {
            if (i >= 4)
            {
                prt.readC_int();
            }
            else
            {
                var betInfo = csMonopolyControl.TableBetInfos[i];
                betInfo.nFreePlayTimes = prt.readC_int();
            }
        }

        for (int i = 0; i < count; ++i)
        {
            if (i >= 4)
            {
                prt.readC_int();
            }
            else
            {
                var betInfo = csMonopolyControl.TableBetInfos[i];
                betInfo.nItemChance = prt.readC_int();
            }
        }
        // Both notifications are sent only after all three blocks have been applied.
        SelectTableCreationSubject.Instance.SubjectNotify(1000);
        LobbyTableSubject.Instance.SubjectNotify(1015);
    }





    #region//社團系統event

    /// <summary>
    /// Each club handler passes the packet unread to _cs_club_control.onSvrPacketRcv with its own
    /// code, and that method parses the packet. The codes from 205 to 238 are what route the
    /// packets there; 233 and 236 do not appear in this region.
    /// </summary>
    protected void onGetClubMembers(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(205, prt);
    }
    protected void onGetClubMemberInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(206, prt);
    }
    protected void onCreateClubSuccess(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(209, prt);
    }
    protected void onGetSelfClubInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(207, prt);
    }
    protected void onCreateClubFailed(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(208, prt);
    }
    protected void onApplyClubForClubJoin(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(211, prt);
    }
    protected void onAddClubMemberResult(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(210, prt);
    }
    protected void onGetClubApplication(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(212, prt);
    }
    protected void onGetApplyPlayerData(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(213, prt);
    }
    protected void onQuitClub(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(214, prt);
    }
    protected void onDismissClub(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(215, prt);
    }
    protected void onModifyClubClass(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(216, prt);
    }
    protected void OnClubDonate(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(217, prt);
    }
    protected void OnClubLevelUp(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(218, prt);
    }
    protected void onClubApplySetting(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(219, prt);
    }
    protected void onGetRandomClubForJoin(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(220, prt);
    }
    protected void onGetClubPresidentInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(221, prt);
    }
    protected void onExpiredDismiss(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(222, prt);
    }
    protected void onClubJoinCoolDown(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(223, prt);
    }
    protected void onClubInvite(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(224, prt);
    }
    protected void onGetClubInvitation(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(225, prt);
    }
    protected void onGetInviteClubInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(226, prt);
    }
    protected void OnModifyAnnouncement(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(227, prt);
    }
    protected void OnSearchClubByID(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(228, prt);
    }
    protected void OnGetPlayerInfoForClubInvite(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(229, prt);
    }
    protected void onIsClubSystemOpen(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(230, prt);
    }


    //排行榜相關event
    protected void onClubRankLadder(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(231, prt); //俱樂部排行榜內容
    }
    protected void OnClubRankAround(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(232, prt); //俱樂部排行榜內容
    }
    protected void OnHaveClubLadderReward(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(234, prt); //領取完俱樂部獎勵後所剩餘的所有未領的獎勵
    }
    protected void OnGetClubLadderReward(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(235, prt); //領取俱樂部獎勵項目和所剩餘的所有未領的獎勵
    }
    protected void OnGetOneClubRank(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(237, prt);
    }
    protected void OnGetClubInvitatoinCount(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(238, prt);
    }



    #endregion



    #region//世界聊天室
    protected void onChat(TcpNet.FlashResponseBase prt)
    {/*處理[簡易版]世界聊天室收到的訊息*/
        // Wire order is channel and face index (bytes), an avatar value read via
        // _TestReadAvaterID, a ushort ID, a DWORD index, then three short lengths followed by the
        // name, chat and web UID strings in that order.
        int iType = prt.readC_BYTE(); //使用頻道
        int face_index = prt.readC_BYTE(); //圖像
        int login_web_type = prt._TestReadAvaterID();
        int acc_Id = prt.readUnsignedShort();
        int chat_index = (int)prt.readC_DWORD();
        int name_len = prt.readShort();
        int chat_len = prt.readShort();

        int login_web_UIDLen = prt.readShort();

        string name = prt.readUTFBytes(name_len);
        string chat = prt.readUTFBytes(chat_len);
        string login_web_uid = prt.readUTFBytes(login_web_UIDLen);

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("聊天室封包_收到頻道訊息 " + " ," + "type = " + iType + " ," + "faceIndex = " + face_index + " ," + "loginType = " + acc_Id + " ," + "accID = " + chat_index + " ," + "name = " + name + " ," + "content = " + chat + " ," + "webUID = " + login_web_uid);
        }

        // Channel 5 messages are dropped when the client has no club ID above 0, before anything
        // is stored or broadcast.
        if ((_cs_chat_manager.ClubID <= 0) && (iType == 5))
        {//當客戶端無社團且訊息頻道為社團頻道則不發送通知(避免錯誤發生)
            return;
        }

        // args is [type, face, acc_Id, chat_index, name, chat, uid]; the value from
        // _TestReadAvaterID is not included. The name goes through GMethod.HorseFy, while the chat
        // text and the UID are passed as read.
        ArrayList args = new ArrayList();
        args.Add(iType);
        args.Add(face_index);
        args.Add(acc_Id);
        args.Add(chat_index);
        args.Add(GMethod.HorseFy(name));
        args.Add(chat);
        args.Add(login_web_uid);
        // The chat is added to the manager's history before ChatSubject 1001 is notified with the
        // same list.
        _cs_chat_manager.addNewChat(args, false);
        ChatSubject.Instance.SubjectNotify(1001, args);
    }
    #endregion
}
