/*
 * One-method contract that lets different jump behaviors be called the same way.
 */
namespace EvlaTra.PlayerBehavior
{
	internal interface IJumpBehavior
	{
		void Jump();
	}
}
