/// <summary>
/// Kind of a tournament rank row: a single player or a club.
/// </summary>
public enum ClubPerson : byte
{
    PERSON = 0,
    CLUB = 1,
}
