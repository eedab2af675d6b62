using UnityEngine;

namespace EvlaTra.FloeBehavior
{
	/// <summary>
	/// One floe the player can jump on: its collider takes the jump only while active, and its
	/// colour is lit while it can be chosen. Reset puts it back as it was at the start.
	/// </summary>
	public class Floe : MonoBehaviour
	{
		private static readonly Color ActiveColor = Color.white;
		private static readonly Color InactiveColor = new Color(0.6f, 0.6f, 0.6f, 1f);
		private Vector3 _startPosition;

		private void Awake()
		{
			_startPosition = transform.localPosition;
		}

		public void SetColliderAct(bool active)
		{
			Collider collider = GetComponent<Collider>();
			if (collider != null)
				collider.enabled = active;
		}

		public void SetFloeColorActive(bool active)
		{
			foreach (SpriteRenderer renderer in GetComponentsInChildren<SpriteRenderer>(true))
				renderer.color = active ? ActiveColor : InactiveColor;
		}

		public void Reset()
		{
			transform.localPosition = _startPosition;
			gameObject.SetActive(true);
			SetColliderAct(false);
			SetFloeColorActive(false);
		}
	}
}
