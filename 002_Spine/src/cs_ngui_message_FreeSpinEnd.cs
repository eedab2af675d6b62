/*
 * Shows the popup that ends a free-spin round. V_Create fills the spin-count and win labels, drops
 * the panel in from above with a three-step tween, and attaches a coin particle effect. Clicks are
 * ignored until onAnimFinish sets isAnimFinish, which also tells each running game main that
 * auto-spin skip id 4 is now allowed. The enter button, the share button or checkAutoSpinSkip all
 * lead to clearFreeSpinEnd, which advances the game state, clears the message and runs teardown
 * for some slots. Observer notifications can switch on coin effects, change the next-state mode
 * and show or hide the buttons.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// Class: cs_ngui_message_FreeSpinEnd.
/// Create slot machine game play scene's the ngui message for free-spin-end.
/// For these game machine type:
/// 1. Normal 5x3 machine.
/// 2. No jp no free-spin normal 5x4 machine.
/// </summary>
public sealed class cs_ngui_message_FreeSpinEnd : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
  private GameObject _btn_enter;
  private GameObject _btn_share;

  private GameObject _sprite_coin;

  private UILabel _label_num;
  private UILabel _label_win;
  private int _num;

  private double _win;
  private uint _bet_id;
  private int _slot_id;
  private int _machine_type;

  /// <summary>
  /// Eighteen light sprites in two groups of nine. Indices 0–8 are bound under Group1Light and 9–17
  /// under Group2Light, so the binding loops run to Length / 2 and add 9 for the second group.
  /// </summary>
  private UISprite[] _onOffLight = new UISprite[18];
  private UISprite[] _offOnLight = new UISprite[18];

  private GameObject _effect_coin;
  private GameObject _effect_firework;
  private GameObject _effect_diamond;
  private GameObject _effect_coin_gold;
  private GameObject _effect_coin_silver;
  private GameObject _effect_coin_copper;
  private GameObject _effect_special;
  private SpecialParticle _scSpecialParticle;
  private int _count;

  /// <summary>
  /// False until the drop-in tween completes. While it is false, V_OnNguiWndEvent returns false for
  /// every click.
  /// </summary>
  private bool isAnimFinish;
  /// <summary>
  /// When true, clearFreeSpinEnd sends the state-change action to the server, except for slots 109
  /// and 112. When false, it only raises the local FY_MESSAGE_STATE_CHANGE. ALTER_AUTO_NEXTSTATE
  /// notifications overwrite it.
  /// </summary>
  private bool _autoSendNextState = true;
  /// <summary>
  /// A button click clears this through rejectAutoSpinSkip, so a later checkAutoSpinSkip returns
  /// without clearing the message again.
  /// </summary>
  private bool _can_autospin_skip = true;

  /// <summary>
  /// Only stores the values. The labels are filled in V_Create, once the panel's children can be
  /// bound.
  /// </summary>
  public cs_ngui_message_FreeSpinEnd(int num, double win, bool isBundlePrefab = false, GameObject panelPrefab = null)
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
    if (_panelGameObj.transform.Find("sprite_coin"))
    {
      _sprite_coin = bindGameObject("sprite_coin");
    }

    _label_num = bindLabel("label_num");
    _label_num.text = _num.ToString();
    _label_win = bindLabel("label_win");

    // The slot id and machine type are looked up from the current bet id. They choose the win
    // format, the x offset and the teardown branch in clearFreeSpinEnd.
    _bet_id = cs_player_self_data.getInstance.table_Info.getBetID();
    _slot_id = cs_xml_data.getInstance.getSlotID((int)_bet_id);
    _machine_type = cs_xml_data.getInstance.getSlotMachineType(_slot_id);
    if (UseScoreBetWinFormat())
    {
      cs_slot_main lSlotMain = cs_slot_main.getInstance;
      cs_slots_machine_config lConfig = cs_main.getInstance.getCsGc.getMachineConfig;
      int lBetIndex = lSlotMain.Current_bet_index;
      uint lBet = lConfig.bet_buffer[lBetIndex];
      if (lBet != 0)
      {
        // Shows multiplier X bet = win. For example, win 5000 with bet 100 gives "50 X ", then the
        // formatted 100, " = " and the formatted 5000. Win 150 with bet 100 gives a multiplier of
        // 1.5, because the division is done in double.
        _label_win.text = (_win / lBet) + " X " + GMethod.conversionCashPoint(lBet, 3, ",") + " = "
          + GMethod.conversionCashPoint(_win, 3, ",");
      }
      else {
        // A zero bet entry skips the division and shows only the amount.
        _label_win.text = GMethod.conversionCashPoint(_win, 3, ",");
      }
    }
    else if (_slot_id == 119){
      _label_win.text = "$" + GMethod.conversionCashPoint(_win, 3, ",");
    }
    else
    {
      _label_win.text = GMethod.conversionCashPoint(_win, 3, ",");
    }

    if (_sprite_coin != null)
    {
      // Moves the coin left by half the label width plus 30, so a longer amount pushes it further
      // left. This needs the label text already set, so that localSize reflects it.
      _sprite_coin.transform.localPosition = new Vector3(-(float)(_label_win.localSize.x * 0.5) - 30,
        -26);
    }

    // Bundle prefabs skip binding the lights, so both arrays keep null entries.
    if (_isBundlePrefab == false)
      for (int j = 0; j < _onOffLight.Length / 2; j++)
      {
        _onOffLight[j] = bindSprite("Group1Light/OnOffLight" + j);
        _onOffLight[j].alpha = 0.0f;

        _onOffLight[(j + 9)] = bindSprite("Group2Light/OnOffLight" + j);
        _onOffLight[(j + 9)].alpha = 0.0f;
      }

    if (_isBundlePrefab == false)
      for (int k = 0; k < _offOnLight.Length / 2; k++)
      {
        _offOnLight[k] = bindSprite("Group1Light/OffOnLight" + k);
        _offOnLight[(k + 9)] = bindSprite("Group2Light/OffOnLight" + k);
      }

    // Keeps the panel's x and z. Slot 112 shifts x by -165, and that offset is used for the start
    // position and for every tween target.
    float _x = _panelGameObj.transform.localPosition.x;
    float _z = _panelGameObj.transform.localPosition.z;

    if (_slot_id == 112){
      _x -= 165;
    }

    // Starts at y = 1000, falls to -40 in 0.4 s, rises to 50 in 0.15 s and settles at 0 in 0.2 s,
    // 0.75 s in all. onAnimFinish is attached only to the last step.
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
      ).Ease(EaseType.Linear).OnComplete(onAnimFinish))
    );

    _move_pooup_to_center.Play();

    // Prefers the coin particle skin from the message manager. If that skin is absent or null, the
    // inner_big_win prefab is loaded below instead. Either copy is parented to the panel with a
    // zero position and rotation and unit scale. Its gold and copper children are kept for
    // SET_COIN_EFFECT.
    if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
    {
      _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
      if (_effect_coin == null)
      {
        Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
      }
      else
      {
        _effect_coin = (GameObject)GameObject.Instantiate(_effect_coin);
        _effect_coin.transform.parent = _panelGameObj.transform;
        _effect_coin.transform.localPosition = Vector3.zero;
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;

        _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
      }
    }

    if (_effect_coin == null)
    {
      string load_path = "_prefab/ngui/message/inner_big_win";
      _effect_coin = ResourcesBundleLoader.Load(load_path, typeof(GameObject)) as GameObject;
      if (_effect_coin == null)
      {
        Debug.LogError(string.Format("missing prefab: {0}", load_path));
      }
      else
      {
        _effect_coin = (GameObject)GameObject.Instantiate(_effect_coin);
        _effect_coin.transform.parent = _panelGameObj.transform;
        _effect_coin.transform.localPosition = Vector3.zero;
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;

        _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
      }
    }

    isAnimFinish = false;
    // Subscribes to AlterMsgObs; its notifications arrive in V_OnNguiBridge.
    attachObesrvCb(AlterMsgObs.Instance);

    setOrder(DefNguiOrder.MESSAGE);
  }

  protected override bool V_OnNguiWndEvent(aNguiEvent e)
  {
    if (e.evnetType == NguiEventType.onClick)
    {
      if (isAnimFinish == false)
      {
        return false;
      }
      if (e.fromGameObj.Equals(_btn_enter))
      {
        // The skip is rejected before clearing, so the auto-spin path cannot clear this message a
        // second time.
        rejectAutoSpinSkip();
        clearFreeSpinEnd();
      }
      else if (e.fromGameObj.Equals(_btn_share))
      {
        rejectAutoSpinSkip();
        cs_game_social lSocialClient = cs_main.getInstance.getCsGs;

        // Without a social login, share behaves like enter and closes the message.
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
          // Missing publish permission starts a permission login and leaves the message open. The
          // skip is already rejected, so nothing in this class closes it until another click.
          lSocialClient.LogInWithPublishPermissions();
        }
      }
      // Any click after the animation counts as handled, even on objects other than the two
      // buttons.
      return true;
    }
    return false;
  }

  protected override void V_OnNguiBridge(Subject subject, int notify_kind, ArrayList args)
  {
    if (subject.getSubjectKind() == SubjectKind.ALTER_MESSAGE)
    {
      switch (notify_kind)
      {
        case (int)AlterMsgNotify.SET_COIN_EFFECT:
          // args[0] names the coin type. Only "copper" and "gold" turn on a particle child, and
          // any other value does nothing. Effects are only switched on here, never off.
          string lCoinType = (string)args[0];
          if (lCoinType.Equals("copper"))
          {
            if (_effect_coin_copper != null)
            {
              _effect_coin_copper.SetActive(true);
            }
          }
          else if (lCoinType.Equals("gold") && _effect_coin_gold != null)
          {
            _effect_coin_gold.SetActive(true);
          }
          break;
        case (int)AlterMsgNotify.ALTER_AUTO_NEXTSTATE: _autoSendNextState = (bool)args[0];
          break;
        case (int)AlterMsgNotify.ALTER_BTN_ENABLE:
          bool lIsEnable = (bool)args[0];
          // Both buttons are shown or hidden together from the bool in args[0].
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
      cs_slot_main.getInstance.checkAutoSpinSkipMsg(4, true);
    }
    if (cs_classic_main.getInstance != null)
    {
      cs_classic_main.getInstance.checkAutoSpinSkipMsg(4, true);
    }
    if (cs_nineSquare_main.getInstance != null)
    {
      cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(4, true);
    }
    if (cs_mario_main.getInstance != null)
    {
      cs_mario_main.getInstance.checkAutoSpinSkipMsg(4, true);
    }
  }
  private void clearFreeSpinEnd()
  {
    if (_autoSendNextState == true)
    {
      // FreeSpinEnd
      if (_slot_id != 109 && _slot_id != 112 ) {   // 109 板壁分东西  //112超级玛利欧
        // Slots 109 and 112 send nothing here even when auto next state is on, and they do not
        // raise the local notify either.
        cs_net_sender_slots.getInstance.sendAction((int)C2SNotifyAction.GAME_STATE_INEVITABLE_CHANGE);
      }
    }
    else
    {
      GameStateSubject.Instance.SubjectNotify((int)GameStateNotify.FY_MESSAGE_STATE_CHANGE);
    }

    // The message is cleared before the slot-specific teardown below runs.
    cs_main.getInstance.getCsMM.clearMessage();

    // Machine type 18 is checked before any slot id, so it wins over the id branches. The cast
    // requires the slot main to be a cs_slot_main_huga.
    if (_machine_type == 18){
      ((cs_slot_main_huga)cs_slot_main.getInstance).StopMarioSlot();
    }
    else if(_slot_id == 109){
      cs_slot_manager[] slotManager = cs_slot_main.getInstance.getCsSlotManagers;
      for (int i = 0; i < slotManager.Length; i++)
      {
        slotManager[i].doBeforeLeaving();
      }
    }
    else if(_slot_id == 112){
      cs_mario_main.getInstance.OnFinishMessageFreeSpinEnd();	//超级玛丽 -------------
    }
    else if(_slot_id == 115){//海神的祝福。（恭喜获得免费旋转 - 结束）
      cs_slot_manager[] slotManager = cs_slot_main.getInstance.getCsSlotManagers;
      for (int i = 0; i < slotManager.Length; i++)
      {
        slotManager[i].doBeforeLeaving();
      }
    }
  }
  public void rejectAutoSpinSkip()
  {
    // Called on button clicks. It blocks checkAutoSpinSkip and withdraws skip id 4 from every
    // running game main.
    _can_autospin_skip = false;
    if (cs_slot_main.getInstance != null)
    {
      cs_slot_main.getInstance.checkAutoSpinSkipMsg(4, false);
    }
    if (cs_classic_main.getInstance != null)
    {
      cs_classic_main.getInstance.checkAutoSpinSkipMsg(4, false);
    }
    if (cs_nineSquare_main.getInstance != null)
    {
      cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(4, false);
    }
    if (cs_mario_main.getInstance != null)
    {
      cs_mario_main.getInstance.checkAutoSpinSkipMsg(4, false);
    }
  }
  public void checkAutoSpinSkip()
  {
    // Runs clearFreeSpinEnd only while no button click has rejected the skip.
    if (_can_autospin_skip == false) return;
    clearFreeSpinEnd();
  }

  /// <summary>
  /// Slots 90 and 107, and any slot of machine type 18, use the multiplier X bet = win format.
  /// Every other slot falls through to false.
  /// </summary>
  private bool UseScoreBetWinFormat(){
    switch (_slot_id)
    {
      case 90:
      case 107:
        return true;
    }

    switch (_machine_type){
      case 18:
	return true;
    }
    return false;
  }
}
