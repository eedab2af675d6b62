/// <summary>
/// Lobby table channel. 1008, 1014 and 1020 to 1029 are unused, and three different kinds carry the
/// same "通知 Jp" description.
/// </summary>
public class LobbyTableSubject : Subject 
{
    // Codes of the select-table and quest screens (new codes from 4300).
    public const int DOWNLOAD_TO_START_GAME = 4322;
    public class ACTION
    {
        public const int TABLE_HTTP_CLOSE = 4323;
    }
    public class EventType
    {
        public const int MESSAGE_1500 = 1500;
        public const int MESSAGE_1502 = 1502;
        public const int HIDE_MISSION_UI = 4324;
        public const int OPEN_SLOT_UI = LobbyTableSubject.NotifyKind_Slot;
    }
    public class Msg
    {
        // The older select-table screen's names for these kinds (its renamed copy uses the numbers).
        public const int changeProgressBar = LobbyTableSubject.NotifyKind_Progress;
        public const int setUnlockLevel = LobbyTableSubject.NotifyKind_SetLuck;
        public const int changeButtonPics = LobbyTableSubject.NotifyKind_DownloadFailed;
        public const int vipLobbyShow = 1008;
        public const int vipLobbyOver = LobbyTableSubject.NotifyKind_SetTableVisible;
        public const int showCoinNeeds = LobbyTableSubject.NotifyKind_SetTableComingSoon;
        public const int showMainLobby = LobbyTableSubject.NotifyKind_GoLobby2;
        public const int showSlotsSelf = LobbyTableSubject.NotifyKind_BackLobby1;
        public const int showSlotsCircleSelf = LobbyTableSubject.NotifyKind_LotteryInfo;
        public const int showBingoLobby = LobbyTableSubject.NotifyKind_BingoInfo;
        public const int showSlotsSelfLight = LobbyTableSubject.NotifyKind_Slot;
        public const int showSlotsCircleSelfLight = 1014;
        public const int showLotteryExitFromGame = LobbyTableSubject.NotifyKind_GoLobbyMnpl;
        public const int changeMonopolyPrice = LobbyTableSubject.NotifyKind_MonopolyJP;
    }

	//通知種類（グループ内で重複しないように定義する事）

	// @desc プログレスバーの表示を通知
	public const int NotifyKind_Progress = 1000;
	
	/// <summary>
	/// DownloadFailed has no description of its own.
	/// </summary>
	public const int NotifyKind_DownloadFailed		= 1001;
	
	// @desc 幸運値設定を通知
	public const int NotifyKind_SetLuck				= 1002;
	
	// @desc 台表示切り替えを通知
	public const int NotifyKind_SetTableVisible		= 1003;
	
	// @desc 台開発予定セットを通知
	public const int NotifyKind_SetTableComingSoon	= 1004;
	
	// @desc スペシャルテーブルのON/OFFを通知
	public const int NotifyKind_SetSTActive			= 1005;
	
	// @desc レアレベルテーブルに行く事を通知
	public const int NotifyKind_GoLobby2			= 1006;
	
	// @desc 通常テーブルに戻る事を通知
	public const int NotifyKind_BackLobby1			= 1007;

	// @desc くじ情報を表示する事を通知
	public const int NotifyKind_LotteryInfo = 1009;

	// @desc ビンゴ情報を表示する事を通知
	public const int NotifyKind_BingoInfo = 1010;

	// @desc BingoLobby情報を表示する事を通知
	public const int NotifyKind_BingoLobbyInfo = 1011;

	// @desc 移動トーナメントロビー
	public const int NotifyKind_GoTournamentLobby	= 1012;

	// @desc 開啟 Slot Game
	public const int NotifyKind_Slot                = 1013;


	// @desc 移動 普通遊戲區
	public const int NotifyKind_GoLobbyMnpl = 1015;

	// @desc 通知 Jp
	public const int NotifyKind_MonopolyJP = 1016;

	// @desc 設定 我的最愛
	public const int NotifyKind_SetFavorite         = 1017;

	// @desc 通知 Jp
	public const int NotifyKind_MachineJP         = 1018;

	// @desc 通知 Jp
	public const int NotifyKind_FishHunterJP         = 1019;

    // @desc 開啟其他子遊戲區
    public const int NotifyKind_GoOtherGame = 1030;

	// @desc 設定刮刮樂訊息
	public const int NotifyKind_ScratchInfo = 1031;

	// @desc 设定slot活动轮盘訊息
	public const int NotifyKind_SetSlotEvent = 1032;

	// @desc 移動 hunter 2 lobby
	public const int NotifyKind_GoLobbyFH2 = 1033;

	/// <summary>
	/// CloseActive is the last kind and has no description.
	/// </summary>
	public const int NotifyKind_CloseActive = 1034;

	public LobbyTableSubject() : base( "LobbyTableSubject"){ }

	/// <summary>
	/// A single shared instance, created lazily.
	/// </summary>
	public static LobbyTableSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		// LOBBY_TABLE routes these kinds.
		return SubjectKind.LOBBY_TABLE;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly LobbyTableSubject instance = new LobbyTableSubject();
	}
}
