/*
 * Static random helpers built on UnityEngine.Random. The seeded variant is plain arithmetic and
 * draws no random number.
 */
using UnityEngine;


public class cs_casino_random
{
	public cs_casino_random()
	{
		
	}

	public static int RandomInt(int nMin, int nMax)
	{
		return Random.Range(nMin, nMax+1);
	}

	/// <summary>
	/// The argument is a percentage: with 25, f is 2500, and draws from 1 to 2499 out of 1 to 10000
	/// return true.
	/// </summary>
	public static bool RandomBool(float fTureRate)
	{
		if (fTureRate <= 0) 
		{
			return false;
		}
		
		if (fTureRate >= 100.0f) 
		{
			return true;
		}
		
		float f = fTureRate * 100;
		
		return cs_casino_random.RandomInt(1, 10000) < f;
	}

	/// <summary>
	/// With a non-negative seed, the seed wraps into the range: min 3, max 7, seed 12 gives 3 + 12
	/// % 5 = 5.
	/// </summary>
	public static int RandomIntBySeed(int nMin, int nMax,int nSeed)
	{
		if (nMin >= nMax) 
		{
			return nMin; 
		}
		
		return nMin + nSeed % (nMax - nMin + 1);
	}
}
