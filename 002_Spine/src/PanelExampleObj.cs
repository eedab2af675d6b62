/*
 * Inspector-assigned references for the example panel: two plain GameObjects and two buttons. The
 * click button and the press button are bound to handlers by the example control.
 */
using UnityEngine;
using HeavyDutyInspector;

public class PanelExampleObj : UIBasePanel
{
    // 自定義設定名稱與提示
    [Comment("Test", CommentType.Info)]
    public GameObject Test;
    [Comment("Test2", CommentType.Info)]
    public GameObject Test2;

    // Button範例
    [Comment("按鈕1", CommentType.Info)]
    public FenmeRel_UIButtonClick Btn1;
    [Comment("按鈕2", CommentType.Info)]
    public FenmeRel_UIButtonPress Btn2;

    // 用Heavy Duty Inspector在Editor模式下完成設定(優先)
    // 或者在程式中用BindXXX 自行取得Component(UILabel、UISprite等等...)
}
