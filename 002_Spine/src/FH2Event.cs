/*
 * Defines integer event ids and one static multicast event that carries them with a payload. Raw
 * ids fall in bands by prefix: S2C_ from 1 to 16, the game notifications from 51 to 58, UI_NOTIFY_
 * from 101 to 115, TOUI_ from 201 to 229. Listeners subscribe a handler taking the id and an
 * EventArgs payload, switch on the id, and cast the payload to the type that event carries, as
 * FH2CardBag does for TOUI_CHIP_MERGE.
 */
using System;

public static class FH2Event
{
    // Event names of FH2Main and FH2Menu: the server, game and UI events below under other names; the rest from 401.
    public const int AccelerateEnd = UI_NOTIFY_SPEED_END;
    /// <summary>
    /// Ids of their own run from 401 to 423 with no gaps, so a new one would take 424.
    /// </summary>
    public const int AccelerateShootEnd = 401;
    public const int AddWeaponTotalBet = 402;
    public const int BombOnpPrsess = NOTIFY_BOMB_KILL_FISHS;
    /// <summary>
    /// CLOSE_USE_CARG_BTN and OPEN_USE_CARD_BTN equal 214 and 215, the item use lock and unlock
    /// pair.
    /// </summary>
    public const int CLOSE_USE_CARG_BTN = TOUI_LOCK_ITEM_USE;
    public const int ChangeLockFishTarget = 403;
    public const int ChangeScene = S2C_SCENE;
    public const int CreatDiamond = 404;
    public const int CreatGoldData = 405;
    public const int CreateGachaGift = 406;
    public const int DrillEnd = NOTIFY_DRILL_END;
    public const int ElectricDrillRangeResult = 407;
    public const int EquipWeaponEnd = UI_NOTIFY_WEAPON_END;
    public const int EraseFish = S2C_ERASE_FISH;
    public const int FishRecycle = NOTIFY_FISH_RECYCLE;
    public const int FortEquip = S2C_FORT_EQUIP;
    public const int GACHA_MASK_CLOSE = TOUI_GACHA_MASK_CLOSE;
    public const int HIDE_KEEP_KILL = TOUI_COMBO_END;
    public const int HIDE_WEAPON_FORT = 408;
    public const int Hide_WHEEL = 409;
    public const int INIT_COMPLETE = 410;
    public const int KillFish = S2C_KILL_FISH;
    public const int KingShow = 411;
    public const int KingShowMapCannonEnd = UI_NOTIFY_MAPCANNON_END;
    public const int LaserOnpPrsess = NOTIFY_LASER_KILL_FISHS;
    public const int MarqueeMessage = 412;
    public const int NOITFY_KILL_LOCK_MONSTER = 413;
    public const int NOTIFY_AROUND_SEAT = 414;
    public const int NOTIFY_ASK_GACHA_DATA = TOUI_UPDATE_GACHA;
    /// <summary>
    /// Same id on which FH2CardBag rebuilds its slot lists.
    /// </summary>
    public const int NOTIFY_CARD_COUNT = TOUI_UPDATE_CARD;
    public const int NOTIFY_CARD_NEW = TOUI_CARDBAG_REDDOT;
    public const int NOTIFY_FISH_SHOOT = 415;
    public const int NOTIFY_GACHA_NEW = TOUI_GACHA_REDDOT;
    public const int NOTIFY_ITEM_LINE = TOUI_SHOW_ITEM_LINE;
    public const int NOTIFY_KEEP_KILL_WIN = TOUI_COMBO_UPDATE;
    public const int NOTIFY_KILL_PEARL = TOUI_GET_PEARL;
    public const int NOTIFY_KILL_WIN = TOUI_SHOW_FISH_DEAD;
    public const int NOTIFY_LEAVE_SEAT = 416;
    public const int NOTIFY_LOCK_FISH = TOUI_SHOW_LOCKICON;
    public const int NOTIFY_PLAY_GACHA_RESULT = TOUI_SHOW_GACHA_REWARD;
    public const int NOTIFY_SHOW_BOSS_PREVIEW = TOUI_SHOW_BOSS_PREVIEW;
    public const int NOTIFY_SHOW_FORT_STORE = TOUI_SHOW_FORT_STORE;
    public const int NOTIFY_TREASURE_CHEST = TOUI_SHOW_TREASURE;
    public const int NOTIFY_USE_CARD_ITEM = 417;
    public const int NOTIFY_WEAPON_CHOOSE = TOUI_SHOW_UPDATE_FORT;
    public const int NOTIFY_WEAPON_KILL_ALL = TOUI_WEAPON_END;
    public const int NOTIFY_WEAPON_START = TOUI_USE_WEAPON;
    public const int NOTIFY_WHEEL = TOUI_SHOW_WHEEL;
    public const int NOTIIFY_UPDATE_FORT_STORE = TOUI_UPDATE_FORT_STORE;
    public const int OPEN_AUTO_WEAPON_BTN = 418;
    public const int OPEN_USE_CARD_BTN = TOUI_UNLOCK_ITEM_USE;
    public const int OPEN_WEAPON_SHOOT = TOUI_SHOW_MAPCANNON_BTN;
    public const int PLAYER_SHOOT = UI_NOTIFY_SHOOTING;
    public const int PlaySlow = NOTIFY_PLAY_SLOW;
    /// <summary>
    /// RULE_SHOW and ShowPaytable both equal UI_NOTIFY_OPEN_PAYTABLE (114), and SIDEBAR_SHOW and
    /// SideBarOpen both equal 113; a switch cannot use two names with one value as separate case
    /// labels, as that does not compile.
    /// </summary>
    public const int RULE_SHOW = UI_NOTIFY_OPEN_PAYTABLE;
    public const int RangeShootMapCannonEnd = 419;
    public const int S2CFreeze = S2C_FREEZE;
    public const int S2CGameStart = S2C_GAME_START;
    public const int S2CRangeShoot = S2C_RANGE_SHOOT;
    public const int S2CUseWeapon = S2C_WEAPON;
    public const int SC_ASK_CHECK_MONEY = 420;
    public const int SHOW_BIG_WIN = TOUI_SHOW_BIGWIN;
    public const int SHOW_MEGA_WIN = TOUI_SHOW_MEGAWIN;
    public const int SIDEBAR_SHOW = UI_NOTIFY_OPEN_SIDE_BAR;
    public const int ShootStart = S2C_SHOOT;
    public const int ShowPaytable = UI_NOTIFY_OPEN_PAYTABLE;
    public const int ShowYellowEffect = 421;
    public const int SideBarOpen = UI_NOTIFY_OPEN_SIDE_BAR;
    public const int TO_HIDE_LOCK_DYNAMIC_OBJ = TOUI_HIDE_LOCKICON;
    public const int TransMarqueeMessage = 422;
    public const int UPDATA_GEMSTORE_TIME = 423;
    public const int UseCard = S2C_CARD_NOTIFY;
    public const int seatOccupy = S2C_NOTIFY_OTHER_PLAYER_SIT;
    public const int seatRelease = S2C_NOTIFY_OTHER_PLAYER_STAND_UP;

	/// <summary>
	/// Server ids are numbered 1 to 16 with no gaps.
	/// </summary>
	public const int S2C_SHOOT = 1;

	public const int S2C_SCENE = 2;

	public const int S2C_KILL_FISH = 3;
	
	public const int S2C_NOTIFY_OTHER_PLAYER_SIT = 4;

	public const int S2C_NOTIFY_OTHER_PLAYER_STAND_UP = 5;

	/// <summary>
	/// 收到信用卡狀態更新
	/// </summary>
	public const int S2C_CARD_NOTIFY = 6;

	public const int S2C_SYNCTIME = 7;

	public const int S2C_WEAPON = 8;

    public const int S2C_RANGE_SHOOT = 9;

    public const int S2C_FREEZE = 10;

    /// <summary>
    /// server通知結果且取消武器效果
    /// </summary>
    public const int S2C_CANCEL_WEAPON_RESLUT = 11;

    /// <summary>
    /// 清除畫面上所有魚
    /// </summary>
    public const int S2C_ERASE_FISH = 12;

    public const int S2C_FORT_EQUIP = 13;

    public const int S2C_GAME_START = 14;

    public const int S2C_KILL_FISHS = 15;

    /// <summary>
    /// 通知更新珍珠庫存
    /// </summary>
    public const int S2C_PEARL_UPDATES = 16;
    /// <summary>
    /// 魚消失
    /// </summary>
    public const int NOTIFY_FISH_RECYCLE = 51;

	/// <summary>
	/// 子彈碰到魚
	/// </summary>
	public const int BULLET_HIT_FISH = 52;

	/// <summary>
	/// 改變目標
	/// </summary>
	public const int LOCK_TO_NEW_TARGET = 53;

    /// <summary>
    /// 用雷射槍打死魚群
    /// </summary>
    public const int NOTIFY_LASER_KILL_FISHS = 54;

    /// <summary>
    /// FireBlast結束
    /// </summary>
    public const int NOTIFY_FIRE_BLAST_END = 55;

    /// <summary>
    /// 用炸彈殺死魚
    /// </summary>
    public const int NOTIFY_BOMB_KILL_FISHS = 56;

    /// <summary>
    /// 通知魚變慢
    /// </summary>
    public const int NOTIFY_PLAY_SLOW = 57;

    /// <summary>
    /// 通知鑽頭結束
    /// </summary>
    public const int NOTIFY_DRILL_END = 58;

    /// <summary>
    /// In this band 102, 104, 105 and 106 have no constant in this class.
    /// </summary>
    public const int UI_NOTIFY_SHOOTING = 101;

	public const int UI_NOTIFY_AUTO = 103;

    public const int UI_NOTIFY_LOCK_END = 107;

	public const int UI_NOTIFY_LASER_SHOOT = 108;

	public const int UI_NOTIFY_WEAPON_END = 109;

	public const int UI_NOTIFY_SPEED_END = 110;

	public const int UI_NOTIFY_CHANGE_BET = 111;

    public const int UI_NOTIFY_WHEEL_END = 112;

    /// <summary>
    /// 開關側邊UI
    /// </summary>
    public const int UI_NOTIFY_OPEN_SIDE_BAR = 113;

    public const int UI_NOTIFY_OPEN_PAYTABLE = 114;

    public const int UI_NOTIFY_MAPCANNON_END = 115;

    /// <summary>
    /// 魚被殺死表演
    /// </summary>
    public const int TOUI_SHOW_FISH_DEAD = 201;

	/// <summary>
	/// 顯示鎖定ICON
	/// </summary>
	public const int TOUI_SHOW_LOCKICON = 202;

	/// <summary>
	/// 顯示一般道具拿到時的表演
	/// </summary>
	public const int TOUI_SHOW_ITEM_LINE = 203;

	public const int TOUI_USE_WEAPON = 204;

	/// <summary>
	/// 武器到時
	/// </summary>
	public const int TOUI_WEAPON_END = 205;

	/// <summary>
	/// FH2CardBag rebuilds all card slots on this id and reads no payload.
	/// </summary>
	public const int TOUI_UPDATE_CARD = 206;

    /// <summary>
    /// The payload must be FH2EventStruct.ChiipMergeData, since FH2CardBag casts to it and opens
    /// the merge dialog. No constant in this class has the value 207.
    /// </summary>
    public const int TOUI_CHIP_MERGE = 208;

    public const int TOUI_SHOW_FORT_STORE = 209;

    public const int TOUI_SHOW_TREASURE = 210;

    public const int TOUI_SHOW_BOSS_PREVIEW = 211;

    public const int TOUI_SHOW_WHEEL = 212;

    public const int TOUI_SHOW_UPDATE_FORT = 213;

    /// <summary>
    /// 鎖定道具使用，UI增豪邁的表演
    /// </summary>
    public const int TOUI_LOCK_ITEM_USE = 214;

    public const int TOUI_UNLOCK_ITEM_USE = 215;

    public const int TOUI_UPDATE_FORT_STORE = 216;

    /// <summary>
    /// 更新gacha狀態
    /// </summary>
    public const int TOUI_UPDATE_GACHA = 217;
    /// <summary>
    /// 顯示gacha內容
    /// </summary>
    public const int TOUI_SHOW_GACHA_REWARD = 218;

    /// <summary>
    /// 關閉auto
    /// </summary>
    public const int TOUI_CLOSE_AUTO = 219;

    public const int TOUI_GET_PEARL = 220;
    /// <summary>
    /// GachaMask可以關閉
    /// </summary>
    public const int TOUI_GACHA_MASK_CLOSE = 221;    
    
    public const int TOUI_SHOW_MAPCANNON_BTN = 222;

    public const int TOUI_HIDE_LOCKICON = 223;

    public const int TOUI_SHOW_BIGWIN = 224;
    public const int TOUI_SHOW_MEGAWIN = 225;

    public const int TOUI_GACHA_REDDOT = 226;

    public const int TOUI_CARDBAG_REDDOT = 227;

    public const int TOUI_COMBO_UPDATE = 228;

    public const int TOUI_COMBO_END = 229;

    /// <summary>
    /// Event signature with the int id first and the payload second; inside this class this nested
    /// delegate, not System.EventHandler&lt;T&gt;, is the type of AddEventListener.
    /// </summary>
    public delegate void EventHandler<TEventArgs>(int eventName, TEventArgs e);

	/// <summary>
	/// Static, so subscribers stay registered until they remove themselves with -=, as
	/// FH2CardBag.Destroy does; adding the same handler twice makes it run twice per dispatch.
	/// </summary>
	public static event EventHandler<System.EventArgs> AddEventListener;

	/// <summary>
	/// Calls each subscriber synchronously in subscription order with the same id and payload,
	/// which defaults to null; the null check skips the call when nothing is subscribed, where
	/// invoking would throw NullReferenceException. An exception in one handler stops the handlers
	/// after it.
	/// </summary>
	public static void DispatchEvent(int eventName, System.EventArgs data = null)
	{
		if (AddEventListener != null)
		{
			AddEventListener(eventName, data);
		}
	}
}
