/// <summary>
/// Window order given to setOrder/SetOrder: the panel depth becomes -order, so a larger order lies further back.
/// Steps of 10 leave room for the callers' +1/-1 adjustments.
/// </summary>
public class DefNguiOrder
{
	/// <summary>
	/// BASE at 900 lies furthest back. For example, SLOT_MENU 800 gets depth -800 and TOP_BAR 690
	/// gets -690, so the top bar draws over the slot menu, and GM_TOOL at 10 draws over everything.
	/// </summary>
	public const int BASE = 900;
	public const int MONOPOLY_BG = 880;
	public const int MONOPOLY_MAP = 870;
	public const int MONOPOLY_CORE = 860;
	public const int MONOPOLY_INFOS = 850;
	public const int MONOPOLY_UI = 840;
	public const int ROULETTE_OTHER_MENU = 810;
	/// <summary>
	/// Windows that share a value, such as the 810 and 800 groups, get equal depths, so these
	/// numbers give them no order among themselves.
	/// </summary>
	public const int MARIO2_OTHER_MENU = 810;
	public const int MARIO3_OTHER_MENU = 810;
	public const int SLOT_MENU = 800;
	public const int CLASSIC_MENU = 800;
	public const int ARTHUR_SLOT_MENU = 800;
	public const int LUCKYBUDDHA_SLOT_MENU = 800;
	public const int MARIO_MENU = 800;
	public const int MARIO3_MENU = 800;
	public const int NINESQUARE_MENU = 800;
	public const int NINESQUARE_FEVERGET = 790;
	public const int LOTTERY_DRAWING_SHOW = 780;
	public const int SLOT_NEWS = 770;
	public const int TOURNAMENT_INGAME = 760;
	public const int UNIONSBATTLE_INGAME = 760;
	public const int BONUS_GAME_INFO = 750;
	public const int GAMBLE = 720;
	public const int BOTTOM_BAR = 700;
	public const int TOP_BAR = 690;
	public const int BINGO_TOP_BAR = 690;
	public const int LOTTERY_TOP_BAR = 690;
	public const int SIDE_BAR = 680;
	public const int CHATROOM = 670;
	public const int NEWS = 660;
	public const int TOURNAMENT_MENU = 600;
	public const int FRIENDS_MENU = 590;
	public const int PLAYER_INFO = 580;
	public const int RANK = 570;
	/// <summary>
	/// RANK_REWARD at 565 breaks the steps of 10; a +1 or -1 on RANK (570) or DAY_RANK (560) still
	/// does not reach it.
	/// </summary>
	public const int RANK_REWARD = 565;
	public const int DAY_RANK = 560;
	public const int VIP = 550;
	public const int DAILYQUEST = 540;
	public const int DAILY_PURCHASE = 530;
	public const int MONTHLY_CARD = 520;
	public const int ACTIVITY = 500;
	/// <summary>
	/// UNIONSBATTLE_INFO at 495 sits halfway between ACTIVITY 500 and UNIONSBATTLE_RANK 490.
	/// </summary>
	public const int UNIONSBATTLE_INFO = 495;
	public const int UNIONSBATTLE_RANK = 490;
	public const int WHEEL = 480;
	public const int LOGIN_BONUS = 470;
	public const int DAY_REWARD = 460;
	public const int MARBLES = 450;
	public const int MARBLES_INFO = 440;
	public const int MARBLES_REWARD = 430;
	public const int IN_APP_PURCHASE = 400;
	public const int PAYTABLE = 380;
	public const int BIND = 360;
	public const int WEB_VIEW = 350;
	public const int AD = 340;
	public const int NOTICE = 330;
	public const int LOGO = 320;
	public const int LOGIN_MENU = 300;
	public const int LOGIN_UI = 290;
	public const int MESSAGE = 200;
	public const int OBTAIN = 190;
	public const int LOAD_PAGE = 100;
	public const int EMPTY_LOAD = 90;
	public const int DOWNLOAD_MASK = 80;
	/// <summary>
	/// Only GM_TOOL lies in front of the connection delay window.
	/// </summary>
	public const int CONNECTION_DELAY = 50;
	public const int GM_TOOL = 10;
}
