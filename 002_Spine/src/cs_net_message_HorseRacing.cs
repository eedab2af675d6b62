/// <summary>
/// Client action of the horse racing game: leaving the race table (the same action as the top
/// bar's ClientActionType.CT_LEAVE_HORSE_GAME).
/// </summary>
public enum cs_net_message_HorseRacing
{
    CS_HORSERACING_UPDATE = ClientActionType.CT_LEAVE_HORSE_GAME,
}
