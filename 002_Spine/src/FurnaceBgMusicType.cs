/// <summary>
/// Background music of the Super Eight furnace machine (audio manager index).
/// </summary>
public enum FurnaceBgMusicType
{
	conveyor = 7,
	freeSpin = 8,
	superFree = 9,
	wager = 10,
}
