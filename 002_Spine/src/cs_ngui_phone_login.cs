/*
 * Drives a two-step phone login panel: the player types a cell number and asks for an SMS code,
 * then types the code and logs in; in bind mode a bind token is requested first. Input and submit
 * events from the two fields reach V_OnNguiWndEvent, whose validators color the indicators and arm
 * the verify button; the button's current action is held in _verifyFunction. Clicking verify
 * raises LoginEvent with type 3 and an ArrayList whose first item names the action. Replies arrive
 * as numbered notifications in V_OnNguiBridge, which either chain the next request or call
 * HandleVerifyResult. A timer counts down a resend cooldown that gates the verify button, and
 * show/hide move the panel between the origin and _FAR_AWAY while an alpha tween and an input
 * blocker cover the fade.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Timers;

public class cs_ngui_phone_login : cs_ngui_base
{
    /// <summary>
    /// Off-screen position used to hide the panel without deactivating it; case 2002 compares
    /// against it to tell whether the panel is still on screen.
    /// </summary>
    public static readonly Vector3 _FAR_AWAY = new Vector3(5000, 5000, 0);

    /// <summary>
    /// Raised with loginType 3 by the request helpers below; args[0] is a
    /// PhoneInputVerfyFunctionality and the remaining items depend on it.
    /// </summary>
    public delegate void LoginEventHandler(int loginType, ArrayList args = null, bool usePELMEVOToken = false);

    public enum PhoneInputVerfyFunctionality
    {
        None,
        GetSMSCode,
        LoginWithSMSCode,
        ResendSMSCode,
        QueryPhoneNumber,
    }

    private enum EPhoneLoginFocus
    {
        None,
        PhoneNumber,
        SMSCode,
    }

    private enum PhoneInputState
    {
        None,
        Valid,
        Invalid,
    }    


    /// <summary>
    /// Decides what a verify click does and which label and enable rule the button gets; change it
    /// only through SetVerifyButtonFunctionality so the button stays in step.
    /// </summary>
    private PhoneInputVerfyFunctionality _verifyFunction = PhoneInputVerfyFunctionality.GetSMSCode;
    private bool _bindMode;
    /// <summary>
    /// Set to 3 while a bind token request from HandleVerifyPhoneNumber is pending; notification
    /// 1011 consumes it and resets it to -1.
    /// </summary>
    private int _currentBinding = -1;

    // UI
    private EPhoneLoginFocus _phoneLoginFocus;
    private cs_ngui_login.ActiveUI _previousUI;
    private GameObject _phoneLoginBack;
    private UILocalize _locTitle;
    private UISprite _spriteVerifyLeft;
    private UISprite _spritePhonNumValid;
    private UISprite _spriteSMSCodeValid;
    private UIPanel _panelPhoneNum;
    private UIPanel _panelSMSCode;
    private UILabel _labelPhoneNumValid;
    private UILabel _labelSMSCodeValid;
    private UILabel _labelVerify;
    private UILabel _labelCooldown;
    private UIInput _inputPhoneNum;
    private UIInput _inputSMSCode;
    private TweenAlpha _twaPhoneLoginRoot;
    private TweenAlpha _twaPhoneNumInput;
    private TweenAlpha _twaSMSCodeInput;
    private Collider _blockPhoneLogin;
    private Collider _colliderPhoneNum;
    private Collider _colliderSMSCode;
    private Collider _colliderCancel;
    private Collider _colliderVerify;
    private Collider _colliderCooldown;

    //Proess    
    private PELMEVOTimer _timer;
    /// <summary>
    /// Cooldown length in seconds for beta or release builds; other builds use 5 instead (see
    /// HandleVerifyResult).
    /// </summary>
    private const int _COOL_DOWN = 60;

    private string _phoneNumber;        // input number
    /// <summary>
    /// Normalized number of the last SMS request, compared by IsPhoneInputSameAsLastSent to choose
    /// between the get and resend actions.
    /// </summary>
    private string _phoneNumberSent;
    private string _smsCode;            // input sms
    /// <summary>
    /// Filled by notification 1007 and passed through unchanged as the fourth argument of the SMS
    /// login request.
    /// </summary>
    private string _quickPlayKey;
    
    private bool _smsSuccess;
    /// <summary>
    /// Latches true after the first successful SMS send and is never cleared here; until then
    /// clicking the SMS code field does not move focus to it.
    /// </summary>
    private bool _smsSuccessOnce;
    private bool _phoneNumValid;
    private bool _SMSCodeValid;
    private bool _inCooldown;
    /// <summary>
    /// Reset to 3 on every SMS result and decremented before each login click, so two login
    /// attempts go through and the third click shows the message instead.
    /// </summary>
    private int _smsSubmmitCount;
    private int _cooldown;    

    /// <summary>
    /// Fully transparent, so a None state hides the indicator label's text without disabling it.
    /// </summary>
    private Color _colorNone = new Color(0, 0, 0, 0);
    private Color _colorValid = new Color(0, 1, 0, 1);
    private Color _colorInvalid = new Color(1, 0, 0, 1);

    public event LoginEventHandler LoginEvent;

    #region ngui init
    public cs_ngui_phone_login(bool bindMode = false)
        : base(false, false, null) {
        // Prefab path the base class loads for this panel.
        _prefabName = "login/PanelPhoneLogin";
        _pixelPerfect = true;
        _bindMode = bindMode;
        attachObesrvCb(LoginObs.Instance);
    }

    /// <summary>
    /// Binds every widget by its path in the prefab, so a renamed child in the prefab breaks the
    /// bind here; then it puts the panel into its hidden, phone-focused starting state.
    /// </summary>
    protected override void V_Create() {
        _phoneLoginBack = bindGameObject("SlicedBlack");
        _locTitle = bindGameObject("Title").GetComponent<UILocalize>();
        _spriteVerifyLeft = bindSprite("Options/Verify/SpriteLeft");
        _spritePhonNumValid = bindSprite("PhoneNumberInput/ValidationSprite");
        _spriteSMSCodeValid = bindSprite("SMSCodeInput/ValidationSprite");
        _panelPhoneNum = bindGameObject("PhoneNumberInput").GetComponent<UIPanel>();
        _panelSMSCode = bindGameObject("SMSCodeInput").GetComponent<UIPanel>();
        _labelPhoneNumValid = bindLabel("PhoneNumberInput/Validation");
        _labelSMSCodeValid = bindLabel("SMSCodeInput/Validation");
        _labelVerify = bindLabel("Options/Verify/Label");
        _labelCooldown = bindLabel("Cooldown/Label");
        _inputPhoneNum = bindInput("PhoneNumberInput/Label");
        _inputSMSCode = bindInput("SMSCodeInput/Label");
        _twaPhoneLoginRoot = _panelGameObj.GetComponent<TweenAlpha>();
        _twaPhoneNumInput = bindTweenAlpha("PhoneNumberInput");
        _twaSMSCodeInput = bindTweenAlpha("SMSCodeInput");
        _blockPhoneLogin = bindGameObject("InputBlocker").GetComponent<Collider>();
        _colliderPhoneNum = bindGameObject("PhoneNumberInput/Collider").GetComponent<Collider>();
        _colliderSMSCode = bindGameObject("SMSCodeInput/Collider").GetComponent<Collider>();
        _colliderCancel = bindGameObject("Options/Cancel").GetComponent<Collider>();
        _colliderVerify = bindGameObject("Options/Verify").GetComponent<Collider>();
        _colliderCooldown = _labelCooldown.GetComponent<Collider>();

        // Both inputs start with localized placeholder text; the submit handlers restore it when a
        // field is left empty, and case 1013 clears it when it is not digits.
        _inputPhoneNum.value = Localization.Get("22");
        // Leaving a field fires onSubmit, so HandlePhoneNumSubmit and HandleSMSCodeSubmit also run
        // when the field loses focus.
        _inputPhoneNum.submitOnUnselect = true;
        _inputSMSCode.value = Localization.Get("33");
        _inputSMSCode.submitOnUnselect = true;

        // title
        _locTitle.key = _bindMode ? "100036" : "100023";
        _locTitle.value = Localization.Get(_locTitle.key);

        _labelCooldown.enabled = false;
        _colliderCooldown.enabled = false;

        // Stopped right after wiring; HandleVerifyResult starts it, and each Elapsed tick lowers
        // the cooldown by one through OnDecSec.
        _timer = new PELMEVOTimer(1000);
        _timer.Elapsed += new ElapsedEventHandler(OnDecSec);
        _timer.Stop();

        // Immediate focus sets the panel alphas directly instead of tweening, so the panel opens
        // already showing the phone field in front.
        PhoneLoginFocus(EPhoneLoginFocus.PhoneNumber, true);
        SetPhoneLoginInputState(EPhoneLoginFocus.PhoneNumber, PhoneInputState.None, true);
        SetPhoneLoginInputState(EPhoneLoginFocus.SMSCode, PhoneInputState.None, true);
        // Verify stays disabled until HandlePhoneNumInput sees a valid number.
        SetVerifyButton(false);
        SetVerifyButtonFunctionality(PhoneInputVerfyFunctionality.GetSMSCode);

        GameObject goButtonVerify = bindGameObject("Options/Verify");
        UIButtonClickEx uiExButtonVerify = goButtonVerify.GetComponent<UIButtonClickEx>();

        uiExButtonVerify.AddEvent(OnClickBtnVerify);

        // DO Hide
        _twaPhoneLoginRoot.ResetToBeginning();
        _panelGameObj.transform.localPosition = _FAR_AWAY;
        
        if( _bindMode )
            setOrder(DefNguiOrder.BIND);
        else
            setOrder(DefNguiOrder.LOGIN_UI);
    }

    /// <summary>
    /// Only LOGIN subject notifications are handled; each case casts args by position, so senders
    /// must supply items of the expected types in that order.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
        if (suject.getSubjectKind() == SubjectKind.LOGIN) {
            switch (notify_kind) {
                case 1000:
                    // SMS request result: args[0] is the success flag; the retry budget is
                    // refilled whether or not it succeeded.
                    _smsSuccess = (bool)args[0];
                    _smsSubmmitCount = 3;
                    
                    if (_smsSuccess)
                        _smsSuccessOnce = true;

                    HandleVerifyResult(_smsSuccess);
                    break;
                case 1001:
                    // Returns focus to the phone field only when args[1] is the alert type 20, the
                    // same id this class posts itself when SMS login retries run out.
                    if (args != null) {
                        if (args.Count > 1) {
                            int alertType = (int)args[1];
                            if (alertType == 20)
                                PhoneLoginFocus(EPhoneLoginFocus.PhoneNumber, false);
                        }
                    }
                    break;
                case 1002:
                    _panelGameObj.transform.localPosition = _FAR_AWAY;
                    break;
                case 1003:
                    // In bind mode a request naming the phone UI shows the panel; args[1] selects
                    // immediate display and args[2] records where cancel should go back to.
                    if (_bindMode) {
                        cs_ngui_login.ActiveUI activeUI = (cs_ngui_login.ActiveUI)args[0];
                        if (activeUI == cs_ngui_login.ActiveUI.PhoneNumber) {
                            DoShowSafe((bool)args[1]);
                            _previousUI = (cs_ngui_login.ActiveUI)args[2];
                        }
                    }
                    break;
                case 1004:
                    // Same show handling as 1003 but without the bind mode check.
                    cs_ngui_login.ActiveUI activeHideLoginUI = (cs_ngui_login.ActiveUI)args[0];
                    
                    if (activeHideLoginUI == cs_ngui_login.ActiveUI.PhoneNumber) {                                                
                        DoShowSafe((bool)args[1]);
                        _previousUI = (cs_ngui_login.ActiveUI)args[2];
                    }
                    break;
                case 1008:
                    // Hides the panel when the named UI is the phone UI; args[1] selects immediate
                    // hiding.
                    cs_ngui_login.ActiveUI activeShowLoginUI = (cs_ngui_login.ActiveUI)args[0];
                    
                    if( activeShowLoginUI == cs_ngui_login.ActiveUI.PhoneNumber) {
                        DoHideSafe((bool)args[1]);
                    }
                    break;
                case 1005:
                    // Enables or disables the input blocker collider that covers the panel.
                    bool blur = (bool)args[0];
                    _blockPhoneLogin.enabled = blur;
                    break;
                case 1007:
                    int cmsQueryType = (int)args[0];

                    // Get SMS Code, or auto login by sms code
                    if (cmsQueryType == 3) {
                        _quickPlayKey = (string)args[1];

                        HandleGetSMSCode();
                    }
                    break;
                case 1011:
                    // Second half of the bind flow: once the bind token request started by
                    // HandleVerifyPhoneNumber is answered, the SMS code is requested and the
                    // pending marker is cleared.
                    if (_bindMode) {
                        if (_currentBinding == 3) {
                            HandleGetSMSCode();
                            _currentBinding = -1;
                        }
                    }

                    break;
                case 1013:
                    // Saved first because the input handlers below overwrite the verify action; it
                    // is restored at the end.
                    PhoneInputVerfyFunctionality currentFunctionality = _verifyFunction;
                    // A field holding anything other than digits and spaces, such as its
                    // placeholder, is emptied and re-run through the input and submit handlers,
                    // which puts the placeholder back and resets the indicator to None.
                    if( !GMethod.IsDigitAndSpaceOnly(_inputPhoneNum.value) ) {
                        _inputPhoneNum.value = string.Empty;
                        HandlePhoneNumInput();
                        HandlePhoneNumSubmit();
                        SetPhoneLoginInputState(EPhoneLoginFocus.PhoneNumber, PhoneInputState.None, true);
                    }

                    if( !GMethod.IsDigitAndSpaceOnly(_inputSMSCode.value) ) {
                        _inputSMSCode.value = string.Empty;
                        HandleSMSCodeInput();
                        HandleSMSCodeSubmit();
                        SetPhoneLoginInputState(EPhoneLoginFocus.SMSCode, PhoneInputState.None, true);
                    }

                    SetVerifyButtonFunctionality(currentFunctionality);                    
                    break;
                case 1015:
                    // Only when a number has been entered: asks for confirmation naming
                    // _phoneNumber, and on CONFIRM asks the web service to reset that number's SMS
                    // count.
                    if (!string.IsNullOrEmpty(_phoneNumber)) {
                        ArrayList argsArray = new ArrayList();
                        argsArray.Add(2);
                        argsArray.Add( string.Format("本日 SMS 總額清除完畢。\n順便清除 {0} 的 SMS 額度?", _phoneNumber));
                        argsArray.Add(false);
                        cs_main.getInstance.getCsMM.addMessage(0, argsArray, MsgUniqueType.NORMAL, ( response ) => {
                            if( response == MsgUserResponse.CONFIRM )
                                cs_main.getInstance.getCsWS.StartResetSMSCount(_phoneNumber);
                        });
                    }
                    break;
                case 2002:
                    if (_bindMode) {
                        // Ends a fade-out in bind mode: once the alpha has fallen below 0.5 while
                        // the panel is still on screen, it is hidden at once, and the blocker is
                        // released in every case.
                        if (_twaPhoneLoginRoot.value < 0.5f && _panelGameObj.transform.localPosition != _FAR_AWAY)
                            DoHideSafe(true);

                        _blockPhoneLogin.enabled = false;
                    }
                    break;
            }
        }
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e) {
        if (e.evnetType == NguiEventType.onClick) {
            // Tapping the dark backdrop or Cancel closes the panel by sending the saved
            // _previousUI with false as the immediate flag; bind mode hides itself first and
            // answers with 1004, normal mode sends 1003.
            if (e.fromGameObj.Equals(_phoneLoginBack) || e.fromGameObj.Equals(_colliderCancel.gameObject)) {
                if (_bindMode) {
                    DoHideSafe();
                    ArrayList retrunArgs = new ArrayList();
                    retrunArgs.Add(_previousUI);
                    retrunArgs.Add(false);
                    LoginSubject.Instance.SubjectNotify(1004, retrunArgs);
                }
                else {
                    ArrayList retrunArgs = new ArrayList();
                    retrunArgs.Add(_previousUI);
                    retrunArgs.Add(false);

                    LoginSubject.Instance.SubjectNotify(1003, retrunArgs);
                }                    
                return true;
            }
            else if (e.fromGameObj.Equals(_colliderPhoneNum.gameObject)) {
                PhoneLoginFocus(EPhoneLoginFocus.PhoneNumber);
                return true;
            }
            else if (e.fromGameObj.Equals(_colliderSMSCode.gameObject)) {
                // The SMS field accepts focus only after at least one SMS has been sent.
                if (_smsSuccessOnce)
                    PhoneLoginFocus(EPhoneLoginFocus.SMSCode);
                return true;
            }
            else if (e.fromGameObj.Equals(_labelCooldown.gameObject)) {
                _labelCooldown.enabled = false;
                _colliderCooldown.enabled = false;
                
                HandleVerifyPhoneNumber();
                return true;
            }
        }
        else if (e.evnetType == NguiEventType.onInput) {
            if (e.fromGameObj.Equals(_inputPhoneNum.gameObject)) {
                HandlePhoneNumInput();
                return true;
            }
            else if (e.fromGameObj.Equals(_inputSMSCode.gameObject)) {
                HandleSMSCodeInput();
                return true;
            }
        }
        else if (e.evnetType == NguiEventType.onSubmit) {
            if (e.fromGameObj.Equals(_inputPhoneNum.gameObject)) {
                HandlePhoneNumSubmit();
                return true;
            }
            else if (e.fromGameObj.Equals(_inputSMSCode.gameObject)) {
                HandleSMSCodeSubmit();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Stops the countdown so no tick runs after the panel is destroyed.
    /// </summary>
    protected override void V_Destroy() {
        _timer.Stop();
    }

    /// <summary>
    /// Moves the panel to the origin; an immediate show jumps the alpha to its end value, while a
    /// tweened show keeps the blocker on during the fade-in.
    /// </summary>
    private void DoShowSafe(bool immediately = false) {
        // Only bind mode registers with EscapeManager; EscapeHandle unregisters it again.
        if( _bindMode )
            EscapeManager.Instance.Register(this);
        

        if (immediately) {
            _panelGameObj.transform.localPosition = Vector3.zero;
            _twaPhoneLoginRoot.value = _twaPhoneLoginRoot.to;
            _blockPhoneLogin.enabled = false;
        }
        else {
            _panelGameObj.transform.localPosition = Vector3.zero;
            _twaPhoneLoginRoot.PlayForward();
            _blockPhoneLogin.enabled = true;
        }
    }

    /// <summary>
    /// Immediate hiding moves the panel off screen and resets its alpha; otherwise EscapeHandle
    /// plays the fade-out and the panel is moved away later, as in case 2002.
    /// </summary>
    private void DoHideSafe(bool immediately = false) {
        if (immediately) {
            _panelGameObj.transform.localPosition = _FAR_AWAY;
            _twaPhoneLoginRoot.value = _twaPhoneLoginRoot.from;
            _blockPhoneLogin.enabled = false;
        }
        else {
            EscapeHandle();
        }
    }
    #endregion

    #region ngui button or input
    /// <summary>
    /// Runs on every keystroke: it reformats the text into groups, validates the digits with spaces
    /// removed, updates the indicator, and chooses between the get and resend actions.
    /// </summary>
    private void HandlePhoneNumInput() {
        // Validation uses the text without spaces, because FormatCellPhone adds spaces to the
        // visible value.
        string noSpaceText = _inputPhoneNum.value.Replace(" ", string.Empty);
        string formattedText = FormatCellPhone(_inputPhoneNum.value);

        _inputPhoneNum.value = formattedText;

        PhoneInputState validate = PhoneLoginNumValidate(noSpaceText);
        SetPhoneLoginInputState(EPhoneLoginFocus.PhoneNumber, validate, true);

        if ( validate == PhoneInputState.Valid) {
            _phoneNumValid = true;
            // The verify button is armed only for a valid number outside the cooldown.
            SetVerifyButton( _phoneNumValid && !_inCooldown );
        }
        else {
            _phoneNumValid = false;
            SetVerifyButton( _phoneNumValid && !_inCooldown );
        }

        // Matching the last sent number switches the button to resend;
        // SetVerifyButtonFunctionality also re-applies the enable rule.
        if (IsPhoneInputSameAsLastSent()) 
            SetVerifyButtonFunctionality(PhoneInputVerfyFunctionality.ResendSMSCode);
        else            
            SetVerifyButtonFunctionality(PhoneInputVerfyFunctionality.GetSMSCode);
    }

    //檢查數字是否有效
    private void HandlePhoneNumSubmit() {
        string noSpaceText = _inputPhoneNum.value.Replace(" ", string.Empty);
        PhoneInputState validate = PhoneLoginNumValidate(noSpaceText);

        // An empty field gets its placeholder back; a partly typed number is left as it is.
        if (validate == PhoneInputState.None)
            _inputPhoneNum.value = Localization.Get("22");
    }

    //檢查 Sms 是否有效
    private void HandleSMSCodeInput() {
        PhoneInputState validate = SMSCodeValidate(_inputSMSCode.value);
        SetPhoneLoginInputState(EPhoneLoginFocus.SMSCode, validate, true);

        // SetVerifyButton is called directly here, so a valid code arms the button whatever the
        // current action is.
        if (validate == PhoneInputState.Valid) {
            _SMSCodeValid = true;
            SetVerifyButton(_SMSCodeValid);
        }
        else {
            _SMSCodeValid = false;
            SetVerifyButton(_SMSCodeValid);
        }
    }

    //檢查 Sms 格式
    private void HandleSMSCodeSubmit() {
        PhoneInputState validate = SMSCodeValidate(_inputSMSCode.value);
        // An empty code field gets its placeholder back.
        if (validate == PhoneInputState.None)
            _inputSMSCode.value = Localization.Get("33");
    }
    #endregion

    #region process, 送 Packet 有兩種可能: VerifyPhoneNumber or LoginSMS

    /// <summary>
    /// Bind mode first fetches a bind token and finishes in notification 1011; normal mode queries
    /// the number and finishes in 1007, and both then request the SMS code.
    /// </summary>
    private void HandleVerifyPhoneNumber() {
        // Bind
        if (_bindMode) {
            cs_main.getInstance.getNguiLoadPage.showLoadPage("Binding ...");
            _currentBinding = 3;
            cs_net_sender.getInstance.sendGetBindToken();
        }
        else {
            HandleQueryPhoneNumber();
        }
    }

    private void HandleQueryPhoneNumber() {
        cs_main.getInstance.getNguiLoadPage.showLoadPage("Processing ...");

        ArrayList args = new ArrayList();
        args.Add(PhoneInputVerfyFunctionality.QueryPhoneNumber);
        args.Add(_phoneNumber);
        // The query carries the device's unique identifier along with the number.
        args.Add(SystemInfo.deviceUniqueIdentifier);

        if (LoginEvent != null)
            LoginEvent(3, args);
    }

    private void HandleGetSMSCode() {
        cs_main.getInstance.getNguiLoadPage.showLoadPage("Processing ...");
        ArrayList args = new ArrayList();
        args.Add(PhoneInputVerfyFunctionality.GetSMSCode);
        args.Add(_phoneNumber);

        if (LoginEvent != null)
            LoginEvent(3, args);
    }

    private void HandleLoginSMSCode() {
        cs_main.getInstance.getNguiLoadPage.showLoadPage("Processing login ...");
        // Records the login as self-initiated with type 3 before the request is sent.
        cs_main.getInstance.getReConnectData.recordLoginBySelf(3, true);
        ArrayList args = new ArrayList();
        args.Add(PhoneInputVerfyFunctionality.LoginWithSMSCode);
        args.Add(_phoneNumber);
        args.Add(_smsCode);
        // _quickPlayKey can still be null if notification 1007 never delivered one.
        args.Add(_quickPlayKey);

        if (LoginEvent != null)
            LoginEvent(3, args);
    }

    // 處理 SMS Code 返回
    private void HandleVerifyResult(bool success) {
        // Success moves the button to login and focuses the code field; failure returns it to
        // getting a code. The cooldown starts in both cases.
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        PhoneInputVerfyFunctionality newFunctionality = success ?
            PhoneInputVerfyFunctionality.LoginWithSMSCode : PhoneInputVerfyFunctionality.GetSMSCode;

        SetVerifyButtonFunctionality(newFunctionality);
        _timer.Start();

        if (GameConfig.IsBetaOrRelease())
            _cooldown = _COOL_DOWN;
        else
            _cooldown = 5;

        // Shows the starting count right away, before the first timer tick.
        UpdateCooldown(_cooldown);

        _inCooldown = true;
        _labelCooldown.enabled = true;
        _colliderCooldown.enabled = false;
        // Recording the number here lets later edits of the same number offer resend instead of a
        // new request.
        _phoneNumberSent = _phoneNumber;

        if (success)
            PhoneLoginFocus(EPhoneLoginFocus.SMSCode);
    }
    #endregion

    #region ngui focus and state
    // For Tween Alpha
    private void PhoneLoginFocus(EPhoneLoginFocus targetFocus, bool immediately = false) {
        // Focusing one field disables its own collider and enables the other one, so tapping the
        // dimmed field switches focus back. An immediate switch sets alphas directly and stops the
        // tweens; otherwise each tween starts from its opposite end and plays.
        if (_phoneLoginFocus == targetFocus)
            return;

        switch (targetFocus) {
            case EPhoneLoginFocus.PhoneNumber:
                // Returning to the phone field re-derives the get or resend action from the
                // current input.
                if (IsPhoneInputSameAsLastSent())
                    SetVerifyButtonFunctionality(PhoneInputVerfyFunctionality.ResendSMSCode);
                else
                    SetVerifyButtonFunctionality(PhoneInputVerfyFunctionality.GetSMSCode);

                _colliderPhoneNum.enabled = false;
                _colliderSMSCode.enabled = true;

                if (immediately) {
                    _panelPhoneNum.alpha = _twaPhoneNumInput.to;
                    _twaPhoneNumInput.enabled = false;
                    _panelSMSCode.alpha = _twaSMSCodeInput.from;
                    _twaSMSCodeInput.enabled = false;
                }
                else {
                    _panelPhoneNum.alpha = _twaPhoneNumInput.from;
                    _twaPhoneNumInput.PlayForward();
                    _panelSMSCode.alpha = _twaSMSCodeInput.to;
                    _twaSMSCodeInput.PlayReverse();
                }
                break;
            case EPhoneLoginFocus.SMSCode:
                SetVerifyButtonFunctionality(PhoneInputVerfyFunctionality.LoginWithSMSCode);

                _colliderPhoneNum.enabled = true;
                _colliderSMSCode.enabled = false;

                if (immediately) {
                    _panelPhoneNum.alpha = _twaPhoneNumInput.from;
                    _twaPhoneNumInput.enabled = false;
                    _panelSMSCode.alpha = _twaSMSCodeInput.to;
                    _twaSMSCodeInput.enabled = false;
                }
                else {
                    _panelPhoneNum.alpha = _twaPhoneNumInput.to;
                    _twaPhoneNumInput.PlayReverse();
                    _panelSMSCode.alpha = _twaSMSCodeInput.from;
                    _twaSMSCodeInput.PlayForward();
                }
                break;
            case EPhoneLoginFocus.None:
            default:
                Debug.LogError("[PhoneLoginFocus] Invalid Phone Login Focus");
                break;
        }
    }

    /// <summary>
    /// Normalizes the input as OnClickBtnVerify does before comparing, e.g. "912 345 678" becomes
    /// "912345678", then "0912345678" once the leading 0 is added to a 9-digit result.
    /// </summary>
    private bool IsPhoneInputSameAsLastSent() {
        if (string.IsNullOrEmpty(_phoneNumberSent))
            return false;

        if (string.IsNullOrEmpty(_inputPhoneNum.value))
            return false;

        string noSpaceText = _inputPhoneNum.value.Replace(" ", string.Empty);

        if (noSpaceText.Length == 9)
            noSpaceText = "0" + noSpaceText;

        if (_phoneNumberSent.Equals(noSpaceText))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Empty gives None, under 9 characters gives Invalid, and anything longer is decided by
    /// GMethod.IsCellPhoneNumber.
    /// </summary>
    private PhoneInputState PhoneLoginNumValidate(string phoneNumber) {
        if (string.IsNullOrEmpty(phoneNumber))
            return PhoneInputState.None;

        if (phoneNumber.Length < 9)
            return PhoneInputState.Invalid;

        bool isCellPhoneNumber = GMethod.IsCellPhoneNumber(phoneNumber);
        
        if (isCellPhoneNumber)
            return PhoneInputState.Valid;
        else
            return PhoneInputState.Invalid;
    }

    /// <summary>
    /// Empty gives None, under 6 characters gives Invalid, and anything longer is decided by
    /// GMethod.IsSMSCode.
    /// </summary>
    private PhoneInputState SMSCodeValidate(string SMSCode) {
        if (string.IsNullOrEmpty(SMSCode))
            return PhoneInputState.None;

        if (SMSCode.Length < 6)
            return PhoneInputState.Invalid;

        bool isSMSCode = GMethod.IsSMSCode(SMSCode);

        if (isSMSCode)
            return PhoneInputState.Valid;
        else
            return PhoneInputState.Invalid;
    }

    /// <summary>
    /// Callers pass PhoneNumber or SMSCode; the label and sprite chosen here are used without a
    /// null check. Valid shows the sprite, Invalid shows a red "X" label, and None hides both.
    /// </summary>
    private void SetPhoneLoginInputState(EPhoneLoginFocus targetFocus, PhoneInputState validate, bool useSprite = true) {
        UILabel validateLabel = null;
        UISprite validateSprite = null;

        switch (targetFocus) {
            case EPhoneLoginFocus.PhoneNumber:
                validateLabel = _labelPhoneNumValid;
                validateSprite = _spritePhonNumValid;
                break;
            case EPhoneLoginFocus.SMSCode:
                validateLabel = _labelSMSCodeValid;
                validateSprite = _spriteSMSCodeValid;
                break;
            case EPhoneLoginFocus.None:
            default:
                Debug.LogError("[PhoneLoginInputValid] Invalid Phone Login Focus");
                break;
        }

        switch (validate) {
            case PhoneInputState.Valid:
                validateLabel.color = _colorValid;
                validateLabel.text = "V";
                validateSprite.enabled = true;
                break;
            case PhoneInputState.Invalid:
                validateLabel.color = _colorInvalid;
                validateLabel.text = "X";
                validateSprite.enabled = false;
                break;
            case PhoneInputState.None:
            default:
                validateLabel.color = _colorNone;
                validateSprite.enabled = false;
                break;
        }

        // Every call passes useSprite true, so the label is switched off and only Invalid turns it
        // back on below.
        if (useSprite)
            validateLabel.enabled = false;
        else
            validateSprite.enabled = false;

        if (validate == PhoneInputState.Invalid)
            validateLabel.enabled = true;
    }

    /// <summary>
    /// Changes both the button's background sprite and its collider, so a disabled button also
    /// ignores clicks.
    /// </summary>
    private void SetVerifyButton(bool enabled) {
        if (enabled)
            _spriteVerifyLeft.spriteName = "btn_bg_green_Fillet";
        else
            _spriteVerifyLeft.spriteName = "btn_bg_black_Fillet";

        _colliderVerify.enabled = enabled;
    }

    private void SetVerifyButtonFunctionality(PhoneInputVerfyFunctionality functionality) {
        _verifyFunction = functionality;

        // Get and resend both need a valid number outside the cooldown; login needs only a valid
        // code.
        if (_verifyFunction == PhoneInputVerfyFunctionality.GetSMSCode) {
            _labelVerify.text = Localization.Get("15");
            SetVerifyButton(_phoneNumValid && !_inCooldown);
        }
        else if (_verifyFunction == PhoneInputVerfyFunctionality.LoginWithSMSCode) {
            _labelVerify.text = Localization.Get("739");
            SetVerifyButton(_SMSCodeValid);
        }
        else if (_verifyFunction == PhoneInputVerfyFunctionality.ResendSMSCode) {
            _labelVerify.text = Localization.Get("17");
            SetVerifyButton(_phoneNumValid && !_inCooldown);
        }
    }
    #endregion

    #region PELMEVO Timer Event
    // PELMEVO Timer Func
    public void OnDecSec(object source, ElapsedEventArgs e) {
        // Decrements once per timer tick; UpdateCooldown stops the timer when the count reaches 0.
        _cooldown--;
        UpdateCooldown(_cooldown);
    }

    private void UpdateCooldown(int seconds) {
        // On reaching 0 the cooldown ends, and the verify button is re-armed for a valid number
        // only while the action is get or resend.
        if (seconds == 0) {
            _inCooldown = false;
            _timer.Stop();

            if (_verifyFunction == PhoneInputVerfyFunctionality.GetSMSCode || _verifyFunction == PhoneInputVerfyFunctionality.ResendSMSCode)
                SetVerifyButton(_phoneNumValid);

            _labelCooldown.enabled = false;
        }
        else {
            // Only the two listed language names get the Chinese text; every other language shows
            // the English message.
            if ( Localization.language == "Chinese" || Localization.language == "Simplified")
                _labelCooldown.text = string.Format("{0} 秒後可重新發送.", seconds);
            else
                _labelCooldown.text = string.Format("{0} before you can verify again.", seconds);
        }
    }
    #endregion

    #region utility
    /// <summary>
    /// Groups digits as 4-3-rest for display, e.g. "0912345678" becomes "0912 345 678" and "091234"
    /// becomes "0912 34"; fewer than 5 digits come back without spaces, and text with other
    /// characters is returned unchanged.
    /// </summary>
    private string FormatCellPhone(string str) {
        if (!GMethod.IsDigitAndSpaceOnly(str))
            return str;

        string noSpaceText = str.Replace(" ", string.Empty);
        string[] splits = new string[3] { string.Empty, string.Empty, string.Empty };
        
        if (noSpaceText.Length < 5)
            return noSpaceText;

        if (noSpaceText.Length < 8) {
            splits[0] = noSpaceText.Substring(0, 4);
            splits[1] = noSpaceText.Substring(4, noSpaceText.Length - 4);
            return string.Format("{0} {1}", splits[0], splits[1]);
        }
        else {
            splits[0] = noSpaceText.Substring(0, 4);
            splits[1] = noSpaceText.Substring(4, 3);
            splits[2] = noSpaceText.Substring(7, noSpaceText.Length - 7);
            return string.Format("{0} {1} {2}", splits[0], splits[1], splits[2]);
        }
    }

    /// <summary>
    /// Queues a system message built from fixed arguments; OnClickBtnVerify shows it when the
    /// network is unreachable.
    /// </summary>
    private void callNoConnectionDialog() {
        ArrayList argsArray = new ArrayList();
        argsArray.Add(0);
        argsArray.Add(2032);
        argsArray.Add(false);
        cs_main.getInstance.getCsMM.addMessage(1, argsArray, MsgUniqueType.SYSTEM_MESSAGE, null);
    }

    /// <summary>
    /// Non-immediate close: unregisters from escape handling, plays the fade-out, and blocks input
    /// until case 2002 finishes the hide.
    /// </summary>
    public override void EscapeHandle() {
        EscapeManager.Instance.Unregister(this);
        _twaPhoneLoginRoot.PlayReverse();
        _blockPhoneLogin.enabled = true;
    }
    #endregion

    #region ngui button delegate
    private void OnClickBtnVerify(GameObject button) {
        // Every action stops here when there is no network.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            callNoConnectionDialog();
            return;
        }

        // Get SMS Code
        if (_verifyFunction == PhoneInputVerfyFunctionality.GetSMSCode) {
            // 根式不正確，不再往下處理
            string noSpaceText = _inputPhoneNum.value.Replace(" ", string.Empty);
            // Re-checks the number, since the button may still be armed from earlier input.
            if (!GMethod.IsCellPhoneNumber(noSpaceText))
                return;

            // A 9-digit number gets a leading 0, matching the comparison in
            // IsPhoneInputSameAsLastSent.
            if (noSpaceText.Length == 9)
                noSpaceText = "0" + noSpaceText;                

            _phoneNumber = noSpaceText;

            HandleVerifyPhoneNumber();
        }
        // Login
        else if (_verifyFunction == PhoneInputVerfyFunctionality.LoginWithSMSCode) {
            if (!GMethod.IsSMSCode(_inputSMSCode.value))
                return;            

            // The budget is spent before the check, so with 3 the third attempt shows alert 20 and
            // sends focus back to the phone field.
            _smsSubmmitCount--;
            if (_smsSubmmitCount <= 0) {
                ArrayList argsArray = new ArrayList();
                argsArray.Add(0);
                argsArray.Add(20);
                argsArray.Add(false);
                cs_main.getInstance.getCsMM.addMessage(1, argsArray, MsgUniqueType.NORMAL, null);

                PhoneLoginFocus(EPhoneLoginFocus.PhoneNumber);
                return;
            }                

            _smsCode = _inputSMSCode.value;            
            HandleLoginSMSCode();
        }
        // Reget SMS Code
        else if (_verifyFunction == PhoneInputVerfyFunctionality.ResendSMSCode) {
            // Resend reuses the stored _phoneNumber; this action is only chosen when the input
            // matches _phoneNumberSent.
            HandleVerifyPhoneNumber();
        }
    }
    #endregion
}
