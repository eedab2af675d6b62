/*
 * Records the colour of every UIWidget under this object, inactive ones included, the first time
 * it is needed. It can then set all of those widgets to one colour, or put back the recorded
 * colours. The record is taken only once, so widgets added later are never tinted or restored.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tints every widget under its object at once (e.g. grey for a disabled option); Restore puts
/// back the colours they had.
/// </summary>
public class FenmeRel_NGUI_ColorControl : MonoBehaviour
{
    private Dictionary<UIWidget, Color> _originals;
    private Color _color = Color.white;

    private void Record()
    {
        if (_originals == null)
        {
            _originals = new Dictionary<UIWidget, Color>();
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
            {
                _originals[w] = w.color;
            }
        }
    }

    void Awake()
    {
        Record();
    }

    public Color color
    {
        get { return _color; }
        // Setting the colour also takes the record first, so this works even before Awake has run;
        // widgets that have since been destroyed are skipped.
        set
        {
            Record();
            _color = value;
            foreach (UIWidget w in _originals.Keys)
            {
                if (w != null)
                {
                    w.color = value;
                }
            }
        }
    }

    public void Restore()
    {
        Record();
        // After a restore the colour property reports white, whatever colours the widgets
        // themselves went back to.
        _color = Color.white;
        foreach (KeyValuePair<UIWidget, Color> pair in _originals)
        {
            if (pair.Key != null)
            {
                pair.Key.color = pair.Value;
            }
        }
    }
}
