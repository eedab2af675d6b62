/*
 * Panel fields for a scrollable ad list with close and left and right arrow buttons.
 */
using UnityEngine;

public class PanelAds : UIBasePanel {
    public GameObject ObjectScrollView;

    public UIPanel PanelScrollView;
    public UIScrollPointEx ScrollPoint;

    public UIButtonClickEx ButtonClose;
    public UIButtonClickEx ButtonArrowRight;
    public UIButtonClickEx ButtonArrowLeft;
}
