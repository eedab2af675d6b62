/// <summary>
/// Game ids of the 3D table games that the level table opens, as written in level.xml's game
/// columns (the same numbers as DefGameID).
/// </summary>
public enum DYNAMIC_3D_MOOD_GAME_ID
{
    HI_BILLIARD = DefGameID.BLACKJACK,
    ROULETTE = DefGameID.ROULETTE,
}
