/*
 * Exposes the VIP panel's close, back, next and buy buttons and its page objects as public fields.
 */
using UnityEngine;

public class PanelVip : UIBasePanel
{
    public UIButtonClickEx ButtonClose;
    public UIButtonClickEx ButtonBack;
    public UIButtonClickEx ButtonNext;
    public UIButtonClickEx ButtonBuy;

    public GameObject ObjContentPage;
    public GameObject ObjPageInfo;

    public PanelVip()
    {
    }
}
