/// <summary>
/// Enums for message skins, unique message kinds and the user's response, plus a callback that
/// takes a struct object, its size and extra bytes. In MsgUserResponse, ERROR is -1, so NOTHING is
/// 0, CONFIRM 1 and CANCEL 2.
/// </summary>
public enum MsgSkin
{
	ParticleCoin,
	ParticleOtherCoin,
	MessageFreeSpinEnd,
	MessageSlotFeverEnd,
	MessageNSFeverEnd,
	MessageBigWin,
	MessageGrandWin,
	MessageJackPot,
	MessageMajorWin,
	MessageMegaWin,
	MessageMiniWin,
	MessageMinorWin,
	MessageMJP5Win,
	MessageBingoReward,
	MessageXiangqimjReward,
	MessageFishHunterReward
}

public enum MsgUniqueType
{
	NORMAL,
	TOURNAMENT,
	TOURNAMENT_STAR,
	BLACK_JACK_CHANGE_TABLE,
	REWORD_GATHERINFOTMATION,
	NOMONEY,
	GATHERINFOTMATION,
	BOSSFIGHT_REWARD,
	SYSTEM_MESSAGE,
	UNIONSBATTLE
}

public enum MsgUserResponse
{
	ERROR = -1,
	NOTHING,
	CONFIRM,
	CANCEL
}

public delegate void MyCallBack(object structObj, int nStructSize, byte[] bytesAddData);
