/*
 * View component for the player profile panel, holding the buttons, labels, recent-achievement
 * grid and history list for a control to fill. The Comment attributes from HeavyDutyInspector only
 * add headings in the Unity inspector.
 */
using HeavyDutyInspector;
using UnityEngine;

public class ObjectProfile : UIBaseObject
{
    [Comment("按鈕", CommentType.Define)]
    public UIButtonClickEx ButtonFace;
    public GameObject PointFace;
    public UIButtonClickEx _btn_rename;
    public UIButtonClickEx ButtonAddFriend;
    public UIButtonClickEx ButtonDelFriend;
    public GameObject _object_profile_no_recent_ach;
    public UIButtonClickEx ButtonLevel;
    public UIButtonClickEx ButtonVip;
    public UIButtonClickEx ButtonPayment;
    public UIButtonClickEx ButtonClup;
    public UIButtonClickEx _btn_GM;

    [Comment("玩家歷程列表", CommentType.Define)]
    public UjScrollView ScrollViewLog;

    [Comment("近期成就內容", CommentType.Define)]
    public UIGrid GridAchIcon;

    [Comment("ID", CommentType.Define)]
    public UILabel LabelId;

    [Comment("暱稱", CommentType.Define)]
    public UILabel LabelName;

    [Comment("財產", CommentType.Define)]
    public UILabel LabelCoin;

    [Comment("等級", CommentType.Define)]
    public UILabel LabelLevel;

    /// <summary>
    /// Experience is shown twice: as an effect sprite and as a percentage label.
    /// </summary>
    [Comment("經驗值", CommentType.Define)]
    public UISprite SpriteExpEffect;
    public UILabel LabelExpPercent;

    [Comment("特效", CommentType.Define)]
    public GameObject PointBufferEffect;

    [Comment("通知", CommentType.Define)]
    public GameObject ObjectFaceNotification;
}
