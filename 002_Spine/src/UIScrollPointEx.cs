/*
 * Draws page indicator dots. Setting PageCount destroys the old dots, clones NormalPoint once per
 * page under GridContent, lays the clones out and selects page 0. Setting CurrentPage moves the
 * single SelectedPoint onto that page's dot, so it relies on PageCount having filled the dot list
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using HeavyDutyInspector;

public class UIScrollPointEx : MonoBehaviour
{
    /// <summary>
    /// 正常的點
    /// </summary>
    [Comment("[正常頁]的點", CommentType.Info, 0)]
    public GameObject NormalPoint;

    /// <summary>
    /// 選取的點
    /// </summary>
    [Comment("[選取中]的點", CommentType.Info, 0)]
    public GameObject SelectedPoint;

    /// <summary>
    /// 擺放正常點的容器
    /// </summary>
    [Comment("[正常點]放置位置", CommentType.Info, 0)]
    public UIGrid GridContent;

    /// <summary>
    /// 頁數
    /// </summary>
    private int _pageCount;

    /// <summary>
    /// 現在所在的頁面編號
    /// </summary>
    private int _currentPage;

    /// <summary>
    /// 已經建立的正常點
    /// </summary>
    private List<GameObject> _normalPoints = new List<GameObject>();

    /// <summary>
    /// 總共幾頁
    /// </summary>
    public int PageCount
    {
        get
        {
            return _pageCount;
        }
        set
        {
            // A negative count is stored as 0, and the check below uses the raw value, so no dots
            // are built.
            _pageCount = Mathf.Max(0, value);

            // Outside play mode only the count is stored; no objects are created or destroyed.
            if (!Application.isPlaying)
                return;

            //先關閉點
            SelectedPoint.SetActive(false);

            //清除舊有的正常點
            foreach (var normalPoint in _normalPoints)
                Destroy(normalPoint);
            _normalPoints.Clear();

            //有頁數
            if (value > 0)
            {
                //用NGUI物件來排列畫正常點
                for (int i = 0, imax = value; i < imax; i++)
                {
                    GameObject obj = GridContent.gameObject.ExAddChild(NormalPoint, true);
                    obj.SetActive(true);
                    _normalPoints.Add(obj);
                }
                GridContent.Reposition();

                //回到第0頁
                CurrentPage = 0;
            }
        }
    }

    /// <summary>
    /// 現在所在的頁面編號
    /// </summary>
    public int CurrentPage
    {
        get
        {
            return _currentPage;
        }
        set
        {
            // A value past the end is clamped to the last page. For example, with 4 pages a value
            // of 7 becomes 3.
            _currentPage = value >= _pageCount ? _pageCount - 1 : value;

            SelectedPoint.SetActive(true);
            SelectedPoint.transform.position = _normalPoints[_currentPage].transform.position;
        }
    }

    void Awake()
    {
        NormalPoint.SetActive(false);
        SelectedPoint.SetActive(false);
    }
}
