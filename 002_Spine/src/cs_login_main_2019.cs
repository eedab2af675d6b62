/*
 * Drives the login procedure. Awake creates the login, logo, login-type, phone-login and
 * age-confirm windows, hooks the three login-capable ones to one handler, and registers this
 * object as the current procedure and singleton. LoginEventHandler turns a window's request into
 * the matching service call, recording the login for reconnects on every path except console and
 * the phone query and SMS-code requests. On a successful server connection it sends the login,
 * marks the player as in the lobby and switches to the lobby scene. V_Destroy tears the windows
 * down and clears the singleton.
 */
using UnityEngine;
using System.Collections;
using Firebase.Analytics;

public class cs_login_main_2019 : cs_proc_base
{
    delegate void Login();

	// 宣告視窗
	private cs_ngui_login		_cs_ngui_login		= null;
	private cs_ngui_logo_menu	_cs_ngui_logo_menu	= null;
	private cs_ngui_login_type	_cs_ngui_login_type	= null;
    private cs_ngui_phone_login _cs_ngui_phone_login = null;
    private cs_ngui_age_confirm _cs_ngui_age_confirm = null;

    //防沉迷年齡確認
    private cs_ngui_fang_chen_mi _cs_ngui_fang_chen_mi = null;

    /////////////////////////////////////////////////////////////////////////
    public cs_ngui_login getNguiLogin {
        get { return _cs_ngui_login; }
    }

    /////////////////////////////////////////////////////////////////////////
    public cs_ngui_age_confirm getNguiAgeConfirm {
        get { return _cs_ngui_age_confirm; }
    }

    /////////////////////////////////////////////////////////////////////////
    public cs_ngui_fang_chen_mi getNguiFangChenMi {
        get { return _cs_ngui_fang_chen_mi; }
    }

	/////////////////////////////////////////////////////////////////////////
	// instance
	private static cs_login_main_2019 _instance = null;

	/////////////////////////////////////////////////////////////////////////
	// 
	public static cs_login_main_2019 getInstance
	{
		get
		{
			// Only debug builds log the missing instance; either way callers get null before Awake
			// or after V_Destroy.
			if(_instance == null && GameConfig.DEBUG == true) Debug.LogError("cs_login_main_2019 == null");

			return _instance;
		}
	}

	/////////////////////////////////////////////////////////////////////////
	// 
	void Awake()
	{
        NotifyAppLink();
		
		// cs_main must exist before the procedure registration below, which goes through
		// cs_main.getInstance.
		cs_main.Create();

        _cs_ngui_login = new cs_ngui_login();
        _cs_ngui_login.create(DefNguiNameID.LOGIN, true);
        // The login, login-type and phone-login windows all raise LoginEvent into this one
        // handler, so each must pass args in the layout the handler expects for its login type.
        _cs_ngui_login.LoginEvent += LoginEventHandler;

        _cs_ngui_logo_menu = new cs_ngui_logo_menu(1.0f, false);
        _cs_ngui_logo_menu.create(DefNguiNameID.LOGO, true);

        _cs_ngui_login_type = new cs_ngui_login_type(false);
        _cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);
        _cs_ngui_login_type.LoginEvent += LoginEventHandler;

        _cs_ngui_phone_login = new cs_ngui_phone_login(false);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
        _cs_ngui_phone_login.LoginEvent += LoginEventHandler;

        //【防沉迷】年份選擇(暫時)
        System.Collections.ArrayList argsList = new System.Collections.ArrayList();
        argsList.Add(2);
        argsList.Add(Localization.Get("4", true));
        _cs_ngui_age_confirm = new cs_ngui_age_confirm();
        _cs_ngui_age_confirm.create(DefNguiNameID.AGE_CONFIRM, true);

        cs_main.getInstance.getPM.objProcNow = this;

		// The singleton is set last, so getInstance stays null until every window above has been
		// created.
		_instance = this;
	}

	/// <summary>
	/// Start is called on the frame when a script is enabled just before
	/// any of the Update methods is called the first time.
	/// U3D第一次執行的function，
	/// 傳送true表示 這個function內有不但要繪製還要載入POST的增加執行時間的動作，
	/// 必須等待此個callback或將此procedure loading執行緒化
	/// </summary>
	protected override void V_Start()
	{
        // The default -1 means a missing key leaves audio on; only a stored 0 turns it off.
        if (PlayerPrefs.GetInt("Sound", -1) == 0)
        {
            cs_main.getInstance.getCsAudioM.off();
        }

        if(PlayerPrefs.GetInt("PushReceive", -1) == 0)
        {
        }

        //[暫時在此架構之下，替換自動下載的url，直接在新bundle存入，等待另一個系統架構重構後，在將此段取消]
        string bundle_version = PlayerPrefs.GetString("BundleUnityVersion", "none");
        // A missing key reads as "none", so the first run and any change of
        // GameConfig.BUNDLE_UNITY_VERSION both store and save the current value.
        if (bundle_version.Equals("none") || (bundle_version.Equals(GameConfig.BUNDLE_UNITY_VERSION) == false))
        {
            PlayerPrefs.SetString("BundleUnityVersion", GameConfig.BUNDLE_UNITY_VERSION);
            PlayerPrefs.Save();
        }
	}

    /// <summary>
    ///  [暫時以Login為主，等待其他procedure 架構完整後，可放寬此限制]
    ///  播放符合遊戲類型的背景音樂
    /// </summary>
    void OnEnable()
    {
        // Background music index 1 starts each time this component is enabled.
        cs_main.getInstance.getCsAudioM.playBGMusic(1);
    }

    //-------------------------------------------------------------------------
    // Update per frame
    void Update()
    {
        // Escape quits the app only while EscapeManager reports no registration; otherwise the key
        // is left alone here.
        if(Input.GetKeyDown(KeyCode.Escape)&& EscapeManager.Instance.IsExistenceRegister() == false)
        {
            //當除沒有訊息視窗，或未來可能出現其他狀況(..etc)的情況次可強制關閉遊戲
            Application.Quit();
        }

        if (Input.GetKeyDown(KeyCode.F8))
        {
        }

        // The login window gets its per-frame update from here, but only once its create has
        // finished.
        if (_cs_ngui_login != null && _cs_ngui_login.createFinished == true)
        {
            _cs_ngui_login.DoUpdate();
        }
    }

	/// <summary>
	/// V_Destroy() 此為procedure回收之前的動作，此處理為procedure 轉換時
	/// 先將目前的procedure 回收後，再由procedureManager 產生新的procedure
	/// </summary>
	protected override void V_Destroy()
	{
        // All five windows made in Awake are destroyed directly; _cs_ngui_fang_chen_mi may be null
        // and is checked first.
        _cs_ngui_login.destroy();
        _cs_ngui_logo_menu.destroy();
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();
        _cs_ngui_age_confirm.destroy();

        if (_cs_ngui_fang_chen_mi != null)
        {
            _cs_ngui_fang_chen_mi.destroy();
        }

		// Hides any load page left up by a login attempt before the next procedure starts.
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();

		_instance = null;

        if (GameConfig.DEBUG == true)Debug.Log("login was destroyed"); 
	}

	/// <summary>
	/// open hint message..
	/// </summary>
	protected override void OpenHint()
	{
	}

	/// <summary>
	/// call by server.
	/// send from net_event.
	/// </summary>
    public override void onSvrConnectSuccess()
	{
        if (GameConfig.DEBUG == true)Debug.Log("Connect: LOGIN OK (TO GO LOOBY)");

        cs_player_self_data cs_self_data = cs_player_self_data.getInstance;

        // Game id 0 marks the player as in the lobby before the login request is sent.
        cs_self_data.table_Info.game_id = 0;//設定該玩家為大廳狀態

		// after hit the login, we got the system table & pic.
		cs_net_sender.getInstance.sendLogin();

        // The lobby target is stored first, then the loadSceneWithXML scene is run.
        cs_main.getInstance.getPM.next_scene = "_Lobby";
        cs_main.getInstance.getPM.runScene("loadSceneWithXML");

        // The Firebase login event is logged only once Firebase is initialized, with the sign-up
        // method set to the platform name of the player's WebType.
        if(cs_main.getInstance.FirebaseInitialized)
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin, FirebaseAnalytics.ParameterSignUpMethod, GMethod.GetPlatformName(cs_self_data.WebType) );
	}

    public override void onSvrConnectClose(bool is_client_drive)
    {
        // A closed connection only hides the load page the login handler showed; no retry happens
        // here.
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
    }

	/// <summary>
	/// With usePELMEVOToken, args[0] must be the token string whatever the login type; otherwise the
	/// layout of args depends on loginType.
	/// </summary>
	private void LoginEventHandler(int loginType, System.Collections.ArrayList args, bool usePELMEVOToken)
    {
        if (usePELMEVOToken)
        {
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
            cs_main.getInstance.getReConnectData.recordLoginBySelf(loginType, true);
            // A non-string args[0] throws InvalidCastException here.
            string PELMEVO = (string) args[0];
            cs_main.getInstance.getCsWS.StartLoginWithPELMEVOToken(loginType, PELMEVO);
        }
        else
        {
            switch (loginType)
            {
                case ((int)LoginType.Facebook):
                    {
                        // args[0] must be a boxed int; Facebook, Google Plus and LINE share this
                        // shape and differ only in the LoginType they pass.
                        int pos = (int)args[0];
                        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                        cs_main.getInstance.getReConnectData.recordLoginBySelf((int)LoginType.Facebook, true);
                        cs_main.getInstance.getCsGs.loginFromSocialNetwork((int)LoginType.Facebook, pos);
                    }
                    break;
                // Console login reads no args and skips the load page and reconnect record, which
                // is why LoginWithConsole can pass null.
                case ((int)LoginType.Console):
                    {
                        cs_main.getInstance.getCsWS.LoginWithConsole();
                    }
                    break;
                case ((int)LoginType.QuickPlay):
                    {
                        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                        cs_main.getInstance.getReConnectData.recordLoginBySelf((int)LoginType.QuickPlay, true);
                        cs_main.getInstance.getCsWS.QuickPlay();
                    }
                    break;
                case ((int)LoginType.PhoneLogin):
                    {
                        // Phone steps put a PhoneInputVerfyFunctionality in args[0] and the phone
                        // number in args[1]; only the final SMS login records the login for
                        // reconnect.
                        cs_ngui_phone_login.PhoneInputVerfyFunctionality loginFunctity = (cs_ngui_phone_login.PhoneInputVerfyFunctionality) args[0];
                        if (loginFunctity.Equals (cs_ngui_phone_login.PhoneInputVerfyFunctionality.QueryPhoneNumber))
                        {
                            string phoneNum = (string) args[1];
                            cs_main.getInstance.getCsWS.StartQueryPhoneNumber(phoneNum);
                        }
                        else if (loginFunctity == cs_ngui_phone_login.PhoneInputVerfyFunctionality.GetSMSCode)
                        {
                            string phoneNum = (string) args[1];
                            cs_main.getInstance.getCsWS.StartGetSMSCode(phoneNum);
                        }
                        else if (loginFunctity == cs_ngui_phone_login.PhoneInputVerfyFunctionality.LoginWithSMSCode)
                        {
                            cs_main.getInstance.getReConnectData.recordLoginBySelf((int)LoginType.PhoneLogin, true);
                            string phoneNum = (string) args[1];
                            string smsCode = (string) args[2];
                            // args[3] holds the quick-play key, which goes first to
                            // StartLoginWithSMSCode, so the args order differs from the call's
                            // order.
                            string quickPlayKey = (string) args[3];
                            cs_main.getInstance.getCsWS.StartLoginWithSMSCode(quickPlayKey, phoneNum, smsCode);
                        }
                        else 
                        {
                            // Any other phone step returns without a service call.
                            return;
                        }
                    }
                    break;
                case ((int)LoginType.GooglePlus):
                    {
                        int pos = (int)args[0];
                        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                        cs_main.getInstance.getReConnectData.recordLoginBySelf((int)LoginType.GooglePlus, true);
                        cs_main.getInstance.getCsGs.loginFromSocialNetwork((int)LoginType.GooglePlus, pos);
                    }
                    break;
                case ((int)LoginType.LINEPlus):
                    {
                        int pos = (int)args[0];
                        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                        cs_main.getInstance.getReConnectData.recordLoginBySelf((int)LoginType.LINEPlus, true);
                        cs_main.getInstance.getCsGs.loginFromSocialNetwork((int)LoginType.LINEPlus, pos);
                    }
                    break;
                // Unknown login types are ignored without feedback.
                default:
                    break;
            }
        }
    }

    public void LoginWithConsole()
    {
        LoginEventHandler((int)LoginType.Console, null, false);
    }

    void NotifyAppLink()
    {
        // The JNI call is made only on Android; other platforms return at once.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        AndroidJavaClass appLinkClass = new AndroidJavaClass("com.telveza.activity.AppLink");
        if (appLinkClass != null)
        {
            // Sets a static boolean field on the Java class through JNI to flag that the main
            // activity was created.
            appLinkClass.SetStatic<bool>("MainActivityCreated", true);
        }
    }
}
