using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The web service component on the web_service object.
/// Account service: GameConfig.OUTSIDE_PATH formatted with k = command (DefLoginProtocolSend),
/// p = JSON parameters, v = version and d = device type; the JSON reply carries replyID = k + 1
/// (DefLoginProtocolRecv), result (0 = success, otherwise an error code) and the fields of the
/// command. A login reply gives host, port, web_type, uid, token and patch_url; the patch URL goes
/// to the player data and the asset bundle manager, and the game server connection is opened
/// through cs_net_sender. Results reach the login windows through LoginSubject.
/// Web content: images and pages under GameConfig.WEB_SERVICE_PATH_ROOT, shown in UITextures, a
/// web view panel, and the player's reports.
/// </summary>
public class cs_web_service : MonoBehaviour
{
    /// <summary>
    /// Error code of a token the account service does not know.
    /// </summary>
    public const int RESULT_TOKEN_NOT_FOUND = 31;
    public const int PROFILE_IMAGE_CACHE_SIZE = 100;

    private int _successfulSMS = 0;
    private readonly Dictionary<string, Texture2D> _imageCache = new Dictionary<string, Texture2D>();
    private readonly List<string> _profileImageOrder = new List<string>();
    private readonly Dictionary<string, Texture2D> _profileImages = new Dictionary<string, Texture2D>();
    private cs_ngui_webview _webView = null;
    private Action _webViewClosed = null;

    /// <summary>
    /// SMS codes sent successfully in this session.
    /// </summary>
    public int SuccessfulSMS
    {
        get { return _successfulSMS; }
        set { _successfulSMS = value; }
    }

    #region account service
    /// <summary>
    /// Sends command k with the parameters and hands the reply to onReply: null when the request
    /// failed or the reply is not k + 1.
    /// </summary>
    private IEnumerator Request(int k, Dictionary<string, object> p, Action<JsonData> onReply)
    {
        string json = JsonMapper.ToJson(p);
        string url = string.Format(GameConfig.OUTSIDE_PATH, k, Uri.EscapeDataString(json), GameConfig.VERSION_TO_INT, cs_net_sender.getLoginDeviceType());
        JsonData reply = null;
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.Send();
            while (!www.isDone)
            {
                yield return null;
            }

            if (www.isError || www.responseCode >= 400)
            {
                Debug.LogWarning(string.Format("[cs_web_service] k={0} failed, error: {1}, response code: {2}", k, www.error, www.responseCode));
            }
            else
            {
                try
                {
                    reply = JsonMapper.ToObject(www.downloadHandler.text);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(string.Format("[cs_web_service] k={0} bad reply: {1}", k, e.Message));
                }
                if (reply != null && GetInt(reply, "replyID") != k + 1)
                {
                    Debug.LogWarning(string.Format("[cs_web_service] k={0} got replyID {1}", k, GetInt(reply, "replyID")));
                    reply = null;
                }
            }
        }
        if (GameConfig.DEBUG) Debug.Log(string.Format("[cs_web_service] k={0} p={1} reply={2}", k, json, reply == null ? "null" : reply.ToJson()));
        onReply(reply);
    }

    private static bool Has(JsonData d, string key)
    {
        return d != null && d.IsObject && d.ContainsKey(key) && d[key] != null;
    }

    private static string GetString(JsonData d, string key)
    {
        return Has(d, key) ? d[key].ToString() : string.Empty;
    }

    private static int GetInt(JsonData d, string key)
    {
        if (!Has(d, key)) return 0;
        JsonData v = d[key];
        if (v.IsInt) return (int)v;
        if (v.IsLong) return (int)(long)v;
        int n;
        int.TryParse(v.ToString(), out n);
        return n;
    }

    private static bool GetBool(JsonData d, string key)
    {
        if (!Has(d, key)) return false;
        JsonData v = d[key];
        if (v.IsBoolean) return (bool)v;
        if (v.IsString) return v.ToString().Equals("true", StringComparison.OrdinalIgnoreCase) || v.ToString() == "1";
        return GetInt(d, key) != 0;
    }

    /// <summary>
    /// A reply counts as successful when it arrived and its result is 0.
    /// </summary>
    private static bool IsSuccess(JsonData reply)
    {
        return reply != null && GetInt(reply, "result") == 0;
    }

    /// <summary>
    /// Result code of a failed reply; -1 when no reply arrived.
    /// </summary>
    private static int ResultOf(JsonData reply)
    {
        return reply == null ? -1 : GetInt(reply, "result");
    }

    private static Dictionary<string, object> Params()
    {
        return new Dictionary<string, object>();
    }

    private void NotifyLogin(int kind, ArrayList args)
    {
        LoginSubject.Instance.SubjectNotify(kind, args);
    }

    /// <summary>
    /// A failed login or account request: the load page goes away and the login windows get the
    /// command and the error code.
    /// </summary>
    private void OnAccountFailed(int k, JsonData reply)
    {
        Debug.LogWarning(string.Format("[cs_web_service] k={0} result {1} {2}", k, ResultOf(reply), GetString(reply, "message")));
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        NotifyLogin(LoginSubject.NotifyKind_LoginError, new ArrayList { k, ResultOf(reply) });
    }

    /// <summary>
    /// A successful login: keeps the patch URL and the token, then opens the game server
    /// connection with the token (web type 1 logs in with its UID instead).
    /// </summary>
    private void OnLoginReply(int k, JsonData reply)
    {
        if (!IsSuccess(reply))
        {
            OnAccountFailed(k, reply);
            return;
        }

        string patchUrl = GetString(reply, "patch_url");
        string token = GetString(reply, "token");
        string uid = GetString(reply, "uid");
        int webType = GetInt(reply, "web_type");
        setPatchUrl(patchUrl);

        cs_player_self_data self = cs_player_self_data.getInstance;
        self.WebType = webType;
        self.LastPELMEVOToken = token;

        if (webType == DefLoginType.LOGIN_WEB_TYPE_CONSOLE)
        {
            cs_net_sender.getInstance.connectToServer(GetString(reply, "host"), GetInt(reply, "port"), webType, uid, token);
        }
        else
        {
            cs_net_sender.getInstance.connectToServerByPELMEVOToken(GetString(reply, "host"), GetInt(reply, "port"), token, webType);
        }
    }

    private void setPatchUrl(string patchUrl)
    {
        if (string.IsNullOrEmpty(patchUrl)) return;
        cs_player_self_data.getInstance.PatchURL = patchUrl;
        cs_main.getInstance.getCsAM.setPatchUrl(patchUrl);
    }

    /// <summary>
    /// Guest login: the device key kept in PlayerPrefs (qpKey) logs in; a device without one asks
    /// the service for it first.
    /// </summary>
    public void QuickPlay()
    {
        string key = PlayerPrefs.GetString(DefPlayerPrefs.QP_KEY, string.Empty);
        if (string.IsNullOrEmpty(key))
        {
            AskDeviceTryPlayKey(LoginType.QuickPlay, LoginUseDeviceTryPlayKey);
        }
        else
        {
            LoginUseDeviceTryPlayKey(key);
        }
    }

    private void AskDeviceTryPlayKey(int type, Action<string> onKey)
    {
        Dictionary<string, object> p = Params();
        p["device_id"] = SystemInfo.deviceUniqueIdentifier;
        p["type"] = type;
        StartCoroutine(Request(DefLoginProtocolSend.AskDeviceTryPlayKey, p, reply =>
        {
            if (!IsSuccess(reply))
            {
                OnAccountFailed(DefLoginProtocolSend.AskDeviceTryPlayKey, reply);
                return;
            }
            string key = GetString(reply, "qp_key");
            PlayerPrefs.SetString(DefPlayerPrefs.QP_KEY, key);
            PlayerPrefs.Save();
            NotifyLogin(LoginSubject.NotifyKind_GetQuickPlayKeyDone, new ArrayList { type, key });
            if (onKey != null) onKey(key);
        }));
    }

    private void LoginUseDeviceTryPlayKey(string key)
    {
        Dictionary<string, object> p = Params();
        p["qp_key"] = key;
        p["device_id"] = SystemInfo.deviceUniqueIdentifier;
        StartCoroutine(Request(DefLoginProtocolSend.LoginUseDeviceTryPlayKey, p, reply => OnLoginReply(DefLoginProtocolSend.LoginUseDeviceTryPlayKey, reply)));
    }

    /// <summary>
    /// Logs in again with a token the service gave earlier. An unknown token is handed back to the
    /// login window, which drops it and starts that platform's own login.
    /// </summary>
    public void StartLoginWithPELMEVOToken(int loginType, string token)
    {
        Dictionary<string, object> p = Params();
        p["token"] = token;
        p["type"] = loginType;
        StartCoroutine(Request(DefLoginProtocolSend.LoginUsePELMEVOToken, p, reply =>
        {
            if (reply != null && ResultOf(reply) == RESULT_TOKEN_NOT_FOUND)
            {
                cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                NotifyLogin(cs_obs_notify.NOTIFY_LOGIN_REPLACE_TOKEN, new ArrayList { loginType });
                return;
            }
            OnLoginReply(DefLoginProtocolSend.LoginUsePELMEVOToken, reply);
        }));
    }

    /// <summary>
    /// Console (developer) login, web type 1: the account and game server the GM window picked, or
    /// the game server of the settings; the patch URL is the GM path or the web service root.
    /// </summary>
    public void LoginWithConsole()
    {
        string ip = string.IsNullOrEmpty(cs_ngui_gm.GM_GAME_SERVER_IP) ? GameConfig.LOCAL_GAME_SERVER_HOST : cs_ngui_gm.GM_GAME_SERVER_IP;
        int port = cs_ngui_gm.GM_GAME_SERVER_PORT == 0 ? GameConfig.LOCAL_GAME_SERVER_PORT : cs_ngui_gm.GM_GAME_SERVER_PORT;
        string account = string.IsNullOrEmpty(cs_ngui_gm.GM_ACCOUNT)
            ? PlayerPrefs.GetString(DefPlayerPrefs.DEV_ACCOUNT, "user") + PlayerPrefs.GetString(DefPlayerPrefs.DEV_ACCOUNT_NUM, "1")
            : cs_ngui_gm.GM_ACCOUNT;
        setPatchUrl(string.IsNullOrEmpty(cs_ngui_gm.GM_PATH_URL) ? GameConfig.WEB_SERVICE_PATH_ROOT : cs_ngui_gm.GM_PATH_URL);
        cs_player_self_data.getInstance.WebType = DefLoginType.LOGIN_WEB_TYPE_CONSOLE;
        cs_net_sender.getInstance.connectToServer(ip, port, DefLoginType.LOGIN_WEB_TYPE_CONSOLE, account, account);
    }

    public void getConsoleLoginInfo()
    {
        LoginWithConsole();
    }

    public void getExternalLoginInfo()
    {
        QuickPlay();
    }

    /// <summary>
    /// Looks the phone number up, then asks a device key for the phone login (type 3); the phone
    /// window asks for the SMS code once the key arrives.
    /// </summary>
    public void StartQueryPhoneNumber(string phoneNumber)
    {
        Dictionary<string, object> p = Params();
        p["phone"] = phoneNumber;
        StartCoroutine(Request(DefLoginProtocolSend.IsPhoneNumberExist, p, reply =>
        {
            if (reply == null)
            {
                OnAccountFailed(DefLoginProtocolSend.IsPhoneNumberExist, reply);
                return;
            }
            AskDeviceTryPlayKey(LoginType.PhoneLogin, null);
        }));
    }

    /// <summary>
    /// Asks the service to send an SMS code; the phone window gets the outcome.
    /// </summary>
    public void StartGetSMSCode(string phoneNumber)
    {
        Dictionary<string, object> p = Params();
        p["phone"] = phoneNumber;
        StartCoroutine(Request(DefLoginProtocolSend.AskSMSByPhoneNumber, p, reply =>
        {
            bool success = IsSuccess(reply);
            if (success)
            {
                _successfulSMS++;
            }
            else
            {
                OnAccountFailed(DefLoginProtocolSend.AskSMSByPhoneNumber, reply);
            }
            NotifyLogin(LoginSubject.NotifyKind_SMSCodeResult, new ArrayList { success });
        }));
    }

    /// <summary>
    /// Logs in with the SMS code sent to the phone number and the device key the phone window was given.
    /// </summary>
    public void StartLoginWithSMSCode(string quickPlayKey, string phoneNumber, string smsCode)
    {
        Dictionary<string, object> p = Params();
        p["phone"] = phoneNumber;
        p["sms_code"] = smsCode;
        p["qp_key"] = quickPlayKey;
        StartCoroutine(Request(DefLoginProtocolSend.LoginUsePhoneNumber, p, reply =>
        {
            if (IsSuccess(reply))
            {
                PlayerPrefs.SetString(DefPlayerPrefs.PHONE_NUMBER, phoneNumber);
                PlayerPrefs.Save();
            }
            OnLoginReply(DefLoginProtocolSend.LoginUsePhoneNumber, reply);
        }));
    }

    /// <summary>
    /// Clears the SMS count of a phone number, or of the whole day when no number is given; after a
    /// whole-day reset the phone window offers to clear its own number too.
    /// </summary>
    public void StartResetSMSCount(string phoneNumber)
    {
        Dictionary<string, object> p = Params();
        p["phone"] = phoneNumber;
        StartCoroutine(Request(DefLoginProtocolSend.ResetSMSCount, p, reply =>
        {
            if (!IsSuccess(reply))
            {
                OnAccountFailed(DefLoginProtocolSend.ResetSMSCount, reply);
                return;
            }
            if (string.IsNullOrEmpty(phoneNumber))
            {
                NotifyLogin(LoginSubject.NotifyKind_TryResetSMS, null);
            }
        }));
    }

    /// <summary>
    /// Binds a phone number to the logged-in account with the SMS code and the bind token the game
    /// server gave.
    /// </summary>
    public void StartSMSBind(string phoneNumber, string smsCode)
    {
        Dictionary<string, object> p = Params();
        p["phone"] = phoneNumber;
        p["sms_code"] = smsCode;
        p["bind_token"] = cs_player_self_data.getInstance.BindToken;
        StartCoroutine(Request(DefLoginProtocolSend.BindPhoneFromAnyLogin, p, reply =>
        {
            // The bound number counts at once: the game server's bind data may come after this reply.
            if (IsSuccess(reply)) cs_player_self_data.getInstance.UpdateBindData((int)LoginType.SMS, phoneNumber);
            OnBindReply(DefLoginProtocolSend.BindPhoneFromAnyLogin, reply);
        }));
    }

    /// <summary>
    /// The Facebook sign-in finished: logs in with its access token.
    /// </summary>
    public void StartLoginWithFacebook()
    {
        Dictionary<string, object> p = Params();
        p["access_token"] = FacebookAccessToken();
        StartCoroutine(Request(DefLoginProtocolSend.LoginUseFBAccessToken, p, reply => OnLoginReply(DefLoginProtocolSend.LoginUseFBAccessToken, reply)));
    }

    /// <summary>
    /// The Facebook sign-in finished for a bind: binds it to the logged-in account.
    /// </summary>
    public void readyRequestFacebookBind()
    {
        Dictionary<string, object> p = Params();
        p["access_token"] = FacebookAccessToken();
        p["bind_token"] = cs_player_self_data.getInstance.BindToken;
        StartCoroutine(Request(DefLoginProtocolSend.BindFBAccountFromAnyLogin, p, reply => OnBindReply(DefLoginProtocolSend.BindFBAccountFromAnyLogin, reply)));
    }

    private static string FacebookAccessToken()
    {
        Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.CurrentAccessToken;
        return token != null ? token.TokenString : string.Empty;
    }

    private void OnBindReply(int k, JsonData reply)
    {
        if (!IsSuccess(reply))
        {
            OnAccountFailed(k, reply);
            return;
        }
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        // The bind window closes, and the bind choices drop what the account now has bound.
        NotifyLogin(LoginSubject.NotifyKind_DoHideUI, new ArrayList { cs_ngui_login.ActiveUI.PhoneNumber, false });
        NotifyLogin(LoginSubject.NotifyKind_UpdateLoginAvailability, new ArrayList { PlayerPrefs.GetInt("CanSMSLogin", 0) == 1, PlayerPrefs.GetInt("CanChinaLogin", 0) == 1 });
    }

    /// <summary>
    /// Asks which country the player connects from (ISO 3166 code); a debug answer is used as it
    /// is. The login window decides the login types from it.
    /// </summary>
    public void StartGetMyCountry(string debugResponse)
    {
        if (!string.IsNullOrEmpty(debugResponse))
        {
            OnCountry(debugResponse);
            return;
        }
        StartCoroutine(Request(DefLoginProtocolSend.GetMyCountry, Params(), reply =>
        {
            if (IsSuccess(reply))
            {
                OnCountry(GetString(reply, "country"));
            }
        }));
    }

    private void OnCountry(string iso2)
    {
        cs_player_self_data.getInstance.Iso3166Code = iso2;
        NotifyLogin(cs_obs_notify.NOTIFY_LOGIN_COUNTRY_QUERY_RESULT, new ArrayList { iso2 });
    }

    /// <summary>
    /// Gets the login switches: SMS login, WeChat login and China mode.
    /// </summary>
    public void StartGetRemoteConfig()
    {
        StartCoroutine(Request(DefLoginProtocolSend.GetRemoteConfig, Params(), reply =>
        {
            if (IsSuccess(reply))
            {
                NotifyLogin(cs_obs_notify.NOTIFY_LOGIN_REMOTE_CONFIG, new ArrayList {
                    GetBool(reply, "sms_login"), GetBool(reply, "wechat_login"), GetBool(reply, "china_mode") });
            }
        }));
    }

    /// <summary>
    /// Logs a token out of the account service; the login window gets success and the error code.
    /// </summary>
    public void StartLogoutPELMEVOToken(string token)
    {
        Dictionary<string, object> p = Params();
        p["token"] = token;
        StartCoroutine(Request(DefLoginProtocolSend.LogoutPELMEVOToken, p, reply =>
        {
            NotifyLogin(cs_obs_notify.NOTIFY_LOGIN_LOGOUT_RESULT, new ArrayList { IsSuccess(reply), ResultOf(reply) });
        }));
    }

    /// <summary>
    /// Logs out every saved token without telling the login window.
    /// </summary>
    public void DebugLogoutAllPELMEVOToken()
    {
        foreach (KeyValuePair<int, string> token in GMethod.LoadPELMEVOToken())
        {
            Dictionary<string, object> p = Params();
            p["token"] = token.Value;
            StartCoroutine(Request(DefLoginProtocolSend.LogoutPELMEVOToken, p, reply =>
            {
                Debug.Log(string.Format("[cs_web_service] logout token of type {0}: {1}", token.Key, ResultOf(reply)));
            }));
        }
    }
    #endregion

    #region images
    /// <summary>
    /// Downloads a file under the web service root; null on failure.
    /// </summary>
    private IEnumerator Download(string path, Action<byte[]> done)
    {
        string url = path.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? path : GameConfig.WEB_SERVICE_PATH_ROOT + path;
        byte[] data = null;
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.Send();
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.isError || www.responseCode >= 400)
            {
                Debug.LogWarning(string.Format("[cs_web_service] download {0} failed, error: {1}, response code: {2}", url, www.error, www.responseCode));
            }
            else
            {
                data = www.downloadHandler.data;
            }
        }
        done(data);
    }

    private IEnumerator DownloadTexture(string path, Action<Texture2D> done)
    {
        Texture2D texture = null;
        yield return StartCoroutine(Download(path, data =>
        {
            if (data == null) return;
            texture = new Texture2D(2, 2);
            if (!texture.LoadImage(data)) texture = null;
        }));
        done(texture);
    }

    /// <summary>
    /// Puts the texture on the object's UITexture, or on the first one below it.
    /// </summary>
    private static void SetTexture(GameObject obj, Texture2D texture)
    {
        if (obj == null || texture == null) return;
        UITexture target = obj.GetComponent<UITexture>();
        if (target == null) target = obj.GetComponentInChildren<UITexture>(true);
        if (target != null) target.mainTexture = texture;
    }

    private void ShowImage(GameObject obj, string path)
    {
        StartCoroutine(DownloadTexture(path, texture => SetTexture(obj, texture)));
    }

    /// <summary>
    /// Loads the request's image, from the cache when the request keeps its image there.
    /// </summary>
    public IEnumerator Load(WebImageRequest request, bool isLast)
    {
        if (request.InCache && request.TrySetDataFromCache(_imageCache))
        {
            yield break;
        }
        string path = request.Path;
        yield return StartCoroutine(DownloadTexture(path, texture => request.ResultTexture = texture));
        if (request.InCache && request.IsSuccess)
        {
            _imageCache[path] = request.ResultTexture;
        }
    }

    public IEnumerator MultiLoad(Dictionary<string, WebImageRequest> requests, bool isLast)
    {
        foreach (KeyValuePair<string, WebImageRequest> request in requests)
        {
            yield return StartCoroutine(Load(request.Value, isLast));
        }
    }

    public void GetLobbyAdImage(string imgName, GameObject root, bool isLastImage)
    {
        AdRequest request = new AdRequest(imgName);
        StartCoroutine(LoadInto(request, root, isLastImage));
    }

    private IEnumerator LoadInto(WebImageRequest request, GameObject obj, bool isLast)
    {
        yield return StartCoroutine(Load(request, isLast));
        if (request.IsSuccess) SetTexture(obj, request.ResultTexture);
    }

    /// <summary>
    /// Fills each texture in place with the image at its path; when all have been fetched, the
    /// activity login bonus is told to show (its window waits for its backgrounds).
    /// </summary>
    public void DownloadLoginBonusImage(Dictionary<string, Texture2D> textures)
    {
        int left = textures.Count;
        foreach (KeyValuePair<string, Texture2D> texture in textures)
        {
            Texture2D target = texture.Value;
            StartCoroutine(Download(texture.Key, data =>
            {
                if (data != null) target.LoadImage(data);
                if (--left == 0) LoginBonusSubject.Instance.SubjectNotify(LoginBonusSubject.NotifyKind_Activity_ShowUI, new ArrayList());
            }));
        }
    }

    /// <summary>
    /// Shows the activity picture named by the object (a file under activity_background, or a full
    /// link).
    /// </summary>
    public void showActivitiesBG(GameObject obj)
    {
        string name = obj.name;
        ShowImage(obj, name.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? name : "activity_background/" + name);
    }

    public void downloadActivityOnePage(GameObject panel, string page1)
    {
        StartCoroutine(DownloadActivityPages(panel, new string[] { page1 }));
    }

    public void downloadActivityTwoPage(GameObject panel, string page1, string page2)
    {
        StartCoroutine(DownloadActivityPages(panel, new string[] { page1, page2 }));
    }

    public void downloadActivityThreePage(GameObject panel, string page1, string page2, string page3)
    {
        StartCoroutine(DownloadActivityPages(panel, new string[] { page1, page2, page3 }));
    }

    /// <summary>
    /// Loads the activity pages into content_panel/page_N, then swaps the panel's loading page for
    /// the content.
    /// </summary>
    private IEnumerator DownloadActivityPages(GameObject panel, string[] pages)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            Transform page = panel.transform.Find("content_panel/page_" + (i + 1));
            yield return StartCoroutine(DownloadTexture("activity_background/" + pages[i], texture => SetTexture(page != null ? page.gameObject : null, texture)));
        }
        if (panel == null) yield break;
        Transform content = panel.transform.Find("content_panel");
        Transform loading = panel.transform.Find("load_page");
        if (content != null) content.gameObject.SetActive(true);
        if (loading != null) loading.gameObject.SetActive(false);
    }

    public void showVipSlotPaytableInfoPage(GameObject page, string path)
    {
        ShowImage(page, path);
    }

    /// <summary>
    /// Loads the paytable pages panel_page_0.. with the page number (01, 02, ...) put into the
    /// path.
    /// </summary>
    public void ShowRule(GameObject panel, string pathFormat, int pageCount)
    {
        for (int i = 0; i < pageCount; i++)
        {
            Transform page = panel.transform.Find("panel_page_" + i);
            if (page != null)
            {
                ShowImage(page.gameObject, string.Format(pathFormat, (i + 1).ToString("00")));
            }
        }
    }

    /// <summary>
    /// Shows the lucky box background, then lets the box manager load the atlas of the player's box
    /// level.
    /// </summary>
    public void showLuckyboxActivityBG(GameObject panel, string bgName, cs_luckybox_manager manager, int boxLevel)
    {
        StartCoroutine(DownloadTexture(bgName, texture =>
        {
            SetTexture(panel, texture);
            if (manager != null) manager.dlAndChangeBoxAtlas(boxLevel);
        }));
    }

    /// <summary>
    /// Shows the Facebook profile picture of the UID the face object is named after; size picks
    /// the picture size (0 small, 1 normal, 2 large).
    /// </summary>
    public void showProfileImage(GameObject face, int size = 0)
    {
        if (face == null) return;
        string uid = face.name;
        string key = uid + "_" + size;
        Texture2D cached;
        if (_profileImages.TryGetValue(key, out cached))
        {
            SetTexture(face, cached);
            face.SetActive(true);
            return;
        }
        StartCoroutine(DownloadTexture(string.Format("profile_image/{0}?size={1}", uid, size), texture =>
        {
            if (texture == null || face == null) return;
            if (!_profileImages.ContainsKey(key))
            {
                _profileImages[key] = texture;
                _profileImageOrder.Add(key);
            }
            // The face object may have been reused for another player meanwhile.
            if (face.name == uid)
            {
                SetTexture(face, texture);
                face.SetActive(true);
            }
        }));
    }

    /// <summary>
    /// Keeps only the most recent PROFILE_IMAGE_CACHE_SIZE profile pictures.
    /// </summary>
    public void AutoArrangeProfileImageInfos()
    {
        while (_profileImageOrder.Count > PROFILE_IMAGE_CACHE_SIZE)
        {
            _profileImages.Remove(_profileImageOrder[0]);
            _profileImageOrder.RemoveAt(0);
        }
    }

    public void ClearImageCache()
    {
        _imageCache.Clear();
        _profileImages.Clear();
        _profileImageOrder.Clear();
    }
    #endregion

    #region web view and reports
    /// <summary>
    /// Opens the web view panel on the page; onClosed runs when it closes.
    /// </summary>
    public void runWebView(string url, Action onClosed)
    {
        if (string.IsNullOrEmpty(url)) return;
        destroyWebView();
        if (GameConfig.DEBUG) Debug.Log("[cs_web_service] web view: " + url);
        _webViewClosed = onClosed;
        _webView = new cs_ngui_webview();
        _webView.create("web_view", true);
    }

    public bool WebViewExist()
    {
        return _webView != null;
    }

    /// <summary>
    /// Hides or shows the open web view, e.g. while the application is paused.
    /// </summary>
    public void ShowWebView(bool show)
    {
        if (_webView == null) return;
        if (_webView.panelGameObj != null) _webView.panelGameObj.SetActive(show);
    }

    /// <summary>
    /// Closes the web view and tells the windows waiting for it.
    /// </summary>
    public void destroyWebView()
    {
        if (_webView == null) return;
        _webView.destroy();
        _webView = null;
        Action closed = _webViewClosed;
        _webViewClosed = null;
        if (closed != null) closed();
        CommonSubject.Instance.SubjectNotify(CommonSubject.NotifyKind_Webview_Closed, null);
    }

    /// <summary>
    /// Opens the player report page (report kind and account in the parameters) in the web view.
    /// </summary>
    public void UjReportMP(ArrayList args)
    {
        runWebView(GameConfig.WEB_SERVICE_PATH_ROOT + "report_mp.php?p=" + Uri.EscapeDataString(ToJsonArray(args)), null);
    }

    /// <summary>
    /// Opens the page that gathers the player's information in the web view.
    /// </summary>
    public void UjGetGatherInformation()
    {
        ArrayList args = new ArrayList { cs_player_self_data.getInstance.full_show_info.accID };
        runWebView(GameConfig.WEB_SERVICE_PATH_ROOT + "gather_information.php?p=" + Uri.EscapeDataString(ToJsonArray(args)), null);
    }

    private static string ToJsonArray(ArrayList args)
    {
        List<string> items = new List<string>();
        foreach (object arg in args)
        {
            items.Add(arg is string ? JsonMapper.ToJson(arg) : Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture));
        }
        return "[" + string.Join(",", items.ToArray()) + "]";
    }
    #endregion
}
