/*
 * Builds and drives the pick buttons of a scatter bonus game. It finds one button, label and
 * optional click effect per entry in the game's result data under the assigned object and caches
 * their animation components in arrays indexed by button order. Play first rewinds every clip and
 * tweener, then asks ShowButton, ShowLabel and ShowEffect to run, per button, the mode the game
 * configures for that stage. A touch on a "ClickButton{n}" object records n, takes that result
 * from the game and plays the click stage. The base constructor hooks Reset, Create, End and touch
 * handling to the game's events before Initial runs.
 */
using UnityEngine;
using Holoville.HOTween;

public class BtnManager : ScatterGameObjectController {

    /// <summary>
    /// Stage passed to Play and to the Show methods. OnOtherClick is the stage given to the buttons
    /// that were not picked.
    /// </summary>
    public enum EffectType : int
    {
        EnterGame,
        OnClick,
        OnOtherClick,
        LeaveGame,
        OnSkip
    }

    GameObject _mainObject;

    public GameObject[] buttonObject;

    public PackedSprite[] buttonSprite;

    public Animation[] aniButtonSprite;

    public UITweener[][] buttonTweeners;

    public GameObject[] titleLabel;

    public Animation[] aniTitleLabel;

    public PackedSprite[] clickEffect;

    public Animator[] effectAnimator;


    /// <summary>
    /// Name of the label clip last chosen by ShowLabel. While it is empty, ResetAnimation only
    /// activates the label objects and rewinds nothing.
    /// </summary>
    string _titleAniClipName = string.Empty;

    string _buttonAniClipName = string.Empty;


    /// <summary>
    /// Index of the picked button, parsed from the touched object's name and read by Play for the
    /// OnClick stage.
    /// </summary>
    int _clickBtnOrder = 0;

    public BtnManager(cs_ScatterGameBase game, GameObject assignObject) : base(game, assignObject)
    {
        if (_mainObject == null)
        {
            _mainObject = assignObject;
            Initial();
        }
    }

    private void Initial()
    {
        // Every cached array is sized by this count, so the scene must hold Button0 to
        // Button{count-1}. For example, 3 results need Button0, Button1 and Button2.
        game.ButtonNumber = game.ScatterGameResultData.Length;

        buttonSprite = new PackedSprite[game.ButtonNumber];
        aniButtonSprite = new Animation[game.ButtonNumber];
        buttonTweeners = new UITweener[game.ButtonNumber][];
        titleLabel = new GameObject[game.ButtonNumber];
        aniTitleLabel = new Animation[game.ButtonNumber];
        clickEffect = new PackedSprite[game.ButtonNumber];
        effectAnimator = new Animator[game.ButtonNumber];

        for (int i = 0; i < game.ButtonNumber; i++)
        {
            // Button{i}, its ClickButton{i} child and the Label child are required, because
            // calling .gameObject on a missing Find result throws. LabelEffect and ClickEffect are
            // optional.
            GameObject oriButtonObj = _mainObject.transform.Find("Button" + i).gameObject;
            GameObject btnGo = oriButtonObj.transform.Find("ClickButton" + i).gameObject;
            if (btnGo.GetComponent<PackedSprite>() != null)
            {
                buttonSprite[i] = btnGo.GetComponent<PackedSprite>();
            }
            aniButtonSprite[i] = btnGo.GetComponent<Animation>();
            // Tweeners start disabled, so they stay idle until ShowButton enables one group.
            buttonTweeners[i] = btnGo.GetComponents<UITweener>();
            if (buttonTweeners[i] != null)
            {
                foreach (var ut in buttonTweeners[i])
                {
                    ut.enabled = false;
                }
            }

            GameObject labelAniGo = oriButtonObj.transform.Find("Label").gameObject;
            if (labelAniGo.transform.Find("LabelEffect") != null)
            {
                titleLabel[i] = labelAniGo.transform.Find("LabelEffect").gameObject;
                aniTitleLabel[i] = titleLabel[i].GetComponent<Animation>();
                titleLabel[i].SetActive(true);
            }

            if (oriButtonObj.transform.Find("ClickEffect") != null)
            {
                GameObject clkGo = oriButtonObj.transform.Find("ClickEffect").gameObject;
                // A click effect uses its PackedSprite if it has one and the Animator only
                // otherwise. It starts hidden until ShowEffect activates it.
                if (clkGo.GetComponent<PackedSprite>() != null)
                {
                    clickEffect[i] = clkGo.GetComponent<PackedSprite>();
                    clickEffect[i].gameObject.SetActive(false);
                }
                else if (clkGo.GetComponent<Animator>() != null)
                {
                    effectAnimator[i] = clkGo.GetComponent<Animator>();
                    effectAnimator[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public override void OnObjTouchDown(GameObject obj, TouchDownEvtArg e)
    {
        // For example, "ClickButton2" becomes "2" and selects button 2. A failed parse leaves no
        // result or sound, but the out argument still sets _clickBtnOrder to 0.
        string ObjNameShortly = obj.name.Replace("ClickButton", string.Empty);
        if (int.TryParse(ObjNameShortly, out _clickBtnOrder))
        {
            game.GameResult = game.GetGameResult(_clickBtnOrder);
            // Adds the wait returned by Play for the click stage to the touch event's waiting
            // time.
            e.WaitingTime += Play((int)EffectType.OnClick);
            game.PlaySound(game.OnClickSound);
        }
    }

    public override void OnTouchDown(TouchDownEvtArg e) { }

    #region Button Effect

    /// <summary>
    /// Show Button 按鈕動畫
    /// </summary>
    /// <param name="btnOrder">按鈕位置</param>
    /// <param name="state">遊戲階段</param>
    /// <param name="playMode">動畫模型</param>
    public virtual void ShowButton(int btnOrder, EffectType state, ShowButtonState.ShowButtonType playMode = ShowButtonState.ShowButtonType.NoEffect)
    {
        // Tween group filter. The group 1 and group 2 cases set it and jump into the group 0 case,
        // so only tweeners whose tweenGroup matches are restarted.
        int tweenGroup = 0;
        switch (playMode)
        {
            case ShowButtonState.ShowButtonType.AnimationPlayScale:
                // Remembered so that Reset and Play can rewind this clip to frame 0 later.
                _buttonAniClipName = "ScatterGameButtonScale";
                aniButtonSprite[btnOrder].Play(_buttonAniClipName);
                break;

            case ShowButtonState.ShowButtonType.PackedSpritePlayClick:
                // Plays "Click" on the chosen button and "Normal" on all the others, so one call
                // sets every button.
                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    if (i == btnOrder)
                    {
                        buttonSprite[i].PlayAnim("Click");
                    }
                    else
                    {
                        buttonSprite[i].PlayAnim("Normal");
                    }
                }
                break;
                
            case ShowButtonState.ShowButtonType.TweenPlayGroup0:
                foreach (var ut in buttonTweeners[btnOrder])
                {
                    if (ut.tweenGroup == tweenGroup)
                    {
                        ut.enabled = true;
                        // Rewinding before PlayForward makes a repeated trigger start from the
                        // first frame rather than from where the tween last stopped.
                        ut.ResetToBeginning();
                        ut.PlayForward();
                    }
                }
                break;

            case ShowButtonState.ShowButtonType.TweenPlayGroup1:
                tweenGroup = 1;
                goto case ShowButtonState.ShowButtonType.TweenPlayGroup0;
            case ShowButtonState.ShowButtonType.TweenPlayGroup2:
                tweenGroup = 2;
                goto case ShowButtonState.ShowButtonType.TweenPlayGroup0;

            case ShowButtonState.ShowButtonType.PackedSpritePlay0:
                buttonSprite[btnOrder].PlayAnim(0);
                break;
            case ShowButtonState.ShowButtonType.PackedSpritePlay1:
                buttonSprite[btnOrder].PlayAnim(1);
                break;
            case ShowButtonState.ShowButtonType.PackedSpritePlay2:
                buttonSprite[btnOrder].PlayAnim(2);
                break;

            // Hands off to the overridable hooks. OnOtherClick and OnSkip have no hook, so
            // Customized does nothing for them.
            case ShowButtonState.ShowButtonType.Customized:
                switch (state)
                {
                    case EffectType.EnterGame:
                        CustomizedBtnEnterGame(btnOrder);
                        break;

                    case EffectType.OnClick:
                        CustomizedBtnClick(btnOrder);
                        break;

                    case EffectType.LeaveGame:
                        CustomizedBtnLeaveGame(btnOrder);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses, reached only through the Customized button mode.
    /// </summary>
    protected virtual void CustomizedBtnClick(int btnOrder) { }

    protected virtual void CustomizedBtnEnterGame(int btnOrder) { }

    protected virtual void CustomizedBtnLeaveGame(int btnOrder) { }

    #endregion

    #region  Label Effect

    /// <summary>
    /// Show Label 玩法介紹動畫
    /// </summary>
    /// <param name="btnOrder">按鈕位置</param>
    /// <param name="state">遊戲階段</param>
    /// <param name="TouchType">動畫模型</param>
    public virtual void ShowLabel(int btnOrder, EffectType state, ShowLabelState.ShowLabelType TouchType = ShowLabelState.ShowLabelType.NoEffect)
    {
        switch (TouchType)
        {
            // Activates and flashes only the chosen button's label and hides the rest. The loop
            // bound equals ButtonNumber, because every array is sized by it in Initial.
            case ShowLabelState.ShowLabelType.AnimationPlayFlashing:
                _titleAniClipName = "ScatterGameLabelFlashing";
                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    if (i == btnOrder)
                    {
                        titleLabel[i].SetActive(true);
                        aniTitleLabel[i].Play(_titleAniClipName);
                    }
                    else
                    {
                        titleLabel[i].SetActive(false);
                    }
                }
                break;

            // Dispatches to the label hooks. The OnOtherClick and OnSkip stages reach no hook
            // here.
            case ShowLabelState.ShowLabelType.Customized:
                switch (state)
                {
                    case EffectType.EnterGame:
                        CustomizedLabelEnterGame(btnOrder);
                        break;

                    case EffectType.OnClick:
                        CustomizedLabelClick(btnOrder);
                        break;

                    case EffectType.LeaveGame:
                        CustomizedLabelLeaveGame(btnOrder);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses, reached only through the Customized label mode.
    /// </summary>
    protected virtual void CustomizedLabelClick(int btnOrder) { }

    protected virtual void CustomizedLabelEnterGame(int btnOrder) { }

    protected virtual void CustomizedLabelLeaveGame(int btnOrder) { }

    #endregion Label Effect

    #region Click Effect

    /// <summary>
    /// Show Effect 特效動畫 (點擊特效)
    /// </summary>
    /// <param name="btnOrder">按鈕位置</param>
    /// <param name="state">遊戲階段</param>
    /// <param name="TouchType">動畫模型</param>
    public virtual void ShowEffect(int btnOrder, EffectType state, ShowEffectState.ShowEffectType TouchType = ShowEffectState.ShowEffectType.NoEffect)
    {
        switch (TouchType)
        {             
            case ShowEffectState.ShowEffectType.PackedSpritePlayClick:
                // A PackedSprite effect plays "Click". An Animator effect plays a per-button
                // state, for example "Click1" for button 1. With neither, nothing happens.
                if (clickEffect[btnOrder] != null)
                {
                    clickEffect[btnOrder].gameObject.SetActive(true);
                    clickEffect[btnOrder].PlayAnim("Click");
                }
                else if (effectAnimator[btnOrder] != null)
                {
                    effectAnimator[btnOrder].gameObject.SetActive(true);
                    effectAnimator[btnOrder].Play(string.Format("Click{0}", btnOrder));
                }
                    break;

            // Dispatches to the effect hooks. The OnOtherClick and OnSkip stages reach no hook
            // here.
            case ShowEffectState.ShowEffectType.Customized:
                switch (state)
                {
                    case EffectType.EnterGame:
                        CustomizedEffectEnterGame(btnOrder);
                        break;

                    case EffectType.OnClick:
                        CustomizedEffectClick(btnOrder);
                        break;

                    case EffectType.LeaveGame:
                        CustomizedEffectLeaveGame(btnOrder);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Empty hooks for subclasses, reached only through the Customized effect mode.
    /// </summary>
    protected virtual void CustomizedEffectClick(int btnOrder) { }

    protected virtual void CustomizedEffectEnterGame(int btnOrder) { }

    protected virtual void CustomizedEffectLeaveGame(int btnOrder) { }

    #endregion Click Effect

    public override void Create()
    {
    }

    /// <summary>
    /// Runs on the game's onReset. It shows and stops each button sprite, rewinds the last-used
    /// button and label clips, shows the labels again and hides the click effects.
    /// </summary>
    public override void Reset()
    {
        _clickBtnOrder = 0;

        for (int i = 0; i < game.ButtonNumber; i++)
        {
            //btnOrder
            if (buttonSprite[i] != null)
            {
                buttonSprite[i].gameObject.SetActive(true);
                buttonSprite[i].StopAnim();
            }
            if (aniButtonSprite != null)
            {
                ResetAnimation(aniButtonSprite[i], _buttonAniClipName);
            }

            //labelOrder
            if (titleLabel[i] != null)
            {
                titleLabel[i].SetActive(true);
            }
            if (aniTitleLabel != null)
            {
                ResetAnimation(aniTitleLabel[i], _titleAniClipName);
            }

            //clickOrder
            if (clickEffect[i] != null)
            {
                clickEffect[i].StopAnim();
                clickEffect[i].gameObject.SetActive(false);
            }
            else if (effectAnimator[i] != null)
            {
                effectAnimator[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Stop, then sample frame 0 with the clip enabled, then disable the clip. This poses the
    /// object at the clip's start without leaving it playing.
    /// </summary>
    private void ResetAnimation(Animation aniObj, string aniClipName)
    {
        if (aniObj == null)
        {
            return;
        }
        aniObj.gameObject.SetActive(true);
        if (!string.IsNullOrEmpty(aniClipName))
        {
            aniObj.Stop();
            aniObj[aniClipName].time = 0f;
            aniObj[aniClipName].enabled = true;
            aniObj.Sample();
            aniObj[aniClipName].enabled = false;
        }
    }

    /// <summary>
    /// Disables and rewinds all of a button's tweeners, so only the group that ShowButton picks
    /// next will run.
    /// </summary>
    private void ResetTweeners(int btnIndex)
    {
        foreach (var ut in buttonTweeners[btnIndex])
        {
            ut.enabled = false;
            ut.ResetToBeginning();
        }
    }

    /// <summary>
    /// Runs on the game's onEnd and plays the leave stage on every button.
    /// </summary>
    public override void End()
    {
        Play((int)EffectType.LeaveGame);
    }

    /// <summary>
    /// Every clip and tweener is rewound first, so the stage's effects always start from a clean
    /// pose. The stage then picks which configured mode each Show method receives.
    /// </summary>
    public override float Play(int effect = 0)
    {
        IHOTweenComponent effectTween = null;
        for (int i = 0; i < game.ButtonNumber; i++)
        {
            if (aniButtonSprite != null)
            {
                ResetAnimation(aniButtonSprite[i], _buttonAniClipName);
            }

            if (aniTitleLabel != null)
            {
                ResetAnimation(aniTitleLabel[i], _titleAniClipName);
                }

            if (buttonTweeners != null)
            {
                ResetTweeners(i);
            }
        }

        switch ((EffectType)effect)
        {
            case EffectType.EnterGame:
                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    ShowButton(i, EffectType.EnterGame, game.btnEffectType.EnterGame);
                    ShowLabel(i, EffectType.EnterGame, game.TitleEffectType.EnterGame);
                    ShowEffect(i, EffectType.EnterGame, game.ShowEffectType.EnterGame);
                }
                break;

            // The picked button gets the OnClick modes and every other button gets the
            // OnOtherClick modes. For example, with 3 buttons and pick 1, buttons 0 and 2 take the
            // OnOtherClick modes.
            case EffectType.OnClick:
                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    if (i == _clickBtnOrder)
                    {
                        ShowButton(_clickBtnOrder, EffectType.OnClick, game.btnEffectType.OnClick);
                        ShowLabel(_clickBtnOrder, EffectType.OnClick, game.TitleEffectType.OnClick);
                        ShowEffect(_clickBtnOrder, EffectType.OnClick, game.ShowEffectType.OnClick);
                    }
                    else
                    {
                        ShowButton(i, EffectType.OnOtherClick, game.btnEffectType.OnOtherClick);
                        ShowLabel(i, EffectType.OnOtherClick, game.TitleEffectType.OnOtherClick);
                        ShowEffect(i, EffectType.OnOtherClick, game.ShowEffectType.OnOtherClick);
                    }
                }
                    break;

            case EffectType.LeaveGame:
                for (int i = 0; i < buttonSprite.Length; i++)
                {
                    ShowButton(i, EffectType.LeaveGame, game.btnEffectType.LeaveGame);
                    ShowLabel(i, EffectType.LeaveGame, game.TitleEffectType.LeaveGame);
                    ShowEffect(i, EffectType.LeaveGame, game.ShowEffectType.LeaveGame);
                }
                break;
        }

        if (effectTween != null)
        {
            effectTween.Restart();
            return effectTween.duration;
        }
        return 0f;
    }
}
