using System;
using UnityEngine;

/// <summary>
/// Object discount option.
/// </summary>
public class ObjectDiscountOption : UIBaseObject
{
	#region 成員變數
	public UILabel LabelName;
	public UILabel LabelTime;

	///<summary>
	///注入按鈕
	///</summary>
	public UIButtonClickEx ButtonClick;

    public GameObject ObjRedPoint;

    #endregion
}
