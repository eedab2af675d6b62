using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carousel: while enabled, shows one child at a time and moves to the next every Interval
/// seconds. Reorganize takes the current children again and starts from the first.
/// </summary>
public class FenmeRel_Scroller : MonoBehaviour
{
    public float Interval = 3f;

    private List<GameObject> _items = new List<GameObject>();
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
            _items.Add(child.gameObject);
        }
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
            }
        }
    }
}
