/*
 * Inspector references for the lobby bottom bar: the main buttons, the activity and sub-activity
 * buttons, the collect countdown label and the notification dots. PanelBottomBarControl shows at
 * most one button in each activity area and toggles the dots.
 */
using UnityEngine;
using HeavyDutyInspector;

public class PanelBottomBar : UIBasePanel
{
    #region – Inspector Settings –
    //按鈕
    [Comment("按鈕", CommentType.Info)]
    public UIButtonClickEx ButtonFriend;
    public UIButtonClickEx ButtonVip;
    public UIButtonClickEx ButtonClub;
    public UIButtonClickEx ButtonCollect;
    public UIButtonClickEx ButtonFreespin;

    //活動區域按鈕
    [Comment("活動區域按鈕", CommentType.Info)]
    public UIButtonClickEx ButtonTournament;
    public UIButtonClickEx ButtonBoss;
    public UIButtonClickEx ButtonUnionsBattle;

    //副活動區域按鈕
    [Comment("副活動區域按鈕", CommentType.Info)]
    public UIButtonClickEx ButtonLuckyBox;
    public UIButtonClickEx ButtonMoneyRebound;
    public UIButtonClickEx ButtonDailyRank;
    public UIButtonClickEx ButtonMarbles;

    //工具文字
    public UILabel LabelTime;

    //通知小紅點
    [Comment("通知小紅點", CommentType.Info)]
    public GameObject ObjClubNotify;
    public GameObject ObjGiftNotify;
    public GameObject ObjFriendRequestNotify;
    public GameObject ObjCollectNotify;
    #endregion – Inspector Settings –
}
