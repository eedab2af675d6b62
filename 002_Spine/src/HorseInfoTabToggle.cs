/*
 * Drives a tab bar in which clicking a button shows its panel and its open-state object, hides
 * every other panel and shows the closed-state object on every other button. Buttons, open
 * objects, close objects and panels are parallel arrays matched by index.
 */
using UnityEngine;

public class HorseInfoTabToggle : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _btns;
    [SerializeField]
    private GameObject[] _btnOpenObj;
    [SerializeField]
    private GameObject[] _btnCloseObj;
    [SerializeField]
    private GameObject[] _panels;
    [SerializeField]
    private UIGrid _btnsGrid;

    private void Awake()
    {
        for (int i = 0; i < _btns.Length; i++)
        {
            UIEventListener.Get(_btns[i]).onClick = ChooseThisTab;
            // Missing open or close objects are filled from the button's Group_Open and
            // Group_Close children, so these arrays must be at least as long as _btns.
            if (_btnOpenObj[i] == null)
            {
                _btnOpenObj[i] = _btns[i].transform.Find("Group_Open").gameObject;
            }
            if (_btnCloseObj[i] == null)
            {
                _btnCloseObj[i] = _btns[i].transform.Find("Group_Close").gameObject;
            }
        }
    }

    public void SetRankingActive(bool isRankingActive)
    {
        // Hides or shows the button at index 3; the grid is then repositioned so the remaining
        // buttons close the gap.
        _btns[3].SetActive(isRankingActive);
        _btnsGrid.Reposition();
    }

    public void ChooseThisTab(int indexNum)
    {
        GameObject indexObj = _btns[indexNum];
        if (indexObj != null)
        {
            ChooseThisTab(indexObj);
        }
    }

    private void ChooseThisTab(GameObject btnObj)
    {
        foreach (var btnOpen in _btnOpenObj)
        {
            if (btnOpen != null)
            {
                btnOpen.SetActive(false);
            }
        }
        foreach (var btnClose in _btnCloseObj)
        {
            if (btnClose != null)
            {
                btnClose.SetActive(true);
            }
        }
        foreach (var panel in _panels)
        {
            if (panel != null)
            {
                panel.SetActive(false);
            }
        }
        int order = GetObjOrder(btnObj);
        _btnOpenObj[order].SetActive(true);
        _btnCloseObj[order].SetActive(false);
        _panels[order].SetActive(true);
    }

    private int GetObjOrder(GameObject btnObj)
    {
        int order = 0;
        // Linear search by reference. A button that is not in _btns runs past the end of the array
        // and throws.
        while (btnObj != _btns[order])
        {
            order++;
        }
        return order;
    }
}
