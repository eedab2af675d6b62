/// <summary>
/// Message ids whose box the nine-square auto spin closes.
/// </summary>
public enum MsgID
{
	WND_TYPE_MSG_FREESPIN = MessageId.FreeSpinAutoEnd,
	WND_TYPE_MSG_BONUS_WIN = MessageId.FeverUp,
	WND_TYPE_MSG_FREESPIN_END = MessageId.FreeSpinEnd,
	WND_TYPE_MSG_ENTER_BONUSGAME = 126,
	WND_TYPE_MSG_BONUSGAME_SCORE = 127,
	WND_TYPE_MSG_TOURNAMENTCONTROL3 = 128,
}
