/*
 * Handles server packets for notices, message boxes, server time, attribute updates and player
 * info, and routes generic "require" packets through a handler table. Each on* handler reads its
 * fields from the FlashResponseBase in wire order, so the read sequence must match the packet
 * layout exactly. Decoded values go to the global message manager, to subject notifiers such as
 * CommonSubject and PlayInfoSubject, or to a per-game controller chosen by the current table's
 * game_id. SetRequireCallback fills _dicReqHandler, and onRequire reads a type and two ints and
 * calls the matching handler. Several handlers also reply through cs_net_sender or switch scenes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using TcpNet;
using Firebase;
using Firebase.RemoteConfig;
using Firebase.Messaging;
using Firebase.Analytics;
using FreeMyCard_SDK_For_Unity;
using Facebook.Unity;
using Game.Gamble;
using Game.Core.Common;

public partial class cs_main : cs_proc_base
{
	//=======================================================================================
	// 事件接收器
	//=======================================================================================
	/// <summary>
	/// 照三餐發的訊息。傳送文字訊息
	/// </summary>
	protected void onNote(FlashResponseBase prt)
	{
        // 提示的編號
        int note_type = prt.readShort();
		// 文字要幾段接合
		int formation_contents_str = prt.readUnsignedByte();
		// 從文字表的編號
		int contents_str = prt.readUnsignedByte();

		// Both containers stay null when the count is zero. The loops below then run zero times,
		// so the containers are never dereferenced in that case.
		List<int> length_container = null;
		List<string> str_container = null;
		if( contents_str > 0 )
		{
			length_container = new List<int>( contents_str );
			str_container = new List<string>( contents_str );
		}

		// All lengths come before all strings on the wire, which is why two separate loops are
		// needed. With a count of 2 the layout is len0, len1, bytes0, bytes1. Inserting at index
		// cnt on a list that already holds cnt items appends, so list order matches wire order.
		for( int cnt = 0 ; cnt < contents_str ; cnt++ )
		{
			length_container.Insert( cnt , prt.readShort() );
		}
		for( int cnt1 = 0 ; cnt1 < contents_str ; cnt1++ )
		{
			str_container.Insert( cnt1 , prt.readUTFBytes( length_container[cnt1] ) );
		}

		// 顯示訊息
		string show_str = "Note:" + note_type;
		// Builds a comma-joined line. For example, note_type 7 with the strings "a" and "b" gives
		// "Note:7, a, b". The log calls below add one more "Note: " prefix.
		for( int cnt2 = 0 ; cnt2 < contents_str ; cnt2++ )
		{
			show_str += ( ", " + str_container[cnt2]  );
		}
		Debug.Log( "Note: " + show_str );
		printGMMsgForPublish( "Note: " + show_str );
	}

	/// <summary>
	/// 一個訊息盒
	/// </summary>
	protected void onMessageBox(FlashResponseBase prt)
	{
        // 提示類別
        int note_type = prt.readInt();
		// 提示的 icon 類型
		int icon_type = prt.readByte();
		// 是否是有參數的提示
		bool with_param = ( prt.readByte() == 0 ? false : true ) ;
        // 第一個參數
        int param_int1 = prt.readInt();
        // 第二個參數
        int param_int2 = prt.readInt();

		if( GameConfig.DEBUG == true )
        {
			Debug.Log( "PRT_MESSAGEBOX MessageBox 圖碼 " + note_type + ", " + icon_type + ", " + with_param + ", " + param_int1 + ", " + param_int2 );
		}

        // All five fields are read before this branch, so the packet is fully consumed even when
        // the method returns early.
        var current_game_id = cs_player_self_data.getInstance.table_Info.game_id;
        // Note type 60 while in game id 5 (labelled roulette in onUpdateData) is treated as a
        // kick. If connected, a return-button action is sent and isKickFromRoulette is set.
        // LastGameIndex is reset to the lobby whether or not the connection is up, and no message
        // box is queued.
        if (note_type == 60 && current_game_id == 5)
        {
            // 是輪盤
            if (cs_net_sender.getInstance.isNetConnected())
            {
                cs_net_sender.getInstance.sendClientAction((uint)eGameAction.ON_CLICK_RETURN_BUTTON, (int)eGameState.TABLE, 0);
                getInstance.isKickFromRoulette = true;
            }
            cs_player_self_data.getInstance.LastGameIndex = cs_lobby_2D_main.EnteyType.Lobby2DMain;
            return; 
        }

        // Message payload layout is [1, note_type, with_param, int[]{param1, param2}]. It is
        // queued under icon_type as the message kind.
        ArrayList info = new ArrayList();
        info.Add(1);
        info.Add( note_type );
		info.Add( with_param );
		info.Add(new int[]{ param_int1 , param_int2 });

		_cs_g_message_manager.addMessage( icon_type , info , MsgUniqueType.NORMAL );

	}

	/// <summary>
	/// 積分機(?) => 提示類型的訊息
	/// </summary>
	protected void onMessageBoxString(FlashResponseBase prt)
	{
        // 提示類別
        int note_type = prt.readInt();
        // 提示的 icon 類型
        int icon_type = prt.readByte();
        // 是否是有參數的提示
        bool with_param = ( prt.readByte() == 0 ? false : true );
		// 第一個參數
		string param1 = string.Empty;

		// 有參數的話
		if( with_param == true )
		{
			// 字串字數
			int param_len = prt.readShort();

			// 解析出字串
			param1 = prt.readUTFBytes( param_len );
		}

		// The string parameter is present on the wire only when the flag byte is nonzero.
		// Otherwise the packet ends after the flag and param1 stays empty.
		if( GameConfig.DEBUG == true )
		{
			Debug.LogError( "onMessageBoxString  ,str_id = " + note_type + " ,type = " + icon_type + " ,with_param = " + with_param + " ,param1 = " + param1 );
		}

		// Note types 10201 and 10202 bypass the message manager. The text template from
		// cs_xml_data has "%s" replaced by param1 formatted through conversionCashPoint(param1, 3,
		// ","), and "#n" replaced by a newline. The result is published as JP_WIN_CONGRATULATION.
		if( note_type == 10201 || note_type == 10202 )
		{
			// 取得文字資料，
			string str = cs_xml_data.getInstance.getStr( note_type );
			str = str.Replace( "%s" , GMethod.conversionCashPoint(param1, 3, ",") );
			str = str.Replace("#n", "\n");
			ArrayList arr = new ArrayList();
			arr.Add(str);
			CommonSubject.Instance.SubjectNotify(SUBJECT.JP_WIN_CONGRATULATION, arr);
		}
		else
		{
			// Same layout as onMessageBox, except the fourth item is an object[] holding the
			// string instead of an int[].
			ArrayList info = new ArrayList();
			info.Add(1);
			info.Add( note_type );
			info.Add( with_param );
			info.Add(new object[]{ param1 });
			
			_cs_g_message_manager.addMessage( icon_type , info , MsgUniqueType.NORMAL );
		}

	}

	/// <summary>
	/// 更新 Server 時間
	/// </summary>
	protected void onServerTime(FlashResponseBase prt)
	{
		uint server_time = prt.readUint();

		if( GameConfig.DEBUG == true )
		{
			Debug.Log( "校正server時間 " + server_time );
		}

		// Overwrites _serverTime with the raw unsigned value from the packet. No latency
		// correction is applied here.
		_serverTime = server_time;
	}

	/// <summary>
	/// 更新資料, 發光......
	/// </summary>
	protected void onUpdateData( FlashResponseBase prt )
	{
		// The loader decodes the packet into an update record. A null result ends the handler
		// without any notification.
		cs_update_object_data upt_info = _net_obj_loader.UpdateDataToObj(prt);
		if( upt_info == null )
		{
			return;
		}

		cs_player_data player_data_base = null;

		//===================================================================
		// 更新自己的資料
		if( upt_info.net_obj_id == _cs_player_self_data.net_id )
		{
			player_data_base = this._cs_player_self_data;
			// 道具卡特效
			if (upt_info.type == (uint)eATTRIBUTE.ITEMCARD)
            {
				// The item-card effect is switched on when itemCardID is nonzero and off when it
				// is zero. Either way, subject 1006 is notified with a single bool.
				if (this._cs_player_self_data.itemCardID != 0){
					// 顯示道具卡效果
					if (GameConfig.DEBUG)
						Debug.Log("顯示道具卡效果");
					ArrayList arr = new ArrayList();
					arr.Add(true);
					PlayInfoSubject.Instance.SubjectNotify(1006, arr);
				}
				else if (this._cs_player_self_data.itemCardID == 0)
				{
					// 關閉道具卡效果
					if (GameConfig.DEBUG)
						Debug.Log("關閉道具卡效果");
					ArrayList arr = new ArrayList();
					arr.Add(false);
					PlayInfoSubject.Instance.SubjectNotify(1006, arr);
				}
			}
		}
		//===================================================================
		// 更新的是別人的資料
		else
		{
			// A game id not listed here leaves player_data_base null, so no attribute notification
			// follows for other players in that game.
			switch( _cs_player_self_data.table_Info.game_id ) 
			{
			case 3: // 西洋拉霸
			case 10:// 聖王的冒險
			case 13:
			case 17: //發財神
            case 25:
                player_data_base = _cs_game_control.getSlotsPlayerData( upt_info.net_obj_id );
				break;
			case 7: // 超級瑪利歐
				player_data_base = _cs_mario_control.getMarioPlayerData( upt_info.net_obj_id );
				break;
            case 8: // 九宮格
            case 19: // 雙倍九宮格
                player_data_base = _cs_nineSquare_control.getSlotsPlayerData( upt_info.net_obj_id );
                break;
			case 4: // 21點
				player_data_base = _cs_bj_control.getPlayerData( upt_info.net_obj_id );
				break;
			case 5: // 輪盤
				player_data_base = _cs_roulette_control.getRoulettePlayerData( upt_info.net_obj_id );
				break;
			case 9: // 5Poker
				player_data_base = _cs_5Poker_control.getPlayerData( upt_info.net_obj_id );
				break;
            case 12:// 大家來發財
                player_data_base = _cs_pachislot_control.getPlayerData(upt_info.net_obj_id);
                break;
			case 14: // 大家來找茬
				player_data_base = _cs_classic_control.getSlotsPlayerData(upt_info.net_obj_id);
				break;
            case 16: // 賽馬
                player_data_base = _cs_horseracing_control.getPlayerData(upt_info.net_obj_id);
                break;
			case 21: // 捕魚機
				player_data_base = _cs_fishhunter_control.getPlayerData(upt_info.net_obj_id);
				break;
			case 23: // 捕魚機2
				player_data_base = _fishhunter2Services.GetPlayDataFromNetID(upt_info.net_obj_id);
				break;
			case 24: // 糖果派對
				player_data_base = _cs_candyplanet_control.getSlotsPlayerData( upt_info.net_obj_id );
				break;
			}

		}
        
        if (player_data_base != null)
        {
            // The notifications read their values from player_data_base after the loader has run,
            // not from the raw packet, except where upt_info fields are used.
            switch (upt_info.type)
            {
                // 更新金錢數
                case (uint)eATTRIBUTE.MONEY:
                    {
                        // Money update publishes [net_id, money] on PlayInfoSubject 1001.
                        ArrayList arr = new ArrayList();
                        arr.Add(player_data_base.net_id);
                        arr.Add(player_data_base.full_show_info.money);
                        PlayInfoSubject.Instance.SubjectNotify(1001, arr);
                        break;
                    }
                // 更新等級
                case (uint)eATTRIBUTE.LEVEL:
                    {
                        // The third item is value2 divided by 100 with integer truncation. For
                        // example, value2 of 250 gives 2, and 99 gives 0.
                        ArrayList arr = new ArrayList()
                            {
                                player_data_base.net_id,
                                player_data_base.full_show_info.main_level,
                                (int)(upt_info.value2/100)
                            };
                        PlayInfoSubject.Instance.SubjectNotify(1000, arr);
                        break;
                    }

                // 成就完成
                case 5:
                    {
                        // 成就完成
                        if (_cs_player_self_data.net_id > 0 && player_data_base.net_id == _cs_player_self_data.net_id)
                        {
                            bool isFinished = (upt_info.value3 == 1);
                            if (isFinished)
                            {
                                HintManager.AddHint(new AchievementHint(upt_info.value1, true, isFinished));
                            }

                        }
                        break;
                    }
                // 60 秒對戰賽
                case (uint)eATTRIBUTE.CALC_SCORE:
                    {
                        // Same local-player guard as the previous case. Here the finished flag
                        // comes from value2 instead of value3, and false is passed as the hint's
                        // second argument.
                        if (_cs_player_self_data.net_id > 0 && player_data_base.net_id == _cs_player_self_data.net_id)
                        {
                            bool isFinished = (upt_info.value2 == 1);
                            if (isFinished)
                            {
                                HintManager.AddHint(new AchievementHint(upt_info.value1, false, isFinished));
                            }
                        }
                        break;
                    }
            }
        }

	}

    /// <summary>
    /// 取得玩家的資訊
    /// </summary>
    protected void onRequestPlayerInfo( FlashResponseBase prt )
    {
        if( GameConfig.DEBUG == true )
        {
            Debug.LogWarning( "[PRT_REQUEST_PLAYERINFO] 玩家資訊 " );
        }

        // A null result from loadFullPlayerInfo means nothing is published.
        cs_player_full_show_info player_full_show_info = _net_obj_loader.loadFullPlayerInfo(prt);

		if (player_full_show_info != null)
		{
            ArrayList arr = new ArrayList();
            arr.Add(PlayerInfoFrameControl.Type.FromLobby);
            arr.Add(player_full_show_info);
            CommonSubject.Instance.SubjectNotify(SUBJECT.PLAYER_INFO_CALLBACK, arr);
	    }

    }

    /// <summary>
    /// 取得玩家的俱樂部資訊
    /// </summary>
    protected void onPlayerClubInfo(FlashResponseBase prt)
    {
        if( GameConfig.DEBUG == true )
        {
            Debug.Log( "玩家俱樂部資訊" );
        }

        // Reads a DWORD club id followed by a length-prefixed string, in that order. This
        // publishes to the same PLAYER_INFO_CALLBACK subject as onRequestPlayerInfo, but with
        // three items ([type, id, name]) instead of two, so that subject receives two payload
        // shapes.
        uint club_id = prt.readC_DWORD();
        string club_name = FlashResponseBase.readString(prt);

        ArrayList arr = new ArrayList();
        arr.Add(PlayerInfoFrameControl.Type.FromLobby);
        arr.Add(club_id);
        arr.Add(club_name);
        CommonSubject.Instance.SubjectNotify(SUBJECT.PLAYER_INFO_CALLBACK, arr);
    }

    /// <summary>
    /// Maps each eValueAType code to its handler; some handlers are static methods on other
    /// classes. Dictionary.Add throws ArgumentException on a key that is already present, so this
    /// can run only once per _dicReqHandler. It must run before require packets arrive, or
    /// onRequire will only log them.
    /// </summary>
    public void SetRequireCallback()
    {
        _dicReqHandler.Add((uint)eValueAType.OPEN_HIT_PARADE, OnReqOpenHitParade);
        _dicReqHandler.Add((uint)eValueAType.EMOTION, OnReqEmotion);
        _dicReqHandler.Add((uint)eValueAType.NEED_NICKNAME, OnReqNeedNickname);
        _dicReqHandler.Add((uint)eValueAType.ENTER_PROC, OnReqEnterProc);
        _dicReqHandler.Add((uint)eValueAType.LEVEL_UP, OnReqLevelUp);
        _dicReqHandler.Add((uint)eValueAType.NOTIFY_IVE_BEEN_CHECKED_OUT, OnReqLeaveGameResponse);
        _dicReqHandler.Add((uint)eValueAType.OPEN_GM_CONTROLLER, OnReqOpenGMController);
        _dicReqHandler.Add((uint)eValueAType.LOGINACK, OnReqLoginACK);
        _dicReqHandler.Add((uint)eValueAType.PAYMENTLUCKYPAY_ENABLE, OnReqPaymentLuckyPay);
        _dicReqHandler.Add((uint)eValueAType.UPDATE_PLAYER_RANK, OnReqUpdatePlayerRank);
        _dicReqHandler.Add((uint)eValueAType.PROMO_EVENT_ACCU_REWARD, OnReqPromoEventAccu);
        _dicReqHandler.Add((uint)eValueAType.PING_CLIENT, OnReqPingClient);
        _dicReqHandler.Add((uint)eValueAType.UPDATE_RENAME_STATE, OnReqRename);
        _dicReqHandler.Add((uint)eValueAType.ADMIN, OnReqAddMoneyEffect);
        _dicReqHandler.Add((uint)eValueAType.AD_REWARD_VIDEO_NUM, OnReqAdRewardValues);
        _dicReqHandler.Add((uint)eValueAType.CHENNEL_SAY_LEVEL, OnReqChennelSayLevel);
		_dicReqHandler.Add((uint)eValueAType.DAY_LOGIN_WHEEL_RESULT, OnReqDayLoginWheelResult);
		_dicReqHandler.Add((uint)eValueAType.DAY_QUIZ_CONTENT, OnReqDayQuiz);
		_dicReqHandler.Add((uint)eValueAType.REQ_INVESTORSTATE, OnReqInvestmentState);
		_dicReqHandler.Add((uint)eValueAType.REQ_QUESTIONNAIRE, OnReqQuestionnaire);
		_dicReqHandler.Add((uint)eValueAType.REQ_TYPE_DAY_LOGIN_REWARD, OnReqDayLoginReward);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_PLAYER_STATE, OnReqPlayerState);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_RACING_REMAIN, OnReqRacingRemain);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_BET_STATE, OnReqBetState);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_AUTO_BET_ENABLE, OnReqAutoBetEnableState);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_WHR_IS_ENABLE, OnReqWhrIsEnable);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_TLUCKYSTAR_NOTIFY, OnReqTLuckyStarNotify);
        _dicReqHandler.Add((uint)eValueAType.REQ_DAILY_BORADPRIZE, OnReqDailyBoardPrize);
        _dicReqHandler.Add((uint)eValueAType.REQ_DAILY_BORADENABLE, OnReqDailyBoardEnable);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_ITEMCARD, OnReqItemCard);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_ISBINDPHONE, OnReqIsBindPhone);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_BINDPHONE_GIFT_RET, OnReqBindPhoneGiftRet);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_ISBINDWECHAT, OnReqIsBindWeChat);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_BINDWECHAT_GIFT_RET, OnReqBindWeChatGiftRet);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_ISBINDAPPLE, OnReqIsBindApple);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_BINDAPPLE_GIFT_RET, OnReqBindAppleGiftRet);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_SELECT_FRAME, AvaterDatas.OnRecvSelectFrame);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_SHOW_BINDPHONE, OnReqShowBindPhone);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_MARBLES_INFO, MarblesEvent.OnRecvGetReward);
        _dicReqHandler.Add((uint)eValueAType.REQ_TYPE_MARBLES_OPEN, MarblesEvent.OnRecvClose);
    }
	/// <summary>
	/// 要求處理
	/// </summary>
	public void onRequire( FlashResponseBase prt )
	{
		// Every require packet is a fixed triple: a short type followed by two ints. All three are
		// read before the lookup, so the stream stays aligned even when the type has no handler.
		uint req_type = (uint)prt.readShort();
		int valueA = prt.readInt();
		int valueB = prt.readInt();

		if (_dicReqHandler.ContainsKey(req_type))
		{
            // Each handler gets both ints; many use only valueA, and unregistered codes are only
            // logged in debug builds.
            _dicReqHandler[req_type](valueA, valueB);
        }
        else
        {
            if (GameConfig.DEBUG == true)
            {
				Debug.Log(string.Format("onRequire 未註冊編號: {0} valueA: {1} valueB: {2}", req_type, valueA, valueB));
			}
        }
    }
    private void OnReqOpenHitParade(int valueA, int valueB)
    {
        // 排行榜
        this._cs_rank_manager.OnServerReq(valueA, valueB);
    }
    /// <summary>
    /// Emotions are acted on only in game id 4, which forwards them to the blackjack main instance.
    /// Every other game ignores them.
    /// </summary>
    private void OnReqEmotion(int valueA, int valueB)
    {
        if ( GameConfig.DEBUG == true )
        {
            Debug.Log( "播放表情" );
        }

        switch( _cs_player_self_data.table_Info.game_id )
        {
            case 4:     // 21點
                cs_blackjack_main.getInstance.showMyEmotion(valueA, valueB);
                break;
            default:
                break;
        }
    }

    private void OnReqNeedNickname(int valueA, int valueB)
    {

        if( GameConfig.DEBUG == true )
        {
            Debug.LogWarning( "要求暱稱" );
        }

        // Nothing is sent when the stored name is null or empty.
        string php_username = this._cs_player_self_data.PhpUserName;

        if( string.IsNullOrEmpty( php_username ) == false )
        {
            // WebType 3 accounts get a generated nickname from HorseFy. Every other WebType sends
            // the stored name unchanged as string action 1.
            int loginData_WebType = cs_player_self_data.getInstance.WebType;

            // 只需要幫 3 號客戶改名
            if( loginData_WebType == 3 )
            {
                bool is_fact_chg = false;

                string nick_name = GMethod.HorseFy( php_username , ref is_fact_chg );

                // is_fact_chg reports whether HorseFy produced a result. If it did but the result
                // equals the original name, nothing is sent and only a warning is logged.
                if( is_fact_chg == true )
                {
                    if( php_username.Equals( nick_name ) == false )
                    {
                        if( GameConfig.DEBUG == true )
                        {
                            Debug.LogWarning( "改名 : " + nick_name );
                        }
                        cs_net_sender.getInstance.sendStringAction( 1 , nick_name );
                    }
                    else
                    {
                        Debug.LogWarning( "這個電話帳號不需要改名，請通知 server 檢查 : " + php_username );
                    }
                }
                else
                {
                    // No name is sent in this case; the flag records that the request is still
                    // unanswered.
                    this._pendingNickNameRequire = true;
                    if( GameConfig.DEBUG == true )
                    {
                        Debug.LogWarning( "xml 沒準備好 等 xml 準備好 : " + php_username );
                    }
                }

                // Returning here keeps WebType 3 from also sending the raw name below.
                return;
            }

            // 其他號送 php 暱稱給 server
            cs_net_sender.getInstance.sendStringAction( 1 , php_username );
        }
        else
        {
            if( GameConfig.DEBUG == true )
            {
                Debug.LogWarning( "php 暱稱空白" );
            }
        }
    }

    private void OnReqEnterProc(int valueA, int valueB)
    {
        if( GameConfig.DEBUG == true )
        {
            Debug.Log( "一開始進到哪一個 PROC" );
        }

        // Unity
        if( valueA == (int)eStatementState.UNITY ) //31
        {
            // 立刻發送
            // 簡化新創角流程
            if( GameConfig.DEBUG == true )
            {
                Debug.LogError( "簡化新創角流程" );
            }
            this._new_char = true;

            cs_net_sender.getInstance.sendFreeFittingRoom( new int[] { 0 , 18 , 4 , 4 , 5 , 0 , 0 , 0 , 18 , 18 , 22 , 0 , 0 , 0 , 0 , 2 , 0 , 0 , 0 , 2 } );

            string platformName = GMethod.GetPlatformName(_cs_player_self_data.WebType);
            // Registration is reported only when the WebType maps to a non-empty platform name.
            // The AppsFlyer event is always sent in that case, while the Firebase calls also
            // require FirebaseInitialized.
            if (String.IsNullOrEmpty(platformName) == false)
            {
                // AppsFlyer 註冊事件 (af_platform , af_complete_registration)
				Dictionary<string, string> eventBank = new Dictionary<string, string>();
				eventBank.Add("af_complete_registration", platformName);
                AppsFlyer.trackRichEvent("af_complete_registration", eventBank);

				// Firebase 創角事件
				if (FirebaseInitialized)
				{
					FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, platformName);
					FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSignUp,
						FirebaseAnalytics.ParameterSignUpMethod, platformName);
				}
            }
		}
    }

    private void OnReqLevelUp(int valueA, int valueB)
    {
        if ( GameConfig.DEBUG == true )
        {
            Debug.Log( "升級" );
        }

        // valueA is the new level. Reaching level 5 on Android with a card instance present
        // submits a mission-complete call on that instance's plugin component.
        if( valueA == 5 && _myCardInstance != null && Application.platform == RuntimePlatform.Android )
        {
            FreeMyCard_SDK_Plugin comp = _myCardInstance.GetComponent<FreeMyCard_SDK_Plugin>();
            comp.SubmitMissionComplete();

            if ( GameConfig.DEBUG == true )
            {
                Debug.Log( "已經提升到五級" );
            }
        }

		// Only a rise above the stored level counts, and level 1 is excluded, so repeated or lower
		// values are ignored. For example, stored 14 and valueA 15 queue message 50, also queue
		// message 91 (because 15 is the special case), store 15 and run the unlock checks. valueA
		// 14 does none of this.
		if( valueA != 1 && valueA > _cs_player_self_data.full_show_info.main_level )
        {
            ArrayList info = new ArrayList();
            info.Add( PanelMessageLevelUpControl.Type.LevelUp );
            info.Add(valueA);
            _cs_g_message_manager.addMessage( 50 , info , MsgUniqueType.NORMAL );

            if (valueA == 15)
            {
                _cs_g_message_manager.addMessage(91, null, MsgUniqueType.NORMAL);
            }

			// 升級設定等級
			_cs_player_self_data.full_show_info.main_level = (uint)valueA;

			// 到相對應的等級解鎖玩法
			CheckSlotUnlock( valueA , false );
			CheckScratchUnlock( valueA , false );

			if (FirebaseInitialized)
			{
				FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, new Parameter[] {
					new Parameter(FirebaseAnalytics.ParameterLevel, valueA),
					new Parameter(FirebaseAnalytics.ParameterCharacter, _cs_player_self_data.GID),
				});
			}

        }
    }

    private void OnReqLeaveGameResponse(int valueA, int valueB)
    {
        if( GameConfig.DEBUG == true )
        {
            Debug.Log( "嘗試離開遊戲(檢查通過的回應)" );
        }

        // 同意離開
        if( cs_net_sender.getInstance.isNetConnected() )
        {
                    // Answers the server's exit check by sending the return-button action with the
                    // Permit value.
                    cs_net_sender.getInstance.sendClientAction((uint)eGameAction.ON_CLICK_RETURN_BUTTON, (int)eGameState.TABLE, (int)sEXIT_PERMIT.Permit);
        }
    }

    private void OnReqOpenGMController(int valueA, int valueB)
    {
        if( GameConfig.DEBUG == true )
        {
            Debug.Log( "通知 client 開啟 gm 控制介面" );
        }
        // The GM panel is created once and reused. Later requests only re-enable it.
        if( _cs_ngui_gm_publish == null )
        {
            _cs_ngui_gm_publish = new cs_ngui_gm_publish();
            _cs_ngui_gm_publish.create( "panel_publish_log_menu", true );
        }
        _cs_ngui_gm_publish.enablePanel( true );
    }

    private void OnReqLoginACK(int valueA, int valueB)
    {
        Debug.Log( "登入失敗回應: " + valueA + " : " + valueB );
        // 先前有登入過
        if( this._cs_reconncet_data.IsNeedReConnect() == true )
        {
            bool is_success = this._cs_reconncet_data.dealWithReConnectFail( valueA );
            // 本次重連成功，但是還是錯誤碼
            if( is_success == true )
            {
                ArrayList info = new ArrayList();
                info.Add(0);
                info.Add(2007);
                info.Add(true);
                info.Add( new object[] { this._cs_reconncet_data.retryReConnectTimes } );

                this._cs_g_message_manager.addMessage(0, info, MsgUniqueType.NORMAL);
                _stateShowNetCloseMsgBox = false;
                MainStartCoroutine( "ReConnectToServer" );
            }
            // 否則顯示訊息框
            else
            {
                onShowLoginFailMessageBox( valueA );
            }
        }
        // 顯示訊息框
        else
        {
            onShowLoginFailMessageBox( valueA );
        }

        // The connection is closed on every path, including the one that just started the
        // reconnect coroutine.
        TcpNet.cs_net_agent.getInstance.disconnect( false );
    }

    private void OnReqPaymentLuckyPay(int valueA, int valueB)
    {
        if( GameConfig.DEBUG == true )
        {
            Debug.Log( "儲值活動:幸運儲值" );
        }

        // Acts only when both values are zero. It triggers a payment download and then publishes
        // FEED_BACK_BULLETIN with 0.
        if( valueA == 0 && valueB == 0 )
        {
            PayMentSubject.Instance.SubjectNotify( PayMentSubject.ACTION.DOWNLOAD , null );
            ArrayList arr = new ArrayList();
            arr.Add(0);

            CommonSubject.Instance.SubjectNotify( SUBJECT.FEED_BACK_BULLETIN , arr );

        }
    }

    private void OnReqUpdatePlayerRank(int valueA, int valueB)
    {
        // valueA : 排名
        // valueB : progress 進度, 0 隱藏, 1 顯示
        if ( GameConfig.DEBUG == true )
        {
            Debug.Log( "通知 client 更新排名! valueA = " + valueA.ToString() + "! valueB = " + valueB.ToString() );
        }

        // valueB 0 hides the rank display and any other value shows it. valueA is stored as the
        // player's own rank.
        this._cs_rank_manager.IsOpen = ( valueB == 0 ? false : true );
        this._cs_rank_manager.setSelfRank( valueA );
    }

    private void OnReqPromoEventAccu(int valueA, int valueB)
    {
        Debug.Log("// 取得獎勵");
        
        
        // The reward is forwarded only if the big-win collect activity exists; otherwise it is
        // dropped.
        if ( getActivityMng.getEvtBigWinCollect != null )
        {
                getInstance.getActivityMng.getEvtBigWinCollect.collectComplete(new object[] { valueA, valueB });
        }
                    

    }

    private void OnReqPingClient(int valueA, int valueB)
    {
        // Replies to the server's ping without reading either value.
        cs_net_sender.getInstance.sendPingClientResponse();
    }

    private void OnReqRename(int valueA, int valueB)
    {
        this._cs_player_self_data.CanRename = true;
    }

    private void OnReqAddMoneyEffect(int valueA, int valueB)
    {
        // 累積投幣 ( 立即顯示缺發的投幣 ), 全機種只有最先 7 國遊戲的 (實施前登入時金流會沒有同步影響)
        this.getCsADM.ShowAddMoneyEffect();
    }

    private void OnReqAdRewardValues(int valueA, int valueB)
    {
        // 計算廣告畫面可看次數 
        // 計算廣告畫面固定獎金
        this.getCsADM.RewardedVideoNum = (int)valueA;
        this.getCsADM.ADReward = valueB;
    }

    private void OnReqChennelSayLevel(int valueA, int valueB)
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log(string.Format("通知 client 聊天可發言等級 {0}", valueA));
        }
        // Sets the minimum level required to chat from valueA.
        this.getChatMgr.MinChatLv = valueA;
    }

	private void OnReqDayLoginWheelResult(int valueA, int valueB)
	{
        if( GameConfig.DEBUG == true )
        {
            Debug.Log( "輪盤結果：" + valueA );
        }

		// The wheel type is the last two decimal digits of valueA. For example, 1203 gives type 3.
		// Wheel types 1 and 2 receive valueB divided by 100 (5000 becomes 50), while type 3
		// receives both raw values.
		int type = valueA % 100;

		if ( type == DailyLoginControl.TYPE_WHEEL_1 || type == DailyLoginControl.TYPE_WHEEL_2 )
		{
			DailyLoginSubject.Instance.SubjectNotify ( DailyLoginSubject.ACTION.WHEEL_RESULT , new ArrayList () { valueB / 100 } );
		}
		else if ( type == WheelCarnivalControl.TYPE_WHEEL_3 )
		{
			WheelCarnivalSubject.Instance.SubjectNotify ( WheelCarnivalSubject.ACTION.WHEEL_RESULT , new ArrayList () { valueA , valueB } );
		}
	}

    private void OnReqDayQuiz(int valueA, int valueB)
    {
        if( GameConfig.DEBUG == true )
        {
            Debug.Log( "// 取得獎勵" );
        }

		// The bonus sync is published before the quiz result, with valueB converted to double.
		PlayInfoSubject.Instance.SubjectNotify ( PlayInfoSubject.ACTION.SYNC_BONUS , new ArrayList () { (double)valueB } );
		DailyQuestSubject.Instance.SubjectNotify ( DailyQuestSubject.ACTION.QUIZ_ANSWER_RESULT , new ArrayList () { valueA , valueB } );
    }

	private void OnReqInvestmentState(int valueA, int valueB)
	{
		if (GameConfig.DEBUG == true)
		{
			Debug.Log(string.Format("通知 client : 銀行類型->{0}, 是否關閉->{1}" ,valueA , valueB));
		}
		// 投資:關閉實體投幣機
		if (valueB == 0)
            CommonSubject.Instance.SubjectNotify(SUBJECT.BANK_CLOSE, new ArrayList() { valueA + 2 });
	}

	private void OnReqQuestionnaire(int valueA, int valueB)
	{
		// valueA 0 enables data gathering. valueA 1 disables it, queues message 89 carrying
		// valueB, and closes the bank and VIP panels with 4. Any other value is ignored.
		if (valueA == 0)
		{
			// 開啟收集資料功能
			DefGatherinformation.ISOPEN = true;
		}
		else if (valueA == 1)
		{
			// 關閉收集資料功能
			DefGatherinformation.ISOPEN = false;

            ArrayList info = new ArrayList();
            info.Add(1);
            info.Add(89);
            info.Add(true);
            info.Add( new object[] { valueB } );
            _cs_g_message_manager.addMessage( 1 , info , MsgUniqueType.REWORD_GATHERINFOTMATION );

            CommonSubject.Instance.SubjectNotify(SUBJECT.BANK_CLOSE, new ArrayList() { 4 });
            CommonSubject.Instance.SubjectNotify(SUBJECT.VIP_CLOSE, new ArrayList() { 4 });
        }
	}

	private void OnReqDayLoginReward(int valueA, int valueB)
	{
		// 成功失敗id
		// 目前狀態
		if( GameConfig.DEBUG == true )
		{
			Debug.Log(string.Format("成功失敗id :{0}, 目前狀態->{1}" , valueA , valueB));
		}

		// 取得物品
		if ( valueB / 100 != 0 )
			return;

		// The wheel type is picked with the same two-digit rule as OnReqDayLoginWheelResult, but
		// both raw values are forwarded for every wheel type.
		int type = valueA % 100;

		if( GameConfig.DEBUG == true )
		{
			Debug.Log( "[ WheelCarnival ] REQ_TYPE_DAY_LOGIN_REWARD ! wheelType = " + type.ToString());
		}

		if ( type == DailyLoginControl.TYPE_WHEEL_1 || type == DailyLoginControl.TYPE_WHEEL_2 )
		{
			DailyLoginSubject.Instance.SubjectNotify ( DailyLoginSubject.ACTION.REWARD , new ArrayList () { valueA , valueB } );
		}
		else if ( type == WheelCarnivalControl.TYPE_WHEEL_3 )
		{
			if( GameConfig.DEBUG == true )
			{
				UnityEngine.Debug.Log("[ WheelCarnival ] REQ_TYPE_DAY_LOGIN_REWARD ");
			}
			WheelCarnivalSubject.Instance.SubjectNotify ( WheelCarnivalSubject.ACTION.REWARD , new ArrayList () { valueA , valueB } );
		}
	}

    private void OnReqPlayerState( int valueA , int valueB )
    {
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("playerState: " + valueA);
        }

        // Ignored entirely while the horse-racing scene exists. The player state is not even
        // stored in that case.
        if (cs_horseracing_main.getInstance != null) return;

        cs_player_self_data.getInstance.playerState = valueA;
        // 是否在鎖定的狀態
        if (getInstance.getCsHorseRacing.IsTournament)
        {
            // In tournament mode, state 1 with the bet scene loaded publishes the short rank. The
            // tournament UI is also shown if the player came from the lobby.
            if( valueA == 1 && getInstance.getCsHorseRacing.IsFromLobby
                && cs_horsebet_main.getInstance != null
                )
            {
                cs_horsebet_main.getInstance.autoShowTournametUI();
            }
            if (valueA == 1 && cs_horsebet_main.getInstance != null)
            {
                TournamentSubject.Instance.SubjectNotify(TournamentSubject.ACTION.HORSE_SHORT_RANK, null);
            }
                
		}

        // valueB 1 queues READ_WHR_BET_FLOATING with [0, 0, false].
        if (valueB == 1)
        {
            // 如果後端傳來重連賽馬 , 就先刪掉等下開始遊戲的字串訊息
            ArrayList newArr = new ArrayList();
            newArr.Add(0);
            newArr.Add(0);
            newArr.Add(false);
            getInstance.getCsMM.addMessage(
                    CsGMessageControl.READ_WHR_BET_FLOATING,
                    newArr,
                    MsgUniqueType.NORMAL
                );
        }
    }

    private void OnReqRacingRemain( int valueA , int valueB )
    {
        // The remaining time is increased by one before use; 9 becomes 10. The player state is
        // reset to 0 even when no bet scene exists.
        valueA = valueA + 1;
        cs_player_self_data.getInstance.playerState = 0;

        cs_horsebet_main instBet = cs_horsebet_main.getInstance;

        if ( instBet != null )
        {
            if (GameConfig.DEBUG == true)
            {
                Debug.Log("賽馬傳送剩餘時間(因為本場還在其他狀態): " + valueA);
            }
            instBet.AskStartGamble( valueA );
            instBet.ShowHorseLoading();
            // Same floating-message reset as in OnReqPlayerState, but only done while the bet
            // scene exists.
            if( valueB == 1 )
            {
                // 如果後端傳來重連賽馬 , 就先刪掉等下開始遊戲的字串訊息
                ArrayList newArr = new ArrayList();
                newArr.Add(0);
                newArr.Add(0);
                newArr.Add(false);
                getInstance.getCsMM.addMessage(
                        CsGMessageControl.READ_WHR_BET_FLOATING,
                        newArr,
                        MsgUniqueType.NORMAL
                    );
            }
        }
    }
    // 目前局是很貴的局數，所以下注變貴了
    private void OnReqBetState(int valueA, int valueB)
    {
        // Stores valueA as the bet value; valueB is not used.
        GambleData.Instance.SetBetValue(valueA);
    }
    // 自動上注後端傳來的訊息
    private void OnReqAutoBetEnableState(int valueA, int valueB)
    {
        // Dropped when the bet scene is not loaded.
        if (cs_horsebet_main.getInstance == null)
        {
            return;
        }
        cs_horsebet_main.getInstance.SetAutoState( valueA , valueB );
    }

    private void OnReqWhrIsEnable(int valueA, int valueB)
    {
        if ( GameConfig.DEBUG == true )
        {
            Debug.Log( "賽馬狀態: " + valueA );
        }

        // tableType is stored before branching, so the out-of-gamble action below sends the new
        // value, which is 0.
        _cs_horseracing_control.tableType = valueA;
        if (valueA == 0)
        {
            if(cs_horseracing_main.getInstance != null || cs_horsebet_main.getInstance != null)
            {
                // 以專屬訊息控制退出賽馬
                if (cs_net_sender.getInstance.isNetConnected())
                {
					// The scene change happens only while connected. Table and game ids are
					// cleared before runScene starts loading the lobby.
					cs_net_sender.getInstance.sendClientAction((uint)eGameAction.REQ_TYPE_OUT_OF_GAMBLE, (int)getInstance.getCsHorseRacing.tableType, 0);
					// 回到大廳
					getInstance.getPM.next_scene = "_Lobby";
					cs_player_self_data.getInstance.table_Info.game_table_id = 0;
					cs_player_self_data.getInstance.table_Info.game_id = 0;
					getInstance.getPM.runScene("loadScene");
                    cs_player_self_data.getInstance.LastGameIndex = cs_lobby_2D_main.EnteyType.HorseBetMain; 
                }
            }
        }
        else
        {
            // 如果目前是正在玩賽馬
            if ( cs_horseracing_main.getInstance != null )
            {
                // 進下注畫面
                getInstance.getPM.next_scene = "_InGameHorseBet";
                getInstance.getPM.runScene( "loadHorseBetWithAssetbundle" );
            }

            // 訊息中心
            LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.ACTION.TABLE_HTTP_CLOSE, new ArrayList() { cs_lobby_2D_main.EnteyType.HorseBetMain });
        }
    }

    // 旗標 幸運星
    private void OnReqTLuckyStarNotify(int valueA, int valueB)
    {
        if ( GameConfig.DEBUG == true )
        {
            Debug.LogWarning("通知玩家幸運星(main) 狀態 = " + valueA);
        }
        // The state is stored first. States 0, 2 and 3 each publish their own action, while 1
        // publishes none.
        _cs_tournament_data.LuckyStarState = valueA;

        if (valueA == 0)
        {
            TournamentSubject.Instance.SubjectNotify(TournamentSubject.ACTION.STOP_LUCKYSTAR, null);
        }
        else if (valueA == 2)
        {
            TournamentSubject.Instance.SubjectNotify(TournamentSubject.ACTION.REMAIN_TIME_EXECUTING, null);
        }
        else if (valueA == 3)
        {
            TournamentSubject.Instance.SubjectNotify(TournamentSubject.ACTION.PARTAKE_BET, null);
        }

        // For states above 1, tournament info is requested. IsGetInfoOnly suppresses the follow-up
        // message once and is then cleared; otherwise IsCallMessage is set.
        if (valueA > 1)
        {
            cs_net_sender.getInstance.sendClientAction((uint)eGameAction.ON_CLICK_REQ_TOURNAMENT_NOTIFY, 0, 0);
            if (_cs_tournament_data.IsGetInfoOnly)
            {
                _cs_tournament_data.IsCallMessage = false;
                _cs_tournament_data.IsGetInfoOnly = false;
            }
            else
            {
                _cs_tournament_data.IsCallMessage = true;
            }
        }
    }
    private void OnReqDailyBoardPrize(int valueA, int valueB)
    {
        // Only valueA 1 is handled. The state is updated and the daily panel is opened with -1.
        // Message 2200 is then queued carrying myPrize, which is read after the state change.
        if ( valueA == 1)
        {
            if ( GameConfig.DEBUG == true )
            {
                Debug.Log( string.Format( "通知 client : 每日排行榜領取獎勵更新狀態->{0}" , valueB ) );
            }
            // 狀態重置
            _cs_dailyRank_control.state = valueB;
            // 每日排行榜拉框框
            ActivitySubject.Instance.SubjectNotify(ActivitySubject.ACTION.OPEN_DAILY_PANEL, new ArrayList() { -1 });
            // 顯示結果
            long prize = _cs_dailyRank_control.myPrize;
            getInstance.getCsMM.addMessage(
                    (int)CsGMessageControl.READ_SERVER_MsgBox,
                    new ArrayList()
                    {
                        0,
                        2200,
                        true,
                        new object[]{ prize }
                    },
                    MsgUniqueType.NORMAL
                );
            
        }
    }
}
