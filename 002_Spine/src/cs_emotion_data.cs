/*
 * Holds a fixed table of item IDs, with zeros in the first and trailing entries.
 */
using UnityEngine;

public class cs_emotion_data
{
	public int[] ItemID = new int[]
	{
		0,
		481,
		482,
		483,
		484,
		485,
		486,
		487,
		488,
		489,
		490,
		0,
		0,
		0,
		0,
		0,
		0,
		0,
		0
	};
}
