/*
 * Base for NGUI windows. A subclass sets _prefabName, and may attach observers, in its
 * constructor. Then create, or the first observer notification, runs doCreate. doCreate
 * instantiates the panel under a fixed scene anchor, links it to its FenmeRel_UIPanel and calls
 * V_Create so the subclass can bind child widgets. Observer notifications pass through
 * onNguiBridge to V_OnNguiBridge, widget events through onNguiWndEvent to V_OnNguiWndEvent, and
 * visibility changes to V_postVisible. destroy detaches observers, lets the subclass clean up,
 * then removes the panel; shared helpers draw digit sprites, fill message labels and dispatch
 * message-box buttons by message id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class cs_ngui_base : IOldNGUIBase
{
    // Positions in a notification's args: the seat, then the second and third values.
    public const int SEAT_ID_COL = 0;
    public const int SEC_ARG_COL = 1;
    public const int THIRD_ARG_COL = 2;

    /// <summary>
    /// The constructor replaces this with an empty string and create sets it; within this class it
    /// only appears in debug logs.
    /// </summary>
    protected string _nameID = "None";
    /// <summary>
    /// Resource path under _prefab/ngui/ for non-bundle panels. It is also the prefix of the
    /// observer callback key, so subclasses set it before calling attachObesrvCb.
    /// </summary>
    protected string _prefabName;
    protected GameObject _panelGameObj;
    /// <summary>
    /// Keeps doCreate from building twice; destroy resets it so the window can be built again.
    /// </summary>
    protected bool _createFinished = false;
    protected bool _beDestroyed = false;
    FenmeRel_UIPanel _panel;
    protected bool _pixelPerfect = false;
    /// <summary>
    /// Makes doCreate use the MessageBox anchor instead of the UILayer anchor.
    /// </summary>
    bool _isMsg = false;
    /// <summary>
    /// Selects the asset-bundle branch of doCreate instead of loading from _prefab/ngui/.
    /// </summary>
    protected bool _isBundlePrefab;
    /// <summary>
    /// In the bundle branch, this object is instantiated in preference to the one GetBufferUi
    /// returns.
    /// </summary>
    GameObject _panelPrefab = null;
    float _order;
    protected int _specialEventID = 0;
    /// <summary>
    /// Starts true, so the panel counts as shown until ApplyVisible hides it.
    /// </summary>
    bool _visible = true;
    /// <summary>
    /// TweenPosition components on the panel root, or null when there are none; they are replayed
    /// each time the window becomes visible.
    /// </summary>
    TweenPosition[] _tws = null;
    /// <summary>
    /// Callback key registered on every attached observer. It stays empty until attachObesrvCb
    /// runs, and the base V_OnNguiBridge checks it.
    /// </summary>
    string _obsrvCb = string.Empty;
    /// <summary>
    /// Observers this window is attached to, each held at most once.
    /// </summary>
    List<Observer> _obsrv = new List<Observer>();
    /*#########################################################################
	 *  外部公開的介面，需要用到就用，不需要就忽略。
	 *#################################################################### */
    public cs_ngui_base(bool msg = false, bool bundle = false, GameObject panelPrefab = null)
    {
        _prefabName = string.Empty;
        _panelGameObj = null;
        _nameID = string.Empty;
        _isMsg = msg;
        _isBundlePrefab = bundle;
        _panelPrefab = panelPrefab;
    }
    public GameObject panelGameObj { get { return _panelGameObj; } }
    public string nameID { get { return _nameID; } }
    public bool createFinished { get { return _createFinished; } }
    public bool beDestroyed { get { return _beDestroyed; } }
    public float order { get { return _order; } }
    /// <summary>
    /// The setter goes through ApplyVisible, so assigning visible before a panel exists is ignored.
    /// </summary>
    public bool visible { get { return _visible; } set { ApplyVisible(value); } }
    /// <summary>
    /// State changes only when the value differs, so repeating the same value does not rerun
    /// V_postVisible or the tweens. The base class hides nothing itself; subclasses do the real
    /// showing and hiding in V_postVisible. With no panel, the request is dropped and _visible
    /// stays unchanged.
    /// </summary>
    public void ApplyVisible(bool visible)
    {
        if (_panelGameObj == null)
        {
            if (GameConfig.DEBUG == true)
            {
                Debug.LogWarning("null panelObject, name=" + nameID);
            }
            return;
        }

        if (_visible != visible)
        {
            _visible = visible;
            V_postVisible(_visible);

            //重跑twPos
            if (_visible == true && _tws != null)
            {
                // Each tween restarts from its beginning, so the panel animates in again on every
                // show.
                foreach (TweenPosition tw in _tws)
                {
                    tw.ResetToBeginning();
                    tw.Play(true);
                }
            }
        }
    }
    protected virtual void V_postVisible(bool isVisible) { }


    /// <summary>
    /// _order is stored even without a panel, but depths change only when the panel and its root
    /// UIPanel exist.
    /// </summary>
    public void setOrder(float newOrder)
    {
        _order = newOrder;
        if (_panelGameObj != null)
        {
            UIPanel rootUIPanel = _panelGameObj.GetComponent<UIPanel>();
            if (rootUIPanel != null)
            {
                // Example: newOrder 10 and a root depth of 3 give an offset of -13. The root
                // becomes -10 and a child at 5 becomes -8.
                int offset = -((int)newOrder) - rootUIPanel.depth;

                // The returned array also holds the root panel: all move by the same offset, so the
                // root ends at -10, each child keeps its depth relative to the root, and a later
                // call moves them to the new order.
                UIPanel[] allPanels = _panelGameObj.GetComponentsInChildren<UIPanel>(true);
                foreach (UIPanel curPanel in allPanels)
                {
                    curPanel.depth += offset;
                }
            }
            else
            {
                Debug.LogError("[setOrder] UIPanel is null");
            }
        }
        else
        {
            Debug.LogError("[setOrder] _panelGameObj is null");
        }
    }
    /// <summary>
    /// Keeps the current z, so only the 2D placement changes. It needs a created panel.
    /// </summary>
    public void setPosition(float x, float y)
    {
        _panelGameObj.transform.localPosition =
            new Vector3(x, y, _panelGameObj.transform.localPosition.z);
    }
    public void setScale(float x, float y)
    {
        _panelGameObj.transform.localScale =
            new Vector3(x, y, _panelGameObj.transform.localPosition.z);
    }
    /// <summary>
    /// Empty hook for subclasses to override; nothing in this class calls it.
    /// </summary>
    public virtual void EscapeHandle() { }

    /*######################################################################
	 *  外部不要直接使用底下三個介面
	 *####################################################################*/
    public void create(string nameID, bool bCreateFinish = true)
    {
        _nameID = nameID;
        if (bCreateFinish)
        {
            if (GameConfig.DEBUG == true)
            {
                Debug.Log("CreateWnd wnd=" + nameID);
            }
            doCreate(false);
        }
    }

    /// <summary>
    /// The hide flag is applied only after V_Create, so subclasses bind widgets on a live panel
    /// before V_postVisible hides it.
    /// </summary>
    public void doCreate(bool hide)
    {
        // This makes the call idempotent, which onNguiBridge relies on when it calls doCreate on
        // every notification before creation.
        if (_createFinished == true)
            return;

        string root_path = (_isMsg == true) ? "MessageBox" : "UILayer";
        // Example: with _isMsg false, this searches for
        // UILayer_Root/UILayer_Camera/UILayer_Anchor.
        root_path = string.Format("{0}_Root/{0}_Camera/{0}_Anchor", root_path);
        GameObject root_anchor = GameObject.Find(root_path);
        // Without the anchor nothing is built and _createFinished stays false, so a later call
        // tries again.
        if (root_anchor == null)
        {
            Debug.LogError(string.Format("Not Find {0}", root_path));
            return;
        }

        if (_isBundlePrefab == false)
        {
            GameObject ngui_prefab = null;
            if (ngui_prefab == null)
            {
                string path = "_prefab/ngui/" + _prefabName;
                if (GameConfig.DEBUG == true)
                {
                    Debug.Log("_prefabName: " + _prefabName);
                }
                ngui_prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
                if (ngui_prefab == null)
                {
                    Debug.LogError(string.Format("missing prefab: {0}", path));
                }
            }

            // The created flag is set only when the prefab loaded, so a missing prefab leaves the
            // window uncreated and a later call can retry.
            if (ngui_prefab != null)
            {
                _createFinished = true;
                _panelGameObj = UnityEngine.Object.Instantiate(ngui_prefab) as GameObject;
                _panelGameObj.transform.parent = root_anchor.transform;
                // Setting parent keeps the world pose, so the prefab's local scale, position and
                // rotation are copied back afterwards.
                _panelGameObj.transform.localScale = ngui_prefab.transform.localScale;
                _panelGameObj.transform.localPosition = ngui_prefab.transform.localPosition;
                _panelGameObj.transform.localRotation = ngui_prefab.transform.localRotation;

                _panel = _panelGameObj.GetComponent<FenmeRel_UIPanel>();
                if (_panel != null)
                {
                    _panel.BindBridgeWnd(this);
                }
                else
                {
                    Debug.LogError(string.Format("missing FenmeRel_UIPanel in {0}", _panelGameObj.ToString()));
                }
                // Only components on the root object are collected, not those on children.
                _tws = _panelGameObj.transform.GetComponents<TweenPosition>();
                if (_tws.Length < 1)
                    _tws = null;
                // Runs after the panel is parented and linked, so the bind helpers work inside it.
                V_Create();
            }
        }
        else
        {
            // Unlike the resource branch, this branch sets the flag before anything is
            // instantiated.
            _createFinished = true;

            cs_g_assetbundle_manager cs_GAM = cs_main.getInstance.getCsAM;
            if (_panelPrefab != null)
            {
                // A prefab passed to the constructor takes precedence over the bundle lookup
                // through GetBufferUi.
                _panelGameObj = UnityEngine.Object.Instantiate(_panelPrefab) as GameObject;
            }
            else if (cs_GAM != null && cs_GAM.GameBundle != null)
            {
                _panelGameObj = UnityEngine.Object.Instantiate(GetBufferUi(cs_GAM)) as GameObject;
            }

            _panelGameObj.transform.parent = root_anchor.transform;
            // Bundle panels are reset to unit scale, the origin and no rotation, instead of
            // copying the prefab's values.
            _panelGameObj.transform.localScale = new Vector3(1f, 1f, 1f);
            _panelGameObj.transform.localPosition = Vector3.zero;
            _panelGameObj.transform.localRotation = Quaternion.identity;

            _panel = _panelGameObj.GetComponent<FenmeRel_UIPanel>();
            if (_panel != null)
            {
                _panel.BindBridgeWnd(this);
            }
            else
            {
                Debug.LogError(string.Format("missing FenmeRel_UIPanel in {0}", _panelGameObj.ToString()));
            }
            _tws = _panelGameObj.transform.GetComponents<TweenPosition>();
            if (_tws.Length < 1)
                _tws = null;
            V_Create();
        }

        if (hide == true)
        {
            visible = false;
        }
    }

    /// <summary>
    /// Subclasses can override this to pick another bundle object; the default asks the game bundle
    /// for the object named by SlotRequest.Key.ui.
    /// </summary>
    protected virtual GameObject GetBufferUi(cs_g_assetbundle_manager instance)
    {
        return instance.GameBundle.GetGameObject(SlotRequest.Key.ui.ToString());
    }

    protected virtual void V_Create()
    {
    }

    /// <summary>
    /// Observers are detached first: after destroy _createFinished is false, so a notification
    /// through onNguiBridge would otherwise rebuild the panel. V_Destroy runs while the panel still
    /// exists. Resetting the flag lets doCreate build a fresh panel later.
    /// </summary>
    public void destroy()
    {
        _beDestroyed = true;

        destroyObserver();
        V_Destroy();
        if (_panelGameObj != null)
        {
            UnityEngine.Object.Destroy(_panelGameObj);
            _panelGameObj = null;
        }
        _createFinished = false;

    }

    protected virtual void V_Destroy()
    {
    }

    /// <summary>
    /// Detaches the shared callback key from each observer, then clears the list afterwards, so the
    /// list is not changed while being enumerated.
    /// </summary>
    public void destroyObserver()
    {
        foreach (Observer obs in _obsrv)
        {
            obs.DetachOpCb(_obsrvCb);
        }
        _obsrv.Clear();
    }

    public void detachObserver(Observer obs)
    {
        // Detaches the callback and removes obs from _obsrv, so it can be attached again.
        if (_obsrv.Contains(obs))
        {
            obs.DetachOpCb(_obsrvCb);
            _obsrv.Remove(obs);
        }
    }

    /// <summary>
    /// The subclass result is only logged in debug builds and is used nowhere else.
    /// </summary>
    public void onNguiWndEvent(aNguiEvent e)
    {
        bool IsSuccess = V_OnNguiWndEvent(e);
        if (GameConfig.DEBUG)
        {
            Debug.Log("NGUI 事件處理是否成功 : " + IsSuccess);
        }
    }

    protected virtual bool V_OnNguiWndEvent(aNguiEvent e)
    {
        return false;
    }

    /// <summary>
    /// Registered as the callback on each observer. The first notification builds the panel hidden
    /// if it does not exist yet, then the notification goes to the subclass.
    /// </summary>
    protected void onNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (createFinished == false)
        {
            doCreate(true);
        }

        V_OnNguiBridge(suject, notify_kind, args);
    }

    /// <summary>
    /// The base version only warns, in debug builds, when a callback was attached but the subclass
    /// did not override this method.
    /// </summary>
    protected virtual void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (_obsrvCb != string.Empty)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("not override virtual function, nameID=" + nameID);
            }
        }
    }

    /// <summary>
    /// The key is rebuilt from _prefabName on every call, so _prefabName must be set before the
    /// first attach. An observer already in the list is not attached twice.
    /// </summary>
    protected void attachObesrvCb(Observer ujObsrv)
    {
        _obsrvCb = _prefabName + "_cbOp_NguiBridge";

        if (_obsrv.Contains(ujObsrv) == true)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("attach observer duplicate, Observer = " + ujObsrv);
            }
            return;
        }

        _obsrv.Add(ujObsrv);
        ujObsrv.AttachOpCb(_obsrvCb, onNguiBridge);
    }


    /// <summary>
    /// Every bind helper searches below _panelGameObj, so they belong in V_Create or later, once
    /// the panel exists.
    /// </summary>
    protected GameObject bindGameObject(string path)
    {
        GameObject go = GMethod.bindGameObject(_panelGameObj, path);
        return go;
    }
    protected UILabel bindLabel(string path)
    {
        UILabel lbl = GMethod.bindComponent<UILabel>(_panelGameObj, path);
        return lbl;
    }
    protected UIInput bindInput(string path)
    {
        UIInput input = GMethod.bindComponent<UIInput>(_panelGameObj, path);
        return input;
    }
    /// <summary>
    /// Unlike the other helpers, this one logs an error naming the path when the component is
    /// missing.
    /// </summary>
    protected WebGLNativeInputField bindWebGlInput(string path)
    {
        WebGLNativeInputField input = GMethod.bindComponent<WebGLNativeInputField>(_panelGameObj, path);
        if (input == null)
        {
            Debug.LogError(path + " does not have WebGLNativeInputField");
        }
        return input;
    }
    protected UISprite bindSprite(string path)
    {
        return GMethod.bindComponent<UISprite>(_panelGameObj, path);
    }
    protected UIToggle bindToggle(string path)
    {
        return GMethod.bindComponent<UIToggle>(_panelGameObj, path);
    }
    protected UITexture bindTexture(string path)
    {
        return GMethod.bindComponent<UITexture>(_panelGameObj, path);
    }
    protected UITable bindTable(string path)
    {
        return GMethod.bindComponent<UITable>(_panelGameObj, path);
    }
    protected UIScrollView bindScrollView(string path)
    {
        return GMethod.bindComponent<UIScrollView>(_panelGameObj, path);
    }
    protected TweenAlpha bindTweenAlpha(string path)
    {
        return GMethod.bindComponent<TweenAlpha>(_panelGameObj, path);
    }
    protected TweenScale bindTweenScale(string path)
    {
        return GMethod.bindComponent<TweenScale>(_panelGameObj, path);
    }

    /***
     * create number
     * align: 置中/靠左對齊
    */
    protected void createNumber(string num_name, int num, float offset_x, GameObject parent,
                                int depth = 0, int align = 0)
    {
        // Draws num as one sprite per digit under parent, each named num_name_digit. The ones
        // digit is placed first and each next digit sits width + offset_x further left.
        GameObject num_prefab = null;
        string path = "_prefab/ngui/number/" + num_name;
        num_prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
        if (num_prefab == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
            return;
        }
        num_prefab.layer = _panelGameObj.layer;

        // Negative numbers draw nothing, although the prefab is still loaded first.
        if (num < 0)
            return;

        //計算幾位數
        List<int> count = new List<int>();
        // Digits are collected least significant first, and 0 still yields one digit. Example: 305
        // gives [5, 0, 3] and count_num 3.
        int _num = num;
        int count_num = 0;
        while (true)
        {
            count.Add(_num % 10);
            _num /= 10;
            count_num++;
            if (_num == 0)
                break;
        }

        //計算實際寬度
        int half_unit = count_num / 2;
        // Every digit uses the prefab widget's width, so all digits are spaced as if equally wide.
        float width = num_prefab.GetComponent<UIWidget>().width;
        float start_x = 0.0f;

        // Centered: start_x is the ones digit's x, chosen so the row is symmetric about 0. Example
        // with width 20 and offset_x 4: two digits sit at 12 and -12, three digits at 24, 0 and
        // -24, and one digit at 0.
        if (align == 0) //置中
        {
            if (count_num % 2 == 0)
            {
                start_x = offset_x / 2.0f + width * (half_unit - 1) + offset_x * (half_unit - 1) + width / 2.0f;
            }
            else
            {
                start_x = width / 2.0f + width * (half_unit - 1) + offset_x * (half_unit) + width / 2.0f;
            }
        }
        else if (align == 1) //靠左
        {
            // Left aligned: the most significant digit lands at 0. Example: three digits with
            // width 20 and offset_x 4 run from 48 down to 0. Any other align keeps start_x at 0,
            // so the ones digit sits at 0 and the rest run left.
            start_x = (count_num - 1) * (width + offset_x);
        }

        for (int i = 0; i < count_num; i++)
        {
            GameObject instancePrefab = UnityEngine.Object.Instantiate(num_prefab) as GameObject;
            instancePrefab.transform.parent = parent.transform;
            instancePrefab.transform.localScale = Vector3.one;
            instancePrefab.transform.localPosition = new Vector3(start_x, num_prefab.transform.localPosition.y, num_prefab.transform.localPosition.z);
            instancePrefab.transform.localRotation = num_prefab.transform.localRotation;
            instancePrefab.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", num_name, count[i]);
            instancePrefab.GetComponent<UISprite>().depth = depth;

            //調整方向
            start_x -= (offset_x + width);
        }
    }

    /***
    *	 0: string.Format
    * 1: Get StringTbl
    * 2: No Parameters
    */
    protected void loadMsgContent(ArrayList content)
    {
        // content[0] selects the mode. Modes 0 and 1 read an int id from content[1] and a bool
        // from content[2]; when the bool is true, content[3] holds an object[] of format
        // arguments. Mode 2 reads a ready string from content[1], and any other mode leaves the
        // label empty.
        UILabel label = bindLabel("label");
        label.text = string.Empty;

        int type = (int)content[0];
        if (type == 0)
        {
            // The int id is turned into its decimal text to form the localization key.
            string str = string.Empty + (int)content[1];
            label.text = GMethod.getLocalizeString(str);

            if ((bool)content[2] == true)
            {
                //參數
                object[] param = (object[])content[3];
                label.text = string.Format(label.text, param);
            }
        }
        else if (type == 1)
        {
            int id = (int)content[1];
            string str = cs_xml_data.getInstance.getStr(id);
            // An unknown id shows the id number itself instead of text.
            if (string.IsNullOrEmpty(str))
            {
                Debug.LogError("未知的string id " + id);
                label.text = string.Empty + id;
            }
            else
            {
                // Order matters here. %s1 and %s2 are replaced before plain %s, or %s1 would
                // become {0}1. Line breaks are stripped before #n is turned into a real newline.
                str = str.Replace("\\n", string.Empty);
                str = str.Replace("\n", string.Empty);
                str = str.Replace("%s1", "{0}");
                str = str.Replace("%s2", "{1}");
                str = str.Replace("%s", "{0}");
                str = str.Replace("#n", "\n");
                label.text = str;
            }

            if ((bool)content[2] == true)
            {
                //參數
                object[] param = (object[])content[3];
                // Table strings get a chance to rewrite their arguments before formatting.
                param = postProcessParam(id, param);
                label.text = string.Format(label.text, param);
            }
        }
        else if (type == 2)
        {
            label.text = (string)content[1];
        }

        if (GameConfig.DEBUG == true)
        {
            Debug.Log(label.text);
        }
    }

    /// <summary>
    /// Only id 76 is rewritten; other ids return their arguments unchanged. Example: content[0] of
    /// 1000 and FreeChipsScale of 20 give a factor of 1.2 and the single argument "1000 X 1.2 =
    /// 1200 (VIP)".
    /// </summary>
    protected object[] postProcessParam(int id, object[] content)
    {
        if (id == 76) //STR_GET_POINTS_FREE_2
        {
            string param = string.Empty;

            int data = (int)content[0];
            double VipSale = 0;
            double retData = 0;

            cs_vip_factor_data_xml xml = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
            VipSale = (xml.FreeChipsScale + 100) / 100.0;
            retData = VipSale * data;

            param = data + " X " + VipSale + " = " + retData + " (VIP)";

            return new object[] { param };
        }

        return content;
    }

    /// <summary>
    /// content[0] tells which button was pressed and content[1] gives the message id, which picks
    /// the action; ids not listed do nothing. The coin bank cases also read content[4], and 7268
    /// and 7254 read content[5] as well.
    /// </summary>
    protected void enterMsgCallback(ArrayList content)
    {
        int type = (int)content[0];

        if (type == 1)  //ok button
        {
            int mesg_id = (int)content[1];

            switch (mesg_id)
            {
            case 41:
                ((DailyQuestSubject)DailyQuestSubject.Instance).SubjectNotify(1005, null);
                break;

            case 553:
                if (cs_net_sender.getInstance.isNetConnected() == true)
                {
                    cs_net_sender.getInstance.sendClientAction(9u, 3, 1);
                }
                break;

            case 7268:
            case 7254:
                {
                    if (GameConfig.DEBUG == true)
                    {
                        Debug.Log("=================執行撲滿儲值=================");
                    }
                    int bankIndex = (int)content[4];
                    int productIndex = (int)content[5];
                    // A positive NowResetNum for that bank claims it for free; otherwise the
                    // product index goes to the purchase flow.
                    bool isFree = cs_main.getInstance.getCsCBManager.getCoinBankData[bankIndex].NowResetNum > 0 ? true : false;
                    if (isFree)
                    {
                        cs_net_sender.getInstance.sendCoinBankFree(bankIndex);
                    }
                    else
                    {
                        cs_main.getInstance.getCsIAP.Purchase(productIndex, -1);
                    }
                }
                break;

            case 7265:
                {
                    if (GameConfig.DEBUG == true)
                    {
                        Debug.Log("=================執行活動撲滿獎勵=================");
                    }
                    int bankIndex = (int)content[4];
                    cs_net_sender.getInstance.sendCoinBankFree(bankIndex);
                }
                break;

            case 9562:
                if (GameConfig.DEBUG == true)
                {
                    Debug.Log("================= 刮刮樂退出卡片=================");
                }
                if (cs_net_sender.getInstance.isNetConnected() == true)
                {
                    cs_net_sender.getInstance.sendClientAction(9u, 3, 1);
                    cs_main.getInstance.getCsMM.removeScratchRewardMsg();
                }
                break;
            }
        }
        else if (type == 0)  //special button
        {
            int mesg_id = (int)content[1];
            switch (mesg_id)
            {
            case 472:
                cs_mario_main.getInstance.goMinStake();
                cs_mario_main.getInstance.onSpin(cs_main.getInstance.getCsMc.isAutoSpin);
                break;

            case 1281:
                if (cs_net_sender.getInstance.isNetConnected() == true)
                {
                    cs_net_sender.getInstance.sendClientAction(9u, 3, 1);
                }
                break;

            case 2018:
                cs_main.getInstance.logout();
                break;

            case 2019:
                cs_main.getInstance.logout();
                break;

            case 2022:
                ((GiftSubject)GiftSubject.Instance).SubjectNotify(1002, null);
                break;

            case 2023:
                GMethod.gotoRateUs();
                break;

            case 2024:
                cs_main.getInstance.getCsIAP.BuyingPurchase.onStart.Invoke();
                break;

            case 2030:
                {
                    cs_player_self_data psd = cs_player_self_data.getInstance;
                    if (psd != null)
                    {
                        psd.isReadyOpenFirstpay = true;
                    }

                    cs_main.getInstance.getCsIAP.requestPayment();
                }
                break;

            case 2050:
                GMethod.gotoRateUs();
                break;

            case 2051:
                GMethod.gotoFanPage();
                break;

            case 9058:
                if (GameConfig.DEBUG == true)
                {
                    Debug.Log("=================執行換桌====================");
                }
                cs_main.getInstance.getCsBjc.isChangeRoom = true;
                cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
                break;

            case 2006:
            case 2007:
                cs_main.getInstance.getReConnectData.retryReConnectSec = 0;
                break;

            case 40052:
                cs_pachiSlot_main.getInstance.setBetOpen();
                break;

            case 45209:
                cs_player_self_data.getInstance.table_Info.game_id = 0;
                cs_main.getInstance.getPM.next_scene = "_Lobby";
                cs_main.getInstance.getPM.runScene("loadScene");
                cs_player_self_data.getInstance.LastGameIndex = 90001;
                cs_net_sender_mjbingo.getInstance.sendExit(3);
                break;

            case 2033:
            case 2034:
                cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                break;
            }
        }
    }

    /// <summary>
    /// Uses the same content layout as enterMsgCallback: content[0] is the button kind and
    /// content[1] the message id. Unlisted ids do nothing.
    /// </summary>
    protected void cancelMsgCallback(ArrayList content)
    {
        int cancel_type = (int)content[0];
        if (cancel_type == 1)
        {
            int cancel_msg_id = (int)content[1];

            switch (cancel_msg_id)
            {
            case 41:
                ((DailyQuestSubject)DailyQuestSubject.Instance).SubjectNotify(1005, null);
                break;
            }
        }
        else if (cancel_type == 0)
        {
            int cancel_msg_id = (int)content[1];

            switch (cancel_msg_id)
            {
            case 2024:
                cs_main.getInstance.getCsIAP.cancelPurchaseProduct();
                break;
            case 2006:
            case 2007:
                cs_main.getInstance.getReConnectData.DisableReConnect();
                cs_main.getInstance.initGameData(true);
                break;
            }
        }
    }

    /// <summary>
    /// The Growup setting picks which prefab loads. The copy keeps the prefab's local transform and
    /// is moved, with its children, to the given layer, which defaults to 30.
    /// </summary>
    protected void createBunnyGirlInCircle(GameObject parent_obj, int layer = 30)
    {
        string path = "_prefab/ngui/BunnyGirlInCircle";
        if (DefCommon.Growup == true)
            path = "_prefab/ngui/BunnyGirlGrowInCircle";

        GameObject ngui_prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
        if (ngui_prefab == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
        }
        else
        {
            GameObject panelGameObj = (GameObject)UnityEngine.Object.Instantiate(ngui_prefab);
            panelGameObj.transform.parent = parent_obj.transform;
            panelGameObj.transform.localScale = ngui_prefab.transform.localScale;
            panelGameObj.transform.localPosition = ngui_prefab.transform.localPosition;
            panelGameObj.transform.localRotation = ngui_prefab.transform.localRotation;

            NGUITools.SetLayer(panelGameObj, layer);
        }
    }

    protected void createBunnyGirlInUI(UISprite spBody, UISprite spEars, UISprite spFace, int id)
    {
        // Nothing is changed on iPhone players.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        // id indexes the parallel DefCommon mapping, position, rotation and scale arrays for each
        // part. In the Growup branch the face sprite is left untouched, the ears use a fixed
        // sprite name and the body is drawn above the ears.
        if (DefCommon.Growup == true)
        {
            spBody.spriteName = "t" + DefCommon.TOTO_BODY_MAPPING[id];
            spEars.spriteName = "ears";

            spBody.transform.localPosition = DefCommon.TOTO_BODY_POS[id];
            spEars.transform.localPosition = DefCommon.TOTO_EARS_POS[id];

            spBody.transform.localEulerAngles = DefCommon.TOTO_BODY_EUL[id];
            spEars.transform.localEulerAngles = DefCommon.TOTO_EARS_EUL[id];

            spBody.transform.localScale = DefCommon.TOTO_BODY_SCA[id];
            spEars.transform.localScale = DefCommon.TOTO_EARS_SCA[id];

            spBody.depth = 5;
            spEars.depth = 4;
        }
        else
        {
            spBody.spriteName = "b" + DefCommon.TOTO_BODY_MAPPING[id];
            spEars.spriteName = "e" + DefCommon.TOTO_EARS_MAPPING[id];
            spFace.spriteName = "f" + DefCommon.TOTO_FACE_MAPPING[id];

            spBody.transform.localPosition = DefCommon.TOTO_BODY_POS[id];
            spEars.transform.localPosition = DefCommon.TOTO_EARS_POS[id];
            spFace.transform.localPosition = DefCommon.TOTO_FACE_POS[id];

            spBody.transform.localEulerAngles = DefCommon.TOTO_BODY_EUL[id];
            spEars.transform.localEulerAngles = DefCommon.TOTO_EARS_EUL[id];
            spFace.transform.localEulerAngles = DefCommon.TOTO_FACE_EUL[id];

            spBody.transform.localScale = DefCommon.TOTO_BODY_SCA[id];
            spEars.transform.localScale = DefCommon.TOTO_EARS_SCA[id];
            spFace.transform.localScale = DefCommon.TOTO_FACE_SCA[id];
        }
    }
}
