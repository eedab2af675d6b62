/// <summary>
/// Gives the PlayInfoSubject jackpot notification code an observer enum name.
/// </summary>
public enum ObsverPlayInfoType
{
	OB_UPDATE_JACKPOT = PlayInfoSubject.NotifyKind_SetJackpot,
}
