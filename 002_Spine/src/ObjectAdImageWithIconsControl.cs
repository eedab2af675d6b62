/*
 * Extends the ad image control to fill a grid with icons once the ad download succeeds.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class ObjectAdImageWithIconsControl : ObjectAdImageControl
{
    public ObjectAdImageWithIconsControl(GameObject parnet, ActivityDataXml xmlData, bool isLast) : base(parnet, xmlData, isLast)
    {

    }

    protected override string PrefabName { get { return "share/Ad/ObjectAdImageWithIcons"; } }

    protected override void OnCompleteDownloadAd()
    {
        var objAd  = (ObjectAdImageWithIcons)_uiObj;
        // Clears icons from any earlier completion first, so they do not stack up in the grid.
        objAd.Grid.gameObject.ExRemoveAllChildren();

        var iconsName = _xmlData.AdIconsName;
        // A null icon list leaves the grid empty, but the grid is still repositioned.
        if (iconsName != null)
        {
            for (int i = 0, l = iconsName.Length; i < l; i++)
            {
                // Each icon is cloned from the template sprite, given its icon, then activated.
                var go = objAd.Grid.gameObject.ExAddChild(objAd.SourceIcon.gameObject, true);
                AtlasTableIcon.SetIconByTableName(go.GetComponent<UISprite>(), iconsName[i].Str);
                go.SetActive(true);
            }
        }

        objAd.Grid.Reposition();
    }
}
