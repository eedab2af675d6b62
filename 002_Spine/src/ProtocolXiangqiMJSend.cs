/// <summary>
/// Names the XIANGQIMJ command codes on the sending side. From INFO on they differ from
/// ProtocolXiangqiMJRecv, where FREE_TICKET takes 6, so INFO is 6 here but 7 there.
/// </summary>
public class ProtocolXiangqiMJSend
{
	public const int GAMECMD_XIANGQIMJ_ACTION = 1;              // 與JS的交互動作
    public const int GAMECMD_XIANGQIMJ_JOIN = 2;                // 遊戲初始化
	public const int GAMECMD_XIANGQIMJ_LEAVE = 3;               // 離開遊戲
	public const int GAMECMD_XIANGQIMJ_SPIN = 4;                // 觸發拉霸
	public const int GAMECMD_XIANGQIMJ_FINISH_SPIN = 5;         // 停輪cli
    public const int GAMECMD_XIANGQIMJ_INFO = 6 ;               // 詳細資料
    public const int GAMECMD_XIANGQIMJ_NEXT_STATUS = 7 ;               // 更新/進入 下一狀態
} // ProtocolXiangqiMJSend
