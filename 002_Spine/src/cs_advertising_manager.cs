/*
 * Holds rewarded-video ad state and turns an ad result into either a server reward request or an
 * error notice. Most actions are gated on _isRunAD. RewardChecking is not gated: it reads the
 * status written through RewardStatus, sends an AD_REWARD END request when approved or shows a
 * short error code otherwise, and then resets the status. ShowAddMoneyEffect publishes the amount
 * set through ADReward, and HiddenRewardedVideo restores audio and preloads the next video.
 */
using System;
using System.Collections;

public class cs_advertising_manager 
{
		#region SDK ADs Version variable
		private int _rewardedVideoNum;			// 獎勵影片所有數量
    	private float _tryGetRewardedVideoTime ;
		private float _canTryGetRewardedVideoTime = 3;		// 每多少後才準備試去拿看廣告的資料
		private bool _isADTopPosition;
		private bool _isRunAD;
		private bool _isShowRewardVido;
		/// <summary>
		/// Starts as REJECTED, so RewardChecking run before any status is set reports the rejected
		/// error.
		/// </summary>
		private REWARD_STATUS _rewardStatus = REWARD_STATUS.REJECTED;
		private double _ADReward;

		public int RewardedVideoNum
		{
			get { return _rewardedVideoNum; }
			set { _rewardedVideoNum = value; }
		}
		public bool IsADTopPosition
		{
			get { return _isADTopPosition; }
		}
		public bool IsRunAD
		{
			get { return _isRunAD; }
		}
		public bool IsShowRewardVido
		{
			get { return _isShowRewardVido; }
		}
		public REWARD_STATUS RewardStatus {
			set { _rewardStatus = value; }
		}
		public double ADReward {
			set { _ADReward = value; }
		}

		public enum REWARD_STATUS
		{
			APPROVED = 0,
			REJECTED = 1, 
			TIMEOUT = 2, 
			USER_CLOSED_EARLY = 3
		}

		#region SDK
		public void InitExample()
		{
			
		}

		public void SetUserName(uint accID) {
			if(_isRunAD){
			}
		}
		public void PreloadingRewardedVideo()
		{
			if(_isRunAD){
			}
		}
		public void ShowRewardedVideo()
		{
			if (_isRunAD)
			{
            }
		}
		public void HiddenRewardedVideo()
		{
			if (_isRunAD)
			{
				SetGameAudioOn(true);
				_isShowRewardVido = false;
				PreloadingRewardedVideo();
			}
		}
		public void SetGameAudioOn(bool bl)
		{
			if (_isRunAD)
			{
				if (bl)
				{
					// Any stored value other than 0, including the -1 default for a missing key,
					// turns audio back on; only an explicit 0 keeps it off.
					int sound = UnityEngine.PlayerPrefs.GetInt("Sound", -1);
					if (sound != 0)
					{
						cs_main.getInstance.getCsAudioM.on();
					}
				}
				else
				{
					cs_main.getInstance.getCsAudioM.off();
				}
			}
		}
		public void ShowAddMoneyEffect()
		{
			if (_isRunAD)
			{
				// 更新玩家資訊
				PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.ADD_MONEY, new ArrayList() {_ADReward});

                // 顯示訊息
                string strMoney = string.Format(GMethod.getLocalizeString("737"), _ADReward);
                ArrayList argvs = new ArrayList(){(int)MSG_MSGFLOATING_TYPE.NOTIFY, strMoney, "ADEffect"};
				cs_main.getInstance.getCsMM.addMessage(
						(int)cs_message_handle.MESSAGE_TYPE.MSGFLOATING, argvs, MsgUniqueType.NORMAL);

				// Zeroed after display, so each amount set through ADReward is reported once.
				_ADReward = 0;
			}
		}
		#endregion


		public void RewardChecking()
		{
			// Fallback text that every case of the switch replaces; it would appear only for a
			// status outside the four enum values.
			string msg = "Error: unknown";
			switch (_rewardStatus)
			{
				case REWARD_STATUS.APPROVED:
					// 原本的廣告邏輯卻是：玩完廣告就讓玩家加幣
					UnityEngine.Debug.Log("看完廣告，請求 server 加錢");
					cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.AD_REWARD, (int)cs_net_protocol.AD_REWARD_PHASE.END, 0);
					break;
				case REWARD_STATUS.REJECTED:
					msg = "Error: ADLRJ";
					break;
				case REWARD_STATUS.TIMEOUT:
					msg = "Error: ADLTO";
					break;
				case REWARD_STATUS.USER_CLOSED_EARLY:
					msg = "Error: ADLCE";
					break;
			}
			if (_rewardStatus != REWARD_STATUS.APPROVED) {
				ArrayList argvs = new ArrayList() { (int)MSG_MSGFLOATING_TYPE.NOTIFY ,msg};
				cs_main.getInstance.getCsMM.addMessage(
					(int)cs_message_handle.MESSAGE_TYPE.MSGFLOATING, argvs, MsgUniqueType.NORMAL);
			}
			// Reset after every check, so the next ad result must set RewardStatus again or it
			// counts as rejected.
			_rewardStatus = REWARD_STATUS.REJECTED;
		}

		#endregion

		#region public function
		public void Init()
		{
		}
		#endregion

		#region private function

		/// <summary>
		/// -1 means no version limit. Otherwise ads show only when the running version, as an int,
		/// is at or below ADData.Version, e.g. 120 passes against a limit of 130 and 140 does not.
		/// </summary>
		private bool IsShowADInThisVersion(cs_advertising_data_xml ADData)
		{
			if (ADData.Version == -1)
			{
				return true;
			}

			if (GameConfig.VERSION_TO_INT <= ADData.Version)
			{
				return true;
			}
         
			return false;
		}

		/// <summary>
		/// -1 from GetVIPToPosition hides ads for this VIP level. 0 allows the ad and also sets
		/// _isADTopPosition, which this method never sets back to false; any other value just
		/// allows the ad.
		/// </summary>
		private bool IsShowADInThisVIPLevel(cs_advertising_data_xml ADData)
		{
			int iVipPosition = ADData.GetVIPToPosition(cs_player_self_data.getInstance.vip_level);
         
			// 判斷看不看得到
			if (iVipPosition == -1)
			{
				return false;
			}
         
			// 判斷是否需要前置
			if (iVipPosition == 0)
			{
				_isADTopPosition = true;
			}
         
			return true;
		}
		private void SendOpenADRewardVideoType()
		{
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("玩家要看廣告，通知 server 紀錄狀態");
			}
			cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.AD_REWARD, (int)cs_net_protocol.AD_REWARD_PHASE.BEGIN, 0);
		}

		private void ShowMessage(string msg)
		{
			ArrayList argvs = new ArrayList() { (int)MSG_MSGFLOATING_TYPE.NOTIFY, msg };

			cs_main.getInstance.getCsMM.addMessage(
					(int)cs_message_handle.MESSAGE_TYPE.MSGFLOATING, argvs, MsgUniqueType.NORMAL);
		}
		#endregion
}
