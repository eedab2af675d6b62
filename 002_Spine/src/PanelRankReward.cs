/*
 * Widget references for the rank reward panel: player face, name, rank, money and type icon, bonus
 * pages with scroll views, a spin button, a coin reward popup, weekly score labels, a close button
 * and a rotating message.
 */
using UnityEngine;

public class PanelRankReward : UIBasePanel {
    public GameObject AnchorFace;
    public UILabel Name;
    public UILabel RankNumber;
    public UILabel Money;
    public UISprite RankTypeIcon;

    //週獎勵
    public GameObject PageCheckBonus;
    public UjScrollView ScrollViewCheckBonusInfo;
    public GameObject PageLastWeekBonus;
    public UjScrollView ScrollViewLastWeekBonus;
    public UIButtonClickEx BtnSpinWheel;
    public GameObject PanelReward;
    public UILabel PanelRewardCoinNumber;
    public UIButtonClickEx BtnCloseRewardMsg;

    //週紀錄
    public UILabel[] LabelScore;

    public UIButtonClickEx BtnClosePage;

    //輪播訊息
    public GameObject ObjectTurnCycle;
    public UILabel LabelRewardTitle;
}
