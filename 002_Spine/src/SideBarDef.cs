/*
 * Side bar definitions: category and icon kinds, text ids held as strings, one button entry per
 * activity, and the list of setting buttons. SIDE_BAR_ACTIVITY_BUTTON_SET has 22 entries in the
 * order of the ActivityDef ids 0 to ACT_MARBLES, so entry 14 holds the boss icon for ACT_BOSS_WAR
 * and entry 21 holds the pinball icon for ACT_MARBLES. BUTTON_SETTING pairs a setting type with an
 * icon name and a number for each button shown.
 */
using System.Collections.Generic;

/// <summary>
/// 選單小按鈕定義
/// </summary>
class SideBarDef
{
    /// <summary>
    /// 類型為子選單
    /// </summary>
    public const int SIDE_CATEGORY_TYPE_MENU = 0;

    /// <summary>
    /// 類型為連結
    /// </summary>
    public const int SIDE_CATEGORY_TYPE_LINK = 1;

    /// <summary>
    /// 圖示_正常
    /// </summary>
    public const int SIDE_ICON_NORMAL = 0;

    /// <summary>
    /// 圖示_HOT
    /// </summary>
    public const int SIDE_ICON_HOT = 1;

    /// <summary>
    /// 設定標題
    /// </summary>
    public const string SETTING_TITLE = "44450";

    /// <summary>
    /// 活動折扣標題
    /// </summary>
    public const string DISCOUNT_TITLE = "44453";

    /// <summary>
    /// 44400 is the base of the activity button text ids: entry n from 1 upward uses 44400 + n, so
    /// entry 14 uses 44414.
    /// </summary>
    public const string MENU_BUTTON_NAME_ID = "44400";//Menu按鈕的名稱

    /// <summary>
    /// Entry 0 (ACT_NONE) and entry 9 (ACT_GAMBLEGODFIGHT) have an empty icon name. Entries match
    /// ids by position, so a new activity id needs its entry appended at the same index as its
    /// value.
    /// </summary>
    public static readonly List<SideBarButtonDataObject> SIDE_BAR_ACTIVITY_BUTTON_SET = new List<SideBarButtonDataObject>
    {
        new SideBarButtonDataObject(string.Empty, 0),
        new SideBarButtonDataObject("sidebaricon_chest", 44401),
        new SideBarButtonDataObject("sidebaricon_vip", 44402),
        new SideBarButtonDataObject("sidebaricon_fortunetree", 44403),
        new SideBarButtonDataObject("sidebaricon_event", 44404),
        new SideBarButtonDataObject("sidebaricon_bonuswheel", 44405),
        new SideBarButtonDataObject("sidebaricon_richtreasury", 44406),
        new SideBarButtonDataObject("sidebaricon_levelfunding", 44407),
        new SideBarButtonDataObject("sidebaricon_questionnaire", 44408),
        new SideBarButtonDataObject(string.Empty, 44409),
        new SideBarButtonDataObject("sidebaricon_accumulatedpurchases", 44410),
        new SideBarButtonDataObject("sidebaricon_chest", 44411),
        new SideBarButtonDataObject("sidebaricon_piggy", 44412),
        new SideBarButtonDataObject("sidebaricon_event", 44413),
        new SideBarButtonDataObject("sidebaricon_boss", 44414),
        new SideBarButtonDataObject("sidebaricon_oldplayerwheel", 44415),
        new SideBarButtonDataObject("sidebaricon_wheelcarnival", 44416),
        new SideBarButtonDataObject("sidebaricon_league", 44417),
        new SideBarButtonDataObject("sidebaricon_loginbonus", 44418),
        new SideBarButtonDataObject("sidebaricon_loginbonus", 44419),
        new SideBarButtonDataObject("sidebaricon_loginbonus", 44420),
        new SideBarButtonDataObject("sidebaricon_pinball", 44421),
    };

    /// <summary>
    /// 按鈕的類型
    /// </summary>
    public static readonly List<SideBarSettingObject> BUTTON_SETTING = new List<SideBarSettingObject>
    {
        new SideBarSettingObject(1, "pick_list_icon05", 763),
        new SideBarSettingObject(2, "pick_list_icon01", 720),
        new SideBarSettingObject(5, "pick_list_icon02", 721),
        new SideBarSettingObject(6, "pick_list_icon08", 726),
        new SideBarSettingObject(7, "pick_list_icon09", 727),
        new SideBarSettingObject(8, "pick_list_icon04", 722),
        new SideBarSettingObject(SIDE_SETTING_TYPE_LOGOUT, "pick_list_icon03", 725),
    };

    /// <summary>
    /// Setting types run 0 to 10. BUTTON_SETTING only has types 1, 2, 5, 6, 7, 8 and 10, so types
    /// 3, 4 and 9 get no button there. Its entries use literal numbers for all types except LOGOUT,
    /// so renumbering a type here does not update them. BUTTON_SETTING can name
    /// SIDE_SETTING_TYPE_LOGOUT before this declaration because a const is resolved at compile
    /// time.
    /// </summary>
    public const int SIDE_SETTING_TYPE_NULL = 0;
    /// <summary>
    /// FB綁定
    /// </summary>
    public const int SIDE_SETTING_TYPE_BINDFB = 1;
    /// <summary>
    /// 聯絡客服
    /// </summary>
    public const int SIDE_SETTING_TYPE_CONTACT = 2;
    /// <summary>
    /// 全螢幕
    /// </summary>
    public const int SIDE_SETTING_TYPE_FULL = 3;
    /// <summary>
    /// 玩家交流
    /// </summary>
    public const int SIDE_SETTING_TYPE_CHAT = 4;
    /// <summary>
    /// 評價我們
    /// </summary>
    public const int SIDE_SETTING_TYPE_RATEAPP = 5;
    /// <summary>
    /// 追蹤FB
    /// </summary>
    public const int SIDE_SETTING_TYPE_FANPAGE = 6;
    /// <summary>
    /// 市集
    /// </summary>
    public const int SIDE_SETTING_TYPE_ITEM = 7;
    /// <summary>
    /// 聲音設定
    /// </summary>
    public const int SIDE_SETTING_TYPE_SOUND = 8;
    /// <summary>
    /// UserID填入框
    /// </summary>
    public const int SIDE_SETTING_TYPE_USERID = 9;
    /// <summary>
    /// 登出
    /// </summary>
    public const int SIDE_SETTING_TYPE_LOGOUT = 10;
}
