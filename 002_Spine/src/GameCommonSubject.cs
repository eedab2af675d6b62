/// <summary>
/// PlayInfoSubject and CommonSubject codes under the names of the top bar.
/// </summary>
public enum GameCommonSubject
{
	/// <summary>
	/// Members from SET_LEVEL through ITEMCARD_STATE_ACTIVE take PlayInfoSubject codes and the rest
	/// take CommonSubject codes, so each is meaningful only on its own subject.
	/// </summary>
	SET_LEVEL = PlayInfoSubject.NotifyKind_SetMainLevel,
	SET_MONEY = PlayInfoSubject.NotifyKind_SetMoney,
	ADDITEM_MONEY = PlayInfoSubject.NotifyKind_AddMoney,
	SET_JP = PlayInfoSubject.NotifyKind_SetJackpot,
	SET_LOT_JP = PlayInfoSubject.NotifyKind_SetLotJackpot,
	GET_BINGO_EXP_IN_BINGO_GAME = PlayInfoSubject.NotifyKind_SetBingoExp,
	ITEMCARD_STATE_ACTIVE = PlayInfoSubject.NotifyKind_SetItemCardEffect,
	PURCHASE_LUCKYCLOCK = CommonSubject.NotifyKind_SetLuckyPayTime,
	PURCHASE_FIRSTCLOCK = CommonSubject.NotifyKind_SetFirstPayTime,
	/// <summary>
	/// PAYSHARE has the same value as NotifyCode.PROTOCOL_SHARE_CONFIRM.
	/// </summary>
	PAYSHARE = CommonSubject.NotifyKind_ShareCoin,
	COINBANK_SHOW = CommonSubject.NotifyKind_ShowCoinBankIcon,
	COINBANK_HIDE = CommonSubject.NotifyKind_HideCoinBankIcon,
	GO_LOBBY = CommonSubject.NotifyKind_BackToLobby,
}
