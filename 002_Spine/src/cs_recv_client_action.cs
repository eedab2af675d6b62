/// <summary>
/// Client actions of the table selection window.
/// </summary>
public enum cs_recv_client_action
{
    ClubCollectBonus = 163,
    TournamentVisitFromPersonalTour = 164,
}
