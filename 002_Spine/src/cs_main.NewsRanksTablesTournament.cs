/*
 * Decodes server packets for news, announcements, rankings, friends, purchases, lobby tables,
 * daily activities, VIP changes and tournaments. Handlers read fields from the FlashResponseBase
 * strictly in wire order, so any field a handler ignores must still be read to keep later fields
 * aligned. Decoded values are either written onto shared state (player self data, the rank
 * manager, tournament data, ActivityData, the DefSlotID open lists) or packed into positional
 * ArrayLists and pushed through subject singletons with SubjectNotify, whose receivers depend on
 * item order. Some handlers pass the unread packet straight to a manager or subscriber, which then
 * owns the parsing. The game-type and area constants at the top choose how a table-list update
 * becomes a lobby bet ID.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

public partial class cs_main : cs_proc_base
{
    // 遊戲類型
    private const int GAME_TYPE_BLACKJACK = 4;
    /// <summary>
    /// onUpdateGameTableList compares the game type byte of a table update with these values to
    /// pick per-game handling; a type not listed here keeps the bet ID derived from its play area.
    /// </summary>
    private const int GAME_TYPE_ROULETTE = 5;
    private const int GAME_TYPE_ALADDIN = 7;
    private const int GAME_TYPE_POKER = 9;
    private const int GAME_TYPE_BINGO = 11;
    private const int GAME_TYPE_HORSERACING = 16;
    private const int GAME_TYPE_DIAMOND = 17;
    private const int GAME_TYPE_MONOPOLY = 18;
    private const int GAME_TYPE_FISHINGMASTER = 21;
    private const int GAME_TYPE_MONOPOLY_TOURNAMENT = 23;

    // 遊戲區
    private const int AREA_ROULETTE = 10000;
    /// <summary>
    /// onUpdateGameTableList passes these area codes to cs_xml_data.getBetID to turn a roulette,
    /// blackjack, poker or bingo table update into that area's lobby bet ID.
    /// </summary>
    private const int AREA_BLACKJACK = 20000;
    private const int AREA_POKER = 30000;
    private const int AREA_BINGO = 60000;

    #region 新聞
    /// <summary>
    /// Reads a WORD count and then that many fixed-layout news records, each ending in a
    /// WORD-prefixed UTF string. Every field is read even for records that are later dropped,
    /// because skipping one would misalign the next record. A record is forwarded only when it is
    /// all-area news and passes IsNeedTriggerNews, and each forwarded record goes out on
    /// NEWS_NEW_NOTIFY as its own one-item ArrayList.
    /// </summary>
    public void onUpdateNews(FlashResponseBase prt)
    {
        int news_content_count = prt.readC_WORD();
        for (int i = 0; i < news_content_count; i++)
        {
            cs_news_content news_content = new cs_news_content();
            news_content.news_expiration_time = prt.readC_DWORDLONG(); // 過期時間
            news_content.news_game_table_id = prt.readC_DWORD(); // 遊戲桌ID
            news_content.news_game_id = (uint)prt.readC_BYTE();//遊戲 ID
            news_content.news_play_area_id = (uint)prt.readC_WORD();//遊戲區ID
            news_content.news_acc_id = prt.readC_DWORD(); // 玩家ID
            news_content.news_type = (uint)prt.readC_WORD();//(第一個參數(數字)類型)
            news_content.news_param_A = prt.readC_DWORD();//參數 A(數字)
            news_content.news_param_B = prt.readC_DWORD();//參數 B(數字)
            news_content.news_param_str_len = prt.readC_WORD();//參數 str 字串大小
            news_content.news_param_str = prt.readUTFBytes(news_content.news_param_str_len);//參數 str 字串

            if (GameConfig.DEBUG)
            {
                Debug.Log("更新新聞(哪一個遊戲區) : " + news_content.news_play_area_id);
            }
            if (news_content != null)
            {
                if (news_content.IsAllAreaNews())
                {
                    if (IsNeedTriggerNews(news_content))
                    {
                        // For this area the string carries a number of seconds. It is parsed with
                        // int.Parse and replaced by the formatted lottery time before notifying,
                        // so non-numeric text here throws FormatException.
                        if (news_content.news_play_area_id == 10)//大樂透
                        {
                            int sec = int.Parse(news_content.news_param_str);
                            news_content.news_param_str = GMethod.getTimeFromSecForLottery(sec);
                        }
                        ArrayList msg_news = new ArrayList();
                        msg_news.Add(news_content);
                        NewsSubject.Instance.SubjectNotify((int)NotifyCode.NEWS_NEW_NOTIFY, msg_news);
                    }
                }
            }
        }

     
    }
    /// <summary>
    /// News for areas that IsCheckLocaleTempo exempts always passes. For any other area it passes
    /// only when parameter A equals the player's locale tempo: with GetLocaleTempo() at 2, param A
    /// 2 passes and param A 3 is dropped.
    /// </summary>
    private bool IsNeedTriggerNews(cs_news_content news_content)
    {
        if (IsCheckLocaleTempo(news_content))
            return IsSameLocaleTempo(news_content);
        else
            return true;
    }
    
    private bool IsSameLocaleTempo(cs_news_content news_content)
    {
        if (_cs_player_self_data.GetLocaleTempo() == (int)news_content.news_param_A)
            return true;
        else
            return false;
    }
    
    /// <summary>
    /// The listed areas return false, so their news skips the tempo match. Every other area id,
    /// including values that match no PlayAreaID member, returns true and needs the match.
    /// </summary>
    private bool IsCheckLocaleTempo(cs_news_content news_content)
    {
        switch (news_content.news_play_area_id)
        {
            case (uint)PlayAreaID.MACHINE_SNOW_HIGH:
            case (uint)PlayAreaID.MACHINE_HELL_HIGH:
            case (uint)PlayAreaID.MACHINE_HEAVEN_HIGH:
            case (uint)PlayAreaID.MACHINE_HEAVEN_AND_HELL_HIGH:
            case (uint)PlayAreaID.MACHINE_WOLF_HIGH:
            case (uint)PlayAreaID.MACHINE_GOLD_PIGGY_HIGH:
            case (uint)PlayAreaID.MACHINE_FOGYEAR_HIGH:
            case (uint)PlayAreaID.MACHINE_RED_WHITE_HIGH:
            case (uint)PlayAreaID.MACHINE_RUBYSLIPPER_HIGH:
            case (uint)PlayAreaID.MACHINE_RUBYSLIPPER_HIGH_2:
            case (uint)PlayAreaID.VIP_MACHINE_SNOW:
            case (uint)PlayAreaID.VIP_MACHINE_HELL:
            case (uint)PlayAreaID.VIP_MACHINE_HEAVEN:
            case (uint)PlayAreaID.VIP_MACHINE_HEAVEN_AND_HELL:
            case (uint)PlayAreaID.MACHINE_JACKPOT:
            case (uint)PlayAreaID.HORSERACE_ODDS:
            case (uint)PlayAreaID.LOTTERY:
                {
                    return false;
                }
            default:
                {
                    return true;
                }
        }
    }
    #endregion

    /// <summary>
    /// Reads a WORD-prefixed UTF string and hands it to printGMMsgForPublish unchanged.
    /// </summary>
    private void onGmDebugInfo(FlashResponseBase prt)
    {
        int length = prt.readC_WORD();
        string debugMsg = prt.readUTFBytes(length);
        printGMMsgForPublish(debugMsg);
    }

    /// <summary>
    /// The layout is a type byte, a DWORD countdown and all three WORD lengths, followed by the
    /// three string bodies, so every length comes before any text. Only maintenance announcements
    /// produce output; other types are decoded and then discarded.
    /// </summary>
    public void onAnnounce(FlashResponseBase prt)
    {
        if (prt == null)
        {
            return;
        }
        cs_announce_contence announceContence = new cs_announce_contence();


        announceContence.cType = prt.readC_BYTE();
        announceContence.nTimeCountdown = (int)prt.readC_DWORD();
        int paramStrLen1 = prt.readC_WORD();
        int paramStrLen2 = prt.readC_WORD();
        int paramStrLen3 = prt.readC_WORD();

        announceContence.sStrParam1 = prt.readUTFBytes(paramStrLen1);
        announceContence.sStrParam2 = prt.readUTFBytes(paramStrLen2);
        announceContence.sStrParam3 = prt.readUTFBytes(paramStrLen3);

        // 處理公告
        int diaID = 0;
        if (announceContence.cType == (int)DefAnnounceType.eMaintenance)
        {
            diaID = (int)DIALOG_ID.MAIN_COMMON_TEXT;
            

            // The message list is positional: a leading 0, the dialog ID, true, then an object
            // array with the maintenance time converted from server UTC to local time. addMessage
            // receivers read it by index, so the order must stay as built.
            ArrayList list_msg_dialog = new ArrayList();
            list_msg_dialog.Add(0);
            if (diaID != 0)
            {
                list_msg_dialog.Add(diaID);
                list_msg_dialog.Add(true);

                string time = GMethod.svrUtcTimeToLocalTime(announceContence.sStrParam1);
                if (GameConfig.DEBUG)
                {
                    Debug.Log(string.Format("維修UTC時間:{0} 當地時間:{1}", announceContence.sStrParam1, time));
                }
                list_msg_dialog.Add(new object[] {time});
                _cs_g_message_manager.addMessage((int)cs_define.MESSAGE_TYPE.COMMON_WITH_TXT, list_msg_dialog);
            }
        }
    }
    /// <summary>
    /// Both rank handlers pass the raw packet to the rank manager, which does the reading. When the
    /// manager is null the packet is left unread.
    /// </summary>
    public void onRankLadder(FlashResponseBase prt)
    {
        if(_cs_rank_manager != null)
            _cs_rank_manager.SetRankLadderData(prt);
    }
    public void onRankPersonal(FlashResponseBase prt)
    {
        if(_cs_rank_manager != null)
            _cs_rank_manager.SetRankPersonalData(prt);
    }

    /// <summary>
    /// Only the first roster is parsed: isInitSocial is set before reading a uint count and that
    /// many account IDs, which are stored and then used to initialise social with the player's
    /// data. Later rosters are not read; if social is available it only resends its ready signal.
    /// The login checker is told the roster step is done in every case, even when neither branch
    /// runs.
    /// </summary>
    protected void onFriendRoster(FlashResponseBase prt)
    {
        if (_cs_game_social.isInitSocial == false)
        {
            _cs_game_social.isInitSocial = true;
            uint uiTotalCount = prt.readUint();
            // The array size comes straight from the packet; a count of 0 gives an empty roster,
            // which is still passed on.
            uint[] uiFriendAccIDsAry = new uint[uiTotalCount];
            for (int i = 0; i < uiTotalCount; ++i)
            {
                uiFriendAccIDsAry[i] = prt.readUint();
            }
            _cs_game_social.onSvrFriendRoster(uiFriendAccIDsAry);
            _cs_game_social.initGameSocial(_cs_player_self_data);

            if (GameConfig.DEBUG)
            {
                Debug.Log("收到好友名單: " + uiFriendAccIDsAry.Length);
            }
        }
        else if (_cs_game_social.isAvaliable())
        {
            _cs_game_social.sendSocialReady();
        }

        _login_receive_checker.receiveDoneFRIEND_ROSTER();
    }

    /// <summary>
    /// The operation byte and the uint-counted list of target IDs are read before social is
    /// checked, so the whole packet is consumed even when social is missing.
    /// </summary>
    protected void onSyncFriendResponse(FlashResponseBase prt)
    {
        uint operation = (uint) prt.readByte();
        uint uiTotal = prt.readUint();
        uint[] targetIDs = new uint[uiTotal];
        for (int i = 0; i < uiTotal; ++i)
        {
            targetIDs[i] = prt.readUint();
        }

        // This is Unity's object boolean check, which is false both for null and for a destroyed
        // component.
        if (_cs_game_social)
        {
            // An operation whose high nibble is all ones goes to the add-friend handler. For
            // example, 0xF1 & 0xF0 gives 0xF0, while 0x21 & 0xF0 gives 0x20 and goes to the
            // general sync handler.
            if ((operation & 0xF0) == 0xF0)
            {
                _cs_game_social.onSvrSyncAddFriendResponse(operation, targetIDs);
            }
            else
            {
                _cs_game_social.onSvrSyncFriendResponse(operation, targetIDs);   
            }
        }
    }

    /// <summary>
    /// Each of the two bytes counts as true only when it equals exactly 1; 0, 2 or any other value
    /// reads as false.
    /// </summary>
    public void onSettingSoundMusic(FlashResponseBase prt)
    {
        if (prt != null)
        {
            bool playSound = Convert.ToBoolean(prt.readC_BYTE() == 1 ? 1 : 0);
            bool playMusic = Convert.ToBoolean(prt.readC_BYTE() == 1 ? 1 : 0);
            
            if (GameConfig.DEBUG)
            {
                Debug.Log("server傳送 client 音樂音效播放設定 play_sound:" + playSound + " / play_music:" + playMusic);    
            }
        }
    }

    /// <summary>
    /// Does not read the packet. It sends the unread packet itself as the only item of
    /// RANK_MAIN_PLAYER_INFO, so the subscriber must parse it from the current read position.
    /// </summary>
    public void onRankPlayerInfo(FlashResponseBase prt)
    {
        if (prt == null)
        {
            return;
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("[PRT_RANK_PLAYER_INFO] : 傳送玩家資訊相關的排行");
        }
        ArrayList msg_rank_main = new ArrayList();
        msg_rank_main.Add(prt);
        CommonSubject.Instance.SubjectNotify((int) NotifyCode.RANK_MAIN_PLAYER_INFO, msg_rank_main);
    }

    /// <summary>
    /// Reads the current rank, last week's rank, last week's score, an awarded flag, the awarded
    /// group, the bonus type and a fixed block of eight DWORD item bonuses. All of these are read
    /// before the null check on the rank manager, so the packet is fully consumed whether or not
    /// the values are applied.
    /// </summary>
    public void onRankSelfInfo(FlashResponseBase prt)
    {
        if (prt == null)
        {
            return;
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("傳送玩家自己相關的排行和領取獎勵內容");
        }
        int rank_now = (int) prt.readC_DWORD();
        int rank_last_week = (int) prt.readC_DWORD();
        double score_last_week = prt.readDouble();
        bool is_awarded = prt.readC_BYTE() == 1;
        int awarded_group_who = prt.readC_BYTE();
        int awarded_bonus_type = (int) prt.readC_DWORD();

        int[] item_bonus = new int[8];
        for (int i = 0; i < 8; i++)
        {
            item_bonus[i] = (int) prt.readC_DWORD();
        }
        if (_cs_rank_manager != null)
        {
            _cs_rank_manager.setSelfRank(rank_now, rank_last_week);
            _cs_rank_manager.SetLastWeekScore(score_last_week);
            _cs_rank_manager.setAward(is_awarded, awarded_group_who,item_bonus, awarded_bonus_type);
        }
    }
    
    /// <summary>
    /// Reads the overtaking account ID and a rank as DWORDs cast to int, then passes both into a
    /// new OverTakeHint for HintManager.
    /// </summary>
    public void onRankOvertake(FlashResponseBase prt)
    {
        if (prt == null)
        {
            return;
        }

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("傳送玩家排名被好友超過的資訊");
        }

        int accID = (int) prt.readC_DWORD();
        int rank = (int) prt.readC_DWORD();
        HintManager.AddHint(new OverTakeHint(accID, rank));
    }

    /// <summary>
    /// Stores one friend's rank on social, keyed by account ID. The ID goes from DWORD to int and
    /// back to uint, which keeps its original bits.
    /// </summary>
    public void onRankFriend(FlashResponseBase prt)
    {
        if (prt == null)
        {
            return;
        }

        if (GameConfig.DEBUG)
        {
            Debug.LogError("傳送玩家好友排行");
        }

        int     accID = (int) prt.readC_DWORD();
        int     rank = (int) prt.readC_DWORD();
        _cs_game_social.setFriendRank((uint)accID, rank);
    }
    
    /// <summary>
    /// The purchase handlers log only in debug builds and pass the unread packet to the in-app
    /// purchase manager. That manager parses order creation, creation with app data, completion and
    /// the Android init packet.
    /// </summary>
    public void  onMdpCreate(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("接收儲值訂單");
        }
        _cs_InAppPurchase_manager.onMdpCreate(prt);
    }
    
    public void  onMdpCreateWithAppData(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("接收儲值訂單with AppData");
        }
        _cs_InAppPurchase_manager.onMdpCreateWithAppData(prt);
    }
    public void onMdpFinish(FlashResponseBase prt)
    {
        if(GameConfig.DEBUG)
            Debug.Log("接收儲值結果");
        _cs_InAppPurchase_manager.onMdpFinish(prt);
    }

    public void onMDAP(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("Android儲值init");
        }
        _cs_InAppPurchase_manager.onMDAP(prt);
    }

    /// <summary>
    /// Reads a short-prefixed UTF string and stores it on the player self-data singleton's
    /// Iso3166Code.
    /// </summary>
    public void onLoginExtraInfo(FlashResponseBase prt)
    {
        int length = prt.readShort();
        string result = prt.readUTFBytes(length);
        if (GameConfig.DEBUG)
        {
            Debug.LogError("取得ip來源地區 :" + result);
        }
        cs_player_self_data.getInstance.Iso3166Code = result;
    }

    /// <summary>
    /// Uses the same short-prefixed string layout as onLoginExtraInfo and stores the result as the
    /// player's IPAddress.
    /// </summary>
    public void onIPAddress(FlashResponseBase prt)
    {
        int length = prt.readShort();
        string result = prt.readUTFBytes(length);
        if (GameConfig.DEBUG)
        {
            Debug.LogError("取得ip :" + result);
        }
        cs_player_self_data.getInstance.IPAddress = result;
    }
    
    /// <summary>
    /// Skips a fixed header, then reads the game type, the play area and the bet and buy-in limits,
    /// each sent as a small mantissa sharing one power-of-ten exponent. The play area becomes a bet
    /// ID, and 0 drops the update. Per-game branches may store limits in controller tables indexed
    /// by bet ID minus one and swap the bet ID for a lobby entry. The final bet ID either refreshes
    /// the lobby directly or is resolved to a slot, registered as server-open, and then refreshed.
    /// </summary>
    protected void onUpdateGameTableList(FlashResponseBase prt)
    {
        // These reads skip header fields the handler does not use. They must stay so the following
        // fields are read at the right offsets.
        prt.readUnsignedByte();
        prt.readUnsignedByte();
        prt.readUnsignedByte();
        prt.readUnsignedByte();
        prt.readUnsignedByte();
        prt.readUnsignedShort();
        prt.readUint();
        prt.readUnsignedByte();

        int gameType = prt.readUnsignedByte();
        ushort playAreaID = prt.readUnsignedShort();
        int minBet = prt.readUnsignedByte();
        ushort maxBet = prt.readUnsignedShort();
        int betBase = prt.readUnsignedByte();
        int minBuyIn = prt.readUnsignedByte();
        ushort maxBuyIn = prt.readUnsignedShort();
        prt.readUnsignedByte();

        // A zero result returns before any controller table, open-slot list or lobby entry is
        // touched.
        int playBetID = (int)splitPlayAreaIDToBetID(playAreaID);
        if (playBetID == 0)
        {
            return;
        }
        
        // This flag is set only for Aladdin. It blocks the direct refresh path and makes the slot
        // branch accept the slot even when it is in neither XML machine list.
        bool isDietSearchFlag = false;

        if (gameType == GAME_TYPE_ALADDIN)
        {
            isDietSearchFlag = true;
            if (GameConfig.DEBUG)
            {
               Debug.Log("更新小瑪莉資訊...play_bet_id = " + playBetID);
            }
            // Aladdin bet IDs are offset by 200 before the slot lookup, so a derived bet ID of 3
            // becomes 203.
            playBetID = playBetID + 200;
        }
        else if (gameType == GAME_TYPE_ROULETTE)
        {
            
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新輪盤資訊");
            }

            // Limits are scaled by ten to the power betBase: minBet 5 with betBase 3 stores 5000.
            // playBetID must be at least 1 and within the info array, because it is used as a
            // zero-based index after one is subtracted.
            _cs_roulette_control._roulette_game_info[playBetID - 1].dwMinBet    =
                (int) (minBet*Mathf.Pow(10,betBase));
            _cs_roulette_control._roulette_game_info[playBetID - 1].dwMaxBet    =
                (int) (maxBet*Mathf.Pow(10,betBase));
            _cs_roulette_control._roulette_game_info[playBetID - 1].dwMinBuyIn    =
                (int) (minBuyIn*Mathf.Pow(10,betBase));
            _cs_roulette_control._roulette_game_info[playBetID - 1].dwMaxBuyIn    =
                (int) (maxBuyIn*Mathf.Pow(10,betBase));

            // Once the limits are stored, the bet ID is replaced by the ID that cs_xml_data
            // returns for the roulette area, and that ID drives the lobby refresh below.
            playBetID = cs_xml_data.getInstance.getBetID(AREA_ROULETTE);
        }
        else if (gameType == GAME_TYPE_MONOPOLY)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新大富翁");
            }
            // Unlike roulette and blackjack, the raw min and max bets are stored unscaled, and the
            // multiplier is kept separately in bet_base_p. bet_buyin is the scaled max bet: maxBet
            // 20 with betBase 2 gives bet_base_p 100 and bet_buyin 2000. The table slot is marked
            // active and keeps its own bet ID before the shared lobby ID replaces it.
            _cs_monopoly_control.TableBetInfos[playBetID - 1].dwMinBet = minBet;
            _cs_monopoly_control.TableBetInfos[playBetID - 1].dwMaxBet = maxBet;
            _cs_monopoly_control.TableBetInfos[playBetID - 1].bActive = true;
            _cs_monopoly_control.TableBetInfos[playBetID - 1].bet_base = betBase;
            _cs_monopoly_control.TableBetInfos[playBetID - 1].bet_base_p = (long)Mathf.Pow(10 , betBase);
            _cs_monopoly_control.TableBetInfos[playBetID - 1].bet_buyin = maxBet * (long)Mathf.Pow(10 , betBase);
            _cs_monopoly_control.TableBetInfos[playBetID - 1].nPlayBetID = playBetID;
            playBetID = 80001;

        }
        else if (gameType == GAME_TYPE_BLACKJACK)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新21點資訊");
            }

            // Uses the same power-of-ten scaling and index rule as the roulette branch, then maps
            // to the blackjack area's lobby bet ID.
            _cs_bj_control._bj_game_info[playBetID - 1]
                .dwMinBet = (int) (minBet*Mathf.Pow(10,betBase));
            _cs_bj_control._bj_game_info[playBetID - 1]
                .dwMaxBet = (int) (maxBet*Mathf.Pow(10,betBase));
            _cs_bj_control._bj_game_info[playBetID - 1].dwMinBuyIn =
                (int) (minBuyIn*Mathf.Pow(10,betBase));
            _cs_bj_control._bj_game_info[playBetID - 1].dwMaxBuyIn =
                (int) (maxBuyIn*Mathf.Pow(10,betBase));

            playBetID = cs_xml_data.getInstance.getBetID(AREA_BLACKJACK);
        }
        else if (gameType == GAME_TYPE_POKER)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新5Pk資訊");
            }

            // Poker and bingo store no limits; they only map to their area's lobby bet ID.
            playBetID = cs_xml_data.getInstance.getBetID(AREA_POKER);
        }
        else if (gameType == GAME_TYPE_MONOPOLY_TOURNAMENT)
        {
            // Tournament tables store nothing and use the fixed lobby ID 120001.
            playBetID = 120001;
        }
        else if (gameType == GAME_TYPE_BINGO)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新Bingo資訊");
            }
            playBetID = cs_xml_data.getInstance.getBetID(AREA_BINGO);
        }
        else if (gameType == GAME_TYPE_DIAMOND)
        {
            // Diamond only logs and keeps the bet ID derived from the play area.
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新鑽石資訊");
            }
        }
        else if (gameType == GAME_TYPE_HORSERACING)
        {
            // The horse racing hall's tables share one lobby entry.
            playBetID = 80000;
        }
        else if (gameType == GAME_TYPE_FISHINGMASTER)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("更新捕魚達人資訊");
            }
            playBetID = 100001;
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("更新遊戲桌列表 play_bet_id : " + playBetID + " (play_areaID : " + playAreaID + ")");
        }

        // Bet IDs in OPEN_MACHINE refresh their lobby entry directly. Aladdin updates and the
        // three excluded IDs 21, 72 and 112 go through slot resolution instead.
        if (DefOtherGame.OPEN_MACHINE.Contains(playBetID) && isDietSearchFlag == false &&
            playBetID != 21 && playBetID != 72 && playBetID != 112)
        {
            ArrayList msg_lobby = new ArrayList();
            msg_lobby.Add(playBetID);

            LobbyTableSubject.Instance.SubjectNotify((int)NotifyCode.LOBBY_TABLE_REFRSH_ONE, msg_lobby);
        }
        else
        {
            // The bet ID is mapped to a slot ID, and a refresh is sent only if that slot is in the
            // XML machine list or VIP machine list, or the update is Aladdin. An isVipSlot result
            // of zero or less puts the slot in SERVER_OPEN_MACHINE, otherwise in
            // SERVER_OPEN_VIP_MACHINE. The Contains checks keep each slot listed once across
            // repeated updates.
            int slotID  = cs_xml_data.getInstance.getSlotID(playBetID);
            if (cs_xml_data.getInstance.XmlMachineList.Contains(slotID) ||
                cs_xml_data.getInstance.XmlVipMachineList.Contains(slotID) ||
                isDietSearchFlag)
            {
                if (cs_xml_data.getInstance.isVipSlot(slotID) <= 0)
                {
                    if(DefSlotID.SERVER_OPEN_MACHINE.Contains(slotID) == false)
                    {
                        DefSlotID.SERVER_OPEN_MACHINE.Add(slotID);
                    }
                }
                else
                {
                    if (DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(slotID) == false)
                    {
                        DefSlotID.SERVER_OPEN_VIP_MACHINE.Add(slotID);
                    }
                }

                ArrayList msg_lobby = new ArrayList();
                msg_lobby.Add(playBetID);

                LobbyTableSubject.Instance.SubjectNotify((int)NotifyCode.LOBBY_TABLE_REFRSH_ONE, msg_lobby);
            }
        }
    }

    protected void onGameTablePreviewData(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("回傳遊戲桌預覽資訊 (沒作用)");
        }
    }

    /// <summary>
    /// Reads an open-UI flag, the remaining seconds and an entry count. A count of zero returns
    /// before ActivityData is touched, so earlier values stay. Otherwise it reads each entry's ID,
    /// count, max count and reward flag into parallel arrays that share one index, then replaces
    /// every ActivityData field together.
    /// </summary>
    protected void onPromoEventAccuInfo(FlashResponseBase prt)
    {
        bool cOpenUI = prt.readC_BYTE() == 1;
        int dwRemainSec = (int)prt.readC_DWORD();
        int cSize = prt.readC_BYTE();

        // 返回 若10月活動狀態為OFF
        if (cSize <= 0)
        {
            return;
        }

        int[] cAccuID = new int[cSize];
        int[] wAccuCount = new int[cSize];
        int[] wMaxAccuCount = new int[cSize];
        int[] cIsGotReward = new int[cSize];

        for (int i = 0; i < cSize; ++i)
        {
            cAccuID[i] = prt.readC_BYTE();
            wAccuCount[i] = (int)prt.readC_WORD();
            wMaxAccuCount[i] = (int)prt.readC_WORD();
            cIsGotReward[i] = prt.readC_BYTE();
        }

        ActivityData.cOpenUI = cOpenUI;
        ActivityData.dwRemainSec = dwRemainSec;

        ActivityData.cAccuID = cAccuID;
        ActivityData.wAccuCount = wAccuCount;
        ActivityData.wMaxAccuCount = wMaxAccuCount;
        ActivityData.cIsGotReward = cIsGotReward;
    }

    /// <summary>
    /// Reads a size byte, the current day, the maximum day count and a type byte that selects the
    /// rest of the layout. The by-day types read a bonus table and notify DailyLoginSubject. The
    /// wheel carnival type reads nested reward groups and notifies WheelCarnivalSubject. Any other
    /// type reads nothing more and notifies no one.
    /// </summary>
    protected void GetDailyLoginInfo(FlashResponseBase prt)
    {
        int day_count_max;//最多幾天
        int day_count_now;// 現在是第幾天
        int enum_type;

        int Size = prt.readC_BYTE();
        day_count_now = (int)prt.readC_DWORD();

        day_count_max = (int) prt.readC_BYTE();
        enum_type = (int) prt.readC_BYTE();

        if ((DailyLoginType) enum_type == DailyLoginType.BY_DAY ||
            (DailyLoginType) enum_type == DailyLoginType.BY_DAY_DIRECT)
        {
            int version = prt.readInt();
            int pagesize = prt.readByte();
            uint activityEndTime = prt.readC_DWORD();
            uint serverUTCTime = prt.readC_DWORD();
            int bonusItemCount = prt.readByte();
            List<int> msgType = new List<int>();

            // Each row has room for eight entries, so the per-row total read below must not exceed
            // eight. A row with fewer entries leaves zeros in its unused cells.
            int[,] bonusTyp = new int[bonusItemCount,8];
            int[,] bonusType1Bonus = new int[bonusItemCount,8];
            int[,] bonusType2Data1 = new int[bonusItemCount,8];
            for (int i = 0; i < bonusItemCount; i++)
            {
                int bonusItemTotal = prt.readByte();

                // msgType records each row's entry count in row order, so receivers can tell how
                // many cells of each matrix row are filled.
                msgType.Add(bonusItemTotal);

                for (int j = 0; j < bonusItemTotal; j++)
                {
                    bonusTyp[i, j] = (int)prt.readC_BYTE();
                    bonusType1Bonus[i, j] = (int)prt.readC_DWORD();//如果type 1 是 0 代表沒獎品直接領取金額; 其餘為空氣幣
                    bonusType2Data1[i, j] = (int)prt.readC_DWORD();//如果type 1 是 1 他是道見編號; 其餘為空氣幣
                }
            }
            ArrayList list_msg_count_down = new ArrayList();
            list_msg_count_down.Add(day_count_now);
            ArrayList list_msg_count_down_direct = list_msg_count_down;
            
            ArrayList list_msg_all_activity = new ArrayList();
            // The info list is positional: max days, type, page size, the entry counts of the
            // first three rows, server UTC time, then the three bonus matrices. Building it needs
            // at least three rows in the packet, and subscribers read it by index, so the order
            // must not change.
            list_msg_all_activity.Add(day_count_max);
            list_msg_all_activity.Add(enum_type);
            list_msg_all_activity.Add(pagesize);
            list_msg_all_activity.Add(msgType[0]);
            list_msg_all_activity.Add(msgType[1]);
            list_msg_all_activity.Add(msgType[2]);
            list_msg_all_activity.Add(serverUTCTime);
            list_msg_all_activity.Add(bonusTyp);
            list_msg_all_activity.Add(bonusType1Bonus);
            list_msg_all_activity.Add(bonusType2Data1);
            ArrayList list_msg_all_activity_direct = list_msg_all_activity;
            
            // The countdown, which carries only the current day, is sent before the info list.
            DailyLoginSubject.Instance.SubjectNotify((int) NotifyCode.DAILY_LOGIN_COUNT_DOWN, list_msg_count_down_direct);
            DailyLoginSubject.Instance.SubjectNotify((int) NotifyCode.DAILY_LOGIN_INFO, list_msg_all_activity_direct);
        }
        else if ((DailyLoginType) enum_type == DailyLoginType.WHEEL_CARNIVAL)
        {
            // The page count is a 4-byte int, unlike the byte counts used elsewhere. Each page has
            // a type, a refresh timestamp, a sum and a reward count. Each reward's sub-items are
            // three values each, a byte and two DWORDs, flattened into one uint list, so a reward
            // with 2 sub-items yields 6 uints.
            int pageSize = prt.readInt();//總共有幾種獎勵集合
            int[] bonus_item_type = new int[pageSize];//每一種元素類型
            uint[] bonus_item_sum = new uint[pageSize];//總共值
            uint[] target_timestamp = new uint[pageSize]; //獎項刷新時間戳
            int[] bonus_item_size = new int[pageSize];//每種獎勵幾種獎勵
            // This list collects the sub-item count of every reward across all pages as one flat
            // list in read order, not grouped per page.
            List<int> bonus_sub_item_size = new List<int>();//每個獎項的子獎項數量
            List<List<List<uint>>> bonus_all = new List<List<List<uint>>>();//每一個元素
            int bonus_sub_item = 0;
            for (int i = 0; i < pageSize; i++)
            {
                //獎項類型
                bonus_item_type[i] = (int) prt.readByte();
                
                //截止時間
                target_timestamp[i] = prt.readC_DWORD();
                
                //總和
                bonus_item_sum[i] = prt.readC_DWORD();
                
                //每一種獎勵的獎項數量
                bonus_item_size[i] = (int) prt.readByte();

                List<List<uint>> one_bonus_item = new List<List<uint>>();
                for (int j = 0; j < bonus_item_size[i]; j++)
                {
                    //每個獎項有幾個子獎項
                    bonus_sub_item = (int) prt.readByte();
                    
                    //把數量放進去
                    bonus_sub_item_size.Add(bonus_sub_item);
                    List<uint> bonus_item = new List<uint>();
                    //每個子獎項有幾筆資料
                    for (uint k = 0; k < bonus_sub_item; k++)
                    {
                        bonus_item.Add((uint) prt.readByte());
                        bonus_item.Add((uint) prt.readC_DWORD());
                        bonus_item.Add((uint) prt.readC_DWORD());
                    }

                    one_bonus_item.Add(bonus_item);
                }

                bonus_all.Add(one_bonus_item);
            }

            
            
            // Only the current day goes in the count message. The payload then follows as a
            // seven-item positional list in which target_timestamp, read second for each page, is
            // placed last.
            ArrayList list_msg_count_down = new ArrayList();
            list_msg_count_down.Add( day_count_now);
            ArrayList list_msg_count_down_direct = list_msg_count_down;
            
            WheelCarnivalSubject.Instance.SubjectNotify((int) NotifyCode.UI_ACTIVITY_WHEELCARNIVAL_COUNT,list_msg_count_down_direct);
            
            ArrayList list_msg_all_activity = new ArrayList();
            list_msg_all_activity.Add(pageSize);
            list_msg_all_activity.Add(bonus_item_type);
            list_msg_all_activity.Add(bonus_item_sum);
            list_msg_all_activity.Add(bonus_item_size);
            list_msg_all_activity.Add(bonus_sub_item_size);
            list_msg_all_activity.Add(bonus_all);
            list_msg_all_activity.Add(target_timestamp);
            ArrayList list_msg_all_activity_direct = list_msg_all_activity;
            
            //實體輸送訊息
            WheelCarnivalSubject.Instance.SubjectNotify((int) NotifyCode.UI_ACTIVITY_WHEELCARNIVAL,list_msg_all_activity_direct);
        }
    }

    /// <summary>
    /// Reads the remaining seconds and a quest count; a zero count logs an error and stops.
    /// Otherwise each quest's five values fill parallel arrays and the lists are built. They are
    /// delivered only while DailyquestRequsetFromUser is set: a collect notice with a null payload
    /// goes first, then the countdown, then the info.
    /// </summary>
    protected void GetDayQuizInfo(FlashResponseBase prt)
    {
        int remain_sec = (int) prt.readC_DWORD();

        int cSize = prt.readC_BYTE();
        if (cSize <= 0)
        {
            Debug.LogError("cSize = " + cSize);
            return;
        }
        int[] cQuizID = new int[cSize];
        int[] wAccuCount = new int[cSize];
        int[] cCurrentDoneTimes = new int[cSize];
        int[] cMaxDoneTimes = new int[cSize];
        int[] wRewardPoints = new int[cSize];

        for (int i = 0; i < cSize; ++i)
        {
            cQuizID[i] = (int)prt.readC_BYTE();
            wAccuCount[i] = (int)prt.readC_WORD();
            cCurrentDoneTimes[i] = (int)prt.readC_BYTE();
            cMaxDoneTimes[i] = (int)prt.readC_BYTE();
            wRewardPoints[i] = (int)prt.readC_WORD();
        }

        ArrayList list_count_down;
        ArrayList list_msg_count_down = new ArrayList();
        list_msg_count_down.Add(remain_sec);
        list_count_down = list_msg_count_down;

        ArrayList list_all;
        ArrayList list_msg_all = new ArrayList();
        list_msg_all.Add(cSize);
        list_msg_all.Add(cQuizID);
        list_msg_all.Add(wAccuCount);
        list_msg_all.Add(cCurrentDoneTimes);
        list_msg_all.Add(cMaxDoneTimes);
        list_msg_all.Add(wRewardPoints);
        list_all = list_msg_all;

        if (DailyquestRequsetFromUser)
        {
            ((Subject)CommonSubject.Instance).SubjectNotify((int)NotifyCode.LOBBY_ACTIVITY_DAILYQUEST_COLLECT, (ArrayList)null);
            DailyQuestSubject.Instance.SubjectNotify((int) NotifyCode.DAILY_QUEST_COUNT_DOWN, list_count_down);
            DailyQuestSubject.Instance.SubjectNotify((int) NotifyCode.DAILY_QUEST_INFO, list_all);
        }
    }

    /// <summary>
    /// Carries one quest's progress: ID, accumulated count and done times, sent in that order on
    /// DAILY_QUEST_UPDATE.
    /// </summary>
    protected void GetDayQuizInfoUpdate(FlashResponseBase prt)
    {
        int cQuizID = (int)prt.readC_BYTE();
        int wAccuCount = (int)prt.readC_WORD();
        int cCurrentDoneTimes = (int)prt.readC_BYTE();

        ArrayList list_msg_update = new ArrayList();

        list_msg_update.Add(cQuizID);
        list_msg_update.Add(wAccuCount);
        list_msg_update.Add(cCurrentDoneTimes);

        ArrayList arrayList = list_msg_update;
        DailyQuestSubject.Instance.SubjectNotify((int) NotifyCode.DAILY_QUEST_UPDATE, arrayList);
    }

    /// <summary>
    /// Reads nothing from the packet. It queues a VIP-up message with the current level and
    /// refreshes the VIP texture. When VIP slots are enabled, each server-open VIP slot whose
    /// required level is above the old level and at or below the new one gets a lobby refresh. For
    /// example, with need 3 and new 4, old 2 refreshes but old 3 does not.
    /// </summary>
    public void onVipLevelUp(FlashResponseBase prt)
    {
        _cs_g_message_manager.addMessage((int) cs_define.MESSAGE_TYPE.VIP_UP, new ArrayList()
        {
            _cs_player_self_data.vip_level
        });
        getCsCBManager.doUpdateVipTexture();
        
        
        // 拉霸VIP功能關閉開關
        if (!GameConfig.VIPSLOTS_OPEN) return;
        cs_xml_data csXmlData = cs_xml_data.getInstance;
        for (int i = 0; i < DefSlotID.SERVER_OPEN_VIP_MACHINE.Count; i++)
        {
            cs_slots_data_xml csSlotsDataXml = csXmlData.getSlotData(DefSlotID.SERVER_OPEN_VIP_MACHINE[i]);
            if (null != csSlotsDataXml) // 確認csSlotsDataXml是否沒問題
            {
                int NeedVip = csSlotsDataXml.getVipLevel; // 取得需要vip等級
                int NewVip = _cs_player_self_data.vip_level; // 取得改變後的vip等級
                int OldVip = _cs_player_self_data.vip_level_old; // 取得原本的vip等級
                if (OldVip < NeedVip && NewVip >= NeedVip) // 當VIP之間有不一樣時，刷新
                {
                    ArrayList list = new ArrayList(); // 設定刷新訊息
                    list.Add(csSlotsDataXml.getBet); // 顯示賭注
                    list.Add(false);
                    LobbyTableSubject.Instance.SubjectNotify((int)NotifyCode.LOBBY_TABLE_VIP_SET_VIP, list); // 送出刷新訊息
                }
            }
        }
    }
    
    /// <summary>
    /// The value is clamped to at least 1, so a server value of 0 is logged as an error and stored
    /// as 1. DWORDs of 2^31 or more become negative after the int cast and are clamped the same
    /// way.
    /// </summary>
    protected void onSetVipMaxLevel(FlashResponseBase prt)
    {
        _vipMaxLv = (int)prt.readC_DWORD();
        if (_vipMaxLv < 1)
        {
            Debug.LogError("[VIP] VIP Level from server which is lower than 1 ! VIP Level (from server) is " + _vipMaxLv);
            _vipMaxLv = 1;
        }
    }
    
    protected void onPromoEventAccuIncAccu(FlashResponseBase prt)
    {    
        int cAccuID = prt.readC_BYTE();
        int cIsGotReward = prt.readC_BYTE();
        int wAccuCount = (int)prt.readC_WORD();
    }

    /// <summary>
    /// The share count is read as a DWORDLONG into a double. The notify list does not follow read
    /// order: today's count comes first and the shares come last, so receivers index by that order.
    /// </summary>
    protected void onShares(FlashResponseBase prt)
    {
        double dwShares = prt.readC_DWORDLONG();
        int dwRemainSec = (int)prt.readC_DWORD();
        int cIsShared = prt.readC_BYTE();
        int cIsGotReward = prt.readC_BYTE();
        int cTodayCount = prt.readC_BYTE();
        
        CommonSubject.Instance.SubjectNotify((int) NotifyCode.PROTOCOL_SHARE_CONFIRM, new ArrayList()
        {
            cTodayCount, cIsShared, cIsGotReward, dwRemainSec, dwShares
        });
    }

    /// <summary>
    /// Reads the account ID, the request key and a short-prefixed result. The result is stored as
    /// the player's GID only when the ID is the player's own, but the callback registry receives
    /// every reply together with its request key.
    /// </summary>
    protected void onGID(FlashResponseBase prt)
    {
        uint accID = prt.readC_DWORD();
        uint reqKey = prt.readC_DWORD();
        int length = prt.readShort();
        string result = prt.readUTFBytes(length);
        if (accID == _cs_player_self_data.full_show_info.accID)
        {
            _cs_player_self_data.GID=result;
        }
        cs_gid_callback.GetInstance.OnCallBack(reqKey, accID, result);
    }

    /// <summary>
    /// Overwrites the player's sale fields in place: rank, bonus, the active flag, then a WORD
    /// count and that many DWORD remaining times. updateTime is stamped with the UTC time the
    /// packet was received.
    /// </summary>
    protected void onVIPLimitedTimeSaleData(FlashResponseBase prt)
    {
        _cs_player_self_data.vipRank = prt.readC_BYTE();
        _cs_player_self_data.bonusMoney = (int)prt.readC_DWORD();
        _cs_player_self_data.eventActive = prt.readC_BYTE() == 1;
        _cs_player_self_data.count = (int)prt.readC_WORD();
        _cs_player_self_data.leftTime = new int[_cs_player_self_data.count];
        for (int i = 0; i < _cs_player_self_data.count; ++i)
        {
            _cs_player_self_data.leftTime[i] = (int)prt.readC_DWORD();
        }

        _cs_player_self_data.updateTime = DateTime.UtcNow;
    }

    /// <summary>
    /// nextSec is used as the count of doubles that follow, and zero or less returns before any
    /// values are read. The size byte and the values are passed as an object array to the big-win
    /// collect event, and only when that event exists.
    /// </summary>
    protected void onLotteryTicketInfo(FlashResponseBase prt)
    {
        Debug.Log("onLotteryTicketInfo");
        int cSize = prt.readC_BYTE();
        int nextSec = prt.readC_BYTE();
        if (nextSec <= 0)
            return;
        double[] dValue = new double[nextSec];
        for (int j = 0; j < nextSec; ++j)
        {
            dValue[j] = prt.readDouble();
            Debug.Log(j+" : "+dValue[j]);
        }
        if (getActivityMng.getEvtBigWinCollect != null)
            getActivityMng.getEvtBigWinCollect.collect(new System.Object[] {cSize, dValue});
    }


    /// <summary>
    /// Reads type, score, remaining time and bet, and stores the remaining time on tournament data.
    /// It then reads a rank type byte that selects a trailing club or person record. The notify
    /// list always holds the five header values; rank types 0 and 1 add one record object, and any
    /// other rank type sends only five items.
    /// </summary>
    protected void onTournamentInfo(FlashResponseBase prt)
    {
        int tournamentType = prt.readC_WORD();
        double score = prt.readC_DWORDLONG();
        int remainTime = prt.readC_int();
        double bet = prt.readDouble();

        _cs_tournament_data.tournamentTime = remainTime;
        
        int cRankType = prt.readC_BYTE();

        ArrayList list = new ArrayList();
        
        list.Add(tournamentType);
        list.Add(score);
        list.Add(remainTime);
        list.Add(bet);
        list.Add(cRankType);
        
        
        switch (cRankType)
        {
            case 0: // 俱樂部
                uint dwClubAccountID = prt.readC_DWORD();
                ushort wChipCount = prt.readUnsignedShort();
                ushort wClubCount = prt.readUnsignedShort();
                // Only a DWORD is read here even though the target is a ulong, which matches the
                // club layout in the rank packet.
                ulong qwSync = prt.readC_DWORD();
                ushort wClubNameByteCount = prt.readUnsignedShort();
                string clubName = prt.readUTFBytes(wClubNameByteCount);
                list.Add(new cs_tournament_club_data(dwClubAccountID, wChipCount, wClubCount, qwSync, wClubNameByteCount,
                    clubName));
                break;
            
            case 1: // 個人
                uint dwPersonAccountID = prt.readC_DWORD();
                int wPersonChip = prt.readC_WORD();
                // The nickname is read with a fixed length of 129 rather than a length prefix,
                // unlike the club and country names.
                string cPersonNick = prt.readUTFBytesCheckZero(129);
                int cPersonVipLevel = prt.readC_BYTE();
                int cPersonAvaterID = prt._TestReadAvaterID();
                ushort wPersonCountryNameByteCount = prt.readUnsignedShort();
                string personCountryName = prt.readUTFBytes(wPersonCountryNameByteCount);
                list.Add(new cs_tournament_person_data(dwPersonAccountID, wPersonChip, cPersonNick, cPersonVipLevel,
                    cPersonAvaterID, wPersonCountryNameByteCount, personCountryName));
                break;
        }
        
        TournamentSubject.Instance.SubjectNotify((int) NotifyCode.UPDATE_MAIN, list);
    }

    /// <summary>
    /// Reads score, spins used and total, summed bet, rank and type as doubles and 4-byte ints,
    /// then two flag bytes where only 1 counts as true. They are sent in read order as an
    /// eight-item UPDATE_SELF list.
    /// </summary>
    protected void onTournamentSelf(FlashResponseBase prt)
    {
        double score  = prt.readDouble();
        int usedSpins = prt.readInt();
        int totalSpins = prt.readInt();
        double sumBet = prt.readDouble();
        int rank = prt.readInt();
        int tourType = prt.readInt();
        bool scoreDouble = System.Convert.ToBoolean(prt.readC_BYTE() == 1 ? 1 : 0);
        bool hasLuckyBonus = System.Convert.ToBoolean(prt.readC_BYTE() == 1 ? 1 : 0);
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("競賽排行更新自己...score:" + score + ", 轉數 = " + usedSpins +" / "+ totalSpins+",  積分加倍 = " + scoreDouble + ",  幸運星效果 = " + hasLuckyBonus);
        }


        ArrayList list = new ArrayList();
        list.Add(score);
        list.Add(usedSpins);
        list.Add(totalSpins);
        list.Add(sumBet);
        list.Add(rank);
        
        list.Add(tourType);
        
        list.Add(scoreDouble);
        list.Add(hasLuckyBonus);

        TournamentSubject.Instance.SubjectNotify((int) NotifyCode.UPDATE_SELF, list);
    }
            
    /// <summary>
    /// Reads a WORD rank type and a byte count, then that many entries. Each entry has a score, a
    /// rank, spins and a data type that selects a club or person record; any other data type leaves
    /// both records unset.
    /// </summary>
    protected void onTournamentRank(FlashResponseBase prt)
    {
        int cRankType = prt.readC_WORD();
        int cRankCount = (int)prt.readUnsignedByte();
        if (GameConfig.DEBUG)
        {
            Debug.Log("競賽排行更新...type:" + cRankType + ",  資料筆數:" + cRankCount);
        }
        
        cs_tournament_rank_data[] dataList = new cs_tournament_rank_data[cRankCount];
        for (int i = 0; i < cRankCount; i++)
        {
            cs_tournament_rank_data data = new cs_tournament_rank_data();
            data.Score = prt.readDouble();
            data.Rank = prt.readInt();
            data.UsedSpins = prt.readInt();
            data.TotalSpins = prt.readInt();
            data.DataTpye = prt.readUnsignedByte();
            switch (data.DataTpye)
            {
                case 0: // 俱樂部
                    uint dwClubAccountID = prt.readC_DWORD();
                    ushort wChipCount = prt.readUnsignedShort();
                    ushort wClubCount = prt.readUnsignedShort();
                    ulong qwSync = prt.readC_DWORD();
                    ushort wClubNameByteCount = prt.readUnsignedShort();
                    string clubName = prt.readUTFBytes(wClubNameByteCount);
                    data.ClubData = new cs_tournament_club_data(dwClubAccountID, wChipCount, wClubCount, qwSync,
                        wClubNameByteCount, clubName);
                    break;
                case 1: // 個人
                    uint dwPersonAccountID = prt.readC_DWORD();
                    int wPersonChip = prt.readC_WORD();
                    string cPersonNick = prt.readUTFBytesCheckZero(129);
                    int cPersonVipLevel = prt.readUnsignedByte();
                    int cPersonAvaterID = prt._TestReadAvaterID();
                    ushort wPersonCountryNameByteCount = prt.readUnsignedShort();
                    string personCountryName = prt.readUTFBytes(wPersonCountryNameByteCount);
                    data.PersonData = new cs_tournament_person_data(dwPersonAccountID, wPersonChip, cPersonNick,
                        cPersonVipLevel, cPersonAvaterID, wPersonCountryNameByteCount, personCountryName);
                    break;
            }

            dataList[i] = data;
            
            if (GameConfig.DEBUG)
            {
                Debug.Log("競賽排行更新_分數:" + data.Score + ",   排行:" + data.Rank);
            }
        }
        
        // The array replaces the stored rank info and type only when the count is nonzero, so an
        // empty update keeps the previous ranking.
        if (cRankCount != 0)
        {
            _cs_tournament_data.tournamentType = cRankType;
            _cs_tournament_data.tournamentRankInfo = dataList;
        }
    }
    
    /// <summary>
    /// Reads the data type, the rank type, the reward rank and four bonus values; luckyBonusAdd is
    /// a double and the other three are DWORDLONGs. The seven-item list is handed to
    /// checkMessageDelay as a coroutine with 0 as its second argument, so showing the reward is
    /// deferred to that routine rather than done here.
    /// </summary>
    protected void onTournamentReward(FlashResponseBase prt)
    {
        int dataType = prt.readUnsignedByte();
        int cRankType = prt.readC_WORD();
        int rewardRank = (int) prt.readC_DWORD();
        double bonus = prt.readC_DWORDLONG();
        double clubOrJackpotBonus = prt.readC_DWORDLONG();
        double luckyBonusAdd = prt.readDouble();
        double totalBonus = prt.readC_DWORDLONG();

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("競賽結束名次獎金...type:" + cRankType + ",  名次:" + rewardRank
                             + ",  獎金:" + bonus+",  加成後獎金:" + clubOrJackpotBonus+ ",  幸運星加成"+ luckyBonusAdd+",  最後加總 = " +totalBonus);
        }
        
        ArrayList list = new ArrayList();
        list.Add(dataType);
        list.Add(cRankType);
        list.Add(rewardRank);
        list.Add(bonus);
        list.Add(clubOrJackpotBonus);
        list.Add(luckyBonusAdd);
        list.Add(totalBonus);

        StartCoroutine(checkMessageDelay(list, 0));
    }
}
