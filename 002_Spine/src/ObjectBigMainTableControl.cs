/*
 * Drives the large single-table tile. It reuses ObjectMainTableControl's state logic, but loads a
 * different prefab, replaces the background with an icon loaded through a bundle request, and
 * drops the shadow sprite. After the icon is attached, a coroutine waits one frame, finds an
 * Animation inside it, and then either plays it or stops it and tints it grey, depending on
 * IsClose. Every later UpdateState call brings that animation back in line with IsClose, so a
 * table that closes stops animating and one that reopens resumes.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObjectBigMainTableControl : ObjectMainTableControl
{
    /// <summary>
    /// Animation found inside the loaded icon. It is null until InitialIconAnimation has run one
    /// frame after loading, and it is reset to null whenever the background is rebuilt.
    /// </summary>
    private Animation _animation;

    public ObjectBigMainTableControl(GameObject parnet)
        : base(parnet)
    {
    }

    protected override string PrefabName
    {
        get { return "lobby/SelectTable/ObjectBigMainTable"; }
    }

    /// <summary>
    /// Returns the same offset as the base class; the button group moves here when a jackpot
    /// display is shown.
    /// </summary>
    protected override Vector3 HaveJPBtnsPosition
    {
        get { return new Vector3(0, 50f, 0); }
    }

    protected override void SetBackgroundSprite()
    {
        // Cleared first so UpdateIconAnimation ignores the old icon until the new icon has been
        // searched.
        _animation = null;
        _objSimpleTable.SpriteIcon.ExRemoveAllChildren();
        // Stops coroutines this control started, so an InitialIconAnimation left pending by an
        // earlier call does not also run.
        CoroutineV2.StopCoroutinesBy(this, true);
        BigIconBundleRequest request = new BigIconBundleRequest(_data.TableName);
        cs_main.getInstance.getCsAM.LoadFromCache(request);
        // On a failed load the icon area stays empty and _animation stays null, so no animation is
        // driven afterwards.
        if (request.IsSuccess)
        {
            GameObject icon = (GameObject)request.GetMainObject();
            _objSimpleTable.SpriteIcon.ExAddChild(icon, true);
            _objSimpleTable.SpriteIcon.ExOffsetAllChildrenDepth(-20);
            CoroutineV2.Single(InitialIconAnimation()).Start(this);
        }
    }

    protected override void SetShadowSprite()
    {
        // 大版洗掉這功能
    }

    protected override void UpdateState()
    {
        base.UpdateState();

        if (_objMainTable == null)
        {
            return;
        }

        UpdateIconAnimation();
    }

    private IEnumerator InitialIconAnimation()
    {
        yield return null; // 一幀後再檢查，讓動畫有時間初始化
        _animation = _objSimpleTable.SpriteIcon.GetComponentInChildren<Animation>();
        if (_animation != null)
        {
            if (IsClose)
            {
                CloseIconAnimation();
            }
            else
            {
                OpenIconAnimation();
            }
        }
    }

    private void UpdateIconAnimation()
    {
        if (_animation != null)
        {
            // Acts only on a change: it stops a playing animation once the table is closed and
            // restarts a stopped one once it is open, so repeated UpdateState calls don't restart
            // it each time.
            if (IsClose && _animation.isPlaying)
            {
                CloseIconAnimation();
            }
            else if (!IsClose && !_animation.isPlaying)
            {
                OpenIconAnimation();
            }
        }
    }

    private void OpenIconAnimation()
    {
        if (_animation != null)
        {
            _animation.Play();
            foreach (var item in _animation.GetComponentsInChildren<UISprite>())
            {
                item.color = Color.white;
            }
        }
    }

    private void CloseIconAnimation()
    {
        if (_animation != null)
        {
            _animation.Stop();
            foreach (var item in _animation.GetComponentsInChildren<UISprite>())
            {
                // A grey tint (101, 101, 101) marks the closed state; OpenIconAnimation sets the
                // sprites back to white.
                item.color = ColorEx.GetColorFromRGB(101, 101, 101);
            }
        }
    }
}
