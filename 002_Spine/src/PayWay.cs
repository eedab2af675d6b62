/*
 * Shows winning cells for a way-style slot game by switching per-cell renderers on and off. Awake
 * gathers one Renderer for each child and hides it. The overloads that take SlotsWinLineData then
 * enable or disable the cells listed in win_locIDs. The index-based and range methods only log an
 * error.
 */
using UnityEngine;

public class PayWay : MonoBehaviour, IPayLine
{
    Renderer[] _slot_buffer;

    public void Awake()
    {
        // One entry per child, so every child must be named slot plus a two-digit index; with 15
        // children, Find looks up slot00 through slot14.
        _slot_buffer = new Renderer[transform.childCount];
        for(int i = 0; i < _slot_buffer.Length; ++i)
        {
            _slot_buffer[i] = transform.Find("slot" + i.ToString("00")).gameObject.GetComponent<Renderer>();
            _slot_buffer[i].enabled = false;
        }
    }

    public void Show(int index)
    {
        Debug.LogError("請改用 Show(SlotsWinLineData winLineData). line = " + index);
    }

    public void Show(SlotsWinLineData winLineData)
    {
        for(int i = 0; i < winLineData.win_locIDs.Length; ++i)
        {
            // Each win_locIDs value indexes _slot_buffer directly, so it must lie between 0 and
            // childCount minus 1.
            _slot_buffer[winLineData.win_locIDs[i]].enabled = true;
        }
    }

    public void ShowAll()
    {
        Debug.LogError("請改用 ShowAll(SlotsWinLineData[] winLineData)");
    }

    public void ShowAll(SlotsWinLineData[] winLineData)
    {
        for (int i = 0; i < winLineData.Length; ++i)
        {
            for (int j = 0; j < _slot_buffer.Length; j++)
            {
                Show(winLineData[i]);
            }
        }
    }

    public void ShowRange(int startIndex, int endIndex)
    {
        Debug.LogError("Pointless to show range in way game.");
    }

    public void Hide(int index)
    {
        Debug.LogError("請改用 Hide(SlotsWinLineData winLineData). line: " + index);
    }

    public void Hide(SlotsWinLineData winLineData)
    {
        for (int i = 0; i < winLineData.win_locIDs.Length; ++i)
        {
            _slot_buffer[winLineData.win_locIDs[i]].enabled = false;
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < _slot_buffer.Length; i++)
        {
            _slot_buffer[i].enabled = false;
        }
    }

    public void SetColor(int lineIndex, Color color)
    {
        // lineIndex picks a single cell renderer here. Reading material gives that renderer its
        // own material instance, so only this cell's color changes.
        _slot_buffer[lineIndex].material.color = color;
    }

    public void SetPosition(Vector3 position)
    {
        transform.localPosition = position;
    }

    public Vector3 GetPosition()
    {
        return transform.localPosition;
    }

    public void SetScale(Vector3 scale)
    {
        transform.localScale = scale;
    }

    public Vector3 GetScale()
    {
        return transform.localScale;
    }

    public bool IsWayGame()
    {
        return true;
    }
}
