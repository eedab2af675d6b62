/// <summary>
/// Free spin start of a scratch-line machine (GameStateSubject).
/// </summary>
public enum ScratchLineState
{
	FreeSpinStart = 4416,
}
