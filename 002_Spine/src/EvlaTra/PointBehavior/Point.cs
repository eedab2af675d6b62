using UnityEngine;

namespace EvlaTra.PointBehavior
{
	/// <summary>
	/// The pointer that shows where the player can jump.
	/// </summary>
	public class Point
	{
		private GameObject _point;

		public Point(GameObject point)
		{
			_point = point;
		}

		public void Show()
		{
			if (_point != null)
				_point.SetActive(true);
		}

		public void Hide()
		{
			if (_point != null)
				_point.SetActive(false);
		}
	}
}
