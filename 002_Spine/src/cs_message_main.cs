/// <summary>
/// Message id of the tournament rank popup (the tournament reward message).
/// </summary>
public class cs_message_main
{
    public const int TOURNAMENT_RANK = (int)MessageId.GetRewardTournament;
}
