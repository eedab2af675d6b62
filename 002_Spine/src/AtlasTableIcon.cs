/*
 * Finds which numbered table-icon atlas holds a given sprite and assigns it to an NGUI sprite. On
 * first use it loads "table_icon_1", "table_icon_2" and so on until a load fails, and keeps that
 * list for good. If no atlas holds the name, the sprite falls back to "icon_unknow" in the first
 * atlas.
 */
using System.Collections.Generic;

public class AtlasTableIcon {
    #region Private

    private static List<UIAtlas> _atlasList = null;

    #endregion Private

    #region Public

    public static UIAtlas GetAtlasByIconSpriteName(string iconSpriteName) {
        Load();
        // Atlases are searched in load order, so the lowest-numbered atlas that contains the
        // sprite wins.
        foreach (var atlas in _atlasList) {
            if (atlas.GetSprite(iconSpriteName) != null) {
                return atlas;
            }
        }
        return null;
    }

    public static void SetIconByTableName(UISprite sprite, string tableName) {
        SetIcon(sprite, GetIconName(tableName));
    }

    public static void SetIcon(UISprite sprite, string iconSpriteName) {
        var atlas = GetAtlasByIconSpriteName(iconSpriteName);
        if (atlas != null) {
            sprite.atlas = atlas;
            sprite.spriteName = iconSpriteName;
        } else {
            // Error Icon
            sprite.atlas = _atlasList[0];
            sprite.spriteName = "icon_unknow";
        }
    }

    public static string GetIconName(string tableName) {
        // For example, a table name "abc" gives the sprite name "icon_abc".
        var iconSpriteName = "icon_" + tableName;
        return iconSpriteName;
    }

    private static void Load() {
        // The list is built only once; even an empty result is kept, and no reload is tried.
        if (_atlasList == null) {
            _atlasList = new List<UIAtlas>();
            int i = 1;
            // Numbering starts at 1 and stops at the first gap, so atlases after a missing number
            // are never loaded.
            while (true) {
                string path = "_atlasRef/tableIcon/table_icon_" + i + "_2dui_ref";
                var atlas = ResourcesBundleLoader.Load(path, typeof(UIAtlas)) as UIAtlas;
                if (atlas != null) {
                    _atlasList.Add(atlas);
                    i++;
                } else {
                    break;
                }
            }
        }
    }

    #endregion Public
}
