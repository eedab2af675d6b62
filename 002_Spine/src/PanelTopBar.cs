/*
 * Holds the inspector references for the top bar: buttons, player face, level and coin readouts,
 * the three jackpot counters, notification markers, the carousel, the content root and an in-game
 * mask.
 */
using UnityEngine;
using HeavyDutyInspector;

public class PanelTopBar : UIBasePanel
{
    /// <summary>
    /// Each Comment attribute shows a group header in the inspector; this first group holds the
    /// buttons.
    /// </summary>
    [Comment("按鈕", CommentType.Info)]
    public UIButtonClickEx ButtonPlayer;
    public UIButtonClickEx ButtonLeaderboard;
    public UIButtonClickEx ButtonBuyCoins;
    public UIButtonClickEx ButtonDeal;
    public UIButtonClickEx ButtonLuckybank;
    public UIButtonClickEx ButtonNews;
    public UIButtonClickEx ButtonSetting;
    public UIButtonClickEx ButtonSettingDiscount;
    public UIButtonClickEx ButtonBacklobby;

    [Comment("玩家資訊", CommentType.Info)]
    public GameObject PointFace;
    public UILabel LabelLevel;
    public cs_scroll_value LabelCoin;
    /// <summary>
    /// Object for the buffer effect near the player information.
    /// </summary>
    public GameObject PointBufferEffect;       

    [Comment("JP", CommentType.Info)]
    public cs_scroll_value LabelJP;
    public cs_scroll_value LabelLotteryJP;
    public cs_scroll_value LabelFishJP;

    [Comment("通知", CommentType.Info)]
    public GameObject ObjectFaceNotification;
    public GameObject ObjectRankNotification;
    public GameObject ObjectDiscountNotification;

    [Comment("輪播物件", CommentType.Info)]
    public FenmeRel_Scroller Carousel;

    [Comment("TopBar內容", CommentType.Info)]
    public GameObject Content;

    /// <summary>
    /// Mask used in game for the 1600 resolution, as its inspector header notes.
    /// </summary>
    [Comment("遊戲內遮罩, 為了1600解析度", CommentType.Info)]
    public GameObject InGameMask;
}
