/*
 * Requests the platexiangqimj game bundle with one object for each name in Key and no language
 * suffix.
 */
using System;
using UnityEngine;
public class XiangqimjRequest : GameBundleRequest
{
    public enum Key
    {
        PanelBackground,
        panelMenu,
        PanelReward,
		PanelWinTxt,
        particleCoin,
        patch_music,
        PlateBack,
        PlateFront,
        PlatePanel
    }

    public XiangqimjRequest() : base("platexiangqimj", Enum.GetNames(typeof(Key)), string.Empty)
    { }
}
