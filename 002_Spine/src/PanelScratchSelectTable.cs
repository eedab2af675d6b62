/*
 * Widget references for the scratch table pages: left and right arrows and a scroll view.
 */
using UnityEngine;

public class PanelScratchSelectTable : UIBasePanel
{
	public UIButtonClickEx ButtonRight;
	public UIButtonClickEx ButtonLeft;
	public UjScrollView ScrollView;
}
