using UnityEngine;
using Holoville.HOTween;

namespace EvlaTra.ScoreMoveBehavior
{
	/// <summary>
	/// A score that pops out of an object and floats up: a copy of the score template, shown
	/// with the score, risen RISE units over TIME seconds and removed.
	/// </summary>
	public class ScoreMove
	{
		public const float RISE = 80f;
		public const float TIME = 0.8f;
		private GameObject _template;

		public ScoreMove(GameObject template)
		{
			_template = template;
		}

		public void ShowScore(GameObject gObj, int score)
		{
			if (_template == null || gObj == null)
				return;
			GameObject clone = (GameObject)Object.Instantiate(_template);
			clone.transform.parent = gObj.transform.parent;
			clone.transform.localPosition = gObj.transform.localPosition;
			clone.SetActive(true);
			UILabel text = clone.GetComponentInChildren<UILabel>();
			if (text != null)
				text.text = score.ToString();
			Vector3 target = clone.transform.localPosition + new Vector3(0f, RISE, 0f);
			HOTween.To(clone.transform, TIME, new TweenParms().Prop("localPosition", target).OnComplete(() => Object.Destroy(clone)));
		}
	}
}
