namespace Monopoly
{
	/// <summary>
	/// MonopolySubject codes under the names of the monopoly background and core screens.
	/// </summary>
	public class MonopolyNotifyKind
	{
		public const int NotifyKind_ReceiveBet = MonopolySubject.NotifyKind_GameStart;		// the game start carries the bet id
		public const int NotifyKind_NextTurn = MonopolySubject.NotifyKind_NextTurn;
		public const int NotifyKind_ReceiveDice = MonopolySubject.NotifyKind_Roll;
		public const int NotifyKind_RollEnded = MonopolySubject.NotifyKind_SingleRollEnd;
		public const int NotifyKind_MusicSpeedFactorChanged = MonopolySubject.NotifyKind_SyncMusicSpeed;
		public const int NotifyKind_PlayDiceEnded = 4406;
		public const int NotifyKind_Reset = 4407;
		public const int NotifyKind_EnterPlayState = 4408;
		public const int NotifyKind_GotoScene = 4409;
	}
}
