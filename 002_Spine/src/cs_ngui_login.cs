/*
 * Drives the login screen: a tap-to-play front page, a settings panel with a swipeable carousel of
 * login types, a language picker, terms links and a developer debug panel. Saved tokens and the
 * last-used login type are loaded from PlayerPrefs and GMethod at creation; they decide the
 * tap-to-play icon, which carousel entries glow, and whether a tap logs in with a stored token or
 * opens the login-type UI. Login requests leave through the LoginEvent event. Observer
 * notifications arrive in V_OnNguiBridge and UI events in V_OnNguiWndEvent, and most UI changes
 * are broadcast through LoginSubject so companion panels (LoginType, PhoneNumber) can move in
 * step. Panels are hidden by moving them to _FAR_AWAY rather than being deactivated, and DoUpdate
 * must be called each frame for carousel dragging to work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public class cs_ngui_login : cs_ngui_base
{
    /// <summary>
    /// Panels this screen can show. Only Setting is animated by this class; LoginType and
    /// PhoneNumber are shown and hidden through LoginSubject notifications.
    /// </summary>
    public enum ActiveUI
    {
        None = 0,
        Setting,
        LoginType,
        PhoneNumber
    }

    private enum PhoneInputState
    {
        None = 0,
        Valid,
        Invalid
    }

    /// <summary>
    /// Purpose of a phone-number verification step: requesting an SMS code or logging in with one.
    /// </summary>
    public enum PhoneInputVerfyFunctionality
    {
        None = 0,
        GetSMSCode,
        LoginWithSMSCode
    }

    /// <summary>
    /// Signature of LoginEvent. Callers here pass either a stored token in args with
    /// usePELMEVOToken true, or a small args list (or null) with false to start a fresh platform
    /// login.
    /// </summary>
    public delegate void LoginEventHandler(int loginType, ArrayList args = null, bool usePELMEVOToken = false);

    public event LoginEventHandler LoginEvent;

    public const int NotReachable = 0;
    public const int ReachableViaLocalAreaNetwork = 1;
    public const int ReachableViaCarrierDataNetwork = 2;

    /// <summary>
    /// Display name for each language key. RebuildLanguagePopup and SelectLanguage index this with
    /// Localization.knownLanguages entries, so every known language must have a key here or those
    /// lookups throw KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<string, string> LANG_NAME = new Dictionary<string, string>{
        {"English",   "ENGLISH"},
		{"Chinese",    "繁體中文"},
		{"Simplified", "简体中文"},
		{"Indonesia", "Indonesia"},
		{"Japan",     "日本語"},
		{"French",    "Français"},
		{"German",    "Deutsch"},
		{"Italian",   "Italiano"},
		{"Portuguese","Português"},
		{"Spanish",   "Español"},
		{"Turkish",   "Türkçe"},
		{"Russian",   "Русский"},
        {"Dutch",     "Nederlands"},
        {"Polish",    "Polski"},
        {"Thailand",   "ภาษาไทย"},
        {"Vietnam",   "Việt Ngữ"},
    };

    /// <summary>
    /// Flag sprite for each language key; it needs the same keys as LANG_NAME for the same reason.
    /// </summary>
    public static readonly Dictionary<string, string> FLAG_NAME = new Dictionary<string, string>{
        {"English",   "flag_english"},
		{"Chinese",    "flag_traditional_chinese"},
		{"Simplified",    "flag_simplified_chinese"},
		{"Indonesia", "flag_indonesia"},
		{"Japan",     "flag_japanese"},
		{"French",    "flag_francais"},
		{"German",    "flag_deutsch"},
		{"Italian",   "flag_italiano"},
		{"Portuguese","flag_portugues"},
		{"Spanish",   "flag_espanol"},
		{"Turkish",   "flag_turkish"},
		{"Russian",   "flag_russian"},
        {"Dutch",     "flag_nederlands"},
        {"Polish",    "flag_polski"},
        {"Thailand",   "flag_thailand"},
        {"Vietnam",   "flag_vietnam"},
    };

    /// <summary>
    /// Panel currently in front. None means the tap-to-play page is showing.
    /// </summary>
    private ActiveUI _activeUI;
    /// <summary>
    /// Panel that was in front before the last ShowUI call; NOTIFY_LOGIN_GET_FOCUS uses it to push
    /// that panel off screen.
    /// </summary>
    private ActiveUI _lastActiveUI;

    /// <summary>
    /// Only Setting maps to a real tweener. LoginType and PhoneNumber map to null, which tells
    /// ShowUI to use notifications instead. None is never a key, so ShowUI treats it as the plain
    /// tap-to-play page.
    /// </summary>
    private Dictionary<ActiveUI, TweenAlpha> _dicUITweeners = new Dictionary<ActiveUI, TweenAlpha>();      // Root ActiveUI. Children do not have Tweeners.
    private Dictionary<ActiveUI, UIPanel> _dicUIPanels = new Dictionary<ActiveUI, UIPanel>();      // Root ActiveUI. Children do not have Tweeners.

    /// <summary>
    /// Off-screen position for hiding panels. OnLocalizeChina compares against it to tell whether
    /// tap-to-play is currently hidden.
    /// </summary>
    public static readonly Vector3 _FAR_AWAY = new Vector3(5000, 5000, 0);
    /// <summary>
    /// Tint for the debug reauthorize button while the forced Facebook reauthorization test is on.
    /// </summary>
    private Color _colorFB = new Color(73 / 255.0f, 105 / 255.0f, 191 / 255.0f, 1.0f);

    /// <summary>
    /// Token for _lastLoginType, persisted under "LastAuthCode"; it is used when the player taps to
    /// play.
    /// </summary>
    private string _lastPELMEVOToken;
    private bool _isBinding;
    /// <summary>
    /// True from the end of V_Create until NOTIFY_LOGIN_INTRO_GONE; while set, taps on the screen
    /// and on the settings button are ignored.
    /// </summary>
    private bool _introBlock;

    /// <summary>
    /// Overwritten from args[0] of NOTIFY_LOGIN_REMOTE_CONFIG; CanSMSLogin requires it.
    /// </summary>
    private bool _remoteSMSLoginSwitch = true;//如果遇到什麼問題，遠端可以關掉手機登入。

    /// <summary>
    /// Login type of the last successful account (LOGIN_KIND_NONE when there is none), persisted
    /// under "LastLoginType".
    /// </summary>
    private int _lastLoginType;
    private LoginTokens _loginTokens = new LoginTokens();

    private TweenAlpha _twaIntro;
    private GameObject _anywhere;
    private GameObject _tapToPlayRoot;
    private GameObject _uidObj;
    private Collider _blockTapToPlay;
    private UISprite _loginTypeFrame;
    private UISprite _loginTypeIcon;
    /// <summary>
    /// Number of clicks on the settings title; the third click opens the log and resets the count
    /// to zero.
    /// </summary>
    private int _press_count;
    private UILabel _uidLabel;
    private Vector3 _tapToPlayPositionActive;
    private Vector3 _tapToPlayPositionDefault;
    /// <summary>
    /// Only OnLocalizeChina switches _tapToPlayPositionActive to this value.
    /// </summary>
    private Vector3 _tapToPlayPositionChina;//因為版面配置是比例式調整，因此在中國版有獨立的位置用來微調。
    private Vector3 _uidLabelPosition;

    private Camera _nguiCamera;
    private GameObject _settingRoot;
    private GameObject _settingBack;
    private GameObject _settingTitle;
    private GameObject _settingButton;
    private GameObject _settingLanPopup;
    private GameObject _settingLanTable;
    private GameObject _buttonLeft;
    private GameObject _buttonRight;

    private GameObject _settingLoginTypePhone;
    private GameObject _settingLoginTypeFacebook;
    private GameObject _settingLoginTypeWeChat;
    private GameObject _settingLoginTypeQQ;
    private GameObject _settingLoginTypeSIWA;

    private UIWidget _widgetContact;
    private Vector3 _settingLanPopupPos;
    private TweenAlpha _twaSettingRoot;
    private UIPanel _panelPlatformsRoot;
    private Collider _colliderPlatforms;
    private Collider _colliderLogout;
    private Collider _colliderLogin;
    private Collider _colliderTypeSlide;
    private Collider _colliderLanPopup;
    private UISprite _spriteLogoutLeft;
    private UISprite _spriteLogin;
    private Collider _blockSetting;
    private SpringPanel _loginTypesSpring;
    private UIGrid _loginTypesGrid;
    private UIGrid _optionsGrid;
    private UIPanel _loginTypesPanel;

    /// <summary>
    /// Local x of the carousel scroll view at creation; SpringToSettingLoginType offsets its
    /// targets from it.
    /// </summary>
    private float _defaultSpringX;
    /// <summary>
    /// Distance band the current drag last crossed, signed by direction: 0 under 50 units, 1 from
    /// 50 to 100, 2 from 100 up. HandleDrag steps the carousel once each time the band changes.
    /// </summary>
    private float _dragPhase = 0;
    /// <summary>
    /// Local x of each grid slot as laid out at creation, indexed by visible slot rather than by
    /// login type.
    /// </summary>
    private float[] _targetXArray;
    /// <summary>
    /// Set while the spring is moving and cleared by OnSpringFinished; an unforced
    /// SpringToSettingLoginType is refused while it is set.
    /// </summary>
    private bool _isSpringing;
    private bool _isDraging;
    /// <summary>
    /// Login type centred in the carousel; the Login and Logout buttons act on it.
    /// </summary>
    private int _focusLoginType = -1;
    /// <summary>
    /// Index of the centred type in _loginTypesList (the full list, hidden entries included). It is
    /// -1 until the first spring.
    /// </summary>
    private int _focusIndex = -1;
    private int _lastFocusIndex = -1;
    private Vector3 _dragStartPoint;

    private List<TweenAlpha> _twaLoginTypeGlow;
    private List<TweenAlpha> _twaLoginTypeShadow;
    private List<TweenScale> _twsLoginTypeScale;
    private Dictionary<int, FenmeRel_NGUI_ColorControl> _dicLoginTypeColor;
    /// <summary>
    /// Carousel order. The grid children, the Object_NN names and every per-index list below must
    /// follow this same order.
    /// </summary>
    private List<int> _loginTypesList = new List<int> {
        DefBasicInfo.LOGIN_KIND_PHONE,
        DefBasicInfo.LOGIN_KIND_FACEBOOK,
        DefBasicInfo.LOGIN_KIND_APPLE,
        DefBasicInfo.LOGIN_KIND_WECHAT,
        DefBasicInfo.LOGIN_KIND_QQ,
        DefBasicInfo.LOGIN_KIND_EXTERNAL_ACC,
    };
    private List<Transform> _loginTypesTransforms;
    /// <summary>
    /// Tap-to-play icon per login type. Types without an entry keep whatever icon was set before.
    /// </summary>
    private Dictionary<int, string> _spriteNameDic = new Dictionary<int, string>()
    {
        {DefBasicInfo.LOGIN_KIND_PHONE, "icon_r_phone"},
        {DefBasicInfo.LOGIN_KIND_FACEBOOK, "icon_r_fb"},
        {DefBasicInfo.LOGIN_KIND_APPLE, "icon_r_apple"},
        {DefBasicInfo.LOGIN_KIND_WECHAT, "icon_r_weixin"},
        {DefBasicInfo.LOGIN_KIND_EXTERNAL_ACC, "icon_r_guest"},
    };

    //language
    private TweenRotation[] _languageTween;
    private UISprite[] _languageHighlight;
    private GameObject[] _languageObjects;
    private GameObject _languageRoot;

    private UISprite _currentLangIcon;
    private UILabel _labelLanguage;
    private bool _isSelectingLanguage;
    /// <summary>
    /// Index into Localization.knownLanguages of the highlighted language cell.
    /// </summary>
    private int _currentLanguage;
    private int _languagesCount;

    private GameObject _termOfServiceRoot;
    private GameObject _agreement;
    private GameObject _privacy;

    private double _lastReportTime = 0;
    /// <summary>
    /// True when the current language is the Traditional Chinese value; it feeds TaiwanMode.
    /// </summary>
    private bool _useTChinese;
    /// <summary>
    /// Set from the country query result; true only for the exact code "TW".
    /// </summary>
    private bool _inTaiwan;
    private bool _remoteChinaModeSwitch;

    //Developer Debug
    private GameObject _debugRoot;
    private GameObject _debugOnOff;
    private GameObject _debugLogout = null;
    private GameObject _debugFBReauth = null;
    private GameObject _debugResetSMS = null;
    private UISprite[] _debugFBAuthButton;
    private Collider _debugColliderGoTaiwan;
    private Collider _debugColliderGoChina;
    private UILabel _debugLabelIsTaiwan;
    private UILabel _debugLabelIsChina;
    private UILabel _debugLabelTokens;
    private bool _debugOnOffSwitch;
    /// <summary>
    /// Set by the debug Taiwan or China buttons so that the next country result also hides the load
    /// page they opened.
    /// </summary>
    private bool _debugCountryQuery;
    /// <summary>
    /// Debug toggle that is passed to GMethod.NeedReauthorize to force the Facebook reauthorization
    /// path.
    /// </summary>
    private bool _testFBReauthorize = false;

    /// <summary>
    /// Sets the prefab path and pixel-perfect mode before the base class builds the panel, and
    /// attaches LoginObs.Instance, whose notifications V_OnNguiBridge filters by SubjectKind.LOGIN.
    /// </summary>
    public cs_ngui_login() : base(false, false, null)
    {
        _prefabName = "login/PanelLogin";
        _pixelPerfect = true;
        attachObesrvCb(LoginObs.Instance);
    }
    /// <summary>
    /// Binds every widget, then restores saved login and language state in a fixed order, registers
    /// the panels, starts the remote queries and plays the intro fade. The intro fade sets
    /// _introBlock, so taps are ignored until NOTIFY_LOGIN_INTRO_GONE.
    /// </summary>
    protected override void V_Create()
    {
        _anywhere = bindGameObject("Anywhere");
        _tapToPlayRoot = bindGameObject("TapToPlay");
        _uidObj = bindGameObject("TapToPlay/Info/UID");
        _blockTapToPlay = bindGameObject("InputBlocker").GetComponent<Collider>();
        _loginTypeFrame = bindSprite("TapToPlay/Info/Type");
        _loginTypeIcon = bindSprite("TapToPlay/Info/Type/Icon");
        _uidLabel = bindLabel("TapToPlay/Info/UID");

        //Active positions in different locale modes.
        _tapToPlayPositionActive = _tapToPlayRoot.transform.localPosition;
        _tapToPlayPositionDefault = _tapToPlayPositionActive;
        _tapToPlayPositionChina = new Vector3(0, 42.0f, 0); //原有位置
        _uidLabelPosition = _uidObj.transform.localPosition;

        // Shows the last account ID saved in PlayerPrefs; with nothing saved the label reads only
        // "My ID: ".
        string lastGID = PlayerPrefs.GetString("LastGID", string.Empty);
        _uidLabel.text = "My ID: " + lastGID;

        UILabel labelVersion = bindLabel("Version");
        labelVersion.text = "version " + GameConfig.VERSION;

        // The NGUI camera is used to turn touch and mouse points into panel-local coordinates when
        // dragging the carousel.
        GameObject root = GameObject.Find("UILayer_Root/UILayer_Camera");
        _nguiCamera = root.GetComponent<Camera>();

        /* Setting */
        _settingRoot = bindGameObject("Setting");
        _settingBack = bindGameObject("Setting/SlicedBlack");
        _settingTitle = bindGameObject("Setting/TitleSetting");
        _settingButton = bindGameObject("SettingButton");
        _settingLanPopup = bindGameObject("Setting/LanguagePopup");
        _settingLanTable = bindGameObject("Setting/LanguagePopup/Content/Table");
        _buttonLeft = bindGameObject("Setting/Platforms/PlatformList/ClickControl/ButtonLeft");
        _buttonRight = bindGameObject("Setting/Platforms/PlatformList/ClickControl/ButtonRight");

        _widgetContact = bindGameObject("Setting/Contact").GetComponent<UIWidget>();
        _twaSettingRoot = bindTweenAlpha("Setting");

        _panelPlatformsRoot = bindGameObject("Setting/Platforms").GetComponent<UIPanel>();
        _colliderPlatforms = bindGameObject("Setting/PlatformsBlocker/Collider").GetComponent<Collider>();
        _colliderLogout = bindGameObject("Setting/Platforms/Options/Logout").GetComponent<Collider>();
        _colliderLogin = bindGameObject("Setting/Platforms/Options/Login").GetComponent<Collider>();
        _colliderTypeSlide = bindGameObject("Setting/Platforms/PlatformList/ScrollView/Collider").GetComponent<Collider>();
        _colliderLanPopup = bindGameObject("Setting/LanguagePopup/Back").GetComponent<Collider>();
        _spriteLogoutLeft = bindSprite("Setting/Platforms/Options/Logout/SpriteLeft");
        _blockSetting = bindGameObject("Setting/InputBlocker/Collider").GetComponent<Collider>();

        _loginTypesSpring = bindGameObject("Setting/Platforms/PlatformList/ScrollView").GetComponent<SpringPanel>();
        _loginTypesGrid = bindGameObject("Setting/Platforms/PlatformList/ScrollView/Grid").GetComponent<UIGrid>();
        _loginTypesPanel = bindGameObject("Setting/Platforms/PlatformList/ScrollView").GetComponent<UIPanel>();
        _optionsGrid = bindGameObject("Setting/Platforms/Options").GetComponent<UIGrid>();




        // Read before any spring runs, so it holds the scroll view's resting x.
        _defaultSpringX = _loginTypesSpring.transform.localPosition.x;

        _dicUITweeners.Add(ActiveUI.Setting, _twaSettingRoot);
        _dicUIPanels.Add(ActiveUI.Setting, _twaSettingRoot.GetComponent<UIPanel>());

        // OnSpringFinished clears _isSpringing, which lets the next unforced carousel move
        // through.
        _loginTypesSpring.onFinished = OnSpringFinished;

        // Each carousel child is named Object_ followed by its two-digit index in _loginTypesList;
        // for example Facebook at index 1 binds Object_01.
        int index_phone = _loginTypesList.IndexOf(DefBasicInfo.LOGIN_KIND_PHONE);
        _settingLoginTypePhone = bindGameObject(string.Format("Setting/Platforms/PlatformList/ScrollView/Grid/Object_{0}", index_phone.ToString("00")));

        int index_fb = _loginTypesList.IndexOf(DefBasicInfo.LOGIN_KIND_FACEBOOK);
        _settingLoginTypeFacebook = bindGameObject(string.Format("Setting/Platforms/PlatformList/ScrollView/Grid/Object_{0}", index_fb.ToString("00")));

        int index_wechat = _loginTypesList.IndexOf(DefBasicInfo.LOGIN_KIND_WECHAT);
        _settingLoginTypeWeChat = bindGameObject(string.Format("Setting/Platforms/PlatformList/ScrollView/Grid/Object_{0}", index_wechat.ToString("00")));

        int index_qq = _loginTypesList.IndexOf(DefBasicInfo.LOGIN_KIND_QQ);
        _settingLoginTypeQQ = bindGameObject(string.Format("Setting/Platforms/PlatformList/ScrollView/Grid/Object_{0}", index_qq.ToString("00")));

        int index_apple = _loginTypesList.IndexOf(DefBasicInfo.LOGIN_KIND_APPLE);
        _settingLoginTypeSIWA = bindGameObject(string.Format("Setting/Platforms/PlatformList/ScrollView/Grid/Object_{0}", index_apple.ToString("00")));
        _settingLanPopupPos = _settingLanPopup.transform.localPosition;
        // GetChildList gives the grid children in grid order, and every list filled below is
        // indexed in parallel with _loginTypesList.
        _loginTypesTransforms = _loginTypesGrid.GetChildList();
        _twaLoginTypeGlow = new List<TweenAlpha>(_loginTypesTransforms.Count);
        _twaLoginTypeShadow = new List<TweenAlpha>(_loginTypesTransforms.Count);
        _twsLoginTypeScale = new List<TweenScale>(_loginTypesTransforms.Count);
        _dicLoginTypeColor = new Dictionary<int, FenmeRel_NGUI_ColorControl>();
        _targetXArray = new float[_loginTypesTransforms.Count];

        // Glow, shadow and scale tweens are rewound and disabled so that nothing looks focused
        // until HighlightSettingLoginType or SpringToSettingLoginType plays them.
        for (int i = 0; i < _loginTypesTransforms.Count; i++)
        {
            _twaLoginTypeGlow.Insert(i, _loginTypesTransforms[i].Find("Glow").GetComponent<TweenAlpha>());
            _twaLoginTypeGlow[i].ResetToBeginning();
            _twaLoginTypeGlow[i].enabled = false;

            _twaLoginTypeShadow.Insert(i, _loginTypesTransforms[i].Find("Shadow").GetComponent<TweenAlpha>());
            _twaLoginTypeShadow[i].ResetToBeginning();
            _twaLoginTypeShadow[i].enabled = false;

            _twsLoginTypeScale.Insert(i, _loginTypesTransforms[i].GetComponentInChildren<TweenScale>());
            _twsLoginTypeScale[i].ResetToBeginning();
            _twsLoginTypeScale[i].enabled = false;

            // Slot positions are captured before UpdateLoginAvailability hides any entries, so
            // they describe the full grid.
            _targetXArray[i] = _loginTypesTransforms[i].localPosition.x;
        }

        // Pairs each login type with the child at the same index, which relies on the grid having
        // at least as many children as _loginTypesList.
        int dicIndex = 0;
        foreach (int loginType in _loginTypesList)
        {
            _dicLoginTypeColor.Add(loginType, _loginTypesTransforms[dicIndex++].GetComponent<FenmeRel_NGUI_ColorControl>());
        }

        _currentLangIcon = bindSprite("Setting/Language/Sprite");
        _languageRoot = bindGameObject("Setting/Language");
        _labelLanguage = bindLabel("Setting/Language/Label");

        _termOfServiceRoot = bindGameObject("TermsOfService");
        _agreement = bindGameObject("TermsOfService/Agreement");
        _privacy = bindGameObject("TermsOfService/Privacy");

        /* Developer Debug */
        bool canDebug = GameConfig.IsFC();
        // The debug panel appears only when GameConfig.IsFC() and the saved "ShowLoginDebug" flag
        // (default from DefNguiLogin) equals 1; the on/off button itself appears whenever IsFC()
        // is true.
        bool debugInMyPocket = PlayerPrefs.GetInt("ShowLoginDebug", DefNguiLogin.INIT_SHOW_LOGIN_DEBUG_INFO ? 1 : 0) == 1 && canDebug;
        _debugOnOffSwitch = debugInMyPocket;
        _debugRoot = bindGameObject("Debug");
        _debugRoot.SetActive(debugInMyPocket);
        _debugLogout = bindGameObject("Debug/DebugLogout");
        _debugFBReauth = bindGameObject("Debug/DebugReauthorize");
        _debugFBAuthButton = _debugFBReauth.GetComponentsInChildren<UISprite>();
        _debugResetSMS = bindGameObject("Debug/DebugRestSMSCount");
        _debugLabelTokens = bindLabel("Debug/DebugTokens");
        _debugLabelIsTaiwan = bindLabel("Debug/DebugCountry/TW");
        _debugLabelIsChina = bindLabel("Debug/DebugCountry/CN");
        _debugOnOff = bindGameObject("DebugOnOff");
        _debugOnOff.SetActive(canDebug);
        // When debug is off, the toggle stays clickable but is drawn with zero alpha.
        if (!debugInMyPocket)
        {
            _debugOnOff.GetComponentInChildren<UIPanel>().alpha = 0f;
        }
        _debugColliderGoTaiwan = _debugLabelIsTaiwan.GetComponent<Collider>();
        _debugColliderGoChina = _debugLabelIsChina.GetComponent<Collider>();

        /* 不論任何語系，先讀玩家有效的狀態，再決定如何顯示，補齊["Language"]鍵值。 */
        LoadLoginTokens();
        SetTapToPlayLoginTypeIcon(_lastLoginType);
        SetupInitialLanguage();
        RebuildLanguagePopup();
        UpdateSettingLoginTypeAccessibility();
        SpringToSettingLoginType(_lastLoginType);
        UpdateLoginAvailability();
        HighlightSettingLoginType(_lastLoginType);
        CloseAllUIByMoveAway();
        BlockAllInput(false);

        // These null entries are added after CloseAllUIByMoveAway, and from then on ShowUI treats
        // LoginType and PhoneNumber as root panels that are driven by notification.
        _dicUIPanels.Add(ActiveUI.LoginType, null);
        _dicUIPanels.Add(ActiveUI.PhoneNumber, null);
        _dicUITweeners.Add(ActiveUI.LoginType, null);
        _dicUITweeners.Add(ActiveUI.PhoneNumber, null);

        // In beta or release the real country lookup starts right away; the debug buttons send
        // their own lookups.
        if (GameConfig.IsBetaOrRelease())
        {
            cs_main.getInstance.getCsWS.StartGetMyCountry(string.Empty);
        }

        cs_main.getInstance.getCsWS.StartGetRemoteConfig();

        setOrder(DefNguiOrder.LOGIN_MENU);
        // Hooking onLocalize means OnLocalize runs on every later language change; the direct call
        // applies it once for the current language. V_Destroy clears the hook.
        Localization.onLocalize = OnLocalize;
        OnLocalize();

        _twaIntro = _panelGameObj.GetComponent<TweenAlpha>();
        _twaIntro.ResetToBeginning();
        _twaIntro.PlayForward();
        _introBlock = true;
        _press_count = 0;
    }

    /// <summary>
    /// Handles login-subject notifications from other panels and from the web service. Other
    /// subject kinds are ignored.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOGIN)
        {
            switch (notify_kind)
            {
                case cs_obs_notify.NOTIFY_LOGIN_ACTION_ROTATION:
                    break;

                // Restores the tap-to-play page only when no other panel is open.
                case cs_obs_notify.NOTIFY_LOGIN_INIT:
                    if (_activeUI == ActiveUI.None)
                    {
                        _tapToPlayRoot.transform.localPosition = _tapToPlayPositionActive;
                    }
                    break;

                // args[0] is the panel to show and args[1] says whether to skip the animation.
                case cs_obs_notify.NOTIFY_LOGIN_CLICK:
                    ActiveUI targetUI = (ActiveUI)args[0];
                    bool immediately = (bool)args[1];
                    ShowUI(targetUI, immediately);
                    break;

                // Drops the stored token for args[0] and, if that type was the last one used,
                // switches to another saved account and persists it. LoginFromSetting then finds
                // no token for the type and starts a fresh login, for example HandleLoginFacebook
                // for Facebook or the PhoneNumber panel for phone.
                case cs_obs_notify.NOTIFY_LOGIN_REPLACE_TOKEN:
                    {
                        int replaceLoginType = (int)args[0];

                        bool hasToken = _loginTokens.ContainsKey(replaceLoginType);
                        if (hasToken)
                        {
                            _loginTokens.Remove(replaceLoginType);
                            GMethod.SavePELMEVOToken(_loginTokens);
                            DebugUpdateTokens();
                        }

                        if (_lastLoginType == replaceLoginType)
                        {
                            FindReplacementType(replaceLoginType);
                            PlayerPrefs.SetInt("LastLoginType", _lastLoginType);
                            PlayerPrefs.SetString("LastAuthCode", _lastPELMEVOToken);
                            PlayerPrefs.Save();
                        }

                        HighlightSettingLoginType(_lastLoginType);
                        LoginFromSetting(replaceLoginType);
                        break;
                    }

                // The comparison is case-sensitive, so only "TW" counts as Taiwan; phone login
                // availability is then recomputed.
                case cs_obs_notify.NOTIFY_LOGIN_COUNTRY_QUERY_RESULT:
                    string iso2 = (string)args[0];
                    _inTaiwan = iso2.Equals("TW");
                    UpdateLoginAvailability();
                    if (_debugCountryQuery)
                    {
                        _debugCountryQuery = false;
                        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    }
                    break;

                // Reply to the server logout started by Logout. On success or error 31 the local
                // token is dropped; the load page is hidden in every case.
                case cs_obs_notify.NOTIFY_LOGIN_LOGOUT_RESULT:
                    bool success = (bool)args[0];
                    int errorCode = (int)args[1];
                    if(success)
                    {
                        HandleLogoutResult();
                    }

                    if(errorCode == 31){
                        //Token Not Found.
                        HandleLogoutResult();
                    }
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    break;

                case cs_obs_notify.NOTIFY_LOGIN_SCREEN_INFO_TAP:
                    HandleTap();
                    break;

                // args[1] is not read here.
                case cs_obs_notify.NOTIFY_LOGIN_REMOTE_CONFIG:
                    _remoteSMSLoginSwitch = (bool)args [0];
                    _remoteChinaModeSwitch = (bool)args [2];
                    UpdateLoginAvailability();
                    break;

                // When no panel is open, every panel is reset to its hidden position. Otherwise
                // the panel that ShowUI moved away from is pushed fully off screen: Setting
                // directly, the others by notification. In both cases input is unblocked, which
                // ends the block that an animated ShowUI set.
                case cs_obs_notify.NOTIFY_LOGIN_GET_FOCUS:
                    if(_activeUI == ActiveUI.None)
                    {
                        CloseAllUIByMoveAway();
                    }
                    else if(_lastActiveUI != ActiveUI.None)
                    {
                        if(_dicUITweeners[_lastActiveUI] != null)
                        {
                            _dicUITweeners[_lastActiveUI].transform.localPosition = _FAR_AWAY;
                        }
                        else
                        {
                            ArrayList froceMove = new ArrayList();
                            froceMove.Add(_lastActiveUI);
                            froceMove.Add(true);
                            LoginSubject.Instance.SubjectNotify(DefNotify.LOGIN_FORCE_ACTIVEUI_POSITION, froceMove);
                        }
                    }
                    BlockAllInput(false);
                    break;

                case cs_obs_notify.NOTIFY_LOGIN_INTRO_GONE:
                    _introBlock = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Routes NGUI clicks and presses to the matching widget; it returns true when the event was
    /// handled and false otherwise.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Taps anywhere on the front page start the login flow once the intro has finished.
            if ((e.fromGameObj).Equals(_anywhere))
            {
                if (!_introBlock)
                {
                    HandleTap();
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_settingBack))
            {
                // While the language popup is open, clicks on the settings backdrop do not close
                // the settings.
                if (!_isSelectingLanguage)
                {
                    EscapeHandle();
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_settingTitle))
            {
                _press_count += 1;
                if (_press_count >= 3)
                {
                    cs_main.getInstance.TryOpenLog();
                    _press_count = 0;
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_settingButton))
            {
                if (!_introBlock)
                {
                    ShowUI(ActiveUI.Setting);
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_languageRoot))
            {
                SwitchLanguagePopup();
                return true;
            }
            else if ((e.fromGameObj).Equals(_buttonLeft))
            {
                HandleClickLeft();
                return true;
            }
            else if ((e.fromGameObj).Equals(_buttonRight))
            {
                HandleClickRight();
                return true;
            }
            else if ((e.fromGameObj).Equals(_colliderLogout.gameObject))
            {
                Logout();
                return true;
            }
            else if ((e.fromGameObj).Equals(_colliderLogin.gameObject))
            {
                LoginFromSetting(_focusLoginType);
                return true;
            }
            else if ((e.fromGameObj).Equals(_colliderLanPopup.gameObject))
            {
                SwitchLanguagePopup();
                return true;
            }
            else if ((e.fromGameObj).Equals(_agreement))
            {
                // Opens the link under the last touch point within the label's text.
                string url = _agreement.GetComponent<UILabel>().GetUrlAtPosition(UICamera.lastWorldPosition);
                cs_main.getInstance.getCsWS.runWebView(url, null);
                return true;
            }
            else if ((e.fromGameObj).Equals(_privacy))
            {
                string url = _privacy.GetComponent<UILabel>().GetUrlAtPosition(UICamera.lastWorldPosition);
                cs_main.getInstance.getCsWS.runWebView(url, null);
                return true;
            }
            else if ((e.fromGameObj).Equals(_debugLogout))
            {
                if (GameConfig.IsFC())
                {
                    cs_main.getInstance.getCsWS.DebugLogoutAllPELMEVOToken();
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_debugFBReauth))
            {
                if (GameConfig.IsFC())
                {
                    _testFBReauthorize = !_testFBReauthorize;
                    for(int i = 0; i < _debugFBAuthButton.Length; i++)
                    {
                        if(_testFBReauthorize)
                        {
                            _debugFBAuthButton[i].color = _colorFB;
                        }
                        else
                        {
                            _debugFBAuthButton[i].color = Color.white;
                        }
                    }
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_debugResetSMS))
            {
                if (GameConfig.IsFC())
                {
                    cs_main.getInstance.getCsWS.SuccessfulSMS = 0;
                    LoginSubject.Instance.SubjectNotify(DefNotify.LOGIN_SMS_RESUME_AVAILABILITY, null);
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_debugColliderGoTaiwan.gameObject))
            {
                // Asks the server to pretend the device is in Taiwan, but only when online and not
                // already in Taiwan; the load page stays up until
                // NOTIFY_LOGIN_COUNTRY_QUERY_RESULT arrives.
                if (GameConfig.IsFC())
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        return true;
                    }
                    bool serverCheck = _inTaiwan;
                    if (!serverCheck)
                    {
                        _debugCountryQuery = true;
                        cs_main.getInstance.getNguiLoadPage.showLoadPage("[DEBUG] 模擬台灣 IP");
                        cs_main.getInstance.getCsWS.StartGetMyCountry(DefConnection.DEBUG_TAIWAN_RESPONSE);
                    }
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_debugColliderGoChina.gameObject))
            {
                if (GameConfig.IsFC())
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        return true;
                    }
                    // The China test query is sent only while the current language is
                    // "Simplified".
                    bool localCheck = Localization.knownLanguages[_currentLanguage] == "Simplified";
                    if (localCheck)
                    {
                        _debugCountryQuery = true;
                        cs_main.getInstance.getNguiLoadPage.showLoadPage("[DEBUG] 模擬大陸 IP");
                        cs_main.getInstance.getCsWS.StartGetMyCountry(DefConnection.DEBUG_CHINA_RESPONSE);
                    }
                }
                return true;
            }
            else if ((e.fromGameObj).Equals(_debugOnOff))
            {
                // Toggles the debug panel and saves the choice to "ShowLoginDebug", so the next
                // V_Create restores it.
                if (GameConfig.IsFC())
                {
                    if (_debugOnOffSwitch)
                    {
                        _debugOnOff.GetComponentInChildren<UIPanel>().alpha = 0f;
                        _debugOnOffSwitch = false;
                        _debugRoot.SetActive(false);
                        PlayerPrefs.SetInt("ShowLoginDebug", 0);
                    }
                    else
                    {
                        _debugOnOff.GetComponentInChildren<UIPanel>().alpha = 1f;
                        _debugOnOffSwitch = true;
                        _debugRoot.SetActive(true);
                        PlayerPrefs.SetInt("ShowLoginDebug", 1);
                    }
                    PlayerPrefs.Save();
                }
                return true;
            }
            else
            {
                // Any other click is checked against the language cells; choosing one closes the
                // popup, applies the language, refreshes which login types are available, and
                // saves the "WebglLoginLanguage" flag.
                for (int i = 0; i < _languagesCount; i++)
                {
                    if ((e.fromGameObj).Equals(_languageObjects[i]))
                    {
                        SwitchLanguagePopup();
                        SelectLanguage(i);
                        UpdateLoginAvailability();
                        PlayerPrefs.SetString("WebglLoginLanguage", "set");
                        PlayerPrefs.Save();
                        return true;
                    }
                }
            }
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            // Press down starts a drag from the pointer's panel-local position and resets the band
            // to 0; release ends it. HandleDrag, called each frame from DoUpdate, does the
            // stepping.
            if ((e.fromGameObj).Equals(_colliderTypeSlide.gameObject))
            {
                bool isPress = (bool)e.value;
                if (!_isDraging && isPress)
                {
                    if (Input.touchCount > 0 || Input.GetMouseButton(0))
                    {
                        Vector3 pressPoint = Input.touchCount > 0 ? (Vector3)Input.touches[0].position : Input.mousePosition;
                        _dragStartPoint = _panelGameObj.transform.InverseTransformPoint(_nguiCamera.ScreenToWorldPoint(pressPoint));
                        _isDraging = true;
                        _dragPhase = 0;
                    }
                }
                else if (_isDraging && !isPress)
                {
                    _isDraging = false;
                }
            }
            else if ((e.fromGameObj).Equals(_widgetContact.gameObject))
            {
                // Acts only on press down. With no login type saved (-1) it opens the fan page;
                // otherwise it sends a report carrying the saved LastACCID.
                if ((bool)e.value)
                {
                    int loginType = _lastLoginType;
                    if (loginType == -1)
                    {
                        GMethod.gotoFanPage();
                    }
                    else
                    {
                        uint gameIdentifier = (uint)PlayerPrefs.GetInt("LastACCID");
                        cs_web_service webService = cs_main.getInstance.getCsWS;
                        webService.UjReportMP(new ArrayList{
                            (int)0,
                            GMethod.getNowUTCTime(),
                            (int)5, 0,
                            gameIdentifier
                        });
                    }
                }
                return true;
            }
        }
        return false;
    }

    protected override void V_Destroy()
    {
        Localization.onLocalize = null;
    }

    /// <summary>
    /// Must be called every frame by the owner; carousel dragging moves only when this runs.
    /// </summary>
    public void DoUpdate()
    {
        HandleDrag();
    }

    /// <summary>
    /// Loads saved tokens and the last-used type and token from PlayerPrefs, then reconciles them.
    /// A last type with no matching token is only logged. When no last type is saved, any leftover
    /// auth code is cleared and saved.
    /// </summary>
    private void LoadLoginTokens()
    {
        _loginTokens = GMethod.LoadPELMEVOToken();
        _lastLoginType = PlayerPrefs.GetInt("LastLoginType", DefBasicInfo.LOGIN_KIND_NONE);
        _lastPELMEVOToken = PlayerPrefs.GetString("LastAuthCode", string.Empty);//default is empty;

        if(_lastLoginType != DefBasicInfo.LOGIN_KIND_NONE)
        {
            if (!_loginTokens.ContainsKey(_lastLoginType))
            {
                Debug.LogError("Login Tokens Dictionary and Last Login Token info does not match.");
            }
        }
        else
        {
            if (!_lastPELMEVOToken.Equals(string.Empty))
            {
                _lastPELMEVOToken = string.Empty;
                PlayerPrefs.SetString("LastAuthCode", string.Empty);
                PlayerPrefs.Save();
            }
        }

        // A lock flag still set to 1 at startup is cleared and saved so it does not carry over.
        int isLocked = PlayerPrefs.GetInt(DefBasicInfo.KEY_LOGIN_INFO_LOCK, 0);
        if(isLocked == 1){
            PlayerPrefs.SetInt(DefBasicInfo.KEY_LOGIN_INFO_LOCK, 0);
            PlayerPrefs.Save();
            Debug.LogError("Dirty DefPlayerPrefs.LOGIN_INFO_LOCK. Unloced now.");
        }

        DebugUpdateTokens();
    }

    /// <summary>
    /// Writes the saved tokens into the debug label, one per line. Each token is cut to its first
    /// 20 characters plus "...", so a 32-character token shows 20 characters and the ellipsis. In
    /// beta or release it returns before touching the label.
    /// </summary>
    private void DebugUpdateTokens()
    {
        if(GameConfig.IsBetaOrRelease()){
            return;
        }

        if(GameConfig.DEBUG){
            Debug.Log("Tokens:");
        }
        
        int i = 0;
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<int, string> pair in _loginTokens)
        {
            string token = pair.Value;
            string shortToken = token.Length > 20 ? token.Substring(0, 20) + "..." : token;
            string output = String.Format("Token: {0} from: {1}", shortToken, GMethod.GetPlatformName(pair.Key));
            sb.Append(output);
            if (GameConfig.DEBUG)
            {
                Debug.Log(output);
            }
            i++;
            // A line break goes between entries but not after the last one.
            if(i < _loginTokens.Count)
            {
                sb.AppendLine();
            }
        }
        _debugLabelTokens.text = sb.ToString();
    }

    /// <summary>
    /// Runs only while the player has never picked a language (the saved value is below 0, default
    /// -1). It then drops the saved "Language" key and picks a language from the system language by
    /// prefix. The checks run in order, and the first match wins: Traditional Chinese, Simplified
    /// Chinese, generic Chinese, and English for anything else.
    /// </summary>
    private void SetupInitialLanguage()
    {
        if (PlayerPrefs.GetInt(DefBasicInfo.KEY_PLAYER_SET_LANGUAGE, -1) < 0)
        {
            PlayerPrefs.DeleteKey("Language");
            string systemLang = Application.systemLanguage.ToString();
            if (systemLang.StartsWith(DefLoginLanguage.SYSTEM_LANG_TRAD_CH, StringComparison.CurrentCultureIgnoreCase))
            {
                Localization.language = DefLoginLanguage.VALUE_LANG_CH;
				_useTChinese = true;
            } 
            else if (systemLang.StartsWith(DefLoginLanguage.SYSTEM_LANG_SIMPLE_CH, StringComparison.CurrentCultureIgnoreCase))
            {
                Localization.language = DefLoginLanguage.VALUE_LANG_SIMPLIFIED;
                _useTChinese = false;
            } 
			else if (systemLang.StartsWith(DefLoginLanguage.SYSTEM_LANG_CH, StringComparison.CurrentCultureIgnoreCase))
			{
				Localization.language = DefLoginLanguage.VALUE_LANG_CH;//台灣
				_useTChinese = true;
			}
			else 
            {
                Localization.language = DefLoginLanguage.VALUE_LANG_ENG;
                _useTChinese = false;
            }
            PlayerPrefs.Save();

        }
    }

    /// <summary>
    /// Creates one popup cell per known language under the table and records its tween, object and
    /// highlight by index. The cell matching the current language becomes _currentLanguage. If the
    /// current language is not among the known ones, _currentLanguage keeps its earlier value and
    /// SelectLanguage switches to that entry. If the prefab fails to load, no cells are built.
    /// </summary>
    private void RebuildLanguagePopup()
    {
        _languagesCount = Localization.knownLanguages.Length;
        _languageObjects = new GameObject[_languagesCount];
        _languageTween = new TweenRotation[_languagesCount];
        _languageHighlight = new UISprite[_languagesCount];

        GameObject objectCellLanguage = ResourcesBundleLoader.Load(string.Format("_prefab/ngui/login/CellLanguage")) as GameObject;
        if (objectCellLanguage != null)
        {
            for (int i = 0; i < _languagesCount; i++)
            {
                GameObject copy = UnityEngine.Object.Instantiate(objectCellLanguage);
                copy.transform.parent = _settingLanTable.transform;
                copy.transform.localScale = Vector3.one;
                copy.transform.Find("Label").GetComponent<UILabel>().text = LANG_NAME[Localization.knownLanguages[i]];
                copy.transform.Find("Sprite").GetComponent<UISprite>().spriteName = FLAG_NAME[Localization.knownLanguages[i]];
                _languageTween[i] = copy.GetComponent<TweenRotation>();
                _languageObjects[i] = copy;
                _languageHighlight[i] = copy.transform.Find("Highlight").GetComponent<UISprite>();
                if (Localization.knownLanguages[i].Equals(Localization.language))
                {
                    _currentLanguage = i;
                    _languageHighlight[i].enabled = true;
                }
                else
                {
                    _languageHighlight[i].enabled = false;
                }
            }
            _settingLanTable.GetComponent<UITable>().Reposition();
            // The popup starts hidden; SwitchLanguagePopup moves it between here and its saved
            // position.
            _settingLanPopup.transform.localPosition = _FAR_AWAY;

            SelectLanguage(_currentLanguage);
        }

    }

    private void DoLanguageAnimation(bool isIn)
    {
        for (int i = 0; i < _languagesCount; i++)
        {
            if (isIn)
            {
                _languageTween[i].PlayForward();
            }
            else
            {
                _languageTween[i].PlayReverse();
            }
        }
    }

    /// <summary>
    /// Applies the language at index. Only a real change sets Localization.language and marks the
    /// language as chosen by the player, which stops SetupInitialLanguage from overriding it next
    /// launch.
    /// </summary>
    private void SelectLanguage(int index)
    {
        string lang = Localization.knownLanguages[index];
        if (!lang.Equals(Localization.language))
        {
            Localization.language = lang;
            PlayerPrefs.SetInt(DefBasicInfo.KEY_PLAYER_SET_LANGUAGE, DefBasicInfo.VALUE_LANGUAGE_SET);
            PlayerPrefs.Save();
        }

        _currentLangIcon.spriteName = FLAG_NAME[lang];
        _labelLanguage.text = LANG_NAME[lang];
        _useTChinese = Localization.language.Equals(DefLoginLanguage.VALUE_LANG_CH);

        // The old highlight is turned off before the new one is turned on, so picking the
        // already-current index leaves it highlighted.
        _languageHighlight[_currentLanguage].enabled = false;
        _languageHighlight[index].enabled = true;
        _currentLanguage = index;

        PlayerPrefs.SetInt("CanChinaLogin", ChinaMode() ? 1 : 0);
    }

    /// <summary>
    /// Runs on every language change. It tells the other login panels through LOGIN_LANGUAGE_CHANGE
    /// and shows the contact widget again; Customize may then hide it.
    /// </summary>
    private void OnLocalize()
    {
        DefBasicInfo.LanguageChanges();

        LoginSubject.Instance.SubjectNotify(DefNotify.LOGIN_LANGUAGE_CHANGE, null);

        _widgetContact.gameObject.SetActive(true);

        if (DefBasicInfo.START_CUSTOMIZE)
        {
            Customize();
        }
    }

    /// <summary>
    /// Hides the contact widget for Simplified Chinese; other languages keep the state OnLocalize
    /// set.
    /// </summary>
    private void Customize()
    {
        switch (Localization.language)
        {
            case DefLoginLanguage.VALUE_LANG_SIMPLIFIED:
                _widgetContact.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Simplified Chinese uses the fixed China position and double scale for tap-to-play. The root
    /// moves only while it is visible, so a hidden page stays at _FAR_AWAY and picks up the new
    /// position the next time it is shown.
    /// </summary>
    private void OnLocalizeChina()
    {
        if (Localization.language == DefLoginLanguage.VALUE_LANG_SIMPLIFIED)
        {
            _tapToPlayPositionActive = _tapToPlayPositionChina;
            _tapToPlayRoot.transform.localScale = Vector3.one * 2;
        }
        else
        {
            _tapToPlayPositionActive = _tapToPlayPositionDefault;
            _tapToPlayRoot.transform.localScale = Vector3.one;
        }

        if(_tapToPlayRoot.transform.localPosition != _FAR_AWAY)
        {
            _tapToPlayRoot.transform.localPosition = _tapToPlayPositionActive;
        }

        _widgetContact.gameObject.SetActive(Localization.language != DefLoginLanguage.VALUE_LANG_SIMPLIFIED);
    }

    /// <summary>
    /// Opens the popup at its saved position or hides it at _FAR_AWAY, then plays the cell
    /// rotations forward when opening and in reverse when closing.
    /// </summary>
    private void SwitchLanguagePopup()
    {
        if (_isSelectingLanguage)
        {
            _settingLanPopup.transform.localPosition = _FAR_AWAY;
        }
        else
        {
            _settingLanPopup.transform.localPosition = _settingLanPopupPos;
        }
        _isSelectingLanguage = !_isSelectingLanguage;

        DoLanguageAnimation(_isSelectingLanguage);
    }

    /// <summary>
    /// Recomputes which login types may be used. It broadcasts [CanSMSLogin, ChinaMode], saves both
    /// flags, shows or hides carousel entries, and re-lays out the grid. It then springs, forced,
    /// either back to the focused type or to the default (NONE) when the focused type was just
    /// hidden.
    /// </summary>
    private void UpdateLoginAvailability()
    {
        ArrayList info = new ArrayList();
        info.Add(CanSMSLogin());
        info.Add(ChinaMode());
        LoginSubject.Instance.SubjectNotify(cs_obs_notify.NOTIFY_LOGIN_LOGINTYPE_AVAILABILITY, info);

        PlayerPrefs.SetInt(DefBasicInfo.KEY_CAN_SMS_LOGIN, CanSMSLogin() ? 1 : 0);
        PlayerPrefs.SetInt("CanChinaLogin", ChinaMode() ? 1 : 0);
        PlayerPrefs.Save();

        _settingLoginTypeFacebook.SetActive(!ChinaMode());
        _settingLoginTypePhone.SetActive(CanSMSLogin());
        // WeChat, QQ and Sign in with Apple entries are hidden by this method whatever the mode.
        _settingLoginTypeWeChat.SetActive(false);
        _settingLoginTypeQQ.SetActive(false);
        _settingLoginTypeSIWA.SetActive(false);
        _loginTypesGrid.Reposition();
        if (!CanSMSLogin() && _focusLoginType == DefBasicInfo.LOGIN_KIND_PHONE)
        {
            SpringToSettingLoginType(DefBasicInfo.LOGIN_KIND_NONE, true);
        }
        else if (ChinaMode() && _focusLoginType == DefBasicInfo.LOGIN_KIND_FACEBOOK)
        {
            SpringToSettingLoginType(DefBasicInfo.LOGIN_KIND_NONE, true);
        }
        else if (!ChinaMode() && (_focusLoginType == DefBasicInfo.LOGIN_KIND_WECHAT || _focusLoginType == DefBasicInfo.LOGIN_KIND_QQ))
        {
            SpringToSettingLoginType(DefBasicInfo.LOGIN_KIND_NONE, true);
        }
        else
        {
            SpringToSettingLoginType(_focusLoginType, true);
        }

        // In IsFC builds the debug labels show each input of TaiwanMode and ChinaMode with green
        // or red markers.
        if (GameConfig.IsFC())
        {
            string greenGo = "[9DE7CA]是[-]";
            string redNo = "[E99E9E]否[-]";
            _debugLabelIsTaiwan.enabled = true;
            _debugLabelIsChina.enabled = true;
            _debugLabelIsTaiwan.text = String.Format("手機登入:{0} 變數: 語系為 {1}, [u]台灣IP: {2}[/u] Remote:{3}", TaiwanMode() ? greenGo : redNo, Localization.language, _inTaiwan, _remoteSMSLoginSwitch ? greenGo : redNo);
            _debugLabelIsChina.text = String.Format("中國模式:{0} 變數: [u]大陸 IP/語系: {1}[/u] 安裝微信: {2} Remote:{3} iOS:{4}", ChinaMode() ? "[9DE7CA]是[-]" : "[E99E9E]否[-]", Localization.knownLanguages[_currentLanguage] == DefLoginLanguage.VALUE_LANG_SIMPLIFIED, WeChatUnity.IsWXAppInstalled() ? greenGo : redNo, _remoteChinaModeSwitch ? greenGo : redNo, Application.platform == RuntimePlatform.IPhonePlayer ? greenGo : redNo);
            _debugColliderGoTaiwan.enabled = true;
            _debugColliderGoChina.enabled = true;
        }
    }

    [Obsolete("暫時無 disable 需求", true)]
    private void UpdateContactUs(int loginType)
    {
        if (loginType == DefBasicInfo.LOGIN_KIND_NONE)
        {
            _widgetContact.alpha = 0.5f;
        }
        else
        {
            _widgetContact.alpha = 1.0f;
        }
    }

    /// <summary>
    /// Moves focus to the nearest visible entry left of _focusIndex and does nothing at the left
    /// end. For example, with focus on index 2 and index 1 hidden, it springs to index 0. With
    /// _focusIndex at -1 it returns at once.
    /// </summary>
    private void HandleClickLeft(bool force = false)
    {
        int i = _focusIndex;
        do
        {
            i--;
            if (i < 0)
            {
                return;
            }
        } while (!_loginTypesTransforms[i].gameObject.activeSelf);

        SpringToSettingLoginType(_loginTypesList[i], force);
    }

    /// <summary>
    /// Mirror of HandleClickLeft toward higher indices; with _focusIndex at -1 it tries index 0
    /// first.
    /// </summary>
    private void HandleClickRight(bool force = false)
    {
        int i = _focusIndex;
        do
        {
            i++;
            if (i >= _loginTypesList.Count)
            {
                return;
            }
        } while (!_loginTypesTransforms[i].gameObject.activeSelf);

        SpringToSettingLoginType(_loginTypesList[i], force);
    }

    /// <summary>
    /// Steps the carousel one entry each time the horizontal drag distance crosses 50 or 100 units,
    /// using _dragPhase to remember the band. Trace for a right drag: at dx 60 the band moves from
    /// 0 to 1 and it steps left; at dx 110 from 1 to 2, another step left; back to dx 70, from 2 to
    /// 1, it steps right; and at dx 20, from 1 to 0, right again. Returning to the start undoes
    /// each step.
    /// </summary>
    private void HandleDrag()
    {
        if (_isDraging)
        {
            if (Input.touchCount > 0 || Input.GetMouseButton(0))
            {
                Vector3 screenPoint = Input.touchCount > 0 ? (Vector3)Input.touches[0].position : Input.mousePosition;
                Vector3 currentPoint = _panelGameObj.transform.InverseTransformPoint(_nguiCamera.ScreenToWorldPoint(screenPoint));

                float dx = currentPoint.x - _dragStartPoint.x;
                float dxAbs = Mathf.Abs(dx);
                float drag = Mathf.Abs(_dragPhase);

                const int preceload = 50;
                const int loginMode = 100;
                // Band 0 (under 50 units) is entered from a higher band, so this step reverses the
                // earlier one.
                if (!Mathf.Approximately(0, drag) && dxAbs < preceload)
                {

                    if (dx > 0)
                    {
                        if (drag > 0.1f)
                        {
                            HandleClickRight(true);
                        }
                        else
                        {
                            HandleClickLeft(true);
                        }
                        _dragPhase = 0;
                    }
                    else
                    {
                        if (drag > 0.1f)
                        {
                            HandleClickLeft(true);
                        }
                        else
                        {
                            HandleClickRight(true);
                        }
                        _dragPhase = -0;
                    }
                }
                else if (!Mathf.Approximately(1, drag) && preceload <= dxAbs && dxAbs < loginMode)
                {
                    if (dx > 0)
                    {
                        if (drag - 1 > 0.1f)
                        {
                            HandleClickRight(true);
                        }
                        else
                        {
                            HandleClickLeft(true);
                        }
                        _dragPhase = 1;
                    }
                    else
                    {
                        if (drag - 1 > 0.1f)
                        {
                            HandleClickLeft(true);
                        }
                        else
                        {
                            HandleClickRight(true);
                        }
                        _dragPhase = -1;
                    }
                }
                else if (!Mathf.Approximately(2, drag) && loginMode <= dxAbs)
                {
                    if (dx > 0)
                    {
                        HandleClickLeft(true);
                        _dragPhase = 2;
                    }
                    else
                    {
                        HandleClickRight(true);
                        _dragPhase = -2;
                    }
                }
            }
            else
            {
                _isDraging = false;
            }
        }
    }

    /// <summary>
    /// Logs out the focused type, which must have a stored token. Facebook is signed out locally
    /// and cleared at once. Every other type needs a connection and a server call whose reply
    /// arrives as NOTIFY_LOGIN_LOGOUT_RESULT; the load page shown here is hidden there.
    /// </summary>
    private void Logout()
    {

        if (!_loginTokens.ContainsKey(_focusLoginType))
        {
            Debug.LogError("Logout from type not logged in: " + _focusLoginType);
            return;
        }

        if(_focusLoginType == DefBasicInfo.LOGIN_KIND_FACEBOOK)
        {
            cs_main.getInstance.getCsGs.logoutFromSocialNetwork(DefBasicInfo.SOCIAL_NETWORK_FACEBOOK);
            HandleLogoutResult();
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            callNoConnectionDialog();
            return;
        }
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);


        cs_main.getInstance.getCsWS.StartLogoutPELMEVOToken(_loginTokens[_focusLoginType]);
    }

    /// <summary>
    /// Removes the focused type's token and saves the rest. It picks another saved account if the
    /// removed one was the last used, persists the new last type and token, refreshes highlight,
    /// buttons, accessibility and icon, and queues a logged-out message.
    /// </summary>
    private void HandleLogoutResult()
    {
        if (!_loginTokens.ContainsKey(_focusLoginType))
        {
            Debug.LogError("HandleLogoutResult login type not found: " + _focusLoginType);
            return;
        }

        _loginTokens.Remove(_focusLoginType);
        GMethod.SavePELMEVOToken(_loginTokens);
        FindReplacementType(_focusLoginType);
        DebugUpdateTokens();
        PlayerPrefs.SetInt("LastLoginType", _lastLoginType);
        PlayerPrefs.SetString("LastAuthCode", _lastPELMEVOToken);
        PlayerPrefs.Save();

        HighlightSettingLoginType(_lastLoginType);
        UpdateLoginOutOptions(_focusLoginType);
        UpdateSettingLoginTypeAccessibility();
        SetTapToPlayLoginTypeIcon(_lastLoginType);

        ArrayList args = new ArrayList();
        args.Add(DefAnimate.TYPE_SMALL);
        args.Add(DefMsgType.LOGGED_OUT);
        args.Add(false);
        cs_main.getInstance.getCsMM.addMessage(cs_message_manager.LAYER_LOGIN_0, args);
    }

    /// <summary>
    /// Only changes the last account when the removed type was the last one used. It then takes the
    /// final pair the token enumeration yields, updating the icon on each pass. With no tokens left
    /// it always resets to NONE and an empty token.
    /// </summary>
    private void FindReplacementType(int currentLoginType)
    {
        if (_loginTokens.Count > 0)
        {
            if (currentLoginType == _lastLoginType)
            {
                foreach (KeyValuePair<int, string> pair in _loginTokens)
                {
                    _lastLoginType = pair.Key;
                    _lastPELMEVOToken = pair.Value;
                    SetTapToPlayLoginTypeIcon(_lastLoginType);
                }
            }
        }
        else
        {
            _lastLoginType = DefBasicInfo.LOGIN_KIND_NONE;
            _lastPELMEVOToken = string.Empty;
        }
    }

    /// <summary>
    /// With no saved tokens, a blocker collider covers the platform list and the panel is drawn at
    /// half alpha; with one or more tokens, it is fully usable.
    /// </summary>
    private void UpdateSettingLoginTypeAccessibility()
    {
        if (_loginTokens.Count == 0)
        {
            _colliderPlatforms.enabled = true;
            _panelPlatformsRoot.alpha = 0.5f;
        }
        else
        {
            _colliderPlatforms.enabled = false;
            _panelPlatformsRoot.alpha = 1.0f;
        }
    }

    /// <summary>
    /// Centres the carousel on loginType. NONE becomes the default type: WeChat in China mode,
    /// otherwise Facebook. The target uses the visible slot: each hidden entry before the type
    /// shifts it one slot left. For example, Facebook (index 1) with phone hidden uses slot 0.
    /// Unforced calls are dropped while a spring is running.
    /// </summary>
    private void SpringToSettingLoginType(int loginType, bool force = false)
    {
        if (_isSpringing && !force)
        {
            Debug.LogWarning("[SpringToSettingLoginType] loginType: " + loginType + " _isSpringing but not forced. abort.");
            return;
        }

        //UI 這裡做好位置準備，但不做高亮。實際登入發生時再高亮。

        if (loginType == DefBasicInfo.LOGIN_KIND_NONE)
        {
            if (ChinaMode())
            {
                loginType = DefBasicInfo.LOGIN_KIND_WECHAT;
            }
            else
            {
                loginType = DefBasicInfo.LOGIN_KIND_FACEBOOK;
            }
        }

        int index = _loginTypesList.IndexOf(loginType);
        if (index < 0)
        {
            Debug.LogError("SpringToSettingLoginType type not in range. loginType: " + loginType);
            return;
        }

        int springIndex = index;
        for (int i = 0; i < index; i++)
        {
            if (!_loginTypesTransforms[i].gameObject.activeSelf)
            {
                springIndex--;
            }
        }

        _focusLoginType = loginType;
        _lastFocusIndex = _focusIndex;
        _focusIndex = index;
        // The scroll view moves opposite to the slot, so slot x and the rest offset are negated.
        float targetX = -1 * (_defaultSpringX + _targetXArray[springIndex]);

        Vector3 targetPosition = new Vector3(targetX, 0, 0);
        _isSpringing = true;
        _loginTypesSpring.target = targetPosition;
        _loginTypesSpring.enabled = true;

        // The previous entry shrinks back only when an earlier focus exists; after a reset
        // _lastFocusIndex is -1 and this is skipped.
        if (_lastFocusIndex >= 0 && _lastFocusIndex < _twaLoginTypeGlow.Count)
        {
            _twsLoginTypeScale[_lastFocusIndex].PlayReverse();
        }
        _twsLoginTypeScale[_focusIndex].PlayForward();

        // The Logout button always follows the newly focused type.
        UpdateLoginOutOptions(loginType);
    }

    private void OnSpringFinished()
    {
        _isSpringing = false;
    }

    /// <summary>
    /// There is no Logout button for the external account or for NONE. For other types it is shown,
    /// and it is clickable only when a non-empty token is stored. The options grid is re-laid out
    /// after each visibility change.
    /// </summary>
    private void UpdateLoginOutOptions(int loginType)
    {
        if (loginType == DefBasicInfo.LOGIN_KIND_EXTERNAL_ACC || loginType == DefBasicInfo.LOGIN_KIND_NONE)
        {
            _colliderLogout.gameObject.SetActive(false);
            _optionsGrid.Reposition();
        }
        else
        {
            _colliderLogout.gameObject.SetActive(true);
            _optionsGrid.Reposition();
            if (_loginTokens.ContainsKey(loginType) && !string.IsNullOrEmpty(_loginTokens[loginType]))
            {
                _spriteLogoutLeft.spriteName = DefLogin.FOCUSED_BUTTON_LEFT;
                _colliderLogout.enabled = true;
            }
            else
            {
                _spriteLogoutLeft.spriteName = DefLogin.DISABLED_BUTTON_LEFT;
                _colliderLogout.enabled = false;
            }
        }
    }

    /// <summary>
    /// Marks every type that has a stored token, not just loginType: logged-in types are white with
    /// glow and shadow faded in, the rest are grey with them faded out.
    /// </summary>
    private void HighlightSettingLoginType(int loginType)
    {
        foreach (KeyValuePair<int, FenmeRel_NGUI_ColorControl> pair in _dicLoginTypeColor)
        {
            if (_loginTokens.ContainsKey(pair.Key))
            {
                pair.Value.color = Color.white;
                _twaLoginTypeGlow[_loginTypesList.IndexOf(pair.Key)].PlayForward();
                _twaLoginTypeShadow[_loginTypesList.IndexOf(pair.Key)].PlayForward();
            }
            else
            {
                pair.Value.color = Color.gray;
                _twaLoginTypeGlow[_loginTypesList.IndexOf(pair.Key)].PlayReverse();
                _twaLoginTypeShadow[_loginTypesList.IndexOf(pair.Key)].PlayReverse();
            }
        }
    }

    /// <summary>
    /// NONE hides the type frame and moves the ID label off screen; any other type shows both. The
    /// icon changes only for types listed in _spriteNameDic.
    /// </summary>
    private void SetTapToPlayLoginTypeIcon(int loginType)
    {
        if (loginType == DefBasicInfo.LOGIN_KIND_NONE)
        {
            _loginTypeFrame.alpha = 0;
            _uidObj.transform.localPosition = _FAR_AWAY;
        }
        else
        {
            _loginTypeFrame.alpha = 1.0f;
            _uidObj.transform.localPosition = _uidLabelPosition;
            if (_spriteNameDic.ContainsKey(loginType))
            {
                _loginTypeIcon.spriteName = _spriteNameDic[loginType];
            }
        }
    }

    /// <summary>
    /// Toggles this screen's blockers and broadcasts the same state so the companion panels block
    /// or unblock with it.
    /// </summary>
    private void BlockAllInput(bool block)
    {
        _blockTapToPlay.enabled = block;
        _blockSetting.enabled = block;
        ArrayList valueArray = new ArrayList();
        valueArray.Add(block);
        LoginSubject.Instance.SubjectNotify(cs_obs_notify.NOTIFY_LOGIN_BLOCK_ALL_INPUT, valueArray);
    }

    /// <summary>
    /// Resets to the front page. Tap-to-play returns, Setting moves away, and both
    /// notification-driven panels are told to move away immediately (true). _activeUI ends at None
    /// without ShowUI, so no escape registration changes.
    /// </summary>
    private void CloseAllUIByMoveAway()
    {
        _tapToPlayRoot.transform.localPosition = _tapToPlayPositionActive;
        _settingRoot.transform.localPosition = _FAR_AWAY;

        ArrayList valueArray = new ArrayList();
        valueArray.Add(ActiveUI.LoginType);
        valueArray.Add(true);

        LoginSubject.Instance.SubjectNotify(cs_obs_notify.NOTIFY_LOGIN_FORCE_ACTIVEUI_POSITION, valueArray);

        ArrayList valueArray2 = new ArrayList();
        valueArray2.Add(ActiveUI.PhoneNumber);
        valueArray2.Add(true);

        LoginSubject.Instance.SubjectNotify(cs_obs_notify.NOTIFY_LOGIN_FORCE_ACTIVEUI_POSITION, valueArray2);

        _activeUI = ActiveUI.None;
    }

    /// <summary>
    /// Front-page tap. It stops at age confirmation or when offline, then hides tap-to-play. With
    /// no saved account it opens the login-type panel; a Facebook account that needs
    /// reauthorization logs in fresh; any other saved account logs in with its stored token.
    /// </summary>
    private void HandleTap()
    {
        bool ConfirmedAge = GMethod.ConfirmAge();

        if (!ConfirmedAge)
        {
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            callNoConnectionDialog();
            return;
        }
        _tapToPlayRoot.transform.localPosition = _FAR_AWAY;

        if (_lastLoginType == DefBasicInfo.LOGIN_KIND_NONE)
        {
            ShowUI(ActiveUI.LoginType);
        }
        else if (_lastLoginType == DefBasicInfo.LOGIN_KIND_FACEBOOK && GMethod.NeedReauthorize(_testFBReauthorize))
        {
            HandleLoginFacebook();
        }
        else
        {
            LoginWithPELMEVOToken(_lastLoginType, _lastPELMEVOToken);
        }
    }

    /// <summary>
    /// Login from the carousel. Without a stored token it starts that platform's fresh login or,
    /// for phone, opens the PhoneNumber panel; QQ has no case here and does nothing. With a token
    /// it logs in directly, except Facebook when reauthorization is needed.
    /// </summary>
    private void LoginFromSetting(int loginType)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            callNoConnectionDialog();
            return;
        }

        if (!_loginTokens.ContainsKey(loginType))
        {
            switch (loginType)
            {
                case DefBasicInfo.LOGIN_KIND_FACEBOOK:
                    HandleLoginFacebook();
                    break;
                case DefBasicInfo.LOGIN_KIND_EXTERNAL_ACC:
                    HandleLoginExternalAcc();
                    break;
                case DefBasicInfo.LOGIN_KIND_PHONE:
                    ShowUI(ActiveUI.PhoneNumber);
                    break;
                case DefBasicInfo.LOGIN_KIND_APPLE:
                    HandleLoginSIWA();
                    break;
                case DefBasicInfo.LOGIN_KIND_WECHAT:
                    HandleLoginWeChat();
                    break;
            }
        }
        else if(loginType == DefBasicInfo.LOGIN_KIND_FACEBOOK && GMethod.NeedReauthorize(_testFBReauthorize))
        {
            HandleLoginFacebook();
        }
        else
        {
            LoginWithPELMEVOToken(loginType, _loginTokens[loginType]);
        }
    }

    /// <summary>
    /// Each handler below raises LoginEvent only when it has subscribers; otherwise the request is
    /// dropped.
    /// </summary>
    private void HandleLoginFacebook()
    {
        ArrayList args = new ArrayList();
        args.Add(DefErrorCode.CODE_FROM_MANUAL_REFRESH);
        if (null != LoginEvent)
        {
            LoginEvent(DefLoginType.FACEBOOK, args, false);
        }
    }

    private void HandleLoginExternalAcc()
    {

        if (null != LoginEvent)
        {
            LoginEvent(DefLoginType.EXTERNAL, null, false);
        }
    }

    private void HandleLoginSIWA()
    {
        ArrayList args = new ArrayList();
        args.Add(DefErrorCode.CODE_FROM_MANUAL_REFRESH);
        if (null != LoginEvent)
        {
            LoginEvent(DefLoginType.SIWA, args, false);
        }
    }

    private void HandleLoginWeChat()
    {
        ArrayList args = new ArrayList();
        args.Add(DefErrorCode.CODE_FROM_MANUAL_REFRESH);
        if (null != LoginEvent)
        {
            LoginEvent(DefLoginType.WECHAT, args, false);
        }
    }

    /// <summary>
    /// The token is passed as args[0] with usePELMEVOToken true.
    /// </summary>
    private void LoginWithPELMEVOToken(int loginType, string pelmevoToken)
    {
        ArrayList args = new ArrayList();
        args.Add(pelmevoToken);
        if (null != LoginEvent)
        {
            LoginEvent(loginType, args, true);
        }
    }

    /// <summary>
    /// Switches the front panel from _activeUI to ui. A root panel in _dicUITweeners is registered
    /// with EscapeManager, then shown directly (Setting) or by LOGIN_SHOW_ACTIVEUI (others). The
    /// old root is hidden the same two ways and unregistered only when the new ui is not itself a
    /// root. For example, Setting to None restores tap-to-play, unregisters, and fades Setting out.
    /// </summary>
    private void ShowUI(ActiveUI ui, bool immediately = false)
    {
        if (_activeUI == ui)
        {
            return;
        }

        bool registered = false;
        if (_dicUITweeners.ContainsKey(ui))
        {
            //this is a root ActiveUI
            EscapeManager.Instance.Register(this);
            registered = true;

            if (_dicUITweeners[ui] == null)
            {
                ArrayList valueArray = new ArrayList();
                valueArray.Add(ui);
                valueArray.Add(immediately);
                valueArray.Add(_activeUI);
                LoginSubject.Instance.SubjectNotify(DefNotify.LOGIN_SHOW_ACTIVEUI, valueArray);
            }
            else
            {
                _dicUITweeners[ui].transform.localPosition = Vector3.zero;
                if (immediately)
                {
                    // Immediate display jumps the panel to the tween's end alpha and stops the
                    // tween.
                    _dicUIPanels[ui].alpha = _dicUITweeners[ui].to;
                    _dicUITweeners[ui].enabled = false;
                }
                else
                {
                    _dicUITweeners[ui].PlayForward();
                    if (ui == ActiveUI.Setting)
                    {
                        // Flips the target's z between 0 and 1 (0 becomes 1, 1 becomes 0) and
                        // re-enables the spring, so the carousel springs again toward the same x
                        // and y while Setting fades in.
                        _loginTypesSpring.target = new Vector3(_loginTypesSpring.target.x, _loginTypesSpring.target.y, (int)(_loginTypesSpring.target.z + 1) % 2);
                        _loginTypesSpring.enabled = true;
                    }
                }
                _tapToPlayRoot.transform.localPosition = _FAR_AWAY;
            }
        }
        else
        {
            _tapToPlayRoot.transform.localPosition = _tapToPlayPositionActive;
        }

        if (_dicUITweeners.ContainsKey(_activeUI))
        {
            //this is a root ActiveUI
            if (!registered)
            {
                EscapeManager.Instance.Unregister(this);
            }

            if (_dicUITweeners[_activeUI] == null)
            {
                ArrayList valueArray = new ArrayList();
                valueArray.Add(_activeUI);
                valueArray.Add(immediately);
                LoginSubject.Instance.SubjectNotify(DefNotify.LOGIN_FORCE_ACTIVEUI_POSITION, valueArray);
            }
            else
            {
                if (immediately)
                {
                    _dicUITweeners[_activeUI].transform.localPosition = _FAR_AWAY;
                    _dicUIPanels[_activeUI].alpha = _dicUITweeners[_activeUI].from;
                    _dicUITweeners[_activeUI].enabled = false;
                }
                else
                {
                    _dicUITweeners[_activeUI].PlayReverse();
                }
            }
        }

        _lastActiveUI = _activeUI;
        _activeUI = ui;

        // Animated changes block input; NOTIFY_LOGIN_GET_FOCUS unblocks it afterwards.
        if (!immediately)
        {
            BlockAllInput(true);
        }
    }

    /// <summary>
    /// Opens settings directly, without ShowUI's escape registration or panel bookkeeping.
    /// </summary>
    private void HandleSettingButton()
    {
        _settingRoot.transform.localPosition = Vector3.zero;
        _twaSettingRoot.PlayForward();
        _activeUI = ActiveUI.Setting;
        BlockAllInput(true);
    }

    private void HandleLoginConsole()
    {
        if (null != LoginEvent)
        {
            LoginEvent(DefLoginType.CONSOLE);
        }
    }

    /// <summary>
    /// As written this returns false, so every China-mode branch takes its non-China path and
    /// TaiwanMode depends only on _inTaiwan and _useTChinese.
    /// </summary>
    private bool ChinaMode()
    {
        return false;
    }

    private bool TaiwanMode()
    {
        return !ChinaMode() && (_inTaiwan || _useTChinese);
    }

    /// <summary>
    /// Phone (SMS) login needs Taiwan mode and the remote switch; for example, Traditional Chinese
    /// outside Taiwan with the switch on allows it.
    /// </summary>
    private bool CanSMSLogin()
    {
        return TaiwanMode() && _remoteSMSLoginSwitch;
    }

    private void callNoConnectionDialog()
    {
        ArrayList argv = new ArrayList();
        argv.Add(DefMessageDialog.MD_CONFIRM_TEXT);
        argv.Add(DefMsgType.NO_CONNECTION);
        argv.Add(false);
        cs_main.getInstance.getCsMM.addMessage(cs_message_manager.LAYER_LOGIN_0, argv, MsgUniqueType.SYSTEM_MESSAGE);
    }

    /// <summary>
    /// Back or escape steps out one level: LoginType returns to the front page, PhoneNumber returns
    /// to LoginType (both by notification), and Setting closes through ShowUI(None).
    /// </summary>
    public override void EscapeHandle()
    {
        switch (_activeUI)
        {
            case ActiveUI.LoginType:
                ArrayList valueArray = new ArrayList();
                valueArray.Add(ActiveUI.None);
                valueArray.Add(false);
                LoginSubject.Instance.SubjectNotify(cs_obs_notify.NOTIFY_LOGIN_SHOW_SETTING_OR_PHONE, valueArray);
                break;
            case ActiveUI.PhoneNumber:
                ArrayList valueArray2 = new ArrayList();
                valueArray2.Add(ActiveUI.LoginType);
                valueArray2.Add(false);
                LoginSubject.Instance.SubjectNotify(cs_obs_notify.NOTIFY_LOGIN_SHOW_SETTING_OR_PHONE, valueArray2);
                break;
            case ActiveUI.Setting:
                ShowUI(ActiveUI.None);
                break;
        }
    }

    /// <summary>
    /// Forgets every account and deletes the login folder, then refreshes the screen.
    /// _focusLoginType is kept, so the carousel springs back to the same type, while the cleared
    /// indices skip the old entry's shrink tween.
    /// </summary>
    public void ClearAllData()
    {
        _lastLoginType = DefBasicInfo.LOGIN_KIND_NONE;
        _lastFocusIndex = -1;
        _focusIndex = -1;
        _loginTokens = new LoginTokens();
        GMethod.DeleteLoginFolder();

        DebugUpdateTokens();

        SetTapToPlayLoginTypeIcon(_lastLoginType);
        HighlightSettingLoginType(_lastLoginType);
        SpringToSettingLoginType(_focusLoginType, true);
        UpdateSettingLoginTypeAccessibility();
        UpdateLoginAvailability();
    }
}
