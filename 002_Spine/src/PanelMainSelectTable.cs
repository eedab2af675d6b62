/*
 * Widget references for the main lobby table list: two category buttons and a scroll view.
 */
using UnityEngine;

public class PanelMainSelectTable : UIBasePanel
{
	public UIButtonClickEx ButtonSlotGame;
	public UIButtonClickEx ButtonOtherGame;
	public UjScrollView ScrollView;
}
