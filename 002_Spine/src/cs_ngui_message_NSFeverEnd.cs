/*
 * Shows the popup that ends a nine-square fever round. V_Create binds the scatter and bonus blocks
 * and the total label, shows only the block matching the fever type, and runs the same drop-in
 * tween as the free-spin popups. OnAnimFinish unlocks clicks and tells cs_nineSquare_main that
 * skip id 5 is allowed. Enter, share or checkAutoSpinSkip all lead to clearFreeSpinEnd, which
 * sends the state-change action and clears the message. Button clicks here do not call
 * rejectAutoSpinSkip.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// Class: cs_ngui_message_NSFeverEnd.
/// Create slot machine game play scene's the ngui message for free-spin-end.
/// For these game machine type:
/// 1. Normal 3x3 machine.
/// </summary>
public sealed class cs_ngui_message_NSFeverEnd : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
  private GameObject _scatterBlock;
  private GameObject _bonusBlock;

  private GameObject _btnEnter;
  private GameObject _btnShare;

  private UILabel _labelTotal;

  private double _win;
  private NineSquareFeverType _feverType;


  private bool isAnimFinish;
  /// <summary>
  /// Only rejectAutoSpinSkip clears this. Button clicks in this class leave it true.
  /// </summary>
  private bool _can_autospin_skip = true;

  /// <summary>
  /// Always built as a bundle prefab: the base gets true for the bundle flag and takes the panel
  /// from panelPrefab.
  /// </summary>
  public cs_ngui_message_NSFeverEnd(double win, NineSquareFeverType feverType, GameObject panelPrefab)
    : base(true, true, panelPrefab)
  {
    _win = win;
    _feverType = feverType;
  }

  protected override void V_Create()
  {
    _scatterBlock = bindGameObject("ScatterBlock");
    _bonusBlock = bindGameObject("BonusBlock");

    _btnEnter = bindGameObject("ButtonEnter");
    _btnShare = bindGameObject("ButtonShare");

    _labelTotal = bindLabel("LabelTotal");
    // Shows the formatted win, with no multiplier or prefix.
    _labelTotal.text = GMethod.conversionCashPoint(_win, 3, ",");

    // ShowBlock runs before the tween starts, so the panel drops in with the right block already
    // visible.
    ShowBlock();
    RunAnim();
    setOrder(DefNguiOrder.MESSAGE);
  }

  protected override bool V_OnNguiWndEvent(aNguiEvent e)
  {
    if (e.evnetType == NguiEventType.onClick)
    {
      // Clicks during the drop-in are not handled.
      if (isAnimFinish == false)
      {
        return false;
      }
      if (e.fromGameObj.Equals(_btnEnter))
      {
        clearFreeSpinEnd();
      }
      else if (e.fromGameObj.Equals(_btnShare))
      {
        cs_game_social lSocialClient = cs_main.getInstance.getCsGs;

        if (!lSocialClient.isFacebookLogin())
        {
          // message is not a social service enable on.
          clearFreeSpinEnd();
          return true;
        }

        if (lSocialClient.checkPublishPermissions())
        {
          lSocialClient.postImageToSN();
          clearFreeSpinEnd();
        }
        else
        {
          // Asking for publish permission leaves the popup open until another click.
          lSocialClient.LogInWithPublishPermissions();
        }
      }
      // Any click after the animation counts as handled, even on objects other than the two
      // buttons.
      return true;
    }
    return false;
  }

  protected override void V_postVisible(bool isVisible)
  {
  }

  protected override void V_Destroy()
  {
  }


  private void ShowBlock()
  {
    // Both blocks are hidden first, so a fever type other than Bonus or Scatter shows neither.
    _scatterBlock.SetActive(false);
    _bonusBlock.SetActive(false);

    switch (_feverType)
    {
      case NineSquareFeverType.Bonus:
        _bonusBlock.SetActive(true);
        break;
      case NineSquareFeverType.Scatter:
        _scatterBlock.SetActive(true);
        break;
    }
  }

  private void RunAnim()
  {
    float _x = _panelGameObj.transform.localPosition.x;
    float _z = _panelGameObj.transform.localPosition.z;

    // Starts at y = 1000, falls to -40 in 0.4 s, rises to 50 in 0.15 s and settles at 0 in 0.2 s.
    // OnAnimFinish is attached only to the final step.
    _panelGameObj.transform.localPosition = new Vector3(_x, 1000, _z);
    Sequence _move_pooup_to_center = new Sequence(new SequenceParms());

    _move_pooup_to_center.Append(HOTween.To(_panelGameObj.transform, 0.4f,
      new TweenParms().Prop(
      "localPosition",
      new Vector3(_x, -40, _z)
      ).Ease(EaseType.Linear))
    );

    _move_pooup_to_center.Append(HOTween.To(_panelGameObj.transform, 0.15f,
      new TweenParms().Prop(
      "localPosition",
      new Vector3(_x, 50, _z)
      ).Ease(EaseType.Linear))
    );

    _move_pooup_to_center.Append(HOTween.To(_panelGameObj.transform, 0.2f,
      new TweenParms().Prop(
      "localPosition",
      new Vector3(_x, 0, _z)
      ).Ease(EaseType.Linear).OnComplete(OnAnimFinish))
    );

    _move_pooup_to_center.Play();

    isAnimFinish = false;
  }

  private void OnAnimFinish()
  {
    Debug.LogWarning("動畫完成");
    cs_main.getInstance.getCsGs.screenPostImage();
    isAnimFinish = true; 
    if (cs_nineSquare_main.getInstance != null)
    {
      // Only the nine-square main is told that skip id 5 is allowed.
      cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(5, true);
    }
  }

  private void clearFreeSpinEnd()
  {
    // Unlike the free-spin popups, the action is sent every time, with no next-state flag or slot
    // check.
    cs_net_sender_slots.getInstance.sendAction((int)C2SNotifyAction.GAME_STATE_INEVITABLE_CHANGE);
    cs_main.getInstance.getCsMM.clearMessage();
  }
  

  public void rejectAutoSpinSkip()
  {
    // Withdraws skip id 5 from the nine-square main and blocks checkAutoSpinSkip.
    _can_autospin_skip = false;
    if (cs_nineSquare_main.getInstance != null)
    {
      cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(5, false);
    }
  }
  public void checkAutoSpinSkip()
  {
    // Clears the message unless rejectAutoSpinSkip has been called.
    if (_can_autospin_skip == false) return;
    clearFreeSpinEnd();
  }
}
