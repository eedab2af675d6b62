/*
 * Unity component that runs the login scene. Awake creates the cs_main singleton and the login
 * menu, and registers this component as the current process and as its own singleton. FixedUpdate
 * waits delayTick fixed steps after the menu picks a login type, then starts the matching login
 * path. When the server connection succeeds, it sends the login request and loads the lobby scene
 * through the XML loader.
 */
using UnityEngine;

public class cs_login_main : cs_proc_base {
	private const int delayTick = 25;

	private cs_ngui_login_menu _cs_ngui_login_menu;

	public cs_ngui_login_menu getNguiLoginMenu {
		get { return _cs_ngui_login_menu; }
	}

	public static cs_login_main getInstance {
		get {
			// Outside debug builds this returns null silently when no instance exists.
			if (_instance == null && GameConfig.DEBUG) {
				Debug.LogError("cs_login_main instance == null");
			}
			return _instance;
		}
	}

	void Awake() {
		// Must come first, because the lines after it use cs_main.getInstance.
		cs_main.Create();
		_cs_ngui_login_menu = new cs_ngui_login_menu();
		_cs_ngui_login_menu.create(DefNguiNameID.LOGIN_MENU, true);
		cs_main.getInstance.getPM.objProcNow = this;
		_instance = gameObject.GetComponent<cs_login_main>();
	}

	void Start() {
		// A stored 0 mutes audio; a missing key gives -1 and leaves sound on.
		if (PlayerPrefs.GetInt("Sound", -1) == 0) {
			cs_main.getInstance.getCsAudioM.off();
		}

		string bundleVersion = PlayerPrefs.GetString("BundleUnityVersion", "none");
		// Clears cached bundles when no version is stored or the stored one differs, then records
		// the current version so the clear runs only once.
		if (bundleVersion.Equals("none") || !bundleVersion.Equals(GameConfig.BUNDLE_UNITY_VERSION)) {
			GMethod.clearBundle();
			PlayerPrefs.SetString("BundleUnityVersion", GameConfig.BUNDLE_UNITY_VERSION);
		}
	}

	void OnEnable() {
		cs_main.getInstance.getCsAudioM.playBGMusic(1);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	void FixedUpdate() {
		// Example: with delayTick 25 and Unity's default 0.02 s fixed step, the login starts about
		// 0.5 s after the type is set. Type 0 is social network, 1 is console and 2 is external.
		// Any other value resets without a login.
		if (_cs_ngui_login_menu.current_login_type != -1 && _cs_ngui_login_menu.login_delay_frame < delayTick) {
			_cs_ngui_login_menu.login_delay_frame++;
			if (_cs_ngui_login_menu.login_delay_frame >= delayTick) {
				switch (_cs_ngui_login_menu.current_login_type) {
				case 0:
					cs_main.getInstance.getCsGs.loginFromSocialNetwork();
					break;
				case 1:
					cs_main.getInstance.getCsWS.getConsoleLoginInfo();
					break;
				case 2:
					cs_main.getInstance.getCsWS.getExternalLoginInfo();
					break;
				}
				// Resetting to -1 makes each selection trigger exactly one login call.
				_cs_ngui_login_menu.login_delay_frame = 0;
				_cs_ngui_login_menu.current_login_type = -1;
			}
		}
	}

	void OnDestroy() {
		_cs_ngui_login_menu.destroy();
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();
		_instance = null;
		if (GameConfig.DEBUG) {
			Debug.Log("login was destroyed");
		}
	}

	public override void onSvrConnectSuccess() {
		if (GameConfig.DEBUG) {
			Debug.Log("Connect: LOGIN OK (TO GO LOOBY)");
		}
		// Sets the table's game id to 0 before sending the login, then loads _Lobby.
		cs_player_self_data.getInstance.table_Info.game_id = 0;
		cs_net_sender.getInstance.sendLogin();
		cs_main.getInstance.getPM.next_scene = "_Lobby";
		cs_main.getInstance.getPM.runScene("loadSceneWithXML");
	}

	public override void onSvrConnectClose(bool is_client_drive) {
		// A dropped connection only hides the load page; nothing here retries.
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();
	}

	private static cs_login_main _instance = null;
}
