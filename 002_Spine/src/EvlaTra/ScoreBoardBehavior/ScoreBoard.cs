using UnityEngine;

namespace EvlaTra.ScoreBoardBehavior
{
	/// <summary>
	/// The board with the player's total score.
	/// </summary>
	public class ScoreBoard
	{
		private GameObject _board;

		public ScoreBoard(GameObject board)
		{
			_board = board;
		}

		public void ShowScore(int score)
		{
			if (_board == null)
				return;
			_board.SetActive(true);
			UILabel text = _board.GetComponentInChildren<UILabel>();
			if (text != null)
				text.text = score.ToString();
		}
	}
}
