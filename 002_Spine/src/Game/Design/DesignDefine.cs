/*
 * Design constants: a table check time of 300 and the name auto type codes 2 and 3.
 */
using Holoville.HOTween;
using UnityEngine;

namespace Game.Design
{
	public static class DesignDefine
	{
		public const float tableCkeckTime = 300f;

		public const int NAME_AUTO_TYPE_2 = 2;

		public const int NAME_AUTO_TYPE_3 = 3;
	}
}
