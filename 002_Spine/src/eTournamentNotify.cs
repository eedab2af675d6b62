/// <summary>
/// TournamentSubject codes of the in-game tournament bar.
/// </summary>
public enum eTournamentNotify
{
	UPDATE_PRIZE = TournamentSubject.NotifyKind_UpdateInfo,
	CLIENT_UPDATE_TOURNAMENT_INFO = TournamentSubject.NotifyKind_UpdateSelf,
	MESSAGE_TOURNAMENT_RANK_POS = TournamentSubject.NotifyKind_UpdateRank,
	UPDATE_RANK = TournamentSubject.NotifyKind_UpdateTurnAward,
	IN_BONUS_TRIGGER_SUPER_ANIMATION = 4511,
	InGame_CURTAIN_DOWN = 4512,
}
