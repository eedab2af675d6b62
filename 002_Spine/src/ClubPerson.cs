/// <summary>
/// Kind of a tournament rank row, as the rank readers take it: a club (0) or a single player (1).
/// </summary>
public enum ClubPerson : byte
{
    CLUB = 0,
    PERSON = 1,
}
