/// <summary>
/// Game ids of the Mario table and the weekly activity, and the slot of the new-player table.
/// </summary>
public class DefGameType
{
	public const int Mario = DefGameID.SMALLMARIO;
	public const int FRUIT_WING_BET = 1;
	public const int NU = DefGameID.SLOT;
	public const int IG_MARIO_ADVENTURE = DefGameID.SMALLMARIO;
	public const int NSS = DefGameID.NINESQUARE;
	public const int PIRATE_KING = DefGameID.MATCH3;
}
