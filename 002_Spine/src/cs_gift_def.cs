using System;

using UnityEngine;

public class cs_gift_def : MonoBehaviour
{
	#region enum / const

	public const Int32 GIFT_TOPICTYPE_FROM_SERVER = -99999;

	/// <summary>
	/// 每日一次免費的禮物系統傳送出去的最大數量
	/// </summary>
	public const Int32 MAX_SINGLE_DAY_FREE_GIFT_NUM = 100;

	#region GIFT_REASON

	/// <summary>
	/// 禮物發送來自於何種目的，預設為 0x00
	/// </summary>
	public const Int32 GIFTSEND_REASON_NONE = 0x00;

	/// <summary>
	/// 主動送禮物
	/// </summary>
	public const Int32 GIFTSEND_REASON_DAILYGIFT = 0x01;

	/// <summary>
	/// 回贈禮物
	/// </summary>
	public const Int32 GIFTSEND_REASON_SENDBACK = 0x02;

	/// <summary>
	/// 購買禮物
	/// </summary>
	public const Int32 GIFTSEND_REASON_BUY_AND_SEND = 0x03;

	/// <summary>
	/// 索取禮物
	/// </summary>
	public const Int32 GIFTSEND_REASON_ASK = 0x04;

	/// <summary>
	/// 跳出廣告訊息時的索取
	/// </summary>
	public const Int32 GIFTSEND_REASON_SYSTEM_ASK = 0x05;

	/// <summary>
	/// 系統直接發信
	/// </summary>
	public const Int32 GIFTSEND_REASON_SYSTEMMAIL = 0x06;

	/// <summary>
	/// 推薦邀請
	/// </summary>
	public const Int32 GIFTSEND_REASON_INVITE = 0x07;

	/// <summary>
	/// GM 寄信
	/// </summary>
	public const Int32 GIFTSEND_REASON_GMINVITE = 0x08;

	/// <summary>
	/// 每日一次免費的禮物系統(版本2)
	/// </summary>
	public const Int32 GIFTSEND_REASON_DAILYGIFT_V2 = 0x09;

	/// <summary>
	/// GIFTSEND_REASON_NUM
	/// </summary>
	public const Int32 GIFTSEND_REASON_NUM = 0x0A;

	#endregion

	#region GIFT_HANDLE : 用戶對禮物的操作方式

	/// <summary>
	/// 用戶尚未處理該禮物
	/// </summary>
	public const Int32 GIFTHANDLE_NONE = 0x00;

	/// <summary>
	/// 用戶接受該禮物，等同於點按了禮物訊息中的領取按鈕，若與收取禮物得大寶箱的順序不符合是一種作弊行為
	/// </summary>
	public const Int32 GIFTHANDLE_ACCEPT = 0x01;

	/// <summary>
	/// 用戶拒絕該禮物
	/// </summary>
	public const Int32 GIFTHANDLE_REJECT = 0x02;

	/// <summary>
	/// 退回禮物
	/// </summary>
	public const Int32 GIFTHANDLE_SENDBACK = 0x03;

	/// <summary>
	/// 動作數量
	/// </summary>
	public const Int32 GIFTHANDLE_NUM = 0x04;

	/// <summary>
	/// 跳出廣告訊息時的索取上限值
	/// </summary>
	public const Int32 MAX_SYSTEM_ASK_GIFT_NUM = 5;

	/// <summary>
	/// 可在 UI 上顯示的好友數量上限值
	/// </summary>
	public const Int32 MAX_SHOW_FRIEND_NUM = 20;

	#endregion

	#region 收禮確認回答

	/// <summary>
	/// 未發送動作
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_NONE = 0x00;

	/// <summary>
	/// 成功回應禮物要求
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_OK = 0x01;

	/// <summary>
	/// 找不到禮物
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_GIFT_NOT_FOUND = 0x02;

	/// <summary>
	/// 受贈者非預定
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_RECEIVER_NOT_CORRECT = 0x03;

	/// <summary>
	/// 禮物刪除失敗，通常此錯誤後跳離連線
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_GIFT_DELETE_FAILED = 0x04;

	/// <summary>
	/// 處理動作未定義
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_ACTION_NOT_DEFINED = 0x05;

	/// <summary>
	/// 回贈，無效的贈送者/受贈者對應
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_SENDBACK_RECIPIENT_IS_WRONG = 0x06;

	/// <summary>
	/// 回贈的資訊已經不存在
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_SENDBACK_DATA_IS_NOT_EXISTS = 0x07;

	/// <summary>
	/// 回贈禮物寄送失敗，伺服器端寄送動作失敗
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_SENDBACK_SEND_FAILED = 0x08;

	/// <summary>
	/// 回贈重複的SERIAL_NUMBER，因為次編號已經被使用요청
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_SENDBACK_SN_REQ_IS_OCCUPIED = 0x09;

	/// <summary>
	/// 回贈無法使用
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_SENDBACK_NOT_AVALIABLE = 10;

	/// <summary>
	/// 回贈無法使用
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_SENDBACK_RECIPIENT_SEND_LIMIT = 11;

	/// <summary>
	/// 領取禮物時，該禮物不在領取範圍內(ex:不是每日一次免費禮物）
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_UNDEFINED_GIFT_REASON = 12;

	/// <summary>
	/// 非預期的禮物ID
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_UNEXPECTED_GIFT_ID = 13;

	/// <summary>
	/// 禮物已被領取失敗
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_GIFT_MARK_FAILED = 14;

	/// <summary>
	/// 背包已滿，無法領取道具
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_ITEMCARD_FULL = 15;

	/// <summary>
	/// 在賽車離開儲值通知之後，正準備收取的狀況
	/// </summary>
	public const Int32 GIFTHANDLE_ACK_IN_QUIT_SAVE = 16;
	#endregion

	#region GIFT_MONEY_TYPE : 發送禮物過程中，金錢的變化來自於課金或是系統發放

	/// <summary>
	/// 未定義
	/// </summary>
	public const Int32 GIFT_MONEY_NOT_DEFINE = 0x00;

	/// <summary>
	/// 遊戲退回
	/// </summary>
	public const Int32 GIFT_MONEY_SYSTEM = 0x01;

	/// <summary>
	/// 儲值管理系統
	/// </summary>
	public const Int32 GIFT_MONEY_PAY = 0x02;

	/// <summary>
	/// 點數轉換
	/// </summary>
	public const Int32 GIFT_MONEY_FREECOIN = 0x03;

	/// <summary>
	/// 數量
	/// </summary>
	public const Int32 GIFT_MONEY_NUM = 0x04;

	/// <summary>
	/// 優惠不贈送
	/// </summary>
	public const Int32 GIFT_MONEY_NO_BOUNS = 0x05;

	/// <summary>
	/// 離線儲值不錯過活動
	/// </summary>
	public const Int32 GIFT_SCRATCH_OFFLINE = 0x06;

	/// <summary>
	/// 中獎無法領取退款作為補償
	/// </summary>
	public const Int32 GIFT_SCRATCH_REFUND = 7;

	/// <summary>
	/// 刮刮樂獎勵
	/// </summary>
	public const Int32 GIFT_SCRATCH_GIFT = 8;

	/// <summary>
	/// 每日轉盤獎勵
	/// </summary>
	public const Int32 GIFT_DAILY_WHEEL = 9;

	/// <summary>
	/// 賽馬資金退回
	/// </summary>
	public const Int32 GIFT_HORSERACING_MONEY = 10;

	/// <summary>
	/// 點數回饋贈送
	/// </summary>
	public const Int32 GIFT_MONEY_REBOUND = 11;

	/// <summary>
	/// 道具直轉禮物
	/// </summary>
	public const Int32 GIFT_ITEM_GIFT = 12;

	/// <summary>
	/// 自由轉盤,每日免費轉盤中獎物品
	/// </summary>
	public const Int32 GIFT_MONOPOLY_FREE = 13;

	/// <summary>
	/// 系統郵件贈送物件(不指定功能)
	/// </summary>
	public const Int32 GIFT_SYSTEM_ANYTYPE = 14;

	/// <summary>
	/// boss魚獎勵
	/// </summary>
	public const Int32 GIFT_BOSS_REWARD = 15;

	/// <summary>
	/// 賓果每日免費刷新獎勵
	/// </summary>
	public const Int32 GIFT_MJBINGO_FREE = 16;

	/// <summary>
	/// 象棋每日免費刷新獎勵
	/// </summary>
	public const Int32 GIFT_XIANGQIMJ_FREE = 17;

	/// <summary>
	/// 大魚戰 報名費退款
	/// </summary>
	public const Int32 GIFT_UNIONSBATTLE_TIME = 18;

	/// <summary>
	/// 大魚戰 每日獎勵
	/// </summary>
	public const Int32 GIFT_UNIONSBATTLE_DAILY = 19;

	/// <summary>
	/// 漁夫之王獎勵
	/// </summary>
	public const Int32 GIFT_FISHMASTER_GIFT = 20;

	/// <summary>
	/// 打魚和圖鑑兌換獎勵
	/// </summary>
	public const Int32 GIFT_COMMON_RESOURCE = 21;

	#endregion

	/// <summary>
	/// 產生禮物時要傳送的訊息長度
	/// </summary>
	public const Int32 MAX_GIFT_MESSAGE_LENGTH = 400;

	#region 各類送禮行為可以寄送的對象上限

	/// <summary>
	/// 每日一次免費禮物系統玩家只能送自己其他帳號
	/// </summary>
	public const Int32 MAX_RECIPIENT_DAILYGIFT = 1;

	/// <summary>
	/// 回贈禮物，一次一個對象
	/// </summary>
	public const Int32 MAX_RECIPIENT_SENDBACK = MAX_RECIPIENT_DAILYGIFT;

	/// <summary>
	/// 由網頁購買道具贈送，一次一個對象
	/// </summary>
	public const Int32 MAX_RECIPIENT_BUY_AND_SEND = MAX_RECIPIENT_DAILYGIFT;

	/// <summary>
	/// 索取道具上限
	/// </summary>
	public const Int32 MAX_RECIPIENT_ASK = 9999;

	#endregion

	#region 送禮至伺服器的最終結果

	/// <summary>
	/// 不在GIFT送出的狀態ACK中
	/// </summary>
	public const Int32 GIFTSEND_ACK_NONE = 0x00;

	/// <summary>
	/// 成功服務
	/// </summary>
	public const Int32 GIFTSEND_ACK_OK = 0x01;

	/// <summary>
	/// 接收禮物接受者不存在
	/// </summary>
	public const Int32 GIFTSEND_ACK_NO_RECIPIENT = 0x02;

	/// <summary>
	/// 服務端禮物系統尚未準備好
	/// </summary>
	public const Int32 GIFTSEND_ACK_GIFT_SYS_IS_NOT_READY = 0x03;

	/// <summary>
	/// 送禮物的原因不是確定範圍(GIFTSEND_REASON_NUM)中的
	/// </summary>
	public const Int32 GIFTSEND_ACK_REASON_NOT_DEFINED = 0x04;

	/// <summary>
	/// 寄送的proto和shopid無法對應
	/// </summary>
	public const Int32 GIFTSEND_ACK_PROTO_AND_SHOPID_NOT_MATCH = 0x05;

	/// <summary>
	/// 軟體數值錯誤
	/// </summary>
	public const Int32 GIFTSEND_ACK_DATA_INCORRECT = 0x06;

	/// <summary>
	/// 販售道具資訊錯誤
	/// </summary>
	public const Int32 GIFTSEND_ACK_SHOP_DATA_IS_WRONG = 0x07;

	/// <summary>
	/// 錢不夠，寄送者沒有足夠的錢贈送物品
	/// </summary>
	public const Int32 GIFTSEND_ACK_MONEY_IS_NOT_ENOUGH = 0x08;

	/// <summary>
	/// 由WEB販售的道具，Web序號所指定的UID不正確
	/// </summary>
	public const Int32 GIFTSEND_ACK_ASSIGNED_WEB_UID_NOT_CORRECT = 0x09;

	/// <summary>
	/// 由WEB販售的道具，檢查發現WEB序號UID早已經SEND OFF 或 NO USE
	/// </summary>
	public const Int32 GIFTSEND_ACK_WEB_UID_ALREADY_SENT_OFF = 0x0A;

	/// <summary>
	/// 接受禮物的朋友超過伺服器端設定的數量
	/// </summary>
	public const Int32 GIFTSEND_ACK_TOO_MANY_RECIPIENTS = 0x0B;

	/// <summary>
	/// 免費每日獎勵已經達到上限
	/// </summary>
	public const Int32 GIFTSEND_ACK_REACH_DAILY_LIMIT = 0x0C;

	/// <summary>
	/// 尚未達到指定的等級
	/// </summary>
	public const Int32 GIFTSEND_ACK_MAIN_LEVEL_NOT_ENOUGH = 0x0D;

	/// <summary>
	/// 檢查是否充足
	/// </summary>
	public const Int32 GIFTSEND_ACK_VERIFY_REASON_FAILED = 0x0E;

	/// <summary>
	/// 等待防沉迷回應
	/// </summary>
	public const Int32 GIFTSEND_ACK_COSTPRICE_WAIT_ADDPOINT_RESPONSE = 0x0F;

	/// <summary>
	/// 金額不足
	/// </summary>
	public const Int32 GIFTSEND_ACK_COSTPRICE_INSUFFICIENT_MONEY = 0x10;

	/// <summary>
	/// 無點數
	/// </summary>
	public const Int32 GIFTSEND_ACK_COSTPRICE_INSUFFICIENT_POINTS = 0x11;

	/// <summary>
	/// 不允許送禮登入方式
	/// </summary>
	public const Int32 GIFTSEND_ACK_LOGIN_WEB_TYPE_CANT_SEND_GIFT = 0x12;

	/// <summary>
	/// 3.0已經領取過，不可再次領取
	/// </summary>
	public const Int32 GIFTSEND_ACK_HAS_INVITED_RECOMMENDATION = 0x13;

	/// <summary>
	/// 推薦好友,已經是好友
	/// </summary>
	public const Int32 GIFTSEND_ACK_IS_FRIEND = 0x14;

	/// <summary>
	/// 送禮訊息的數值上限
	/// </summary>
	public const Int32 GIFTSEND_ACK_NUM = 0x15;

	#endregion

	#region Gift Type

	/// <summary>
	/// 無類別
	/// </summary>
	public const Int32 GIFT_TYPE_NONE = 0x00;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 Money的編號
	/// </summary>
	public const Int32 GIFT_TYPE_MONEY = 0x01;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 Scratch的Bingo類型
	/// </summary>
	public const Int32 GIFT_TYPE_SCRATCH = 0x02;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 itembox的道具編號
	/// </summary>
	public const Int32 GIFT_TYPE_ITEMCARD = 0x03;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 Monopoly的Bingo編號
	/// </summary>
	public const Int32 GIFT_TYPE_MONOPOLY = 0x04;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 MJBingo的Bingo類型
	/// </summary>
	public const Int32 GIFT_TYPE_MJBINGO = 0x05;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 XIANGQIMJ的Bingo類型
	/// </summary>
	public const Int32 GIFT_TYPE_XIANGQIMJ = 0x06;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 Resource
	/// </summary>
	public const Int32 GIFT_TYPE_RESOURCE = 0x07;

	/// <summary>
	/// 代表GIFT中，shopId 欄位為 魚機
	/// </summary>
	public const Int32 GIFT_TYPE_FISHHUNTER2 = 0x08;


	/// <summary>
	/// 結束的編號
	/// </summary>
	public const Int32 GIFT_TYPE_END = 0x09;
	#endregion

	#region Mail Flag
	//信件收取方式特殊表示
	/// <summary>
	/// 代表所有領取功能開啟
	/// </summary>
	public const int GIFT_MAIL_TYPE_FLAG_NONE = 0x0000;
	/// <summary>
	/// 代表一鍵領取功能關閉
	/// </summary>
	public const int GIFT_MAIL_TYPE_FLAG_ONECLICK = 0x0001;
	/// <summary>
	/// 代表單件領取功能關閉
	/// </summary>
	public const int GIFT_MAIL_TYPE_FLAG_RECEIVE = 0x0002;

	/// <summary>
	/// One past the highest valid combination of the two flag bits, so valid values are 0 to 3.
	/// </summary>
	public const int GIFT_MAIL_TYPE_FLAG_MAX = 0x0004;
	#endregion


	#endregion
	#region User Method

	/// <summary>
	/// 產生禮物時要傳送的訊息
	/// </summary>
	public static String getGiftRequestMessage(Int32 wReason, Int32 wProto, Int32 param, Int64 addMoney = 0)
	{
		//第一部份 對誰做什麼
		String sMessage = String.Empty;
		// The first part picks a localized template by reason. Sendback picks its own template
		// from param, the reason of the gift being returned.
		switch (wReason)
		{
			case GIFTSEND_REASON_DAILYGIFT://每日免費發送禮物 (IN/OUT)
				sMessage = cs_xml_data.getInstance.getStr(1408);
				break;
			case GIFTSEND_REASON_DAILYGIFT_V2://每日免費發送禮物 (IN/OUT)
				sMessage = cs_xml_data.getInstance.getStr(10877);
				break;
			case GIFTSEND_REASON_SENDBACK://回贈禮物
				sMessage = getGiftSendBackMessage(param);
				break;
			case GIFTSEND_REASON_BUY_AND_SEND://購買道具後寄送給好友 (OUT)
				sMessage = cs_xml_data.getInstance.getStr(1412);
				break;
			case GIFTSEND_REASON_ASK://索取道具
				sMessage = cs_xml_data.getInstance.getStr(10884);
				break;
			case GIFTSEND_REASON_SYSTEM_ASK://跳出廣告訊息時的索取
				sMessage = cs_xml_data.getInstance.getStr(5161);
				break;
			default:
				// Unknown reasons produce a readable placeholder instead of an empty message, so
				// the gap shows on screen.
				sMessage = "Message Not Defined !! Reason = " + wReason;
				break;
		}

		//第二部份 送什麼東西
		String sWhatToGift = String.Empty;

		cs_item_data_xml item_data = null;
		// The second part fills %gift. Money-type reasons format addMoney with thousands
		// separators, and item reasons use the item name looked up by wProto.
		switch (wReason)
		{
			case GIFTSEND_REASON_ASK:
			case GIFTSEND_REASON_DAILYGIFT_V2:
				// For example, an addMoney of 1234567 is shown with commas every three digits, as
				// 1,234,567.
				sWhatToGift = GMethod.conversionCashPoint(addMoney.ToString(), 3, ",");
				break;
			case GIFTSEND_REASON_DAILYGIFT:
			case GIFTSEND_REASON_BUY_AND_SEND:
			case GIFTSEND_REASON_SYSTEM_ASK:
				item_data = cs_xml_data.getInstance.getItemData(wProto);
				// A missing item leaves sWhatToGift empty, so %gift is replaced with nothing.
				if (item_data != null)
				{
					sWhatToGift = item_data.getName;
				}
				break;
			case GIFTSEND_REASON_SENDBACK:

				//回贈索取的金額專門處理
				if (param == GIFTSEND_REASON_ASK)
				{
					sWhatToGift = GMethod.conversionCashPoint(addMoney.ToString(), 3, ",");
					break;
				}

				item_data = cs_xml_data.getInstance.getItemData(wProto);
				if (item_data != null)
				{
					sWhatToGift = item_data.getName;
				}
				break;
			default:
				// This overwrites the first part's message as well. An unknown reason therefore
				// always ends as the placeholder text.
				sMessage = "Message Not Defined !! Reason = " + wReason;
				break;
		}

		// Replace runs even when sWhatToGift is empty, which removes the %gift marker from the
		// text.
		sMessage = sMessage.Replace("%gift", sWhatToGift);

		return sMessage;
	}

	/// <summary>
	/// 回贈禮物訊息
	/// </summary>
	private static String getGiftSendBackMessage(Int32 wFromReason)
	{
		String sMessage = String.Empty;
		switch (wFromReason)
		{
			case GIFTSEND_REASON_ASK:
				sMessage = cs_xml_data.getInstance.getStr(10883);//回贈贈送你%gift你的卡幣！
				break;
			default:
				sMessage = cs_xml_data.getInstance.getStr(1409);//回贈贈送你%gift東西！
				break;
		}
		return sMessage;
	}


	/// <summary>
	/// Daily, sendback and ask gifts are capped by the player's VIP level. Buy-and-send and system
	/// ask gifts allow one recipient.
	/// </summary>
	public static Int32 getGiftRequestMaxRecipients(Int32 wReason)
	{
		switch (wReason)
		{
			case GIFTSEND_REASON_DAILYGIFT:
			case GIFTSEND_REASON_DAILYGIFT_V2:
				return getMaxVipGiftSendAllowed();
			case GIFTSEND_REASON_SENDBACK:
				return getMaxVipGiftSendAllowed();
			case GIFTSEND_REASON_BUY_AND_SEND:
				return MAX_RECIPIENT_BUY_AND_SEND;
			case GIFTSEND_REASON_ASK:
				return getMaxVipGiftSendAllowed();
			case GIFTSEND_REASON_SYSTEM_ASK:
				return MAX_RECIPIENT_BUY_AND_SEND;
		}

		// Any other reason logs an error and allows zero recipients.
		Debug.LogError("MAX RECIPIENT is not defined!!");
		return 0;
	}

	/// <summary>
	/// Returns 0 when no VIP row exists, when the gift-count entry is empty, or when it fails to
	/// parse as an integer. Any of these blocks sending.
	/// </summary>
	public static Int32 getMaxVipGiftSendAllowed()
	{
		//增加VIP對結果寄發數量的影響
		Int32 vipLv = cs_player_self_data.getInstance.vip_level;

		cs_vip_factor_data_xml xmlData = cs_xml_data.getInstance.getVipData(vipLv);

		if (xmlData == null)
		{
			return 0;
		}

		String typeValue = xmlData.getDisplayStringFromType((UInt32)cs_vip_factor_data_xml.TYPE.TYPE_GIFTCOUNT);

		if (String.IsNullOrEmpty(typeValue))
		{
			return 0;
		}

		Int32 addGiftAmount = 0;
		Boolean isParseSucc = Int32.TryParse(typeValue, out addGiftAmount);
		if (isParseSucc)
		{
			return addGiftAmount;
		}

		return 0;
	}

	#endregion
}
