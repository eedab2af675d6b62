/*
 * Animation states for a floe: Idle 0, Shake 1 and Crack 2.
 */
namespace EvlaTra.FloeBehavior
{
	public enum AnimDef
	{
		Idle,
		Shake,
		Crack
	}
}
