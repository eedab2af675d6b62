using System;

public static class FH2Event
{
	/// <summary>
	/// Event codes. 1–16 are server messages, 51–58 game notifications, 101–115 UI input, and
	/// 201–229 requests to the UI. Codes must stay unique, since listeners switch on the number.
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

	public const int TOUI_UPDATE_CARD = 206;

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
    /// Every listener receives every event and must filter by eventName itself.
    /// </summary>
    public delegate void EventHandler<TEventArgs>(int eventName, TEventArgs e);

	public static event EventHandler<System.EventArgs> AddEventListener;

	/// <summary>
	/// A no-op when no listener is attached. Listeners run synchronously in subscription order, and
	/// a throwing listener stops the rest.
	/// </summary>
	public static void DispatchEvent(int eventName, System.EventArgs data = null)
	{
		if (AddEventListener != null)
		{
			AddEventListener(eventName, data);
		}
	}
}
