/*
 * Player animation states in declared order, from Idle at 0 to Freeze at 8.
 */
namespace EvlaTra.PlayerBehavior
{
	public enum AnimDef
	{
		Idle,
		Jump,
		Victory,
		Landing,
		Shake1,
		Shake2,
		Safe,
		Tumble,
		Freeze
	}
}
