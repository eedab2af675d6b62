/*
 * Sets the SpriteRenderer's sprite to match Localization.language. Start builds the table: English
 * is always added, while Chinese and Simplified are added only when assigned, so any other or
 * unassigned language falls back to the English sprite. The sprite is applied at Start and again
 * each time the object is re-enabled after Start.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Attaching this script to an object and marking it as translatable
/// will make NGUI's localization manager be able to change its texture.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteLocalize : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;

    public Sprite English;

    public Sprite Chinese;

    public Sprite Simplified;

    private bool mStarted = false;

    public Dictionary<string, Sprite> LocalizationInfo = new Dictionary<string, Sprite>();

    void OnEnable()
    {
        if (mStarted)
        {
            OnLocalize();
        }
    }

    void Start()
    {
        _spriteRenderer = this.GetComponent<SpriteRenderer>();

        LocalizationInfo.Add("English", English);
        if (this.Chinese != null)
            LocalizationInfo.Add("Chinese", Chinese);
        if (this.Simplified != null)
            LocalizationInfo.Add("Simplified", Simplified);
        mStarted = true;
        OnLocalize();
    }

    void OnLocalize()
    {
        // Before Start the renderer reference is still null, so calls made then change nothing.
        if (_spriteRenderer == null) return;
        if (LocalizationInfo.ContainsKey(Localization.language) == true)
        {
            _spriteRenderer.sprite = LocalizationInfo[Localization.language];
        }
        else
        {
            _spriteRenderer.sprite = LocalizationInfo["English"];
        }
    }

}
