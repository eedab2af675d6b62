/*
 * Builds and drives a panel listing login platforms. It works as the first login step or, when
 * built with bindMode true, as a screen for binding more platforms to the current account.
 * V_Create binds the prefab's widgets, parks the panel off-screen and filters the buttons; after
 * that, showing and hiding happen only through LOGIN subject notifications handled in
 * V_OnNguiBridge. In normal mode clicks raise LoginEvent with a LoginPlatform value; in bind mode
 * they request a bind token and record the platform in _currentBinding, which notification 1011
 * consumes and resets to -1. Visibility combines the panel position, the root TweenAlpha and the
 * InputBlocker collider.
 */
using System.Collections;
using UnityEngine;

using Holoville.HOTween;

/*
 * 假設這個介面不只被登入時使用，設定時也會使用，整理一下user login 與 setting的流程介面流程
 */

public class cs_ngui_login_type : cs_ngui_base {

  /// <summary>
  /// Subscribers get the LoginPlatform value cast to int; the handlers below pass args holding a
  /// single 0 for Facebook, WeChat, QQ and Sign in with Apple, and no args for ExternalAccount, and
  /// none of them sets usePELMEVOToken.
  /// </summary>
  public delegate void LoginEventHandler(int loginType, ArrayList args = null, bool usePELMEVOToken = false);
  public event LoginEventHandler LoginEvent;

  /// <summary>
  /// Hides the panel by moving it rather than deactivating it; DoShowSafe moves it back to
  /// Vector3.zero, and notification 2002 compares against this value to tell whether the panel is
  /// still on screen.
  /// </summary>
  public static readonly Vector3 _FAR_AWAY = new Vector3(5000, 5000, 0);

  // 目前有關於選擇登入program是否允許簡訊登入
  bool _canSMSLogin = false;

  // 是否在中國
  bool _chinaMode = false;

  /// <summary>
  /// Back button on the dimmed background: in bind mode it hides this panel, otherwise it notifies
  /// 1003 with ActiveUI.None.
  /// </summary>
  GameObject _loginTypeBack;

  GameObject _loginTypeFacebook;
  GameObject _loginTypeSMS;
  GameObject _loginTypeGuest;
  GameObject _loginTypeWeChat;
  GameObject _loginTypeQQ;
  GameObject _loginTypeSIWA;

  GameObject _spriteFBShine;
  GameObject _spriteSMSShine;
  GameObject _spriteSIWAShine;
  GameObject _spriteWeChatShine;
  GameObject _spriteQQShine;

	UILocalize _locTitle;

  UISprite _spriteFBBonus;
  UISprite _spriteSMSBonus;
  UISprite _spriteSIWABonus;
  UISprite _spriteWeChatBonus;
  UISprite _spriteQQBonus;

  UILabel _labelGID;

  /// <summary>
  /// Root alpha tween whose from value is used as the hidden state and whose to value as the shown
  /// state by DoShowSafe and DoHideSafe.
  /// </summary>
  TweenAlpha _twaLoginTypeRoot;
  /// <summary>
  /// InputBlocker collider, switched during show and hide transitions and directly by notification
  /// 1005.
  /// </summary>
  Collider _blockLoginType;
  UIGrid _gridLoginType;

  // 是否已經是綁定模式
  bool _bindMode = false;

  // 設定當下綁定的平台
  int _currentBinding = -1;

  /// <summary>
  /// bindMode is fixed for the instance and decides the title key, the GID row, the sort order and
  /// which buttons appear.
  /// </summary>
  public cs_ngui_login_type(bool bindMode = false)
    : base(false, false, null) {

    _bindMode = bindMode;

    _prefabName = "login/PanelLoginType";

    // 同LoginSubject（實際上是一樣的），主要是要處理登入成功關閉UI
    attachObesrvCb(LoginObs.Instance);
  }

  /// <summary>
  /// Widgets must be bound before the title, GID and flags are set below, and the two PlayerPrefs
  /// flags must be read before UpdateBindablePlatforms filters the buttons; the panel starts
  /// off-screen with its tween reset, so nothing shows until a show notification arrives.
  /// </summary>
  protected override void V_Create() {

    _loginTypeBack = bindGameObject("SlicedBlack");

    _loginTypeFacebook = bindGameObject("Options/Facebook");
    _loginTypeSMS = bindGameObject("Options/SMS");
    _loginTypeGuest = bindGameObject("Options/Guest");
    _loginTypeWeChat = bindGameObject("Options/WeChat");
    _loginTypeQQ = bindGameObject("Options/QQ");
    _loginTypeSIWA = bindGameObject("Options/SIWA");

    _locTitle = bindGameObject("Title").GetComponent<UILocalize>();

    _spriteFBBonus = bindSprite("Options/Facebook/Bonus");
    _spriteFBShine = bindGameObject("Options/Facebook/Bonus/Shine");

    _spriteSMSBonus = bindSprite("Options/SMS/Bonus");
    _spriteSMSShine = bindGameObject("Options/SMS/Bonus/Shine");

    _spriteSIWABonus = bindSprite("Options/SIWA/Bonus");
    _spriteSIWAShine = bindGameObject("Options/SIWA/Bonus/Shine");
    
    _spriteWeChatBonus = bindSprite("Options/WeChat/Bonus");
    _spriteWeChatShine = bindGameObject("Options/WeChat/Bonus/Shine");
    
    _spriteQQBonus = bindSprite("Options/QQ/Bonus");
    _spriteQQShine = bindGameObject("Options/QQ/Bonus/Shine");

    _labelGID = bindLabel("MyID/ID");

    _twaLoginTypeRoot = _panelGameObj.GetComponent<TweenAlpha>();
    _blockLoginType = bindGameObject("InputBlocker").GetComponent<Collider>();
    _gridLoginType = bindGameObject("Options").GetComponent<UIGrid>();

    _twaLoginTypeRoot.ResetToBeginning();

    _panelGameObj.transform.localPosition = _FAR_AWAY;

    _locTitle.key = _bindMode ? "763" : "13";
		_locTitle.value = Localization.Get(_locTitle.key, true);

    // The GID row is the label's parent; it is shown and filled with the player's GID only in bind
    // mode.
    _labelGID.transform.parent.gameObject.SetActive(_bindMode);

    if (_bindMode)
      _labelGID.text = cs_player_self_data.getInstance.GID;

    // Missing keys default to 0, so SMS and China mode stay off unless the stored value is 1;
    // notification 1006 can replace both later.
    _canSMSLogin = PlayerPrefs.GetInt("CanSMSLogin", 0) == 1 ? true : false;
    _chinaMode = PlayerPrefs.GetInt("CanChinaLogin", 0) == 1 ? true : false;

    UpdateBindablePlatforms();

    if (_bindMode) {
      setOrder(DefNguiOrder.BIND);
    } else {
      setOrder(DefNguiOrder.LOGIN_UI);
    }
  }

  /// <summary>
  /// Only LOGIN-kind subjects are handled, and unknown notify values fall through with no effect.
  /// For 1003, 1004 and 1008, args[0] is an ActiveUI and args[1] the immediate flag, and the panel
  /// acts only when that ActiveUI is LoginType.
  /// </summary>
  protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
    
    if (suject.getSubjectKind() == SubjectKind.LOGIN) {
      switch (notify_kind) {
          
        case 1002:
          // Moves the panel away at once but leaves the alpha and blocker as they are.
          _panelGameObj.transform.localPosition = _FAR_AWAY;
          break;
        
        case 1003:
          // 綁定時另計
          if (_bindMode) {
            // In normal mode 1003 is ignored here, so this panel responds to it only while
            // binding.
            cs_ngui_login.ActiveUI from_ui = (cs_ngui_login.ActiveUI)args[0];
            if (from_ui == cs_ngui_login.ActiveUI.LoginType) {
              DoShowSafe((bool)args[1]);
            }
          }
          break;
        
        case 1004:
          cs_ngui_login.ActiveUI active = (cs_ngui_login.ActiveUI)args[0];
          if (active == cs_ngui_login.ActiveUI.LoginType) {
            DoShowSafe((bool)args[1]);
          }
          break;

        case 1008:
          cs_ngui_login.ActiveUI deactive = (cs_ngui_login.ActiveUI)args[0];
          if (deactive == cs_ngui_login.ActiveUI.LoginType) {
            DoHideSafe((bool)args[1]);
          }
          break;

				// 輸入鎖定相關
        case 1005:
          bool block = (bool)args[0];
          _blockLoginType.enabled = block;
          break;

        // Example: args (true, false) in normal mode leaves Facebook, SMS and Guest active and
        // WeChat, QQ and SIWA hidden.
        case 1006:
          _canSMSLogin = (bool)args[0];
          _chinaMode = (bool)args[1];
          UpdatePlatformList();
          break;

        // Case 0 and the default branch both log out of the recorded platform and log back in with
        // a second argument of 1; case 3 does nothing. Resetting _currentBinding afterwards means
        // each bind click is acted on once.
        case 1011:
          if (_bindMode == false)
            break;

          switch (_currentBinding) {
            case 0:
              cs_main.getInstance.getCsGs.logoutFromSocialNetwork(0);
              cs_main.getInstance.getCsGs.loginFromSocialNetwork(0, 1);
              break;

            case 5:
              Debug.LogError("NotifyKind_ReceivedBindToken QQ need implement.");
              break;

            case 3:
              // LoginType SMS Login have done this.
              break;

            default:
              cs_main.getInstance.getCsGs.logoutFromSocialNetwork(_currentBinding);
              cs_main.getInstance.getCsGs.loginFromSocialNetwork(_currentBinding, 1);
              break;
          }
          _currentBinding = -1;
          break;
          
        // In bind mode, alpha below 0.5 while the panel sits on screen is treated as faded out and
        // the panel is parked at once; otherwise only the blocker is released. Example: value 0.1
        // at Vector3.zero takes the hide path, value 0.8 only disables the blocker.
        case 2002:
          if (_bindMode) {
            if (_twaLoginTypeRoot.value < 0.5f &&
              _panelGameObj.transform.localPosition != _FAR_AWAY)
              DoHideSafe(true);
            else
              _blockLoginType.enabled = false;
          }
          break;
      }
    }
  }

  /// <summary>
  /// Only onClick events are considered; the clicked button is found by comparing the event source
  /// with each bound GameObject.
  /// </summary>
  protected override bool V_OnNguiWndEvent(aNguiEvent e) {
    if (e.evnetType == NguiEventType.onClick) {

      // 返回按鈕，切斷action之後所有的登入都要回到第一層
      if (e.fromGameObj.Equals(_loginTypeBack)) {

        // 綁定模式比較特別，逃脫後直接將自身隱藏，不退回第一層，共用的部分記得判斷清楚
        if (_bindMode) {
          DoHideSafe(false);
        } else {

          // Normal mode sends 1003 with ActiveUI.None and false through LoginSubject rather than
          // hiding this panel itself.
          ArrayList arr_args = new ArrayList();
          arr_args.Add(cs_ngui_login.ActiveUI.None);
          arr_args.Add(false);
          LoginSubject.Instance.SubjectNotify(1003, arr_args);
        }

        return true;
      }

      else if (e.fromGameObj.Equals(_loginTypeFacebook)) {

        // 向伺服器要取Facebook token做為綁定綁用
        if (_bindMode) {
          // Only the token request happens here; the logout and login run later when notification
          // 1011 reads _currentBinding.
          cs_net_sender.getInstance.sendGetBindToken();
          _currentBinding = (int)LoginPlatform.Facebook;
        } else {
          HandleLoginFacebook();
        }
        return true;
      }

      else if (e.fromGameObj.Equals(_loginTypeGuest)) {

        // Guest login first asks for confirmation through the message manager;
        // HandleLoginExternalAcc runs only on CONFIRM, so any other response leaves the panel
        // unchanged.
        ArrayList arrMsg = new ArrayList();
        arrMsg.Add(2);
        arrMsg.Add(Localization.Get("4", true));

        cs_main.getInstance.getCsMM.addMessage(0, arrMsg, MsgUniqueType.NORMAL, (MsgUserResponse response) => {
          if (response == MsgUserResponse.CONFIRM) {
            HandleLoginExternalAcc();
          }
        });
        return true;
      }

      else if (e.fromGameObj.Equals(_loginTypeSMS)) {

        // 綁定模式比較特別
        if (_bindMode) {
          // In bind mode the panel fades itself out before asking for the phone-number UI; the
          // third argument names LoginType as the requesting UI.
          DoHideSafe(false);
        }
        
        ArrayList arr_args = new ArrayList();
        arr_args.Add(cs_ngui_login.ActiveUI.PhoneNumber);
        arr_args.Add(false);
        arr_args.Add(cs_ngui_login.ActiveUI.LoginType);
        LoginSubject.Instance.SubjectNotify(1003, arr_args);
        
        return true;
      }

      else if (e.fromGameObj.Equals(_loginTypeWeChat)) {
        if (_bindMode) {
          cs_net_sender.getInstance.sendGetBindToken();
          _currentBinding = (int)LoginPlatform.WeChat;
        } else {
          HandleLoginWeChat();
        }
        return true;
      }

      else if (e.fromGameObj.Equals(_loginTypeQQ)) {
        if (_bindMode) {
          cs_net_sender.getInstance.sendGetBindToken();
          _currentBinding = (int)LoginPlatform.QQ;
        } else {
          HandleLoginQQ();
        }
        return true;
      }

      // ios sign in with apple
      else if (e.fromGameObj.Equals(_loginTypeSIWA)) {
        if (_bindMode) {
          cs_net_sender.getInstance.sendGetBindToken();
          _currentBinding = (int)LoginPlatform.SignInWithApple;
        } else {
          HandleLoginSIWA();
        }
      }

    }
    return false;
  }

  /// <summary>
  /// Bind mode registers with EscapeManager; EscapeHandle unregisters. An immediate show jumps
  /// alpha to the tween end with the blocker on, while an animated show plays forward with the
  /// blocker off.
  /// </summary>
  void DoShowSafe(bool immediately) {
    if (_bindMode)
      EscapeManager.Instance.Register(this);

    _panelGameObj.transform.localPosition = Vector3.zero;

    if (immediately) {
      _twaLoginTypeRoot.value = _twaLoginTypeRoot.to;
      _blockLoginType.enabled = true;
    } else {
      _twaLoginTypeRoot.PlayForward();
      _blockLoginType.enabled = false;
    }

    // The bonus badge shows in bind mode or while FirstFacebookPlayer is unset (read as -1); any
    // stored value hides it, and the shine loop starts only when the badge shows. The SMS badge
    // follows the same rule with FirstSMSPlayer.
    bool fb_bonus = _bindMode || PlayerPrefs.GetInt("FirstFacebookPlayer", -1) == -1;
    
    _spriteFBBonus.enabled = fb_bonus;
    if (fb_bonus == true) {
      ShiningAnimation(_spriteFBShine.gameObject);
    }

    bool sms_bonus = _bindMode || PlayerPrefs.GetInt("FirstSMSPlayer", -1) == -1;
    _spriteSMSBonus.enabled = sms_bonus;
    if (sms_bonus == true) {
      ShiningAnimation(_spriteSMSShine.gameObject);
    }
    
    _spriteSIWABonus.enabled = false;
    
    _spriteWeChatBonus.enabled = false;
    
    _spriteQQBonus.enabled = false;
  }

  /// <summary>
  /// Immediate hide parks the panel, resets alpha to the tween start and frees input; the animated
  /// path goes through EscapeHandle, so it also unregisters from EscapeManager.
  /// </summary>
  void DoHideSafe(bool immediately) {
    if (immediately) {
      _panelGameObj.transform.localPosition = _FAR_AWAY;
      _twaLoginTypeRoot.value = _twaLoginTypeRoot.from;
      _blockLoginType.enabled = false;
    } else {
      // sub-ui的返回包括隱藏動作，必須有別於主動隱藏
      EscapeHandle();
    }
  }

  /// <summary>
  /// Each Handle method does nothing when LoginEvent has no subscribers.
  /// </summary>
  void HandleLoginFacebook() {
    ArrayList arr_args = new ArrayList();
    arr_args.Add(0);
    if (LoginEvent != null)
      LoginEvent((int)LoginPlatform.Facebook, arr_args);
  }

  void HandleLoginExternalAcc() {
    if (LoginEvent != null)
      LoginEvent((int)LoginPlatform.ExternalAccount);
  }
  
  void HandleLoginWeChat() {
    ArrayList arr_args = new ArrayList();
    arr_args.Add(0);
    if (LoginEvent != null)
      LoginEvent((int)LoginPlatform.WeChat, arr_args);
  }

  void HandleLoginQQ() {
    ArrayList arr_args = new ArrayList();
    arr_args.Add(0);
    if (LoginEvent != null)
      LoginEvent((int)LoginPlatform.QQ, arr_args);
  }

  void HandleLoginSIWA() {
    ArrayList arr_args = new ArrayList();
    arr_args.Add(0);
    if (LoginEvent != null)
      LoginEvent((int)LoginPlatform.SignInWithApple, arr_args);
  }

  /// <summary>
  /// Facebook needs China mode off and SMS needs _canSMSLogin; in bind mode each also needs the
  /// platform not yet bound. Guest appears only outside bind mode; WeChat, QQ and SIWA stay hidden.
  /// Example: bind mode, China off, Facebook bound, SMS allowed and unbound leaves only SMS
  /// visible.
  /// </summary>
  void UpdatePlatformList() {

    cs_player_self_data player = cs_player_self_data.getInstance;

    // Facebook
    _loginTypeFacebook.SetActive(_bindMode ? 
      !_chinaMode && !player.IsFacebookBound() : 
      !_chinaMode);

    // SMS――小白unlock簡訊登入

    _loginTypeSMS.SetActive(_bindMode ? 
      _canSMSLogin && !player.IsSMSBound() : 
      _canSMSLogin);
  
    _loginTypeWeChat.SetActive(false);
  
    _loginTypeQQ.SetActive(false);

    // iOS sign in with apple
    _loginTypeSIWA.SetActive(false);

    _loginTypeGuest.SetActive(_bindMode ? false : true);

    // Lays out the grid again after the active set changes.
    _gridLoginType.Reposition();
  }

  void ShowGuest(bool show) {
    _loginTypeGuest.SetActive(show);
    _gridLoginType.Reposition();
  }

  /// <summary>
  /// Both wrappers only forward to UpdatePlatformList.
  /// </summary>
  void UpdateBindablePlatforms() {
    UpdatePlatformList();
  }

  void UpdatePlatforms() {
    UpdatePlatformList();
  }

  /// <summary>
  /// Scales the shine to (3,3,1) over 0.4 seconds after a random 2 to 2.5 second delay;
  /// OnShineComlete shrinks it to zero and ShineAgain restarts it, so the loop has no end condition
  /// in this code. The GameObject rides along as the OnComplete parameter and is read back as
  /// element 0 of e.parms.
  /// </summary>
  void ShiningAnimation(GameObject obj) {
    TweenParms parms = new TweenParms();
    parms.Prop("localScale", new Vector3(3, 3, 1));
    parms.OnComplete(OnShineComlete, obj);
    parms.Delay(Random.Range(2, 2.5f));
    HOTween.To(obj.transform, 0.4f, parms);
  }

  void OnShineComlete(TweenEvent e) {
    GameObject obj = (GameObject)((object[])e.parms)[0];
    TweenParms parms = new TweenParms();
    parms.Prop("localScale", new Vector3(0, 0, 1));
    parms.OnComplete(ShineAgain, obj);
    HOTween.To(obj.transform, 0.4f, parms);
  }
  
  void ShineAgain(TweenEvent e) {
    ShiningAnimation((GameObject)((object[])e.parms)[0]);
  }

// public function
  public override void EscapeHandle() {

    // 逃脫的動作進行Tween，Tween刻的callback才是實際真正隱藏
    EscapeManager.Instance.Unregister(this);
    // Unlike DoHideSafe(true), this keeps the panel at its current position and enables the
    // blocker while the reverse fade runs.
    _twaLoginTypeRoot.PlayReverse();
    _blockLoginType.enabled = true;
  }
}
