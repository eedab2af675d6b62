/*
 * Shows and hides the reward highlight objects for line, graphic and mahjong-pattern wins. Start
 * collects the children of the scene objects named WinLine, Graphic and MJReward into three
 * arrays. Show then switches on one child chosen by reward type and ID, and DisShow switches every
 * child off again, so both need Start to have run.
 */
using UnityEngine;

public class cs_mjbingo_showreward : MonoBehaviour {

	private GameObject[] WinLine;
	private GameObject[] Graphic;
	private GameObject[] MJReward;

	const int TypeLine = 0;
	const int TypeGraphic = 1;
	const int TypeMJReward = 2;

	void Start () {
		GameObject parent = GameObject.Find("WinLine");
		WinLine = new GameObject[parent.transform.childCount];
		for(int i=0;i<parent.transform.childCount;i++)
		{
			WinLine[i]=parent.transform.GetChild(i).gameObject;
		}

		parent = GameObject.Find("Graphic");
		Graphic = new GameObject[parent.transform.childCount];
		for(int i=0;i<parent.transform.childCount;i++)
		{
			Graphic[i]=parent.transform.GetChild(i).gameObject;
		}

		parent = GameObject.Find("MJReward");
		MJReward = new GameObject[parent.transform.childCount];
		for(int i=0;i<parent.transform.childCount;i++)
		{
			MJReward[i]=parent.transform.GetChild(i).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows the specific item
	/// </summary>
	/// <param name="Type">中間算出的種類： MJ = 圖案獎， Graphic = 圖騰， WinLine = 線獎</param>
	/// <param name="ID">圖案，必須減掉id</param>
	public void Show(int Type ,int ID)
	{
		// Each type has its own ID offset: a line ID is used as it is, graphic ID 2 maps to index
		// 0, and mahjong ID 1 maps to index 0. Any other Type value does nothing.
		switch(Type)
		{
		case TypeLine:
			WinLine[ID].SetActive(true);
			break;
		case TypeGraphic:
			ID -= 2;
			Graphic[ID].SetActive(true);
			break;
		case TypeMJReward:
			ID--;
			MJReward[ID].SetActive(true);
			break;
		}
	}

	public void DisShow()
	{
		for(int i=0;i<WinLine.Length;i++)
		{
			WinLine[i].SetActive(false);
		}
		for(int i=0;i<Graphic.Length;i++)
		{
			Graphic[i].SetActive(false);
		}
		for(int i=0;i<MJReward.Length;i++)
		{
			MJReward[i].SetActive(false);
		}
	}
}
