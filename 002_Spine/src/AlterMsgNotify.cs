/// <summary>
/// AlterMessageSubject codes under the names of the free spin end messages.
/// </summary>
public enum AlterMsgNotify
{
	ALTER_AUTO_NEXTSTATE = AlterMessageSubject.NotifyKind_AutoNextState,
	ALTER_BTN_ENABLE = AlterMessageSubject.NotifyKind_SetButtonsActive,
	SET_COIN_EFFECT = AlterMessageSubject.NotifyKind_EmitCoin,
}
