using UnityEngine;

/// <summary>
/// 依指定的數字選取數字所對應的物件啟用,
/// 此功能多運用於 TabControll 的頁面切換
/// </summary>
[System.Serializable]
public class UISwitchActive
{
	public GameObject[] Targets; //物件

	/// <summary>
	/// 切換啟用中的物件
	/// </summary>
	/// <param name="value"></param>
	public void Switch(int value)
	{
		for (int i = 0; i < Targets.Length; i++)
		{
			if (Targets[i] != null)
			{
				// Only the target at the given index is active; null entries are skipped and an
				// out-of-range value deactivates all.
				Targets[i].SetActive(i == value);
			}
		}
	}
}
