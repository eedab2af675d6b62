/// <summary>
/// The part of the lobby the player is in (cs_main.NowHouse); the top bar's back button and the
/// lobby return to it.
/// </summary>
public enum DefGameHouse
{
    Lobby,
    Slot,
    Other,
    BlackJack,
    Roulette,
    Bingo,
    Monopoly,
    Tournament,
    Fishhunter2,
}
