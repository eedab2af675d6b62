using UnityEngine;

namespace EvlaTra.FloatingPlateBehavior
{
	/// <summary>
	/// A floating plate between two floe groups; the game data keeps it by name to move the
	/// player onto it.
	/// </summary>
	public class FloatingPlate : MonoBehaviour
	{
	}
}
