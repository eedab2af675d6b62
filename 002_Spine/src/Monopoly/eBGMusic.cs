namespace Monopoly
{
	/// <summary>
	/// Background music of the monopoly table (101 is the music the table starts with).
	/// </summary>
	public enum eBGMusic
	{
		BGM_Base = 101,
		BGM_Wheel = 102,
	}
}
