/// <summary>
/// Reply codes for the XiangqiMJ game. This class has no access modifier, so it is internal to its
/// assembly, unlike the other tables.
/// </summary>
class ProtocolXiangqiMJRecv
{
    
	/// <summary>
	/// The numbering starts at 1 and there is no zero entry.
	/// </summary>
	public const int GAMEPRT_XIANGQIMJ_REQUIRE = 1;         // 需求資料Response
    public const int GAMEPRT_XIANGQIMJ_JOIN = 2;            // 進入遊戲
	public const int GAMEPRT_XIANGQIMJ_LEAVE = 3;           // 離開遊戲
	public const int GAMEPRT_XIANGQIMJ_SPIN = 4;            // 拉霸轉動
	public const int GAMEPRT_XIANGQIMJ_FINISH_SPIN = 5;     // 停輪
    public const int GAMEPRT_XIANGQIMJ_FREE_TICKET = 6;     // free ticket
    public const int GAMEPRT_XIANGQIMJ_INFO = 7;     // 詳細資料
    public const int GAMEPRT_XIANGQIMJ_NEXT_STATUS = 8;     // 更新/進入 下一狀態
} // ProtocolXiangqiMJRecv
