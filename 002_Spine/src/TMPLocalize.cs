using UnityEngine;
using System;

/// <summary>
/// Attaching this script to a UILabel will make it auto-localize its contents when its OnEnable function is called.
/// If you want to localize something more advanced, then it\'s probably a good idea to look at this script\'s
/// source code and extend it as needed.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(TMPro.TextMeshPro))]
public class TMPLocalize : MonoBehaviour
{
    public string key;

    private bool mStarted = false;

    public String value
    {
        set
        {
            // Empty results are ignored so an unknown key leaves the current text in place.
            if (!string.IsNullOrEmpty(value))
            {
                TMPro.TextMeshPro lbl = GetComponent<TMPro.TextMeshPro>();
                if (lbl != null) lbl.text = value;
            }
        }
    }

    /// <summary>
    /// OnEnable waits for Start so the first localization uses the label text as its key.
    /// </summary>
    void OnEnable() { if (mStarted) OnLocalize(); }

    /// <summary>
    /// Localize the widget on start.
    /// </summary>

    void Start()
    {
        mStarted = true;
        OnLocalize();
    }

    /// <summary>
    /// This function is called by the Localization manager via a broadcast SendMessage.
    /// </summary>

    void OnLocalize()
    {
        // If no localization key has been specified, use its current value as the key
        if (string.IsNullOrEmpty(key))
        {
            TMPro.TextMeshPro lbl = GetComponent<TMPro.TextMeshPro>();
            // The label's current text becomes the key and is kept, so later language changes look
            // up the same key.
            if (lbl != null) key = lbl.text;
        }

        // If we still don't have a key, leave the value as blank
        if (!string.IsNullOrEmpty(key)) this.value = Localization.Get(key, true);
    }
}
