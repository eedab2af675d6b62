/*
 * Slot blend modes: Normal, Additive, Multiply and Screen, numbered 0 to 3.
 */
namespace Spine
{
	public enum BlendMode
	{
		Normal,
		Additive,
		Multiply,
		Screen
	}
}
