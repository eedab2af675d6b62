using UnityEngine;

/// <summary>
/// UILabel 擴充方法
/// </summary>
public static class UILabelExtension
{
    /// <summary>
    /// 文字粗體
    /// </summary>
    /// <param name="str">粗體前</param>
    public static void ExBBBoldText(this UILabel label, string str)
    {
        // Wraps the text in NGUI's [b]…[/b] tags, which take effect only when the label's BBCode
        // is enabled.
        label.text = string.Format("[b]{0}[/b]", str);
    }
}
