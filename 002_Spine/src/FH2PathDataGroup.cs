/*
 * Holds path definitions indexed by insertion order, with a default rectangle at index 0 added by
 * the constructor.
 */
using UnityEngine;
using System.Collections.Generic;
public class FH2PathDataGroup
{
	private List<FH2PathData> listPathData = new List<FH2PathData>();
	public FH2PathDataGroup()
	{
		List<Vector2> listPathPosition = new List<Vector2>();
		listPathPosition.Add(new Vector2(-800, -400));
		listPathPosition.Add(new Vector2(-800, 400));
		listPathPosition.Add(new Vector2(800, 400));
		listPathPosition.Add(new Vector2(800, -400));
		SetPath(listPathPosition, "1,1,1,1");
	}
	
	public void SetPath(List<Vector2> listPathPosition, string sSpeedFunc)
	{
		FH2PathData pd = new FH2PathData(listPathPosition, sSpeedFunc);
		listPathData.Add(pd);
	}
	
	public FH2PathData GetPath(int nPathID)
	{
		if (nPathID >= 0 && nPathID < listPathData.Count)
			return listPathData[nPathID];
		else
		{
			Debug.LogError("路徑編號資料不存在 nPathID：" + nPathID);
			// Out-of-range IDs fall back to path 0, which the constructor makes sure exists.
			return listPathData[0];
		}
	}
	
	public Vector3 GetPathHead(int nPathID)
	{
		FH2PathData pd = GetPath(nPathID);
		// The head is the curve point at parameter 0, placed at the fixed z depth.
		return pd.GetCubedBezierPathPoint(0f, FH2Data.fixPosZ, 0, 0, 0);
	}
}
