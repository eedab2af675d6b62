/// <summary>
/// Arena field (bits 12-15) of the join request.
/// </summary>
public enum Arena
{
	Normal = GameConfig.AREA_IN_COMMON,
}
