/*
 * Inspector-wired references that the main table tile adds on top of ObjectSimpleTable. These are
 * the button group, the add and remove favorite buttons, an activity badge, a seconds label, a
 * single jackpot display, and a Monopoly jackpot display with two counters. ObjectMainTableControl
 * fills in and toggles all of them in UpdateState.
 */
using UnityEngine;
using HeavyDutyInspector;

public class ObjectMainTable : ObjectSimpleTable
{
    #region – Inspector Settings –

    // 事件
    [Comment("按鈕集合", CommentType.Info)]
    public GameObject ObjBtns;
    [Comment("加入最愛鈕", CommentType.Info)]
    public UIButtonClickEx ButtonAddFavorite;
    [Comment("刪除最愛鈕", CommentType.Info)]
    public UIButtonClickEx ButtonDelFavorite;

    [Comment("活動 ICON", CommentType.Info)]
    public UISprite SpriteActivities;

    [Comment("特殊機台秒數顯示", CommentType.Info)]
    public UILabel LabelSec;
    [Comment("機台JP", CommentType.Info)]
    public GameObject JPContent;
    [Comment("機台JP數字", CommentType.Info)]
    public cs_scroll_value LabelJP;

    [Comment("大富翁JP", CommentType.Info)]
    public GameObject MonopolyJPContent;
    [Comment("大富翁JP數字C", CommentType.Info)]
    public cs_scroll_value LabelMonopolyC;
    [Comment("大富翁JP數字D", CommentType.Info)]
    public cs_scroll_value LabelMonopolyD;
    #endregion – Inspector Settings –
}
