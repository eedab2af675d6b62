using System;

namespace Monopoly
{
	/// <summary>
	/// Powers of two so factors combine; LowAsset | ThreeIsland is 5.
	/// </summary>
	[Flags]
	internal enum MusicSpeedFactors : short
	{
		None = 0,
		LowAsset = 1,
		RoundLimit = 2,
		ThreeIsland = 4,
		// Names used by the monopoly screens.
		Cash = LowAsset,
		Round = RoundLimit,
		AnyIsland3 = ThreeIsland
	}
}
