/// <summary>
/// Fish events FH2FishBehavior dispatches through FH2Event.
/// </summary>
public enum EVENT_FH2GAME_TYPE
{
	HitFish = FH2Event.BULLET_HIT_FISH,
	RecycleFish = FH2Event.NOTIFY_FISH_RECYCLE,
}
