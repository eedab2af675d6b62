/*
 * Holds the news panel's background sprite and ObjectPointStart, the parent under which ticker
 * items scroll.
 */
using UnityEngine;

public class PanelNews : UIBasePanel
{
    public GameObject ObjectPointStart;
    public UISprite SpriteBg;
}
