/*
 * Bone transform modes, defined as bit flags that combine by value.
 */
using System;

namespace Spine
{
	[Flags]
	public enum TransformMode
	{
		Normal = 0,
		/// <summary>
		/// 7 is 1|2|4, so it includes NoRotationOrReflection and NoScale; bit 4 has no name of its
		/// own.
		/// </summary>
		OnlyTranslation = 7,
		NoRotationOrReflection = 1,
		NoScale = 2,
		NoScaleOrReflection = 6
	}
}
