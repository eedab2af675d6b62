/*
 * Picks the sprite once in Awake: loc_tw when Localization.language is Chinese or Simplified,
 * otherwise loc_us; a null choice leaves the current sprite.
 */
using UnityEngine;

public class cs_uisprite_location : MonoBehaviour
{    
    public Sprite loc_tw;
    public Sprite loc_us;

    SpriteRenderer _SpRenderer;

    void Awake()
	{
        _SpRenderer = this.gameObject.GetComponent<SpriteRenderer>();

        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            if (loc_us != null)
                _SpRenderer.sprite = loc_us;
        }
        else
        {
            if (loc_tw != null)
            _SpRenderer.sprite = loc_tw;
        }
    }
}
