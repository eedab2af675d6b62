/*
 * One-method contract that lets different landing behaviors be played the same way.
 */
namespace EvlaTra.PlayerBehavior
{
	internal interface ILandingBehavior
	{
		void Play();
	}
}
