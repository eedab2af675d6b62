/*
 * Sets a SpriteRenderer's sprite to an indexed frame from iconList. In Awake, unless the language
 * is Chinese or Simplified, each non-null entry of iconListUS overwrites the matching slot in
 * iconList itself, so later SetFrame calls show the substituted sprites.
 */
using UnityEngine;

public class IconSprite : MonoBehaviour
{
    
    public Sprite[] iconList;
    public Sprite[] iconListUS;

    private SpriteRenderer _SpRenderer;

    //============================================================
    private void Awake()
    {
        this._SpRenderer = base.gameObject.GetComponent<SpriteRenderer>();
        if ((this.iconListUS != null) && (Localization.language != "Chinese") && (Localization.language != "Simplified"))
        {
            for (int i = 0; i < this.iconList.Length; i++)
            {
                if (i <= (this.iconListUS.Length - 1))
                {
                    if (this.iconListUS[i] != null)
                    {
                        this.iconList[i] = this.iconListUS[i];
                    }
                }
            }
        }
    }


    /// <summary>
    /// Frames outside 0 to iconList.Length - 1 are ignored. The renderer is fetched again if
    /// SetFrame runs before Awake has set it.
    /// </summary>
    public void SetFrame(int frameNum)
    {
        if (null == this._SpRenderer)
        {
            this._SpRenderer = base.gameObject.GetComponent<SpriteRenderer>();
        }

        if ((frameNum > (this.iconList.Length - 1)) || (frameNum < 0))
        {
            return;
        }
        this._SpRenderer.sprite = this.iconList[frameNum];
    }

}
