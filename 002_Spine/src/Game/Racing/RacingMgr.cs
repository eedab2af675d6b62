namespace Game.Racing
{
	/// <summary>
	/// Race flow helpers; the racing panel calls ReplayReady once its replay countdown is over.
	/// </summary>
	public class RacingMgr
	{
		public delegate void ReplayReady();
	}
}
