/*
 * Plain data holder for one scratch area: an id and type, two counts, a win amount and type, and
 * lists of result values and game objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScratchAreaInfo
{
    public int id = 0;
    public int type;
    public int obj_num;  //象徵物件
    public int target_num; //目標數目

    public double win_money;
    public int win_type;

    public List<double> resultList = new List<double>();
    public List<GameObject> objList = new List<GameObject>();
}
