using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 魚的路徑
/// </summary>
public class FH2XmlDataPath
{
    private int _ID;	// 路徑ID
    private int _PointCount;	// 路徑點數
    private List<Vector2> _listPosition;	//(座標X, 座標Y) 共有 _PointCount 的數量
    private string _sSpeedFunc; //速度的衰減(函數)


    /// <summary>
    /// PointCount is stored separately from the list and is not checked against listPosition.Count.
    /// The list is kept by reference.
    /// </summary>
    public FH2XmlDataPath( int ID, int PointCount, List<Vector2> listPosition, string sSpeedFunc )
    {
        _ID = ID;
        _PointCount = PointCount;
        _listPosition = listPosition;
        _sSpeedFunc = sSpeedFunc;
    }

	/// <summary>
	/// 回傳路徑ID
	/// </summary>
	public int GetID()
	{
		return _ID;
	}

	/// <summary>
	/// 回傳路徑點數
	/// </summary>
	public int GetPointCount()
	{
		return _PointCount;
	}

	/// <summary>
	/// 回傳路徑資料串
	/// </summary>
	public List<Vector2> GetlistPosition()
	{
		return _listPosition;
	}

	/// <summary>
	/// 回傳速度的衰減(函數)
	/// </summary>
	public string GetSpeedFunc()
	{
		return _sSpeedFunc;
	}
}
