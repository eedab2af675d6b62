using UnityEngine;

/// <summary>
/// Keeps the UISprite on its object in the player's language: while enabled it shows
/// "sprite_name_language" (language from GMethod.getLanguageFileNameWithSpecialCase) from the
/// atlas named atlas_name, with fill_amount. Disable or remove it to set the sprite by hand.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UISprite_MultiLang : MonoBehaviour
{
    public string atlas_name = string.Empty;
    public string sprite_name = string.Empty;
    public float fill_amount = 1f;

    private UISprite _sprite;

    void LateUpdate()
    {
        if (_sprite == null)
        {
            _sprite = GetComponent<UISprite>();
            if (_sprite == null)
            {
                return;
            }
        }
        if (!string.IsNullOrEmpty(atlas_name))
        {
            UIAtlas atlas = AtlasRefManager.Get(atlas_name);
            if (atlas != null && _sprite.atlas != atlas)
            {
                _sprite.atlas = atlas;
            }
        }
        if (!string.IsNullOrEmpty(sprite_name))
        {
            string name = sprite_name + "_" + GMethod.getLanguageFileNameWithSpecialCase();
            if (_sprite.spriteName != name)
            {
                _sprite.spriteName = name;
            }
        }
        if (_sprite.fillAmount != fill_amount)
        {
            _sprite.fillAmount = fill_amount;
        }
    }
}
