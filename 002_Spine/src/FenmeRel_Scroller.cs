using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carousel: while enabled, shows one child at a time and moves to the next every Interval
/// seconds. Reorganize takes again the children that are on (or that the carousel itself hid) and
/// starts from the first; a child its owner turned off stays out.
/// </summary>
public class FenmeRel_Scroller : MonoBehaviour
{
    public float Interval = 3f;

    private List<GameObject> _items = new List<GameObject>();
    private HashSet<GameObject> _hidden = new HashSet<GameObject>();
    private int _index;
    private float _elapsed;

    void Start()
    {
        Reorganize();
    }

    public void Reorganize()
    {
        _items.Clear();
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf || _hidden.Contains(child.gameObject))
            {
                _items.Add(child.gameObject);
            }
        }
        _hidden.Clear();
        _index = 0;
        _elapsed = 0f;
        Show();
    }

    void Update()
    {
        if (_items.Count < 2)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        if (_elapsed >= Interval)
        {
            _elapsed -= Interval;
            _index = (_index + 1) % _items.Count;
            Show();
        }
    }

    private void Show()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i] != null)
            {
                _items[i].SetActive(i == _index);
                if (i == _index) _hidden.Remove(_items[i]);
                else _hidden.Add(_items[i]);
            }
        }
    }
}
