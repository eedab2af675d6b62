/// <summary>
/// Message ids of cs_game_control (cs_g_message_manager.addMessage).
/// </summary>
public enum MessageStatus
{
	TB_OTHER = MessageId.NoCoinsLottery,           // no free seat, yes only
	SLOT_FREESPIN_JP = MessageId.FreeSpinEnd,      // free spins left, win
	SLOT_BONUSGAMEEND = MessageId.FreeSpinAutoEnd, // spin times, income
}
