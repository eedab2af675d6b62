using UnityEngine;

/// <summary>
/// 換幕種類
/// </summary>
class DefChangeSceneType
{
    /// <summary>
    /// 沒轉場動畫情況下通訊成功要進入的場景
    /// </summary>
    public const int CST_NONE = 0;

    /// <summary>
    /// 進新角色綁定的場景
    /// </summary>
    public const int CST_NEWCHAR = 1;

    /// <summary>
    /// 道具卡綁定的場景
    /// </summary>
    public const int CST_ITEMCARD = 2;

    //common的換幕種類
    public const int CST_COMMON_TO_CHANGE_SCENE = 3;
}
