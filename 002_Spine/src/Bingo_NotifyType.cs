/// <summary>
/// Bingo server notices as GameStateSubject codes (the entering notice goes to LobbyTableSubject).
/// </summary>
public class Bingo_NotifyType
{
	/// <summary>
	/// Each constant is a compile-time copy of the subject's value, so code using these ids picks
	/// up a changed subject value only when it is rebuilt.
	/// </summary>
	public const int S2C_Bingo_Info = GameStateSubject.NotifyKind_BingoInfo;
	/// <summary>
	/// The lobby update data still goes through GameStateSubject, unlike the enter-scene notice at
	/// the end of the class.
	/// </summary>
	public const int S2C_Bingo_Info_Lobby = GameStateSubject.NotifyKind_BingoLobbyUpdateData;
	public const int S2C_Bingo_Buy = GameStateSubject.NotifyKind_BingoBuy;
	public const int S2C_Bingo_GetNewCard = GameStateSubject.NotifyKind_BingoGetCard;
	public const int S2C_Bingo_NumberCall = GameStateSubject.NotifyKind_BingoGetBingoNumber;
	public const int S2C_Bingo_Information_After_Hit = GameStateSubject.NotifyKind_BingoGetHitBingoResponce;
	public const int S2C_Bingo_PlayerRank = GameStateSubject.NotifyKind_BingoGetBingoPlayerRank;
	public const int S2C_Bingo_RoundResult = GameStateSubject.NotifyKind_BingoGetBingoResult;
	public const int S2C_Bingo_SlotSpin = GameStateSubject.NotifyKind_BingoJpSlotSpin;
	public const int S2C_Bingo_AllItemInfo = GameStateSubject.NotifyKind_BingoGetItemList;
	public const int S2C_Bingo_BuyItem = GameStateSubject.NotifyKind_BingoGetItemPackage;
	public const int S2C_Bingo_NextItem = GameStateSubject.NotifyKind_BingoGetNextItem;
	public const int S2C_Bingo_UseItem = GameStateSubject.NotifyKind_BingoUseItem;
	public const int S2C_Bingo_GetNewPrize = GameStateSubject.NotifyKind_BingoGetNewPrize;
	/// <summary>
	/// This is the only code taken from LobbyTableSubject, so only listeners on that subject, not
	/// on GameStateSubject, receive it.
	/// </summary>
	public const int S2C_Bingo_Information_After_EnterScene = LobbyTableSubject.NotifyKind_BingoInfo;
}
