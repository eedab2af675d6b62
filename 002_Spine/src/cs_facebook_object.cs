/*
 * Wraps the Facebook Unity SDK behind the ISocialPlatform interface: initialisation, read and
 * publish logins, link and photo sharing, app invites and Graph calls. Each SDK call is given one
 * of the Handle* methods as its callback. That method sorts the result into error, cancelled,
 * success or empty, and turns it into log output. For login and the wheel features it also sends
 * subject notifications or calls into cs_main. Init must run first, and the object counts as ready
 * only once the SDK reports itself initialised. LogIn records a reason that loginSuccessEvent
 * later reads to choose between StartLoginWithFacebook and readyRequestFacebookBind.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class cs_facebook_object : ISocialPlatform
{
	/** SocialPlatform **/

	private const int NOTIFY_WHEEL_CARNIVAL_FINISH = 1007;
	private const int NETWORK_ERROR_DIALOG = 1;

	/// <summary>
	/// Set by LogIn and read by loginSuccessEvent; holds a CONNECT_LOGIN_TYPE value cast to int.
	/// </summary>
	private int _reason;
	/// <summary>
	/// Becomes true only in OnInitComplete and is never reset.
	/// </summary>
	private bool _init = false;
	/// <summary>
	/// Read by HandleFeedShare to build the scrape request, so it must be set before a share
	/// completes.
	/// </summary>
	private string _lastFeedShareURL;
	
	public cs_facebook_object() {}

	//is init done
	public bool IsInitDone()
	{
		return _init;
	}

	#region Facebook share link url
	
	//set LastFeedShareURL
	public void SetLastFeedShareURL(string href)
	{
		_lastFeedShareURL = href;
	}

	//open feed
	private void completionHandler(string error, object result)
	{
		if (GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: completionHandler");
		
		if (error != null)
		{
			Debug.LogError(error);
			return;
		}
		else
		{
			if (GameConfig.DEBUG)
				Debug.Log(result);
   		}
	}
	
	// share result callback
	public static void HandleResult(IResult result)
	{
		if (result == null)
		{
			Debug.LogWarning("[FBO HandleResult] Null response");
		}

		// Branch order matters: an error wins over a cancel, and a result with neither counts as
		// success only when RawResult is non-empty.
		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.LogError("[FBO HandleResult] Error response: " + result.Error);
		}
		else if (result.Cancelled)
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleResult] User Cancelled: " + result.RawResult);
		}
		else if (!String.IsNullOrEmpty(result.RawResult))
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleResult] Success response: " + result.RawResult);
		}
		else
		{
			Debug.LogWarning("[FBO HandleResult] Empty response.");
		}
	}
	
	public static void HandleWheelResult(IResult result)
	{
		if (result == null)
		{
			Debug.LogWarning("[FBO HandleWheelResult] Null response");
            DailyLoginSubject.Instance.SubjectNotify(DailyLoginType.NOTIFY_WHEEL_FINISH, null);
		}

		// Every branch except success sends NOTIFY_WHEEL_FINISH with a null payload; a success
		// sends nothing from here.
		if (!String.IsNullOrEmpty(result.Error)) 
		{
			Debug.LogError("[FBO HandleWheelResult] Error response: " + result.Error);
			DailyLoginSubject.Instance.SubjectNotify(DailyLoginType.NOTIFY_WHEEL_FINISH, null);
		} else if (result.Cancelled)  
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleWheelResult] User Cancelled: " + result.RawResult);
			DailyLoginSubject.Instance.SubjectNotify(DailyLoginType.NOTIFY_WHEEL_FINISH, null);
		} else if (!String.IsNullOrEmpty(result.RawResult))
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleWheelResult] Success response: " + result.RawResult);
		} else 
		{
			Debug.LogWarning("[FBO HandleWheelResult] Empty response.");
			DailyLoginSubject.Instance.SubjectNotify(DailyLoginType.NOTIFY_WHEEL_FINISH, null);
        }
	}

	public static void HandleWheelCarnivalResult(IResult result)
	{
		// The payload is a one-element list holding a bool. It is true only for a non-empty raw
		// result with no error and no cancel, and false in every other branch.
		ArrayList _list = new ArrayList();
		if (result == null)
		{
			Debug.LogWarning("[FBO HandleWheelCarnivalResult] Null response");
			_list.Add(false);
            WheelCarnivalSubject.Instance.SubjectNotify(NOTIFY_WHEEL_CARNIVAL_FINISH, _list);
		}

		if (!String.IsNullOrEmpty(result.Error)) 
		{
			Debug.LogError("[FBO HandleWheelCarnivalResult] Error response: " + result.Error);
			_list.Add(false);
			WheelCarnivalSubject.Instance.SubjectNotify(NOTIFY_WHEEL_CARNIVAL_FINISH, _list);
		} else if (result.Cancelled) 
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleWheelCarnivalResult] User Cancelled: " + result.RawResult);
			_list.Add(false);
			WheelCarnivalSubject.Instance.SubjectNotify(NOTIFY_WHEEL_CARNIVAL_FINISH, _list);
		} else if (!String.IsNullOrEmpty(result.RawResult))
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleWheelCarnivalResult] Success response: " + result.RawResult);
			_list.Add(true);
			WheelCarnivalSubject.Instance.SubjectNotify(NOTIFY_WHEEL_CARNIVAL_FINISH, _list);
		} else 
		{
			Debug.LogWarning("[FBO HandleWheelCarnivalResult] Empty response.");
			_list.Add(false);
            WheelCarnivalSubject.Instance.SubjectNotify(NOTIFY_WHEEL_CARNIVAL_FINISH, _list);
        }
	}
	
	// login result callback
	private void HandleLoginResult(IResult result)
	{
		if (result == null)
		{
			Debug.LogError("[FBO HandleLoginResult] Null response");
		}

		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.LogError("[FBO HandleLoginResult] Error response: " + result.Error);
			// Either substring triggers a logout and a fresh read login instead of reporting a
			// failure.
			bool _needReLogin =( 
				result.Error.Contains("User logged in as different Facebook user") ||
				result.Error.Contains("error 304"));
			
			if (_needReLogin) 
			{
				LogOut();
				// This resets _reason to FB_LOGIN, so after the retry loginSuccessEvent takes the
				// login path even if the first attempt was a bind.
				LogIn((int)CONNECT_LOGIN_TYPE.FB_LOGIN);
			}
			else
			{
				// Shows the failure handling first, then tells login listeners the attempt ended,
				// with a null payload.
				loginFailedEvent(result.Error);
				LoginSubject.Instance.SubjectNotify(LoginType.NOTIFY_LOGIN_FINISH, null);
			}
		}
		else if (result.Cancelled) 
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleLoginResult] User Cancelled: " + result.RawResult);
			// Hides the loading page before login listeners are told the attempt ended.
			LoginCancelledEvent();
			LoginSubject.Instance.SubjectNotify(LoginType.NOTIFY_LOGIN_FINISH, null);
		}
		else if (!String.IsNullOrEmpty(result.RawResult))
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandleLoginResult] Success response.");
			// No LoginSubject notification is sent here; loginSuccessEvent continues the flow
			// instead.
			loginSuccessEvent();
		}
		else
		{
			Debug.LogError("[FBO HandleResult] Empty response.");
		}
	}
	
	// permission result callback
	private void HandlePermissionResult(ILoginResult result)
	{
       if (result == null)
		{
			Debug.LogWarning("[FBO HandlePermissionResult] Null response");
		}

		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.LogError("[FBO HandlePermissionResult] Error response: " + result.Error);			
		}
		else if (result.Cancelled)
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandlePermissionResult] User Cancelled: " + result.RawResult);
		}
		else if (!String.IsNullOrEmpty(result.RawResult))
		{
			if (GameConfig.DEBUG)
				Debug.Log("[FBO HandlePermissionResult] Success response.");
          
			// canPublishActions is set inside the loop, so it ends true whenever the token lists
			// at least one permission. It is left unchanged when the list is empty.
			foreach (string perm in AccessToken.CurrentAccessToken.Permissions)
			{
				if (GameConfig.DEBUG)
					Debug.Log("permission : " + perm);

				cs_player_self_data _data = cs_player_self_data.getInstance;
				_data.canPublishActions = true;
			}
		}
		else
		{
			Debug.LogWarning("[FBO HandlePermissionResult] Empty response.");
		}
	}
	
	// From Facebook documentation:
	// Ignore the Cancelled flag here (since its absense would indicate success as well). Users will be able 
	// to see the status of their posts from their Facebook newsfeed. 
	public void HandleFeedShare(IShareResult result)
	{
		// Success is judged only by the absence of an error string; the Cancelled flag is not
		// checked.
		bool _status = string.IsNullOrEmpty(result.Error);
		if (_status)
		{	
			// ask Facebook to scrape the shared url again so the attachment can be found
			string link = string.Format("/?id={0}&scrape=true", _lastFeedShareURL);
			FB.API(link, HttpMethod.POST, HandleScrape);
		}
		else
		{
			Debug.LogError ("HandleFeedShare error : " + result.Error);
		}
	}
	
	public void HandleScrape(IGraphResult result)
	{
	}

	#endregion
	
	#region SocialPlatform interface implement

	//init FB SDK
	public void Init()
	{
		if (GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: init");
		
		// OnInitComplete runs when the SDK finishes initialising. OnHideUnity runs when the SDK
		// hides or shows the game around its own dialogs.
		FB.Init(OnInitComplete, OnHideUnity, null);
		
		// Routes FacebookPlatform's message callbacks to the static handlers in the callback
		// region; being static, they use no state of this instance.
		FacebookPlatform.doMsgProcessCallbackOnSuccess	= FacebookCallbackOnSuccess;
		FacebookPlatform.doMsgProcessCallbackOnCancel	= FacebookCallbackOnCancel;
		FacebookPlatform.doMsgProcessCallbackOnError	= FacebookCallbackOnError;
	}
	
	// Callback after SDK init is done
	private void OnInitComplete()
	{
		if (GameConfig.DEBUG)
			Debug.Log("FB.IsLoggedIn: " + FB.IsLoggedIn + " FB.IsInitialized: " + FB.IsInitialized);

		if (FB.IsInitialized)
		{
			// If the init callback arrives while FB.IsInitialized is false, _init stays false and
			// IsInitDone keeps reporting not ready.
			_init = true;
		}
	}
	
	// Callback when unity is hided for showing another dialog
	private void OnHideUnity(bool isGameShown)
	{
		if (GameConfig.DEBUG)
			Debug.Log("isGameShown: " + isGameShown);
	}
	
	/////////////////////
	// FB operations ////
	/////////////////////
	
	// Login 
	public void LogIn(int reason)
	{
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: Login reason: " + reason);
		
		// Stored before the SDK call so loginSuccessEvent can read it once HandleLoginResult sees
		// a success.
		_reason = reason;
		
		var perms = new List<string>() { "public_profile", "user_friends" };
		// Asks for the public_profile and user_friends read permissions; the outcome arrives in
		// HandleLoginResult.
		FB.LogInWithReadPermissions(perms, HandleLoginResult);
	}
	
	// Logout
	public void LogOut()
	{
		Debug.Log ("cs_facebook_object :: Logout");
		
		// When the SDK is not initialised or no user is logged in, nothing is called, so an early
		// call does nothing.
		if (FB.IsInitialized && FB.IsLoggedIn)
		{
			FB.LogOut();
		}
	}
	
	// LogInWithPublishPermissions
	public void LogInWithPublishPermissions()
	{
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: LogInWithPublishPermissions");
		
		// Requests an empty permission list; HandlePermissionResult then reads whatever
		// permissions the current token holds.
		var perms = new List<string>() {};
		FB.LogInWithPublishPermissions(perms, HandlePermissionResult);
	}
	
	// GetAccessToken
	public string GetAccessToken()
	{
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: getAccessToken");

		// Returns an empty string, not null, when there is no current token.
		string token = string.Empty;
		
		if (AccessToken.CurrentAccessToken != null)
		{
			token = AccessToken.CurrentAccessToken.TokenString;
		}
		
		return token;
	}
	
	// Post image to FB
	public void PostImage(String image_path, String post_message)
	{
		// post_message is not used. Only the file bytes reach FacebookPlatform.SharePhoto, and a
		// missing file logs an error and returns.
		if (!File.Exists(image_path))
		{
			Debug.LogError ("there is no screenshot avaialable at path: " + image_path);
			return;
		}

		byte[] image_data = File.ReadAllBytes(image_path);
		FacebookPlatform.SharePhoto(image_data);
	}
	
	// PostMessage
	public void PostMessage(String post_message)
	{
		Debug.LogWarning ("cs_facebook_object :: postMessage. do nothing.");
	}
	
	// PostMessage
	public void PostMessage(String post_message, String link, String link_name, String link_picture, String caption)
	{
		Debug.LogWarning ("cs_facebook_object :: postMessage. do nothing");
	}
	
	// CreateFeedNoDialog
	public void CreateFeedNoDialog(Dictionary<string, string> parameters)
	{
		// CreateFeedNoDialog and CreateFeedDialog both route here, so both start the same share
		// flow.
		createShareLink(parameters);
	}

	public void createShareLink(Dictionary<string, string> parameters)
	{
		// parameters must contain "link", "caption" and "picture". A missing key throws
		// KeyNotFoundException from the indexer, and a malformed value makes the Uri constructor
		// throw.
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: createShareLink");

		//link 連結整體對話視窗，picture 為圖片縮圖，caption 連結文字
		FB.ShareLink(new Uri(parameters["link"]), parameters["caption"], "超好玩快來玩喔", new Uri(parameters["picture"]), HandleResult);
	}

	// CreateFeed
	public void CreateFeedDialog(Dictionary<string, string> parameters)
	{
		createShareLink(parameters);
	}
	
	// requestMeInfo()
	public void requestMeInfo()
	{
		Debug.LogWarning ("cs_facebook_object :: requestMeInfo. do nothing");
	}
	
	// requestUserInfo
	public void requestUserInfo(string who)
	{
		Debug.LogWarning ("cs_facebook_object :: requestUserInfo. do nothing");
	}

	// Send invitation to FB
	public void SendInvite(List<string> fb_id, string caption)
	{
		if (GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: sendInvite");

		// Passes caption as the message and fb_id as the recipients, with no filters or excluded
		// ids, at most 100 recipients, empty data and a fixed title. The request is sent before
		// fb_id is checked for null.
		FB.AppRequest(caption, fb_id, null, null, 100, string.Empty, "Let's Vegas Slots", HandleResult);

		if (fb_id == null)
			return;

		Dictionary<string, string> query = new Dictionary<string, string> ();
		query.Add ("message", caption);

		String tmp_fb_ids = string.Empty;

		// Joins the ids with commas and no trailing comma: ["11","22","33"] gives "11,22,33".
		for(int i = 0 ; i < fb_id.Count ; i++)
		{
			if (i != 0)
			{
				tmp_fb_ids += ",";
			}
			
			tmp_fb_ids += fb_id[i];
		}
		
		if (string.IsNullOrEmpty(tmp_fb_ids))
				return;

		query.Add ("to", tmp_fb_ids);
	}
	
	// RequestMePermissions 測試FB permission用
	public void RequestMePermissions()
	{
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: requestMePermissions");

		// Graph API call to get your current permissions
        FB.API("me/permissions", HttpMethod.GET, HandleResult);
    }
	#endregion
	
	#region Callback from SDK
	
	// callback after share success
	public static void FacebookCallbackOnSuccess(String[] args)
	{
		if (GameConfig.DEBUG)
			Debug.Log(String.Format("[{0} OnSuccess] Result: {1}", args[0], args[1]));
		
		// args[0] names the operation and args[1] carries its result, so callers must pass at
		// least two elements; the error handler reads both as well.
		if (args[0].Equals("FriendList"))
		{
			Debug.Log("FriendList =");
		}
	}

	// callback after user cancel
	public static void FacebookCallbackOnCancel(String[] args)
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning(String.Format("[{0} OnCancel] ", args[0]));
	}

	// callback after error happen
	public static void FacebookCallbackOnError(String[] args)
	{
		Debug.LogError(String.Format("[{0} OnError] MSG/Code: {1}", args[0], args[1]));
	}
	
	/// write login time to local storage
	void loginSuccessEvent() 
	{
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: loginSuccessEvent");
		
		DateTime currNow = DateTime.UtcNow;

		// Stores the UTC login time as DateTime ticks under "LastFBSDKLoginTime" and saves at
		// once, so the value persists before the flow continues.
		GMethod.PlayerPrefsSetLong("LastFBSDKLoginTime", (long)currNow.Ticks);
		PlayerPrefs.Save ();
	
		// Any reason other than FB_LOGIN or FB_BIND only logs an error and starts no further step.
		switch (_reason)
		{
		case (int)CONNECT_LOGIN_TYPE.FB_LOGIN:
			cs_main.getInstance.getCsWS.StartLoginWithFacebook();
			break;
		case (int)CONNECT_LOGIN_TYPE.FB_BIND:
			cs_main.getInstance.getCsWS.readyRequestFacebookBind();
			break;
		default:
			Debug.LogError("loginSuccessEvent undefined behaviour.");
			break;
		}
		
	}

	void LoginCancelledEvent() 
	{
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: LoginCancelEvent");
		
		cs_main.getInstance.getNguiLoadPage.hideLoadPage ();
	}
	
	/// handle error at login process
	void loginFailedEvent(string error) 
	{
		if (GameConfig.DEBUG)
			Debug.Log ("cs_facebook_object :: loginFailedEvent: " + error);

		string _alertString = string.Empty;

		// Only errors containing "error 2" get a localised message, and the substring also matches
		// codes such as "error 20". Any other error leaves _alertString empty.
		if (error.Contains("error 2"))
		{
			// Both "Chinese" and "Simplified" get the Chinese text; every other language gets the
			// English text.
			if (Localization.language == "Chinese" || Localization.language == "Simplified") // main language not support Trad Chinese.
			{
				_alertString = "請稍候再試或者是前往" + "\n" + "「設定」" + "->" + "「Facebook」，" + "\n" + "確認是否有允許" + "\n" + "Let's vegas slots" + "\n" + "使用您的Fb帳號";
			}
			else
			{
				_alertString = "Be sure to allow Let's vegas slots to access your Facebook information to proceed.";
			}
		}
		
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();

		// There are three outcomes. If a reconnect is needed, a relogin notice showing the retry
		// count appears and the ReConnectToServer coroutine starts. If reconnecting is disabled,
		// the network error dialog shows _alertString. Otherwise no dialog appears and only the
		// loading page is hidden.
		if (cs_main.getInstance.getReConnectData.IsNeedReConnect()) // if network ok, try connect again
		{
            ArrayList _list = new ArrayList();
            _list.Add(0);
            _list.Add((int)WORDCSV.MAIN_RELOGIN_GO);
            _list.Add(true);
            _list.Add(new object[] { cs_main.getInstance.getReConnectData.retryReConnectTimes });
            cs_main.getInstance.getCsMM.addMessage((int)DialogName.NotificationDlg, _list, MsgUniqueType.NORMAL); //"retry connect to server" alert
            
            cs_main.getInstance.MainStartCoroutine("ReConnectToServer");
		}
		else if (cs_main.getInstance.getReConnectData.isEnableReConnect == false) // ReConnect 沒有打開時才出現“連線不穩定”的警告。
		{
            ArrayList _list = new ArrayList();
            _list.Add(0);
            _list.Add((int)WORDCSV.LOBBY_CLIENT_ERRORMSG_NETWORKERROR);
            _list.Add(true);
            _list.Add(new object[] { _alertString });
            cs_main.getInstance.getCsMM.addMessage(NETWORK_ERROR_DIALOG, _list, MsgUniqueType.NORMAL); //"network error" alert
		}
	}
	
	#endregion
}
