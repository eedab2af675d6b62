/*
 * Moves Target to the local position stored at the given index; an index at or beyond the array
 * length leaves it in place.
 */
using UnityEngine;

/// <summary>
/// 依指定的數字切換物件至對應的位置,
/// 此功能多運用於 TabControll 的頁面切換
/// </summary>
[System.Serializable]
public class UISwitchPosition
{
	public Transform Target;
	public Vector2[] Positions;

	public void Switch(int value)
	{
		if (Target != null && value < Positions.Length)
		{
			Target.localPosition = Positions[value];
		}
	}
}
