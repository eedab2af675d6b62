/*
 * Contract that returns an int-to-float map, given two range limits and a ranking count.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IGetFinalDiffZ
{
	Dictionary<int, float> GetFinalDiffZ(int _spacMax, int specMin, int rankingCount);
}
