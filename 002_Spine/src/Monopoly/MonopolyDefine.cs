using System.Collections.Generic;
using UnityEngine;

namespace Monopoly
{
	/// <summary>
	/// Numbers, colours and sprite names of the monopoly table. Seats run 0..SERVER_PLAYERS-1; a
	/// seat's turn order (0 first, 1 second) picks its colour; order -1 is "nobody" (an unowned
	/// property).
	/// </summary>
	public static class MonopolyDefine
	{
		/// <summary>Players of the table; the game start sets the real count (1..4).</summary>
		public static int SERVER_PLAYERS = 4;
		/// <summary>Squares around the board.</summary>
		public const int MAP_SIZE = 24;
		public const int SEAT_ID_INVALID = -1;

		/// <summary>Turn order of each seat until the game start says otherwise (shared, not copied).</summary>
		public static int[] DEFAULT_ORDER = new int[] { 0, 1, 2, 3 };

		/// <summary>Seconds between two automatic replies; 0 while the instant mode is on.</summary>
		public static double TEMPO = 0.8;

		/// <summary>Where hidden panels are parked.</summary>
		public static readonly Vector3 FAR_AWAY = new Vector3(0f, -10000f, 0f);
		public static readonly Vector3 RESULT_LAYOUT = Vector3.zero;

		/// <summary>Token moves: the host (seat 0) and the guests, each step and the last one.</summary>
		public const int HostEaseType = (int)Holoville.HOTween.EaseType.EaseOutQuad;
		public const int HostFinalEaseType = (int)Holoville.HOTween.EaseType.EaseOutBack;
		public const int GuestEaseType = (int)Holoville.HOTween.EaseType.EaseOutQuad;
		public const int GuestFinalEaseType = (int)Holoville.HOTween.EaseType.EaseOutBack;

		public static readonly Color[] InfoTextColorByOrder = new Color[] { new Color(1f, 0.36f, 0.36f), new Color(0.78f, 0.5f, 1f), Color.white, Color.white };
		public static readonly Color[] PlayerColorByOrder = new Color[] { new Color(1f, 0.2f, 0.2f), new Color(0.6f, 0.3f, 1f) };
		/// <summary>The same colours as NGUI colour codes.</summary>
		public static readonly string[] PlayerColorByOrderS = new string[] { "ff3333", "9a4dff" };
		public static readonly string[] PlayerSpriteByOrder = new string[] { "playerhead_red", "playerhead_purple" };
		public static readonly string[] order2BGSprite = new string[] { "bg_red", "bg_purple" };
		public static readonly Dictionary<int, string> OwnershipNameByOrder = new Dictionary<int, string>() { { -1, "land_none" }, { 0, "land_red" }, { 1, "land_purple" } };
		public static readonly Dictionary<int, string> OwnershipIslandNameByOrder = new Dictionary<int, string>() { { -1, "island_none" }, { 0, "island_red" }, { 1, "island_purple" } };

		// card acts (MNPLCard.Act) and select types (MNPLCard.SelectType)
		public const int CardAct_AreaObj = 1;
		public const int CardAct_SelectMap = 2;
		public const int CardAct_SelectOpponent = 3;
		public const int CardAct_ExitFee = 4;
		public const int CardAct_AreaMoveOthers = 5;
		public const int CardAct_Explode = 6;
		public const int CardAct_MoneyBackAll = 7;
		public const int CardAct_MoneyBackP2P = 8;
		public const int CardSelectType_Demolish = 1;

		// shield notices
		public const int ShieldAct_GetBarrier = 1;
		public const int ShieldAct_LoseShield = 2;

		// MonopolySubject notify kinds of the map
		public const int NotifyKind_RendderMap = 3000;
		public const int NotifyKind_Property = 3001;
		public const int NotifyKind_Round = 3002;
		public const int NotifyKind_Pick = 3003;
		public const int NotifyKind_Move = 3004;
		public const int NotifyKind_Card = 3005;
		public const int NotifyKind_Play_Buff = 3006;
		public const int NotifyKind_Move_Others = 3007;
		public const int NotifyKind_Explode = 3008;
		public const int NotifyKind_Out_Fee = 3009;
		public const int NotifyKind_TollEffect = 3010;
		public const int NotifyKind_Ghost = 3011;
		public const int NotifyKind_Boom = 3012;
		public const int NotifyKind_RenderHome = 3013;
		public const int NotifyKind_Shield = 3014;
		public const int NotifyKind_SetProfileImage = 3015;
		public const int NotifyKind_RenderLatecomers = 3016;
		public const int NotifyKind_Move_end = 3017;
		public const int NotifyKind_HammerHit = 3018;
		public const int NotifyKind_CloseBlackOverlay = 3019;
		public const int NotifyKind_Draw_order = 3020;
		public const int NotifyKind_OwnershipOut = 3021;
		public const int NotifyKind_Reroll = 3022;
		public const int NotifyKind_PropertyComplete = 3023;
		public const int NotifyKind_Ownership = 3024;

		/// <summary>"up" for the seat shown at the top of the info panel (the one after the player's).</summary>
		public static string GetInfoSpriteNamePostfix(int seatID, int mySeatID)
		{
			int seats = Mathf.Max(1, SERVER_PLAYERS);
			int relative = ((seatID - Mathf.Max(0, mySeatID)) % seats + seats) % seats;
			return relative == 1 ? "up" : string.Empty;
		}

		/// <summary>The NGUI colour code that starts a text in the colour of the order.</summary>
		public static string GetCardTextBBColorByOrder(int order)
		{
			return (order >= 0 && order < PlayerColorByOrderS.Length) ? "[" + PlayerColorByOrderS[order] + "]" : "[ffffff]";
		}

		public static string GetCardMiniIcon(int miniIcon)
		{
			return "card_icon_" + miniIcon;
		}

		public static string GetCardFunctionSpriteName(int funcCatagory)
		{
			return "card_func_" + funcCatagory;
		}

		/// <summary>
		/// Plays the sound except in round 0, while the board is being set up.
		/// </summary>
		public static void PlayEffectSoundExcludeInit(int round, string sound, bool loop)
		{
			if (round > 0)
				cs_main.getInstance.getCsAudioM.playEffectSound(sound, loop);
		}
	}
}
