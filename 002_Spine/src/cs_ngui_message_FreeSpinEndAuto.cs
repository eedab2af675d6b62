/*
 * Shows the same free-spin-end prefab as cs_ngui_message_FreeSpinEnd for the auto-spin case, using
 * skip id 19 instead of 4. It shows a plain win amount and has no coin effects, lights or
 * slot-based x offset. V_Create fills the labels, decides _autoSendNextState from the slot id, and
 * drops the panel in with the three-step tween. onAnimFinish then unlocks clicks and offers the
 * skip. Enter, share or checkAutoSpinSkip end in clearFreeSpinEnd, which advances the game state,
 * clears the message and, for slot 115, runs each slot manager's doBeforeLeaving.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// Class: cs_ngui_message_FreeSpinEndAuto.
/// Create slot machine game play scene's the ngui message for free-spin-end.
/// For these game machine type:
/// 1. Normal 5x3 machine auto spin.
/// 2. No jp no free-spin normal 5x4 machine auto spin.
/// </summary>
public sealed class cs_ngui_message_FreeSpinEndAuto : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
  private GameObject _btn_enter;
  private GameObject _btn_share;

  private UILabel _label_num;
  private UILabel _label_win;

  private int _num;
  private double _win;

  private uint _bet_id;
  private int _slot_id;
  private int _machine_type;
  private int _count;

  private bool isAnimFinish;
  /// <summary>
  /// Starts true, and V_Create turns it off for slot 115. An ALTER_AUTO_NEXTSTATE notification can
  /// overwrite it afterward.
  /// </summary>
  private bool _autoSendNextState = true;
  /// <summary>
  /// A button click clears this, so checkAutoSpinSkip cannot clear the message a second time.
  /// </summary>
  private bool _can_autospin_skip = true;

  public cs_ngui_message_FreeSpinEndAuto(int num, double win, bool isBundlePrefab = false, GameObject panelPrefab = null)
    : base(true, isBundlePrefab, panelPrefab)
  {
    _prefabName = "message/panel_message_FreeSpinEnd";

    _pixelPerfect = false;

    _num = num;
    _win = win;
  }

  protected override void V_Create()
  {
    _btn_enter = bindGameObject("button_enter");
    _btn_share = bindGameObject("button_share");

    _label_num = bindLabel("label_num");
    _label_num.text = _num.ToString();
    _label_win = bindLabel("label_win");

    _bet_id = cs_player_self_data.getInstance.table_Info.getBetID();
    _slot_id = cs_xml_data.getInstance.getSlotID((int)_bet_id);
    _machine_type = cs_xml_data.getInstance.getSlotMachineType(_slot_id);
    // Every slot shows the plain formatted amount here, with no bet multiplier or prefix.
    _label_win.text = GMethod.conversionCashPoint(_win, 3, ",");

    float _x = _panelGameObj.transform.localPosition.x;
    float _z = _panelGameObj.transform.localPosition.z;

    // Sets the start position above the screen; the tween below brings the panel down to y = 0.
    _panelGameObj.transform.localPosition = new Vector3(_x, 1000, _z);   

    // Only slot 115 turns this off. For that slot, clearing raises the local
    // FY_MESSAGE_STATE_CHANGE instead of sending the server action.
    if (!isAutoSendNextState()) {
      _autoSendNextState = false;
    }

    Sequence _move_pooup_to_center = new Sequence(new SequenceParms());

    // Falls to -40 in 0.4 s, rises to 50 in 0.15 s and settles at 0 in 0.2 s. Clicks unlock only
    // when the last step completes.
    _move_pooup_to_center.Append(HOTween.To(_panelGameObj.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(_x, -40, _z)).Ease(EaseType.Linear)));
    _move_pooup_to_center.Append(HOTween.To(_panelGameObj.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(_x, 50, _z)).Ease(EaseType.Linear)));
    _move_pooup_to_center.Append(HOTween.To(_panelGameObj.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(_x, 0, _z)).Ease(EaseType.Linear).OnComplete(onAnimFinish)));

    _move_pooup_to_center.Play();

    isAnimFinish = false;     
    attachObesrvCb(AlterMsgObs.Instance);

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

      if (e.fromGameObj.Equals(_btn_enter))
      {
        // The skip is rejected before clearing so the auto-spin path does nothing afterward.
        rejectAutoSpinSkip();
        clearFreeSpinEnd();
      }
      else if (e.fromGameObj.Equals(_btn_share))
      {
        rejectAutoSpinSkip();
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
          // Asking for publish permission leaves the message open until another click.
          lSocialClient.LogInWithPublishPermissions();
        }
      }
      return true;
    }
    return false;
  }

  protected override void V_OnNguiBridge(Subject subject, int notify_kind, ArrayList args)
  {
    if (subject.getSubjectKind() == SubjectKind.ALTER_MESSAGE)
    {
      // There is no SET_COIN_EFFECT case, so coin-effect notifications are ignored here.
      switch (notify_kind)
      {
        case (int)AlterMsgNotify.ALTER_AUTO_NEXTSTATE: _autoSendNextState = (bool)args[0];
          break;
        case (int)AlterMsgNotify.ALTER_BTN_ENABLE:
          bool lIsEnable = (bool)args[0];
          _btn_enter.SetActive(lIsEnable);
          _btn_share.SetActive(lIsEnable);
          break;
      }
    }
  }

  protected override void V_postVisible(bool isVisible)
  {
  }

  private void onAnimFinish()
  {
    cs_main.getInstance.getCsGs.screenPostImage();
    isAnimFinish = true;
    if (cs_slot_main.getInstance != null)
    {
      // Offers skip id 19 to each game main that exists; rejectAutoSpinSkip withdraws the same id.
      cs_slot_main.getInstance.checkAutoSpinSkipMsg(19, true);
    }
    if (cs_classic_main.getInstance != null)
    {
      cs_classic_main.getInstance.checkAutoSpinSkipMsg(19, true);
    }
    if (cs_nineSquare_main.getInstance != null)
    {
      cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(19, true);
    }
    if (cs_mario_main.getInstance != null)
    {
      cs_mario_main.getInstance.checkAutoSpinSkipMsg(19, true);
    }
  }
  private void clearFreeSpinEnd()
  {
    // Unlike the manual popup, no slot id is exempt from sending the action.
    if (_autoSendNextState == true)
    {
      // FreeSpinEnd
      cs_net_sender_slots.getInstance.sendAction((int)C2SNotifyAction.GAME_STATE_INEVITABLE_CHANGE);
    }
    else
    {
      GameStateSubject.Instance.SubjectNotify((int)GameStateNotify.FY_MESSAGE_STATE_CHANGE);
    }

    cs_main.getInstance.getCsMM.clearMessage();

    // Slot 115 is the only slot with extra teardown after the message is cleared.
    if (_slot_id == 115)
    {//海神的祝福。（自动旋转8次，积分赢进行2倍以上时，进入免费旋转的结束代码段）
      cs_slot_manager[] slotManager = cs_slot_main.getInstance.getCsSlotManagers;
      for (int i = 0; i < slotManager.Length; i++)
      {
        slotManager[i].doBeforeLeaving();
      }
    }
  }
  public void rejectAutoSpinSkip()
  {
    // Blocks checkAutoSpinSkip and withdraws skip id 19 from every running game main.
    _can_autospin_skip = false;
    if (cs_slot_main.getInstance != null)
    {
      cs_slot_main.getInstance.checkAutoSpinSkipMsg(19, false);
    }
    if (cs_classic_main.getInstance != null)
    {
      cs_classic_main.getInstance.checkAutoSpinSkipMsg(19, false);
    }
    if (cs_nineSquare_main.getInstance != null)
    {
      cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(19, false);
    }
    if (cs_mario_main.getInstance != null)
    {
      cs_mario_main.getInstance.checkAutoSpinSkipMsg(19, false);
    }
  }
  public void checkAutoSpinSkip()
  {
    // Clears only if no button click has rejected the skip.
    if (_can_autospin_skip == false) return;
    clearFreeSpinEnd();
  }

  /// <summary>
  /// 根据机台情况确定autonextstate是false还是true时，接收动画结束后，需不需要发送。   true需要， false不需要
  /// </summary>
  /// <returns></returns>
  private bool isAutoSendNextState() {
    // Every slot id other than 115 returns true.
    switch (_slot_id) {
      case 115://海神的祝福。（自动旋转8次，第9个结果，积分赢进行2倍以上时，）
        return false;
    }
    return true;
  }
}
