/*
 * Collects the children of the scene objects named WinLine, Graphic and MJReward at start. It then
 * shows one child of a chosen group by type, or hides every collected child. Show depends on Start
 * having filled the arrays first.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using TcpNet;
using System.Xml.Serialization;

public class cs_xiangqimj_showreward:MonoBehaviour {

    private GameObject[] WinLine; 
    private GameObject[] Graphic;
    private GameObject[] MJReward;

    private const int TypeLine = 0;
    private const int TypeGraphic = 1;
    private const int TypeMJReward = 2;

    // Use this for initialization
    void Start () {
        // GameObject.Find only matches active objects, and the children's order in the hierarchy
        // becomes the index order.
        GameObject tWinLine = GameObject.Find("WinLine");
        WinLine = new GameObject[tWinLine.transform.childCount];
        for (int i = 0; i < tWinLine.transform.childCount; i++)
        {
            WinLine[i] = tWinLine.transform.GetChild(i).gameObject;
        }

        GameObject tGraphic = GameObject.Find("Graphic");
        Graphic = new GameObject[tGraphic.transform.childCount];
        for (int i = 0; i < tGraphic.transform.childCount; i++)
        {
            Graphic[i] = tGraphic.transform.GetChild(i).gameObject;
        }

        GameObject tMJReward = GameObject.Find("MJReward");
        MJReward = new GameObject[tMJReward.transform.childCount];
        for (int i = 0; i < tMJReward.transform.childCount; i++)
        {
            MJReward[i] = tMJReward.transform.GetChild(i).gameObject;
        }
    }

	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Each type shifts the ID before indexing: line IDs are used as given, graphic IDs minus 2 and
    /// reward IDs minus 1. For example, graphic ID 2 shows the first Graphic child. Unknown types
    /// do nothing.
    /// </summary>
    public void Show(int Type, int ID)
    {
        switch (Type)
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

     /// <summary>
     /// Hides every collected child in all three groups, whatever Show turned on.
     /// </summary>
     public void DisShow()
     {
          for (int i = 0; i < WinLine.Length; i++)
          {   
              WinLine[i].SetActive(false);
          }
          for (int i = 0; i < Graphic.Length; i++)
          {
              Graphic[i].SetActive(false);
          }
          for (int i = 0; i < MJReward.Length; i++)
          {
              MJReward[i].SetActive(false);
          }
     }
}
