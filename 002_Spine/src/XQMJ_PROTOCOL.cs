/// <summary>
/// Xiangqi mahjong sub-commands; the values are ProtocolXiangqiMJSend's for the same requests.
/// </summary>
public enum XQMJ_PROTOCOL
{
    GAMECMD_XIANGQIMJ_JOIN = ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_JOIN,
    GAMECMD_XIANGQIMJ_LEAVE = ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_LEAVE,
    GAMECMD_XIANGQIMJ_SPIN = ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_SPIN,
    GAMECMD_XIANGQIMJ_SPIN_FINISH = ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_FINISH_SPIN,
    GAMECMD_XIANGQIMJ_GET_STATE = ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_INFO,
    GAMECMD_XIANGQIMJ_BONUS_NEXT = ProtocolXiangqiMJSend.GAMECMD_XIANGQIMJ_NEXT_STATUS,
}
