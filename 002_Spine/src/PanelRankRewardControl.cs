/*
 * Drives the rank reward panel, which has a bonus-table page and a last-week reward page with a
 * prize wheel. V_Create wires the buttons and face widget once, then each show reads a bool flag
 * to pick the page and fill the player's rank and score. The last-week page stores the awarded
 * index and amount before any spin. Play spins the wheel to that index's angle, and TurnFinish
 * claims the award, shows the popup and logs an error if the award changed during the spin.
 */
using UnityEngine;
using System.Collections;

using Object = UnityEngine.Object;
using UjAction = UnityEngine.Events.UnityAction<object>;

/// <summary>
/// If you want show the page type RankReward only, you must use PanelRankRewardControl and add the animation
/// </summary>
public class PanelRankRewardControl : UIBasePanelControl
{
    private enum PageType
    {
        CheckBonus,
        GetLastWeekBonus,
    }

    private PanelRankReward _panelReward;
    /// <summary>
    /// Whole turns used in the spin duration; Play writes the matching turn count in the target
    /// angle as a literal 6f, so the two must be changed together.
    /// </summary>
    private const int CYCLE = 6;
    private cs_rank_manager _rankManager;
    private ObjectFaceControl SelfFaceControl;

    private int _tempGetAwardMoney;
    /// <summary>
    /// Stays -1 until the last-week page has been shown, and Play indexes the angle table with it,
    /// so the spin is only meaningful after that page was set up.
    /// </summary>
    private int _tempGetAwardIndex = -1;

    public PanelRankRewardControl() : base(false, false, null) { }

    protected override string PrefabName { get { return "share/Rank/PanelRankReward"; } }
    protected override bool IsSupportEscape { get { return true; } }

    protected override void V_Create()
    {
        base.V_Create();

        _panelReward = (PanelRankReward)_uiObj;
        _rankManager = cs_main.getInstance.getCsRM;
        
        _panelReward.BtnClosePage.AddEvent( OnClickBtnClose);
        _panelReward.BtnSpinWheel.AddEvent( OnClickSpin);
        _panelReward.BtnCloseRewardMsg.AddEvent( OnClickToCloseRewardMsg);
        SelfFaceControl = new ObjectFaceControl(_panelReward.AnchorFace, ObjectFaceControl.GotoType.GoToProfile);
        SelfFaceControl.Create().Show(null);
        SelfFaceControl.OffsetDepth(15);

        _panel.SetOrder(DefNguiOrder.RANK_REWARD);
    }

    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        base.V_PostVisible(isVisible, param);

        if (isVisible)
        {
            // The caller must pass a bool first: true opens the last-week reward page and false
            // opens the bonus table page.
            bool isFromEvent = (bool)param[0];

            PageType pageType;
            if (isFromEvent)
            {
                pageType = PageType.GetLastWeekBonus;
            }
            else
            {
                pageType = PageType.CheckBonus;
            }

            // SwitchPage runs first because on the last-week page it stores the award index and
            // amount that the later spin uses.
            SwitchPage(pageType);
            SetupSelfPlayerInfo(pageType);

            // Setup the Button's Interactable
            if(_rankManager.CanAward)
                _panelReward.BtnSpinWheel.Interactable = true;
        }
    }

    private void OnClickBtnClose(GameObject Button)
    {
        Hide(false, null);
    }

    private void OnClickSpin(GameObject Button)
    {
        Play();
    }

    private void OnClickToCloseRewardMsg(GameObject Button)
    {
        _panelReward.PanelReward.SetActive(false);
    }
    /// <summary>
    /// 設定自己玩家的訊息
    /// </summary>
    private void SetupSelfPlayerInfo(PageType type)
    {
        SelfFaceControl.SetData(cs_player_self_data.getInstance.full_show_info);
        _panelReward.Name.text = cs_player_self_data.getInstance.full_show_info.nickname;
        _panelReward.RankTypeIcon.spriteName = cs_rank_def.REGIONAL_RANK_SPRITE_NAME[2];


        if (type == PageType.CheckBonus)
        {
            // The bonus page shows only the global entry under key 2, the same index used for the
            // rank icon above; without that entry it shows a fixed "10,000+" rank and zero money.
            if (_rankManager.SelfRankData[cs_rank_def.MAIN_TYPE.GLOBAL].ContainsKey(2))
            {
                cs_rank_player_info selfInof = _rankManager.SelfRankData[cs_rank_def.MAIN_TYPE.GLOBAL][2];
                _panelReward.RankNumber.text = "No. " + selfInof._nRank;
                _panelReward.Money.text = GMethod.conversionCashPoint(selfInof._fScore.ToString(), 3, ",");
            }
            else
            {
                _panelReward.RankNumber.text = "No. 10,000+";
                _panelReward.Money.text = "0";
            }
        }
        else
        {
            _panelReward.RankNumber.text = "No. " + _rankManager.RankLastWeek;
            _panelReward.Money.text = GMethod.conversionCashPoint(_rankManager.LastWeekScore.ToString(), 3, ",");
        }
    }

    /// <summary>
    /// Update the Scroller's item
    /// </summary>
    private void UpdateBonusInfo(Transform t, int index)
    {
        // Rows are filled in reverse: with 13 rows, index 0 reads table entry 13 and index 12
        // reads entry 1.
        int i = 14 - (index + 1);

        t.Find("Rank").GetComponent<UILabel>().text = cs_rank_def.BONUS_RANK[i];
        t.Find("RewardMin").GetComponent<UILabel>().text = cs_rank_def.BONUS_MIN[i];
        t.Find("RewardMax").GetComponent<UILabel>().text = cs_rank_def.BONUS_MAX[i];

        // Odd rows turn on their background, so the rows alternate.
        if (index % 2 == 1)
        {
            t.Find("bg").gameObject.SetActive(true);
        }
        else
        {
            t.Find("bg").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The page to access the pageType UI
    /// </summary>
    private void SwitchPage(PageType type)
    {
        switch (type)
        {
            case PageType.CheckBonus:
                _panelReward.PageCheckBonus.SetActive(true);
                _panelReward.PageLastWeekBonus.SetActive(false);

                // The list is repositioned before SetContent rebuilds it with 13 rows through
                // UpdateBonusInfo.
                _panelReward.ScrollViewCheckBonusInfo.Reposition((UjScrollView.OnItemUpdate)null);
                _panelReward.ScrollViewCheckBonusInfo.SetContent(13, UpdateBonusInfo, false);

                _panelReward.LabelRewardTitle.text = cs_xml_data.getInstance.GetStrV2(11414);
                
                break;
            case PageType.GetLastWeekBonus:
                _panelReward.PageCheckBonus.SetActive(false);
                _panelReward.PageLastWeekBonus.SetActive(true);

                _panelReward.ScrollViewLastWeekBonus.Reposition((UjScrollView.OnItemUpdate)null);
                _panelReward.ScrollViewLastWeekBonus.SetContent(13, UpdateBonusInfo, false);

                _panelReward.LabelRewardTitle.text = cs_xml_data.getInstance.GetStrV2(11420);
                SetAwardList(_rankManager.GetAwardList);

                // Index and amount are copied now so TurnFinish can detect an award that changed
                // while the wheel was turning.
                _tempGetAwardIndex = _rankManager.GetAwardGetIndex;
                _tempGetAwardMoney = _rankManager.GetAwardList[_rankManager.GetAwardGetIndex];
                break;
            default:
                Debug.LogWarning("[RankRewardControl] Unknow page type = " + type);
                break;
        }
    }

    private void Play()
    {
        _panelReward.BtnClosePage.gameObject.SetActive(false);
        _panelReward.BtnSpinWheel.Interactable = false;

        // Escape handling is paused with the close button hidden, so the spin can't be cut short;
        // TurnFinish resumes it.
        EscapeManager.Instance.PauseHandle();

        // Example: a bonus angle of 90 gives a 6.25-second spin to 2160 + 90 = 2250 degrees, six
        // full turns that end on the award's slot, eased out so it slows down.
        float Dtime = CYCLE + 1f * (cs_rank_def.RANK_BONUS_ANGLE[_tempGetAwardIndex] / 360f);
        float angle = 360f * 6f + cs_rank_def.RANK_BONUS_ANGLE[_tempGetAwardIndex];

        Holoville.HOTween.Sequence sq = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
        sq.Append(
            Holoville.HOTween.HOTween.To(_panelReward.ObjectTurnCycle.transform, Dtime,
                new Holoville.HOTween.TweenParms()
                .Prop("eulerAngles", new Vector3(0, 0, angle))
                .Ease(Holoville.HOTween.EaseType.EaseOutQuad)
        ));

        // Tweening localPosition to the value it has when Play runs leaves the wheel still for one
        // second, so TurnFinish fires one second after the wheel stops.
        sq.Append(
            Holoville.HOTween.HOTween.To(_panelReward.ObjectTurnCycle.transform, 1f,
                new Holoville.HOTween.TweenParms()
                .Prop("localPosition", _panelReward.ObjectTurnCycle.transform.localPosition)
                .OnStepComplete(TurnFinish)
        ));
        sq.Play();
    }

    /// <summary>
    /// Restores the close button and escape handling, then claims the award and notifies rank
    /// listeners before showing the popup.
    /// </summary>
    private void TurnFinish()
    {
        _panelReward.BtnClosePage.gameObject.SetActive(true);

        EscapeManager.Instance.ContinueHandle();

        cs_main.getInstance.getCsRM.GetAward();
        RankSubject.Instance.SubjectNotify(1004, (ArrayList)null);

        _panelReward.PanelReward.SetActive(true);
        // The popup shows the amount stored when the page opened, not the manager's current value;
        // the check below only logs a mismatch.
        _panelReward.PanelRewardCoinNumber.text = GMethod.conversionCashPoint((double)_tempGetAwardMoney, 3, ",");

        if (_tempGetAwardIndex != _rankManager.GetAwardGetIndex || _tempGetAwardMoney != _rankManager.GetAwardList[_rankManager.GetAwardGetIndex])
        {
            Debug.LogError("[RankReward] When wheel rotating, the Reward is changed! ");
        }
    }

    /// <summary>
    /// Set the winner's reword
    /// </summary>
    private void SetAwardList(int[] list)
    {
        // LabelScore needs at least as many labels as the list has entries, one formatted score
        // per entry.
        for (int i = 0; i < list.Length; i++)
        {
            _panelReward.LabelScore[i].text = GMethod.conversionCash(list[i], 1);
        }
    }
}
