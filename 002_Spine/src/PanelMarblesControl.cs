/*
 * Drives the marbles activity panel. When shown, it reads a MarblesData from the first parameter,
 * then draws the boxes, rewards and VIP bonus, and sets the buttons according to the game type. It
 * also starts the activity countdown. A drag on the play bar leaves a spring rate; when the bar
 * stops below 1, Play maps that rate to a power, picks a box whose colour matches the server's
 * reward, and swaps a matching clip into the ball animator. A failed shot returns to Ready with a
 * 30-second auto-shot timer, and a successful one runs effects, coins and a reward popup, then
 * refetches the data. Coroutines are tied to SpriteBall, LabelPlayTime or LabelTime, so each group
 * can be stopped on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelMarblesControl : UIBasePanelControl {
    private PanelMarbles _panelMarbles;

    // Data
    private MarblesData _data;

    /// <summary>
    /// Wraps the ball's animator controller so that the "MarblesBallAnimation_Play" clip can be
    /// swapped before each shot.
    /// </summary>
    private AnimatorOverrideController _animatorOverrideController;
    /// <summary>
    /// Clip table indexed by box and power; Play and RunAll read their clips from it.
    /// </summary>
    private MarblesClips _clips;

    private Animator _ballAnimator;

    public PanelMarblesControl()
        : base() {
    }

    protected override string PrefabName {
        get {
            return "activity/marbles/PanelMarbles";
        }
    }

    protected override void V_Create() {
        base.V_Create();

        _panelMarbles = _uiObj as PanelMarbles;

        var animator = _panelMarbles.SpriteBall.GetComponent<Animator>();
        // The override controller must be installed on the animator before any clip swap, or the
        // override would not reach the ball.
        _animatorOverrideController = new AnimatorOverrideController(animator.runtimeAnimatorController);
        animator.runtimeAnimatorController = _animatorOverrideController;
        // The "marbles_clips" bundle asset is added under the panel only to reach its MarblesClips
        // component.
        _clips = _panelMarbles.gameObject.ExAddChild(cs_main.getInstance.getCsAM.getUIAssetbundle("marbles_clips"), true).GetComponent<MarblesClips>();
        // This is the same Animator that received the override controller above.
        _ballAnimator = _panelMarbles.SpriteBall.GetComponent<Animator>();

        // ButtonSet
        _panelMarbles.ScrollPlayBar.onDragStarted += OnDragStarted;
        // Releasing the bar fires these in turn: drag finished, then stopped moving, which is
        // where a shot is decided.
        _panelMarbles.ScrollPlayBar.onDragFinished += OnDragFinished;
        _panelMarbles.ScrollPlayBar.onStoppedMoving += OnStoppedMoving;
        _panelMarbles.ButtonInfo.AddEvent(OnClickInfo);
        _panelMarbles.ButtonBuy.AddEvent(OnClickBuy);
        _panelMarbles.ButtonCancel.AddEvent(OnClickCancel);

        // Order
        _panel.SetOrder(DefNguiOrder.MARBLES);
    }

    protected override void V_PostVisible(bool isVisible, object[] param) {
        base.V_PostVisible(isVisible, param);
        if (isVisible) {
            // The first show parameter must be a MarblesData; the cast throws for any other type.
            SetData((MarblesData)param[0]);
        } else {
            ClearData();
        }
    }

    private void SetData(MarblesData data) {
        _data = data;

        // The view is drawn first, then the countdown restarts from the new _data.Time.
        UpdateView();
        StartTimer();
    }

    private void ClearData() {
        _data = null;
    }

    // 更新介面
    private void UpdateView() {
        // If the counts differ, nothing is redrawn and the panel keeps its previous state, because
        // the box and reward arrays are indexed in step with the data.
        if (_panelMarbles.SpriteBox.Length != _data.Boxs.Count) {
            Debug.LogError(string.Format("Client({0})和Server({1})桶子數量不相同: ",
                _panelMarbles.SpriteBox.Length,
                _data.Boxs.Count));
            return;
        }

        if (_panelMarbles.LabelRewards.Length != _data.Rewords.Count) {
            Debug.LogError(string.Format("Client({0})和Server({1})獎勵數量不相同: ",
                _panelMarbles.LabelRewards.Length,
                _data.Rewords.Count));
            return;
        }

        // Set Data
        UpdateViewVip();
        UpdateViewBox();
        UpdateViewReward();

        // Object
        StopPlayTime();
        _panelMarbles.ObjectMarblesMask.SetActive(false);
        _panelMarbles.LabelPlayTime.gameObject.SetActive(false);
        _panelMarbles.ScrollPlayBar.gameObject.SetActive(false);
        _panelMarbles.ObjectFinger.gameObject.SetActive(false);
        _panelMarbles.ButtonBuy.gameObject.SetActive(false);
        _panelMarbles.ButtonInfo.gameObject.SetActive(true);
        _panelMarbles.ButtonCancel.gameObject.SetActive(true);
        _panelMarbles.EffectLight.SetActive(false);
        _panelMarbles.EffectArrow.Play("Idle");
        _ballAnimator.Play("Idle");

        // A type outside these three keeps the idle baseline, with info and cancel shown and no
        // play bar.
        switch (_data.Type) {
            case MarblesEvent.GameType.CanNotPlay: {
                    // 皆不可用狀態
                    _panelMarbles.ObjectMarblesMask.SetActive(true);
                    _panelMarbles.ButtonBuy.gameObject.SetActive(true);
                    _panelMarbles.ButtonBuy.Interactable = false;
                    _panelMarbles.LabelPrice.text = cs_xml_data.getInstance.GetStrV2(15016);
                }
                break;
            case MarblesEvent.GameType.Free: {
                    // 免費準備
                    FreeReady();
                }
                break;
            case MarblesEvent.GameType.Pay: {
                    if (_data.IsBallReady) {
                        // 付費準備
                        PayReady();
                    } else {
                        // 等待付費準備
                        // 顯示顧客價格
                        var buyProduct = cs_main.getInstance.getCsIAP.getPurchaseData(20025);
                        // If no purchase data exists for the product, the label shows the text
                        // without a price.
                        if (buyProduct != null) {
                            _panelMarbles.LabelPrice.text = cs_xml_data.getInstance.GetStrV2(15007) + "\n" + buyProduct.price;
                        } else {
                            _panelMarbles.LabelPrice.text = cs_xml_data.getInstance.GetStrV2(15007);
                        }
                        _panelMarbles.ButtonBuy.gameObject.SetActive(true);
                        _panelMarbles.ButtonBuy.Interactable = true;
                        _panelMarbles.ObjectMarblesMask.SetActive(true);
                    }
                }
                break;
        }
    }

    // 更新盒子
    private void UpdateViewBox() {
        for (int i = 0, max = _data.Boxs.Count; i < max; ++i) {
            string spriteName = string.Empty;
            // A box value outside the five colours leaves its sprite name empty.
            switch (_data.Boxs[i]) {
                case MarblesEvent.Reward.Red: {
                        spriteName = "bg_red";
                    }
                    break;
                case MarblesEvent.Reward.Yellow: {
                        spriteName = "bg_yellow";
                    }
                    break;
                case MarblesEvent.Reward.Blue: {
                        spriteName = "bg_blue";
                    }
                    break;
                case MarblesEvent.Reward.Green: {
                        spriteName = "bg_green";
                    }
                    break;
                case MarblesEvent.Reward.White: {
                        spriteName = "bg_white";
                    }
                    break;
            }
            _panelMarbles.SpriteBox[i].spriteName = spriteName;
            // Every box is dimmed to alpha 150; ShowBoxEffect raises only the box that was hit to
            // 255.
            _panelMarbles.SpriteBox[i].color = ColorEx.GetColorFromRGB(255, 255, 255, 150);
        }
        _panelMarbles.EffectBox.gameObject.SetActive(false);
    }

    // 更新VIP
    private void UpdateViewVip() {
        int currentVipLevel = cs_player_self_data.getInstance.vip_level;
        _panelMarbles.SpriteNowVip.spriteName = DefVIP.IconName(currentVipLevel);
        _panelMarbles.LabelNowVipBonus.text = "+" + cs_xml_data.getInstance.getVipData(currentVipLevel).PayScale + "%";
        // Below the top level, the current bonus moves up to y 52 to make room for the next
        // level's bonus. At the top level it sits centred at y 18 and the next-level row is
        // hidden.
        if (currentVipLevel < cs_main.getInstance.getVipMaxLv) {
            int nextVipLevel = currentVipLevel + 1;
            _panelMarbles.SpriteNextVip.spriteName = DefVIP.IconName(nextVipLevel);
            _panelMarbles.LabelNextVipBonus.text = "+" + cs_xml_data.getInstance.getVipData(nextVipLevel).PayScale + "%";
            _panelMarbles.ObjectNowVip.transform.localPosition = new Vector3(0f, 52f, 0f);
            _panelMarbles.ObjectNextVip.gameObject.SetActive(true);
        } else {
            _panelMarbles.ObjectNowVip.transform.localPosition = new Vector3(0f, 18f, 0f);
            _panelMarbles.ObjectNextVip.gameObject.SetActive(false);
        }
    }

    // 更新獎勵
    private void UpdateViewReward() {
        // Labels follow list positions. ShowRewardEffect and ShowRewardMsg index by the reward
        // enum's integer value, so position i must hold the reward whose value is i.
        for (int i = 0, max = _data.Rewords.Count; i < max; ++i) {
            var reward = _data.Rewords[i];
            switch (reward.ResourceType) {
                case ResourceItemType.Money: {
                        var rewardMoney = (MoneyItem)reward;
                        var count = rewardMoney.Count;
                        _panelMarbles.LabelRewards[i].text = count.ExFormatNumberWithComma();
                    }
                    break;
                default: {
                        _panelMarbles.LabelRewards[i].text = reward.GetItemDescription;
                    }
                    break;
            }
        }
        _panelMarbles.EffectReward.gameObject.SetActive(false);
    }

    // 更新時間
    private void UpdateTime() {
        // _data.Time is in seconds and is decremented in place by TimeRoutine.
        _panelMarbles.LabelTime.text = _data.Time.ExFormatTimeHHMMSS();
    }

    //免費準備
    private void FreeReady() {
        // A free shot keeps info and cancel visible and starts no auto-shot timer until a shot
        // fails.
        _panelMarbles.SpriteBall.spriteName = "icon_ball_silver";
        _ballAnimator.Play("Ready");
        _panelMarbles.EffectArrow.Play("Play");
        _panelMarbles.ScrollPlayBar.gameObject.SetActive(true);
        _panelMarbles.ObjectFinger.gameObject.SetActive(true);
    }

    //付費準備
    private void PayReady() {
        _panelMarbles.SpriteBall.spriteName = "icon_ball_golden";
        _ballAnimator.Play("Ready");
        _panelMarbles.EffectArrow.Play("Play");
        _panelMarbles.EffectLight.SetActive(true);
        _panelMarbles.ScrollPlayBar.gameObject.SetActive(true);
        _panelMarbles.ObjectFinger.gameObject.SetActive(true);
        _panelMarbles.ButtonInfo.gameObject.SetActive(false);
        _panelMarbles.ButtonCancel.gameObject.SetActive(false);

        // A paid shot must be taken within the countdown, or PlayTimeRoutine fires it
        // automatically.
        RunPlayTime();
    }

    //遊玩
    private void Play(bool isAuto = false) {
        // The auto-shot countdown is stopped first so that it cannot fire a second shot while this
        // one plays.
        StopPlayTime();
        _panelMarbles.ScrollPlayBar.gameObject.SetActive(false);
        _panelMarbles.ObjectFinger.gameObject.SetActive(false);

        // 決定威力
        var power = GetPower(isAuto);

        // 決定停止地點
        int boxIndex = GetRewardBoxIndex();

        // 決定影片
        var clip = _clips.GetClip(boxIndex, power);
        // The drag decides only the clip and whether the shot fails; the box is picked from the
        // server's reward before any animation plays.
        if (GameConfig.DEBUG) {
            Debug.Log("選擇影片: " + clip.name);
        }
        // The override has to be set before PlayFail or PlaySuccess enters the "Play" state, which
        // plays this clip.
        _animatorOverrideController["MarblesBallAnimation_Play"] = clip;
        switch (power) {
            case MarblesEvent.Spring.Fail1:
            case MarblesEvent.Spring.Fail2:
            case MarblesEvent.Spring.Fail3: {
                    // 失敗
                    CoroutineV2.Single(PlayFail(clip)).Start(_panelMarbles.SpriteBall);
                }
                break;
            case MarblesEvent.Spring.Power1:
            case MarblesEvent.Spring.Power2:
            case MarblesEvent.Spring.Power3: {
                    // 成功
                    CoroutineV2.Single(PlaySuccess(clip, boxIndex)).Start(_panelMarbles.SpriteBall);
                }
                break;
        }
    }

    // 成功
    private IEnumerator PlaySuccess(AnimationClip clip, int boxIndex) {
        // Order: wait for the clip, highlight box and reward, wait one second, wait for the flying
        // coins, report the client action, wait for the popup, then refetch through ResetData,
        // which redraws everything.
        _ballAnimator.Play("Play");
        yield return new WaitForSeconds(clip.length);
        ShowBoxEffect(boxIndex);
        ShowRewardEffect(_data.GetReword);
        yield return new WaitForSeconds(1f);
        yield return ShowRewardCoin(_data.GetReword);
        cs_net_sender.getInstance.sendClientAction(93, 3, 0);
        yield return CoroutineV2.Single(ShowRewardMsg(_data.GetReword)).Start(_panelMarbles.SpriteBall);
        yield return new WaitForSeconds(0.25f);
        CoroutineV2.Single(ResetData()).Start(_panelMarbles.SpriteBall);
    }

    // 失敗
    private IEnumerator PlayFail(AnimationClip clip) {
        _ballAnimator.Play("Play");
        yield return new WaitForSeconds(clip.length);
        // A failed shot goes back to Ready with the bar and a fresh 30-second auto-shot timer, for
        // free and paid games alike.
        _ballAnimator.Play("Ready");
        _panelMarbles.ScrollPlayBar.gameObject.SetActive(true);
        _panelMarbles.ObjectFinger.gameObject.SetActive(true);
        RunPlayTime();
    }

    // 顯示獎勵金幣
    private Coroutine ShowRewardCoin(MarblesEvent.Reward reward) {
        // Five coins by default; White, Blue and Green give 10, Yellow 20 and Red 30. The coins
        // fly from the ball's local position.
        int coinCount = 5;
        switch (reward) {
            case MarblesEvent.Reward.White: coinCount = 10; break;
            case MarblesEvent.Reward.Blue: coinCount = 10; break;
            case MarblesEvent.Reward.Green: coinCount = 10; break;
            case MarblesEvent.Reward.Yellow: coinCount = 20; break;
            case MarblesEvent.Reward.Red: coinCount = 30; break;
        }
        return PanelFlyCoinControl.ShowForReward(FlyCoinType.Gold, _panelMarbles.SpriteBall.transform.localPosition, coinCount);
    }

    // 顯示獎勵訊息
    private IEnumerator ShowRewardMsg(MarblesEvent.Reward reward) {
        var rewardItem = _data.Rewords[(int)reward];
        // A popup appears only for money rewards in a paid game; in every other case null is
        // returned.
        if (_data.Type == MarblesEvent.GameType.Pay &&
            rewardItem.ResourceType == ResourceItemType.Money) {
            var vipData = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
            var rewardMoneyItem = (MoneyItem)rewardItem;
            var money = rewardMoneyItem.Count;
            // For example, a reward of 10000 with PayScale 15 gives a total of 11500 and a bonus
            // of 1500. Math.Round rounds a half to even, so 1501.5 becomes 1502.
            var totalMoney = Math.Round(money * (1 + vipData.PayScale * 0.01));
            var totalBonus = totalMoney - money;
            return PanelMarblesRewardControl.ShowUI(money, totalBonus, totalMoney);
        }
        return null;
    }

    // 顯示盒子效果
    private void ShowBoxEffect(int boxIndex) {
        _panelMarbles.SpriteBox[boxIndex].color = ColorEx.GetColorFromRGB(255, 255, 255, 255);
        _panelMarbles.EffectBox.color = GetEffectColor(_data.Boxs[boxIndex]);
        // The one shared effect is moved under the chosen box and centred there, instead of each
        // box having its own effect.
        _panelMarbles.EffectBox.transform.parent = _panelMarbles.SpriteBox[boxIndex].transform;
        _panelMarbles.EffectBox.transform.localPosition = Vector3.zero;
        _panelMarbles.EffectBox.gameObject.SetActive(true);
    }

    // 顯示獎勵效果
    private void ShowRewardEffect(MarblesEvent.Reward reward) {
        _panelMarbles.EffectReward.color = GetEffectColor(reward);
        _panelMarbles.EffectReward.transform.parent = _panelMarbles.LabelRewards[(int)reward].transform;
        // The effect sits 210 units left of the reward label; Red and Yellow get a wider strip,
        // 142 instead of 115.
        _panelMarbles.EffectReward.transform.localPosition = new Vector3(-210, 0, 0);
        switch (reward) {
            case MarblesEvent.Reward.Red:
            case MarblesEvent.Reward.Yellow: {
                    _panelMarbles.EffectReward.width = 142;
                }
                break;
            default: {
                    _panelMarbles.EffectReward.width = 115;
                }
                break;
        }

        _panelMarbles.EffectReward.gameObject.SetActive(true);
    }

    // 取得效果顏色
    private Color GetEffectColor(MarblesEvent.Reward reward) {
        switch (reward) {
            case MarblesEvent.Reward.Red: { return ColorEx.GetColorFromRGB(255, 11, 11, 255); }
            case MarblesEvent.Reward.Yellow: { return ColorEx.GetColorFromRGB(255, 255, 0, 255); }
            case MarblesEvent.Reward.Blue: { return ColorEx.GetColorFromRGB(146, 226, 255, 255); }
            case MarblesEvent.Reward.Green: { return ColorEx.GetColorFromRGB(34, 255, 0, 255); }
            case MarblesEvent.Reward.White: { return Color.white; }
            default: { return Color.white; }
        }
    }

    // 取得力量
    private MarblesEvent.Spring GetPower(bool isAuto) {
        // A timed-out auto shot is always Power1, so it always succeeds.
        var power = MarblesEvent.Spring.Fail1;
        if (isAuto) {
            power = MarblesEvent.Spring.Power1;
        } else {
            var rate = _panelMarbles.SpringRate;
            // Bands: from 0.25 up to 0.4 gives Power3, up to 0.55 Power2, up to 0.7 Power1, up to
            // 0.8 Fail3 and up to 0.9 Fail2. A rate below 0.25, or 0.9 and above, gives Fail1; for
            // example, 0.5 gives Power2.
            if (rate >= 0.25f && rate < 0.4f) {
                power = MarblesEvent.Spring.Power3;
            } else if (rate >= 0.4f && rate < 0.55f) {
                power = MarblesEvent.Spring.Power2;
            } else if (rate >= 0.55f && rate < 0.7f) {
                power = MarblesEvent.Spring.Power1;
            } else if (rate >= 0.7 && rate < 0.8f) {
                power = MarblesEvent.Spring.Fail3;
            } else if (rate >= 0.8f && rate < 0.9f) {
                power = MarblesEvent.Spring.Fail2;
            } else {
                power = MarblesEvent.Spring.Fail1;
            }
        }
        // The rate goes back to 1, so OnStoppedMoving ignores further stops until the bar is
        // dragged again.
        _panelMarbles.SpringRate = 1f;
        return power;
    }

    // 取得獎勵位置
    private int GetRewardBoxIndex() {
        var list = new List<int>();
        for (int i = 0, max = _data.Boxs.Count; i < max; ++i) {
            // Every box of the reward's colour is a candidate; for example, boxes [Red, Blue, Red]
            // with reward Red give indices 0 or 2.
            if (_data.Boxs[i] == _data.GetReword) {
                list.Add(i);
            }
        }
        return RandomEx.GetOne(list.ToArray());
    }

    // 購買
    private IEnumerator Buy() {
        if (cs_main.getInstance.getCsIAP.checkPaymentSupport(true)) {
            var req = new WaitForRequest<bool>();
            // The server must confirm that buying is allowed before the purchase starts; product
            // 20025 is the same one whose price UpdateView shows.
            yield return CoroutineV2.Single(MarblesEvent.IsCanPay(req)).Start();
            if (req.ResultData) {
                cs_main.getInstance.getCsIAP.Purchase(20025);
            } else {
                MarblesEvent.MsgCanNotBuy();
            }
        }
    }

    // 重置資料
    private IEnumerator ResetData() {
        var req = new WaitForRequest<MarblesData>();
        yield return CoroutineV2.Single(MarblesEvent.GetInfo(req)).Start();
        // If the fetch returns null, the current data and view are kept.
        if (req.ResultData != null) {
            SetData(req.ResultData);
        }
    }

    #region Sender

    public void OnBuyComplete(bool isComplete) {
        // After a completed purchase, the reward request runs to its end before the view is
        // redrawn.
        if (isComplete) {
            CoroutineV2.Serial(
                MarblesEvent.GetReward(_data),
                CoroutineV2.Action(() => {
                    UpdateView();
                })
            ).Start(_panelMarbles.SpriteBall);
        }
    }

    #endregion

    #region Event
    private void OnDragStarted() {
        _panelMarbles.StartDragPlayBar();
        // The finger hint is hidden as soon as the player starts dragging.
        _panelMarbles.ObjectFinger.gameObject.SetActive(false);
    }

    private void OnDragFinished() {
        _panelMarbles.StopDragPlayBar();
    }

    private void OnStoppedMoving() {
        // A rate below 1 means a drag set it since GetPower last reset it; stops without a drag
        // are ignored.
        if (_panelMarbles.SpringRate < 1f) {
            switch (_data.Type) {
                // 免費
                case MarblesEvent.GameType.Free: {
                        cs_net_sender.getInstance.sendClientAction(93, 2, 0);
                        // In paid games PayReady has already hidden these buttons; here the free
                        // game hides them once the shot starts.
                        _panelMarbles.ButtonInfo.gameObject.SetActive(false);
                        _panelMarbles.ButtonCancel.gameObject.SetActive(false);
                        Play();
                    }
                    break;
                // 付費
                case MarblesEvent.GameType.Pay: {
                        Play();
                    }
                    break;
            }
        }
    }

    private void OnClickBuy(GameObject button) {
        CoroutineV2.Single(Buy()).Start(_panelMarbles.SpriteBall);
    }

    private void OnClickInfo(GameObject button) {
        PanelMarblesInfoControl.ShowUI();
    }

    private void OnClickCancel(GameObject button) {
        Hide();
    }

    #endregion

    // 遊玩倒數
    private void RunPlayTime() {
        _panelMarbles.LabelPlayTime.gameObject.SetActive(true);
        // Running coroutines are stopped before the new one starts, so repeated calls never run
        // two countdowns at once.
        CoroutineV2.StopCoroutinesBy(_panelMarbles.LabelPlayTime, true);
        CoroutineV2.Single(PlayTimeRoutine()).Start(_panelMarbles.LabelPlayTime);
    }

    private void StopPlayTime() {
        _panelMarbles.LabelPlayTime.gameObject.SetActive(false);
        CoroutineV2.StopCoroutinesBy(_panelMarbles.LabelPlayTime, true);
    }

    private IEnumerator PlayTimeRoutine() {
        int time = 30;
        // The label shows 30 down to 1. After about 30 seconds the drag is ended and the shot is
        // fired automatically.
        while (time > 0) {
            _panelMarbles.LabelPlayTime.text = time.ToString();
            yield return new WaitForSeconds(1f);
            time--;
        }
        _panelMarbles.StopDragPlayBar();
        Play(true);
    }

    // 活動倒數
    private void StartTimer() {
        CoroutineV2.StopCoroutinesBy(_panelMarbles.LabelTime, true);
        CoroutineV2.Single(TimeRoutine()).Start(_panelMarbles.LabelTime);
    }

    private IEnumerator TimeRoutine() {
        UpdateTime();
        // _data.Time is counted down in place. At zero the data is refetched, and SetData then
        // restarts this timer.
        while (_data.Time > 0) {
            yield return new WaitForSeconds(1f);
            _data.Time--;
            UpdateTime();
        }
        CoroutineV2.Single(ResetData()).Start(_panelMarbles.SpriteBall);
    }

    // 播放全部影片
    public void RunAll(MarblesEvent.Spring power, int boxIndex) {
        // Stops every coroutine on SpriteBall, shot sequences included, before playing the clips
        // one after another.
        CoroutineV2.StopCoroutinesBy(_panelMarbles.SpriteBall, true);
        CoroutineV2.Single(RoutineRunAll(power, boxIndex)).Start(_panelMarbles.SpriteBall);
    }

    private IEnumerator RoutineRunAll(MarblesEvent.Spring power, int boxIndex) {
        _panelMarbles.ObjectMarblesMask.SetActive(false);
        _panelMarbles.LabelPlayTime.gameObject.SetActive(false);
        _panelMarbles.ScrollPlayBar.gameObject.SetActive(false);
        _panelMarbles.ObjectFinger.gameObject.SetActive(false);
        _panelMarbles.ButtonBuy.gameObject.SetActive(false);
        _panelMarbles.ButtonInfo.gameObject.SetActive(true);
        _panelMarbles.ButtonCancel.gameObject.SetActive(true);
        _panelMarbles.EffectLight.SetActive(false);
        _panelMarbles.EffectArrow.Play("Idle");
        _ballAnimator.Play("Ready");
        yield return new WaitForSeconds(0.2f);

        // Plays every clip of the given power for each box from boxIndex to the last one. Fail
        // powers leave clips null, so nothing is played for them.
        for (int i = boxIndex; i < _panelMarbles.SpriteBox.Length; ++i) {
            AnimationClip[] clips = null;
            switch (power) {
                case MarblesEvent.Spring.Power1: {
                        clips = _clips.Boxs[i].Power1Clips;
                    }
                    break;
                case MarblesEvent.Spring.Power2: {
                        clips = _clips.Boxs[i].Power2Clips;
                    }
                    break;
                case MarblesEvent.Spring.Power3: {
                        clips = _clips.Boxs[i].Power3Clips;
                    }
                    break;
            }
            if (clips != null) {
                foreach (var clip in clips) {
                    Debug.Log("選擇影片: " + clip.name);
                    _animatorOverrideController["MarblesBallAnimation_Play"] = clip;
                    _ballAnimator.Play("Play");
                    // Each clip plays in full, holds for 0.5 s, then the ball returns to Ready for
                    // 0.2 s before the next clip.
                    yield return new WaitForSeconds(clip.length);
                    yield return new WaitForSeconds(0.5f);
                    _ballAnimator.Play("Ready");
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
    }
}
