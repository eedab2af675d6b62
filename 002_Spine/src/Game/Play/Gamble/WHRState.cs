/*
 * Three-step state, moving from closed through waiting to open, numbered 0 to 2.
 */
namespace Game.Play.Gamble
{
	public enum WHRState
	{
		Close,
		Wait_to_Open,
		Open
	}
}
