/// <summary>
/// Gives GameStateSubject's bonus game code another name, the same value as state_kind.BONUS_GAME.
/// </summary>
public class notifyCommand
{
	public const int SET_BONUS_GAME = GameStateSubject.NotifyKind_BonusGame;
}
