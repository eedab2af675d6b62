/*
 * Binds server-to-client packet flags to handler methods and implements the handlers for the
 * player, self and table-change packets. initResponseFunc registers each flag through
 * setNetCallbackFunc. Most handlers are wrapped in a new ResponseFun, some are method groups taken
 * from manager objects, and the tournament flags are registered only when
 * GameConfig.TOURNAMENT_LOBBY is true. onSelf fills the shared _cs_player_self_data, reports the
 * SELF packet to _login_receive_checker and stores login details in PlayerPrefs. onChangeGameTable
 * chooses the next scene from the game id and writes table_Info. It then either sends a relogin to
 * the current server or connects to another server. onPlayer later reads table_Info.game_id to
 * pick the game control that receives other players' data, so the two handlers share that state.
 */
using UnityEngine;
using System;
using Firebase.Analytics;
using Gaia.Analytics.Gallop;
/// <summary>
/// 主程式
/// </summary>
public partial class cs_main : cs_proc_base {

	/// <summary>
	/// Each packet flag is bound to exactly one handler here. This must run before packets arrive,
	/// or they will have nothing to dispatch to.
	/// </summary>
	protected void initResponseFunc() {
		// KICK is routed to onNothing, so a kick packet produces at most a debug log and no other
		// client action through this table.
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_KICK, 			 new ResponseFun( onNothing ) );
		// onPlayer chooses its target control from table_Info.game_id, which onChangeGameTable
		// writes. A PLAYER packet that arrives before a table change is routed by the previous
		// game id.
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_PLAYER,		 new ResponseFun( onPlayer ) );	
		// onSelf is the only method in this file that calls
		// _login_receive_checker.receiveDoneSELF, so the login sequence depends on this flag being
		// bound.
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_SELF, 			 new ResponseFun( onSelf ) );
		// onDestroy only writes a debug log, so this flag changes no client state.
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_DESTROY,		 new ResponseFun( onDestroy ) );
		// MOVETABLE drives the whole table switch: the scene choice, the table_Info update, and
		// either a same-server relogin or a connection to another server.
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_MOVETABLE,       new ResponseFun( onChangeGameTable ) );
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_NOTE,            new ResponseFun( onNote ) );
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_MESSAGEBOX,      new ResponseFun( onMessageBox ) );
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_MESSAGEBOXSTRING ,new ResponseFun( onMessageBoxString ) );
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_SERVERTIME,      new ResponseFun( onServerTime ) );
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_PLAYERINFO,      new ResponseFun( onRequestPlayerInfo ) );
		// PLAYER_CLUB_INFO here and GET_PLAYER_CLUB_INFO in the club group are separate flags with
		// separate handlers (onPlayerClubInfo and onGetInviteClubInfo). Look handlers up by the
		// exact flag name.
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_PLAYER_CLUB_INFO, new ResponseFun( onPlayerClubInfo ) );
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_REQUIRE, 		 new ResponseFun( onRequire ) );


		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_UPDATEDATA,      new ResponseFun( onUpdateData ) );
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_GameCtrlHead,    new ResponseFun( onGameCtrlHead ) );

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHARE,           new ResponseFun( onFriendShareData ) );
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHAREONLINE,      new ResponseFun( onFriendOnlineUpdate ) );

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHOPALLITEM,      new ResponseFun( onUpdateAllItem ) );
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHOPITEM,         new ResponseFun( onShopItemInfo ) );
		
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_OPENBUYIN,        new ResponseFun( onOpenBuyIn ) );
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BUYINRESULT,      new ResponseFun( onBuyInResult ) );
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GiftHead,         new ResponseFun( onGiftHead ) );
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_PAYMENT,          new ResponseFun( onPayment ) );

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UPDATEJACKPOTCOINS,new ResponseFun( onUpdateJackpotCoins ) );
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SLOTSEVENTLVLIMIT, new ResponseFun( onSlotsEventLvLimit ) );

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETBINDTOKEN,       new ResponseFun( onGetBindToken ) );
		
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SYSTEM_SAY, 		new ResponseFun(onSystemSay) );
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_ACHIEVEMENTDATA, new ResponseFun( onAchievementData));

		//SHARE EXCEPT SITUATION
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOADSHARE_FAILED, new ResponseFun(onLoadFriendShareFailed));

		//每日獎勵
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAYREWARD_RESULT, new ResponseFun(onDayRewardResult) );
		// DAYREWARD_RESULT and GETDAY_REWARD are two different flags bound to two different
		// handlers, even though they share the daily reward heading.
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETDAY_REWARD, new ResponseFun(onGetDayReward));

		//次界面倒數獎勵
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_TIME_REWARD_REMAIN_TIME, new ResponseFun( onTimeRewardRemainTime ) );
        setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_GET_TIME_REWARD, new ResponseFun(onGetTimeReward ) );

		//體驗券次數
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_PLAYER_EX_FLAGS_DATA, new ResponseFun(onPlayerExFlagsData ) );

		// 封包協定
        setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_LIFEPACKET, new ResponseFun(onLifePacket ) );

		//分享達成單次獎勵
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_DISPLAYSHAREREWARD, new ResponseFun(onDisplayShareReward));

		//預約優惠
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_LIST_RESERVATION_DATA, new ResponseFun(onListReservationData));
		setNetCallbackFunc( (int)TcpNet.RTSFlag.RTS_FC2C_GET_COINS_TO_WIN_BACK, new ResponseFun(onGetCoinsToWinBack));

		//新聞快送
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UPDATE_NEWS, new ResponseFun(onUpdateNews));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GM_DEBUG_INFO, new ResponseFun(onGmDebugInfo));
        //廣播
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_ANNOUNCE, new ResponseFun(onAnnounce));

		//好友排行
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RANK_LADDER, new ResponseFun(onRankLadder));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RANK_PERSONAL, new ResponseFun(onRankPersonal));

		//好友
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_FRIEND_ROSTER, new ResponseFun(onFriendRoster));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SYNC_FRIEND_RESPONSE, new ResponseFun(onSyncFriendResponse));
		
		//聲音音樂
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SETTING_SOUND_MUSIC, new ResponseFun(onSettingSoundMusic));

        //新榜單
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RANK_PLAYERINFO, new ResponseFun(onRankPlayerInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RANK_SELFINFO, new ResponseFun(onRankSelfInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RANK_OVERTAKE, new ResponseFun(onRankOvertake));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RANKFRIEND, new ResponseFun(onRankFriend));

        //mdp
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MDPCREATE, new ResponseFun(onMdpCreate));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MDPCREATEWITHAPPDATA, new ResponseFun(onMdpCreateWithAppData));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MDPFINISH, new ResponseFun(onMdpFinish));

        //MDAP
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MDAP, new ResponseFun(onMDAP));

		//login extra
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETLOGINEXTRAINFO, new ResponseFun(onLoginExtraInfo));

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_IPADDRESS, new ResponseFun(onIPAddress));

		// 自動房間重新排序
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UPDATE_GAMETABLE_LIST, new ResponseFun(onUpdateGameTableList));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GAMETABLEPREVIEWDATA, new ResponseFun(onGameTablePreviewData));
		
		// vip活動
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_PROMO_EVENT_ACCUINFO, new ResponseFun(onPromoEventAccuInfo));

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_VIP_LEVELUP, new ResponseFun(onVipLevelUp));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SET_VIP_MAX_LEVEL, new ResponseFun(onSetVipMaxLevel));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_PROMBEVENTACCUINCACCU, new ResponseFun(onPromoEventAccuIncAccu));

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHARES, new ResponseFun( onShares ) );

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GID, new ResponseFun( onGID ) );
		
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_VIP_LIMITEDTIMESALE_DATA, new ResponseFun(onVIPLimitedTimeSaleData));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERY_TICKET_INFO, new ResponseFun(onLotteryTicketInfo));

		//============ tournament ================
		if (GameConfig.TOURNAMENT_LOBBY) {
			// This flag and the eight below are bound only while GameConfig.TOURNAMENT_LOBBY is
			// true. When it is false, this method leaves these flags unbound.
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_INFO, new ResponseFun(onTournamentInfo));
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_SELF, new ResponseFun(onTournamentSelf));
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_RANK, new ResponseFun(onTournamentRank));
			// Two handler names here do not follow their flags: TOURNAMENT_MESSAGE goes to
			// onTournamentReward, and TOURNAMENT_INFO_RESPONSE goes to onTournamentSelfInfo.
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_MESSAGE, new ResponseFun(onTournamentReward));
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_INFO_RESPONSE, new ResponseFun(onTournamentSelfInfo));
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_INFO_OVERALL, new ResponseFun(onTournamentOverRall));
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_CLUB_RANK, new ResponseFun(onTournamenrClubRank));

			// The spin-finish and lucky-star flags are inside the same TOURNAMENT_LOBBY condition
			// as the other tournament flags.
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_SPIN_FINISH, new ResponseFun(onTournamentSpinFinish));
			setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_TOURNAMENT_LUCKYSTAR_INFO, new ResponseFun(onTournamentLuckyStarInfo));
		}

		// From this flag on, registrations are unconditional again, as they were before the
		// tournament block.
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_PUSHID_REGTYPE, new ResponseFun(onPushIDRegType));

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SEARCH_FRIEND, new ResponseFun(onSearchFriend));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RECOMMEND_PLAYER, new ResponseFun(onRecommendPlayer));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_FRIEND_MODIFY_RESPONSE, new ResponseFun(onFriendModifyResponse));

        // 快開樂透
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYINFO,new ResponseFun(onLotteryInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYBETTINGRESULT,new ResponseFun(onLotteryBettingResult));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYWINNINGNUMBERS,new ResponseFun(onLotteryWinningNumbers));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYFINALWINNINGINFO,new ResponseFun(onLotteryFinalWinningInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYAUTORESULT,new ResponseFun(onLotteryAutoResult));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYPASTRESULTS,new ResponseFun(onLotteryPastResults));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYBETTINGHISTORY,new ResponseFun(onLotteryBettingHistory));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_COINBANKINFO,new ResponseFun(onCoinBankInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_COINBANKRESULT,new ResponseFun(onCoinBankResult));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_COINBANKWATER,new ResponseFun(onCoinBankWater));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYFREQUENCYCHART,new ResponseFun(onLotteryFrequencyChart));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_COINBANKPREPAREBREAKFOROTHERPAY,new ResponseFun(onCoinbankPrepareBreakForOtherPay));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOTTERYREWARD,new ResponseFun(onLotteryReward));

        // 世界巡航升級遊戲
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MONOPOLYSETTINGS,new ResponseFun(onMonopolySettings));

        //俱樂部
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_CLUB_MEMBERS, new ResponseFun(onGetClubMembers));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_CLUB_MEMBER_INFO, new ResponseFun(onGetClubMemberInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CREATE_CLUB_SUCCESS, new ResponseFun(onCreateClubSuccess));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_SELF_CLUB_INFO, new ResponseFun(onGetSelfClubInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CREATE_CLUB_FAILED, new ResponseFun(onCreateClubFailed));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_APPLY_CLUB_FOR_CLUB_JOIN, new ResponseFun(onApplyClubForClubJoin));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_ADD_CLUB_MEMBER_RESULT, new ResponseFun(onAddClubMemberResult));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_CLUB_APPLICATION,new ResponseFun(onGetClubApplication));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_APPLY_PLAYER_DATA,new ResponseFun(onGetApplyPlayerData));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_QUIT_CLUB, new ResponseFun(onQuitClub));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DISMISS_CLUB, new ResponseFun(onDismissClub));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MODIFY_CLUB_CLASS, new ResponseFun(onModifyClubClass));
        // DONATE and LEVEL_UP carry no club prefix but are bound to the club handlers OnClubDonate
        // and OnClubLevelUp. LEVEL_UP is also a different flag from VIP_LEVELUP above.
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DONATE, new ResponseFun(OnClubDonate));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LEVEL_UP, new ResponseFun(OnClubLevelUp));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_APPLY_SETTING, new ResponseFun(onClubApplySetting));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_CLUB_MEMBER, new ResponseFun(onGetRandomClubForJoin));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_CLUB_PRESIDENT_INFO, new ResponseFun(onGetClubPresidentInfo));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_EXPIRED_DISMISS, new ResponseFun(onExpiredDismiss));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_JOIN_COOL_DOWN, new ResponseFun(onClubJoinCoolDown));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_INVITE, new ResponseFun(onClubInvite));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_CLUB_INVITATION, new ResponseFun(onGetClubInvitation));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_PLAYER_CLUB_INFO, new ResponseFun(onGetInviteClubInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MODIFY_ANNOUNCEMENT, new ResponseFun(OnModifyAnnouncement));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SEARCH_CLUB_BY_ID, new ResponseFun(OnSearchClubByID));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_PLAYER_INFO_FOR_CLUBINVITE, new ResponseFun(OnGetPlayerInfoForClubInvite));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_IS_CLUB_SYSTEM_OPEN, new ResponseFun(onIsClubSystemOpen));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_RANK_LADDER, new ResponseFun(onClubRankLadder));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_RANK_AROUND, new ResponseFun(OnClubRankAround));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_HAVE_LADDER_REWARD, new ResponseFun(OnHaveClubLadderReward));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_GET_LADDER_REWARD, new ResponseFun(OnGetClubLadderReward));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_ONE_CLUB_RANK, new ResponseFun(OnGetOneClubRank));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CLUB_INVITATION_COUNT, new ResponseFun(OnGetClubInvitatoinCount));
        // The daily-login and day-quiz flags are registered inside the club block, but their
        // handlers are GetDailyLoginInfo, GetDayQuizInfo and GetDayQuizInfoUpdate.
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOGIN_DAILY_INFO, new ResponseFun(GetDailyLoginInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAYQUIZINFO, new ResponseFun(GetDayQuizInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAYQUIZINFOUPDATE, new ResponseFun(GetDayQuizInfoUpdate));
        //聊天頻道部分

        //一般聊天
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CHAT, new ResponseFun(onChat));
        //頻道進入
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CHANNEL_ENTER, new ResponseFun(onChannelEnter));
        //房間狀態或好友狀態更新
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CHANNEL_STATE,new ResponseFun(onChannelState));
        //頻道離開
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_CHANNEL_LEAVE, new ResponseFun(onChannelLeave));
        //客服靜音(沒禁言解除時間)告知
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SILENT, new ResponseFun(onSilentTime));

        // bingo for loby
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_INFO, new ResponseFun(onBingoInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_BUY, new ResponseFun(onBingoBuy));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_CANCEL_CARD, new ResponseFun(onBingoCancelCard));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_GET_CARD, new ResponseFun(onBingoGetCard));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_NUMBER_CALL, new ResponseFun(onBingoNumberCall));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_HIT_RESPONCE, new ResponseFun(onBingoHitResponce));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_PLAYER_RANK, new ResponseFun(onBingoPlayerRank));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_ROUND_RESULT, new ResponseFun(onBingoRoundResult));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_SLOTSPIN, new ResponseFun(onBingoSlotSpin));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_ALLITEMINFO, new ResponseFun(onBingoAllItemInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_BUYITEM, new ResponseFun(onBingoBuyItem));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_NEXTITEM, new ResponseFun(onBingoNextItem));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_USEITEM, new ResponseFun(onBingoUseItem));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_LOBBYINFO, new ResponseFun(onBingoLobbyInfo));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BINGO_GETNEWPRIZE, new ResponseFun(onBingoGetNewPrize));

        // invest for lobby
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_INVESTMENT_STATE, new ResponseFun(onInvestmentState));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_INVESTMENT_MONEY, new ResponseFun(onInvestmentMoney));

		// Scratch response
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SCRATCH_GETALLINFO, new ResponseFun(onScratchGetAllInfo));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SCRATCH_JOIN, new ResponseFun(onScratchJoin));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SCRATCH_LEAVE, new ResponseFun(onScratchLeave));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SCRATCH_RESULT, new ResponseFun(onScratchResult));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SCRATCH_CLAIM, new ResponseFun(onScratchClaim));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SCRATCH_INFO, new ResponseFun(onScratchInfo));
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SCRATCH_UPDATEREMAIN, new ResponseFun(onScratchUpdateRemain));
        //賽馬
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_STARTHORSERACING, new ResponseFun(OnStartHorseRacing));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_WHEROPENTIME, new ResponseFun(OnWHROpenTime));

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GAMBLEHORSEID, new ResponseFun(OnGambleHorseId));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHOWGAMBLENOWTIME, new ResponseFun(OnShowGambleNowTime));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_HORSERANKHISTORY, new ResponseFun(OnHorseRankHistory));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GAMBLEODDS, new ResponseFun(OnGambleOdds));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_BETDATA, new ResponseFun(OnBetData));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GAMBLEJPANDRANK, new ResponseFun(OnGambleJPAndRank));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_WINMONEY, new ResponseFun(OnWinMoney));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_RANKST_DATA, new ResponseFun(OnRankStData));

        // SHOWHORSERACING, SHOWHORSERACINGFINAL and SHOWHORSERACINGAUTO are three flags with three
        // handlers: OnSetRacingData, OnSetRacingFinalData and OnSetRacingAutoData.
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHOWHORSERACING, new ResponseFun(OnSetRacingData));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHOWHORSERACINGFINAL, new ResponseFun(OnSetRacingFinalData));

        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SHOWHORSERACINGAUTO, new ResponseFun(OnSetRacingAutoData));

        // SETINFOTEXT has no horse prefix in the flag name, but its handler is the horse racing
        // OnSetHorseInfoSessionText.
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SETINFOTEXT, new ResponseFun(OnSetHorseInfoSessionText));

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SERIALNO, new ResponseFun(OnWhrSerialno));

		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_JPSERIALNO, new ResponseFun(OnWhrJPSerialno));

        //每日任務
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAILYBOARDINFO, new ResponseFun(OnDailyBoardInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAILYBOARDPRIZEINFO, new ResponseFun(OnDailyBoardPrizeInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAILYBOARDUPDATE, new ResponseFun(OnDailyBoardUpdate));
        //回發優惠
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_MONEYREBOUNDINFO, new ResponseFun(OnMoneyReboundInfo));
        //道具卡
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETITEMCARDLIST, new ResponseFun(OnGetItemCardList));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETITEMCARDINFO, new ResponseFun(OnGetItemCardInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETITEMUSERESULT, new ResponseFun(OnGetItemUseResult));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETITEMCARDXMLINFO, new ResponseFun(OnGetItemCardXmlInfo));
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETLUCKYBOXINFO, new ResponseFun(OnGetLuckyBoxInfo));

        //火箭電銷被開啟的遊戲相關資料 火箭customData字串
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SETFIREOPENAPPDATA, new ResponseFun(OnSetFireOpenAppData));

        //卷軸活動的代幣顯示
        setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_SETACTIVITY, new ResponseFun(OnSetActivity));
		//多卷軸活動資訊
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETACTIVITYINFO, new ResponseFun(OnGetActivityInfo));

		//最常進入遊戲棧
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GETFAVORITEGAMEINFO, new ResponseFun(OnGetFavoriteGameInfo));

		//挑戰BOSS資訊
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_BOSS_SETTING, new ResponseFun(OnGetBossSetting));
		//挑戰BOSS遊戲資訊
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_BOSS_GAME, new ResponseFun(OnGetBossGame));
		//一定時間的挑戰BOSS總積分排名
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_BOSS_OVERALL_RANK, new ResponseFun(OnGetBossOverallRank));
		//挑戰BOSS商店
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_BOSS_SHOWUP, new ResponseFun(OnGetBossShowUp));

		//Bingo正中控
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_MJBINGO_CONTROL, new ResponseFun(OnGetMJBingoControl));

		//滿額有禮/最後加成 和 好友助力/組隊百倍 開關 (收到此事件，得自己讀取讀取開關資訊)
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GIFTANDFRIENDSWITCH, new ResponseFun(OnGiftAndFriendSwitch));

		//機台Jackpot資訊
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_MACHINE_JACKPOT_INFO, new ResponseFun(OnGetMachineJackpotInfo));

		//ACC綁定狀態
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_ACCBINDDATA, new ResponseFun(OnAccBindData));

		//每日十倍券狀態
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAILYPURCHASE_GET_STATE, new ResponseFun(OnDailyPurchaseGetState));
		//每日十倍券全部資訊
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_QUERY_DAILYPURCHASE_ALLINFO, new ResponseFun(OnQueryDailyPurchaseAllInfo));
		//每日十倍券折扣購買結果回應
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAILYPURCHASE_BUYITEM, new ResponseFun(OnDailyPurchaseBuyItem));

		//象棋正中控
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_GET_XIANGQIMJ_CONTROL, new ResponseFun(OnGetXiangqiMJControl));

		//公會戰資料
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UNIONS_BATTLE_GLOBAL_INFO, new ResponseFun(OnUnionsBattleGlobalInfo));
		//公會戰一般遊戲中的資料
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UNIONS_BATTLE_ININFO, new ResponseFun(OnUnionsBattleInGameInfo));
		//公會戰個人排名資訊
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UNIONS_BATTLE_RANKINFO, new ResponseFun(OnUnionsBattleRankInfo));
		//公會戰活動推薦資料
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UNIONS_BATTLE_RECOMMENDINFO, new ResponseFun(OnUnionsBattleRecommendInfo));
		//公會戰獎勵
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_UNIONS_BATTLE_AWARDINFO, new ResponseFun(OnUnionsBattleAwardInfo));

		// 固定登入好禮
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOGINBONUSINFO, _LoginBonusMgr.OnLoginBonusInfo);
		// The login bonus, buffer, avatar, discount purchase and marbles entries are passed as
		// method groups instead of being wrapped in new ResponseFun.
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOGINBONUSREWARD, _LoginBonusMgr.OnLoginBonusReward);
		// All three login-bonus flags are handled by the same _LoginBonusMgr object. The delegates
		// are created from it at the moment this method runs.
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_LOGINBONUSBUYITEM, _LoginBonusMgr.OnLoginBonusBuyItem);

		// Buffer Event
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_BUFFER_DATAS, BufferDatas.OnRecvGetAllData);
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_BUFFER_DATAS_UPDATE, BufferDatas.OnRecvUpdateData);

		// Avater
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_AVATER_FRAME_DATAS, AvaterDatas.OnRecvGetAllFrameData);
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_AVATER_FRAME_DATAS_UPDATE, AvaterDatas.OnRecvUpdateFrameData);

		// Discount Purchase
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_GETALL, DiscountPurchaseDatas.OnRecvGetAllData);
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_UPDATE, DiscountPurchaseDatas.OnRecvUpdateData);
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_UPDATEAFTERBUY, DiscountPurchaseDatas.OnRecvUpdateAfterBuy);
		// Four discount purchase flags all go to DiscountPurchaseDatas: one for the full data, one
		// for updates, one for after a purchase and one for the trigger.
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_TRIGGER, DiscountPurchaseDatas.OnRecvTrigger);

		// Marbles Event
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_MARBLESEVENT_GETINFO, MarblesEvent.OnRecvGetInfo);
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_MARBLESEVENT_UPDATEAFTERBUY, MarblesEvent.OnRecvUpdateAfterBuy);
		// The three marble event flags are bound to MarblesEvent as method groups, in the same way
		// as the buffer and avatar entries above.
		setNetCallbackFunc ((int)TcpNet.RTSFlag.RTS_FC2C_MARBLESEVENT_ISCANPAY, MarblesEvent.OnRecvIsCanPay);
		
		//捕魚機
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_FISH_SETTING, new ResponseFun(OnFish2Setting));

		//每日銀行、基金
		setNetCallbackFunc((int)TcpNet.RTSFlag.RTS_FC2C_DAILYBANKINFO, new ResponseFun(OnDailyBankInfo));
	}


    /// <summary> 空封包，只是為了有東西可以送 </summary>
    protected void onNothing( TcpNet.FlashResponseBase prt ) {
		// This handler does nothing with the packet. Its reads are skipped entirely.
		if( GameConfig.DEBUG ) Debug.Log( "nothing" );
	}

	/// <summary> 玩家資料 </summary>
	protected void onPlayer( TcpNet.FlashResponseBase prt ) {
		// net_id is read before the loader is called because it is the first field of the packet.
		// The loader reads the rest of the packet from that point on.
		cs_player_data player_data = new cs_player_data();
		// A new cs_player_data is built for each PLAYER packet, and net_id is the key under which
		// the chosen control stores it.
		player_data.net_id = prt.readUint();
		_net_obj_loader.loadPlayerData( player_data, prt );

		// Other players are routed by the game id of the table the player is currently on, not by
		// anything in this packet. Monopoly and any game id without a case drop the data.
		switch ( _cs_player_self_data.table_Info.game_id ) {
			// These five slot-style ids match the slot group in onChangeGameTable's scene switch,
			// and all of them share _cs_game_control.addSlotsPlayerData.
			case GameConfig.GAME_ID_SLOT : 
			case GameConfig.GAME_ID_MATCH3 :
			case GameConfig.GAME_ID_PAYLINEMAG :
			case GameConfig.GAME_ID_DIAMONDSTARDUST :
			case GameConfig.GAME_ID_SINGLE_SLOT_MACHINE : 
				_cs_game_control.addSlotsPlayerData( player_data.net_id, player_data );
				break;
			case GameConfig.GAME_ID_MARIO :
				// Mario players go to a separate Mario control method, not to the shared slot
				// method.
				_cs_mario_control.addMarioPlayerData( player_data.net_id, player_data );
				break;
			case GameConfig.GAME_ID_9XBAR :
			case GameConfig.GAME_ID_9XBAR2 :
				// Both 9XBAR ids use _cs_nineSquare_control. This includes a 9XBAR table that took
				// the SUPEREIGHT scene, because this switch looks only at the game id.
				_cs_nineSquare_control.addSlotsPlayerData( player_data.net_id, player_data );
				break;
			case GameConfig.GAME_ID_BLACKJACK :
				// Blackjack, 5Poker, Pachi, horse racing and the first fish hunter all use a
				// control's addPlayerData, each on its own control field.
				_cs_bj_control.addPlayerData( player_data.net_id, player_data );
				break;
			case GameConfig.GAME_ID_ROULETTE :
				_cs_roulette_control.addRoulettePlayerData( player_data.net_id , player_data );
				break;
			case GameConfig.GAME_ID_5POKER :
				_cs_5Poker_control.addPlayerData( player_data.net_id, player_data );
				break;
			case GameConfig.GAME_ID_PACHI :
				_cs_pachislot_control.addPlayerData( player_data.net_id, player_data );
				break;
			case GameConfig.GAME_ID_CLASICMACHINE :
				_cs_classic_control.addSlotsPlayerData(player_data.net_id, player_data);
				break;
			case GameConfig.GAME_ID_HORSE_RACING :
				_cs_horseracing_control.addPlayerData( player_data.net_id, player_data );
				break;
			case GameConfig.GAME_ID_MONOPOLY_COMMANDER :
				break;
			case GameConfig.GAME_ID_FISH_HUNTER :
 				_cs_fishhunter_control.addPlayerData(player_data.net_id, player_data);
 				break;
			 case GameConfig.GAME_ID_FISH_HUNTER2 :
				// FISH_HUNTER2 players go to _fishhunter2Services instead of a _cs_*_control field
				// like the cases around it.
				_fishhunter2Services.addPlayerData(player_data.net_id, player_data);
				break;
			case GameConfig.GAME_ID_CLUSTER :
				// CLUSTER has its own control here, although it uses the shared asset-bundle
				// loader in onChangeGameTable. Bingo and the lobby have no case, so their player
				// packets are read fully by the loader and then discarded.
				_cs_candyplanet_control.addSlotsPlayerData( player_data.net_id, player_data );
				break;
		}
	}

	/// <summary> 玩家自身資料 </summary>
	protected void onSelf( TcpNet.FlashResponseBase prt ) {
		// net_id must be read before loadPlayerSelfData, which continues from the next field of
		// the packet.
		_cs_player_self_data.net_id = prt.readUint();
		if( GameConfig.DEBUG ) Debug.Log( string.Format( "玩家自身資料 : Net ID:{0}", _cs_player_self_data.net_id ) );

		// loadPlayerSelfData fills the shared _cs_player_self_data in place. Every later check in
		// this method (web type, GID, account id, token) reads fields that this call sets.
		_net_obj_loader.loadPlayerSelfData(_cs_player_self_data, prt);
		// The SELF packet is reported as received only after the profile is fully loaded, so
		// anything waiting on this sees complete data.
		_login_receive_checker.receiveDoneSELF();
		

		// The flag is only ever set to 1 here, never cleared, so once a Facebook-bound login has
		// been seen the flag stays set.
		if (_cs_player_self_data.IsFacebookBound())
		{
			// The value 1 is the only value this code writes under the key, and it is written only
			// when IsFacebookBound returns true.
			PlayerPrefs.SetInt("FacebookPlayer", 1);
			// Save is called at once so the key reaches disk now, rather than waiting for Unity's
			// own save of PlayerPrefs.
			PlayerPrefs.Save();
		}

		// LoginInfoLock is a one-shot flag. When it is set, this login skips the GID and token
		// updates and the flag is reset, so the next login does them again.
		bool need_not_info = (PlayerPrefs.GetInt("LoginInfoLock", 0) == 1)? true : false;
		if (need_not_info)
		{
			// The reset is saved at once, so the skip applies to this login alone even if the app
			// stops right after.
			PlayerPrefs.SetInt("LoginInfoLock", 0);
			PlayerPrefs.Save();
		}
		else
		{
			// Guest accounts never store a login type or token, so they do not replace an earlier
			// third-party login.
			if (_cs_player_self_data.WebType != (int)GallopInfo.AccountWebType.GUEST) {

				// 第一次登入，GID沒有值，重新請求一次
				if (string.IsNullOrEmpty(_cs_player_self_data.GID)) {
					// The GID request is sent with full_show_info.accID from the loaded profile,
					// and CallbackGID handles the reply. The token code below runs whether or not
					// a GID request was made.
					cs_net_sender.getInstance.sendGetGID(_cs_player_self_data.full_show_info.accID, CallbackGID);
				}
				
				// 第三方登入
				PlayerPrefs.SetInt("LastLoginType", _cs_player_self_data.WebType);
				// LastLoginType and LastAuthCode are written on every non-guest login that is not
				// skipped, even when the token map below is left unchanged.
				PlayerPrefs.SetString("LastAuthCode", _cs_player_self_data.LastPELMEVOToken);

				// The saved token map is rewritten only when this web type has no entry or a
				// different token. This avoids a save on every login with unchanged tokens.
				LoginTokens token = GMethod.LoadPELMEVOToken();
				// The || stops early, so the indexer is read only when the key exists. For
				// example, with a saved map {3: "a"} and a login of web type 3 with token "a",
				// nothing is saved. Token "b", or web type 5 with no entry, causes a write.
				if ((!token.ContainsKey(_cs_player_self_data.WebType)) || (!token[_cs_player_self_data.WebType].Equals(_cs_player_self_data.LastPELMEVOToken))) {
					token[_cs_player_self_data.WebType] = _cs_player_self_data.LastPELMEVOToken;
					// The whole map is saved back, so entries for other web types stay as they
					// were loaded.
					GMethod.SavePELMEVOToken(token);
				}
			}
		}
	}

	// GID
	private void CallbackGID(uint accID, string GID) {
		// accID is cast to int for PlayerPrefs. Values above 2147483647 are stored as negative
		// numbers and need to be cast back to uint when read.
		PlayerPrefs.SetInt("LastACCID", (int)accID);
		// PlayerPrefs.Save is not called here. These two values reach disk the next time Unity
		// saves preferences, unlike the values onSelf saves right away.
		PlayerPrefs.SetString("LastGID", GID);
	}

	/// <summary>
	/// 本client登入斷線（無作用）
	/// </summary>
	protected void onDestroy( TcpNet.FlashResponseBase prt ) {
		// This handler only logs, so a destroy packet has no effect on client state.
		if( GameConfig.DEBUG ) Debug.Log( "onDestroy (沒做任何事)" );
	}

	/// <summary>
	/// 開小提示視窗(已被messageBox取代)
	/// </summary>
	protected override void OpenHint () {
	}

	/// <summary> 換遊戲機台 </summary>
	protected void onChangeGameTable( TcpNet.FlashResponseBase prt ) {
		// Fields must be read in exactly this order. The two name lengths come before connect_sec
		// and reconnect_size, and both strings come last, so moving any read shifts every later
		// field.
		uint table_id = prt.readUint();
		// game_id is a single unsigned byte, so it ranges from 0 to 255. GetGameControl and both
		// switches below key off this value.
		int game_id = prt.readUnsignedByte();
		// play_area is an unsigned 16-bit value from 0 to 65535. The 9XBAR case uses only its low
		// byte for the slot lookup, but the full value is stored in play_area_id.
		uint play_area = prt.readUnsignedShort();
		// The length of server_name is read here, but the string itself comes only after
		// connect_sec and reconnect_size.
		int server_name_length = prt.readUnsignedShort();
		int connect_sec = prt.readUnsignedShort();
		int reconnect_size = prt.readUnsignedShort();
		// Each string is read using a length taken earlier in the packet. With a zero length,
		// server_name is empty, and that later selects the same-server relogin path.
		string server_name = prt.readUTFBytes( server_name_length );
		// reconnect_name is used only on the cross-server path below, where it is passed to
		// connectToOtherServer.
		string reconnect_name = prt.readUTFBytes( reconnect_size );
		if ( GameConfig.DEBUG ) Debug.Log( "onChangeGameTable... gamd id = " + game_id );

		// The control is fetched before the switch so the default branch can clear its
		// isChangeRoom flag, even though that branch returns early.
		GameControlBase gameControl = GetGameControl(game_id);

		// 換場景
		switch ( game_id ) {
			case GameConfig.GAME_ID_LOBBY :
				if ( GameConfig.DEBUG ) Debug.Log( "// 回大廳" );
				// For the lobby, the same-server path later runs LOAD_SCENE instead of one of the
				// asset-bundle loaders.
				_proc_manager.next_scene = GameConfig.SCENE_LOBBY;
				break;
			case GameConfig.GAME_ID_SLOT : 
			case GameConfig.GAME_ID_MATCH3 : 
			case GameConfig.GAME_ID_PAYLINEMAG : 
			case GameConfig.GAME_ID_DIAMONDSTARDUST : 
			case GameConfig.GAME_ID_SINGLE_SLOT_MACHINE :
				if ( GameConfig.DEBUG ) Debug.Log( "// 吃角子老虎" );
				// Inside the shared slot case, a second check picks the scene. MATCH3, PAYLINEMAG
				// and DIAMONDSTARDUST each get their own scene, while SLOT and SINGLE_SLOT_MACHINE
				// both fall to SCENE_IN_GAME.
				if (game_id == GameConfig.GAME_ID_MATCH3) {
					_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_MATCH3;
				} else if (game_id == GameConfig.GAME_ID_PAYLINEMAG) {
					_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_PAYLINEMAG;
				} else if (game_id == GameConfig.GAME_ID_DIAMONDSTARDUST) {
					_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_DIAMONDSTARDUST;
				} else {
					_proc_manager.next_scene = GameConfig.SCENE_IN_GAME;
				}
				break;
			case GameConfig.GAME_ID_MARIO  : 
				if ( GameConfig.DEBUG ) Debug.Log( "// 小瑪莉" );
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_MARIO;
				break;
			case GameConfig.GAME_ID_9XBAR :
				if (GameConfig.DEBUG) Debug.Log("// 水果盤");

				// Only the low byte of play_area is used to look up the slot id. For example,
				// play_area 0x0305 gives 5.
				uint assetBundlePlayArea = (play_area & 0xFF);
				// The masked value is cast to int for getSlotID. Since it is at most 255, the cast
				// cannot overflow.
				int slotId = cs_xml_data.getInstance.getSlotID((int)assetBundlePlayArea);
				// A slot id of 86 takes the separate SUPEREIGHT scene. Every other 9XBAR slot id
				// uses SCENE_IN_GAME_MAIN.
				if (slotId == 86) {
	                _proc_manager.next_scene = GameConfig.SCENE_IN_GAME_SUPEREIGHT;
				} else {
	                _proc_manager.next_scene = GameConfig.SCENE_IN_GAME_MAIN;
				}
				break;
			case GameConfig.GAME_ID_9XBAR2 :
				if ( GameConfig.DEBUG ) Debug.Log( "// 福爾摩斯" );
				// 9XBAR2 skips the slot id lookup and always goes to SCENE_IN_GAME_MAIN, so this
				// game id never reaches the SUPEREIGHT scene.
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_MAIN;
				break;
			case GameConfig.GAME_ID_BLACKJACK :
				if ( GameConfig.DEBUG ) Debug.Log( "// 21點" );
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_BLACKJACK;
				// These flags are reset so the blackjack scene prepares and initializes again
				// after the switch, not reusing state from a previous table.
				_cs_bj_control.bjMainPrepare = false;
				_cs_bj_control.needInitial = true;
				break;
			case GameConfig.GAME_ID_ROULETTE :
				if ( GameConfig.DEBUG ) Debug.Log( "// 輪盤" );
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_ROULETTE;
				break;
			case GameConfig.GAME_ID_5POKER :
				if ( GameConfig.DEBUG ) Debug.Log( "// 5Pk" );
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_5POKER;
				break;
			case GameConfig.GAME_ID_PACHI :
				if ( GameConfig.DEBUG ) Debug.Log( "// 柏青斯洛" );
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_PACHISLOT;	
				break;
            case GameConfig.GAME_ID_BINGO:
                if(GameConfig.DEBUG) Debug.Log("//賓果");
                _proc_manager.next_scene = GameConfig.SCENE_IN_GAME_BINGO;
                break;
			case GameConfig.GAME_ID_CLASICMACHINE:
				if ( GameConfig.DEBUG ) Debug.Log( "// 經典機台" );
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_CLASSIC;	
				break;
			case GameConfig.GAME_ID_HORSE_RACING:
				if (GameConfig.DEBUG)
				{
					Debug.Log("//賽馬");
				}
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_HORSERACING;
				break;
			case GameConfig.GAME_ID_MONOPOLY_COMMANDER :
				// Monopoly sets its scene without a debug log. Its play_area is still stored in
				// the second switch.
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_MONOPOLY;
				break;
			case GameConfig.GAME_ID_FISH_HUNTER :
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_FISHHUNTER;
				break;
			case GameConfig.GAME_ID_FISH_HUNTER2:
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_FISHHUNTER2;
				break;
			case GameConfig.GAME_ID_CLUSTER :
				if ( GameConfig.DEBUG ) Debug.Log( "// 糖果星球" );
				_proc_manager.next_scene = GameConfig.SCENE_IN_GAME_CLUSTER;
				break;
			// An unknown game id returns before table_Info is touched. The player keeps the old
			// table and game id, and no relogin or server switch is started.
			default:
				// This error is logged in every build, unlike the logs above, which all depend on
				// GameConfig.DEBUG.
				Debug.LogError("onChangeGameTable().no game id.");
				// gameControl is checked for null here and again at the end of the method, because
				// GetGameControl is called before the game id has been validated.
				if (gameControl != null)
				{
					gameControl.isChangeRoom = false;
				}
				return;
		}

		// Table and game ids are only written once the game id is known to have a scene. Later
		// handlers such as onPlayer dispatch on this game_id.
		_cs_player_self_data.table_Info.game_table_id = table_id;
		_cs_player_self_data.table_Info.game_id = game_id;

		// This switch stores play_area for every game id except the lobby and those with no case.
		// For those ids, play_area_id keeps its previous value.
		switch ( game_id ) {
			// CLUSTER and both 9XBAR ids join the slot group here, even though each of them chose
			// its own scene above.
			case GameConfig.GAME_ID_SLOT : 
			case GameConfig.GAME_ID_MATCH3 : 
			case GameConfig.GAME_ID_PAYLINEMAG : 
			case GameConfig.GAME_ID_DIAMONDSTARDUST : 
			case GameConfig.GAME_ID_CLUSTER : 
			case GameConfig.GAME_ID_9XBAR :
			case GameConfig.GAME_ID_9XBAR2 :
			case GameConfig.GAME_ID_SINGLE_SLOT_MACHINE :
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
			case GameConfig.GAME_ID_MARIO  : 
				// Mario play areas are shifted by 200 before they are stored. For example,
				// play_area 3 is stored as 203.
				_cs_player_self_data.table_Info.play_area_id = play_area + 200;
				break;
			// Each of the remaining cases stores play_area unchanged, the same as the grouped
			// case. Mario is the only game that transforms the value.
			case GameConfig.GAME_ID_BLACKJACK :
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
			case GameConfig.GAME_ID_ROULETTE :
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
			case GameConfig.GAME_ID_5POKER :
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
			case GameConfig.GAME_ID_PACHI :
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
            case GameConfig.GAME_ID_BINGO:
                _cs_player_self_data.table_Info.play_area_id = play_area;
                break;
			case GameConfig.GAME_ID_CLASICMACHINE:
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
			case GameConfig.GAME_ID_HORSE_RACING:
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
			case GameConfig.GAME_ID_MONOPOLY_COMMANDER :
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
			case GameConfig.GAME_ID_FISH_HUNTER :
				_cs_player_self_data.table_Info.play_area_id = play_area;
 				break;
			case GameConfig.GAME_ID_FISH_HUNTER2 :
				_cs_player_self_data.table_Info.play_area_id = play_area;
				break;
		}

		if( GameConfig.DEBUG ) Debug.LogWarning( "play_area : " + play_area + "   / game_id : " + game_id + "   / bet id : " + _cs_player_self_data.table_Info.getBetID() ) ;

		// An empty server name or a zero connect_sec means the table is on the current server.
		// Either one alone is enough to choose the local relogin path.
		if ( String.IsNullOrEmpty( server_name ) || connect_sec == 0 ) {
			// 沒有換server 
			if ( GameConfig.DEBUG ) Debug.Log( "沒有換伺服器" );

			// Receive state is cleared before the relogin request is sent, so replies to this
			// relogin are tracked from a clean state.
			_login_receive_checker.clearStateForRelogin();
			// Only the same-server path sends a relogin. The cross-server path sends none from
			// this method.
			cs_net_sender.getInstance.sendRelogin();
			// 1. 換client
			if (_proc_manager.next_scene.Equals(GameConfig.SCENE_LOBBY)) {
				// The lobby is the only scene the first switch can choose that loads through plain
				// LOAD_SCENE.
				_proc_manager.runScene(GameConfig.LOAD_SCENE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_MATCH3) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_PAYLINEMAG) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_MARIO) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_MAIN ) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_BLACKJACK ) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_ROULETTE ) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_5POKER ) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_PACHISLOT ) ) {
				// Pachislot has its own loader scene instead of the shared asset-bundle loader.
				_proc_manager.runScene(GameConfig.LOAD_PACHISLOT_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_BINGO ) ) {
				// Bingo also has its own loader scene.
				_proc_manager.runScene(GameConfig.LOAD_BINGO_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_CLASSIC) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_SCRATCH) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_HORSERACING) ) {
				// Horse racing loads through LOAD_WHR_ASSETBUNDLE.
				_proc_manager.runScene(GameConfig.LOAD_WHR_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_DIAMONDSTARDUST) ) {
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_SUPEREIGHT) ) {
				// A 9XBAR table with slot id 86 reaches this branch. Other 9XBAR tables reach the
				// SCENE_IN_GAME_MAIN branch and the shared loader.
				_proc_manager.runScene(GameConfig.LOAD_SUPEREIGHT_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_MONOPOLY) ) {
				// Monopoly and both fish hunter scenes each have a dedicated loader scene, listed
				// one after another.
				_proc_manager.runScene(GameConfig.LOAD_MONOPOLY_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_FISHHUNTER) ) {
				_proc_manager.runScene(GameConfig.LOAD_FISHHUNTER_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_FISHHUNTER2) ) {
				_proc_manager.runScene(GameConfig.LOAD_FISHHUNTER2_ASSETBUNDLE);
			} else 	if ( _proc_manager.next_scene.Equals( GameConfig.SCENE_IN_GAME_CLUSTER) ) {
				// CLUSTER shares the common asset-bundle loader with the slot scenes.
				_proc_manager.runScene(GameConfig.LOAD_SCENE_ASSETBUNDLE);
			}
		} else {
			// On this path next_scene has been set, but runScene is not called anywhere in this
			// branch.
			if( GameConfig.DEBUG ) Debug.Log( "跨伺服器" );

			// This path clears the full login state rather than the relogin state, because logging
			// in on another server needs the whole login sequence again.
			_login_receive_checker.clearStateForLogin();
			// The connection to the other server is only attempted while the current connection is
			// up. Otherwise nothing is started here.
			if ( cs_net_sender.getInstance.isNetConnected() ) {
				// This path is taken only when server_name is non-empty and connect_sec is
				// non-zero, so both values passed here meet that condition.
				cs_net_sender.getInstance.connectToOtherServer(server_name, connect_sec, reconnect_name);
			}
		}

		// This runs after both paths, and also after the loader scene has been started. The loader
		// is switched to state 1 only when the control flagged a room change, and the flag is
		// cleared so it acts once.
		if (gameControl != null && gameControl.isChangeRoom)
		{
			// The "as" cast yields null when the current loader instance is not a cs_load_main,
			// and the state change is then skipped.
			cs_load_main loadMain = cs_load_main.getInstance as cs_load_main;
			// This block also runs on the cross-server path, where no loader scene was started in
			// this call, so it uses whichever loader instance exists at this point.
			if (loadMain != null)
			{
				loadMain.changeState(1);
			}
			gameControl.isChangeRoom = false;
		}
	}
}
