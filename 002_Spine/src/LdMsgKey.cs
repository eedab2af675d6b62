/// <summary>
/// Auto-spin skip kinds (DefAutoSpinSkipID) of the mega and major win messages.
/// </summary>
public enum LdMsgKey
{
	LDMSGMEGAWIN = DefAutoSpinSkipID.TYPE_MEGA_WIN,
	LDMSGMAJORWIN = DefAutoSpinSkipID.TYPE_MAJOR_WIN,
}
