/*
 * Modes for a path constraint's position, spacing and rotation settings.
 */
namespace Spine
{
	public enum PositionMode
	{
		Fixed,
		Percent
	}

	public enum SpacingMode
	{
		Length,
		Fixed,
		Percent
	}

	public enum RotateMode
	{
		Tangent,
		Chain,
		ChainScale
	}
}
