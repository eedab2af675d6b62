using System.Collections.Generic;

namespace Game.Racing
{
	/// <summary>
	/// Horse positions of one race: for each round id (1-based, ten rounds per server block) the
	/// offset of each horse (1..6), and the offsets of the final stretch.
	/// </summary>
	public class RacingData
	{
		private Dictionary<int, Dictionary<int, int>> _diffZDatas = new Dictionary<int, Dictionary<int, int>>();
		private Dictionary<int, int> _finalDiffZData = new Dictionary<int, int>();

		public Dictionary<int, Dictionary<int, int>> DiffZDatas { get { return _diffZDatas; } }
		public Dictionary<int, int> FinalDiffZData { get { return _finalDiffZData; } }

		/// <summary>
		/// Clears the stored rounds; the first block of a new race calls it.
		/// </summary>
		public void InitDiffDatas()
		{
			_diffZDatas.Clear();
			_finalDiffZData.Clear();
		}

		/// <summary>
		/// A round sent again replaces the earlier one.
		/// </summary>
		public void SetDiffZData(int roundID, Dictionary<int, int> diffs)
		{
			_diffZDatas[roundID] = diffs;
		}

		public void SetFinalDiffZData(Dictionary<int, int> diffs)
		{
			_finalDiffZData = diffs;
		}
	}
}
