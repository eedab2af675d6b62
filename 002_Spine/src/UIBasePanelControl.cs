/*
 * Base for panel controls under a scene anchor, either the MessageBox one or the UILayer one. It
 * adds EscapeManager registration while shown, a Waiting routine that shows a panel and hides it
 * when _isWaiting is cleared, and an observer bridge forwarded only while the panel exists. It
 * also exposes the lowercase create/destroy/visible interface, and observers are detached on
 * destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// UI狀態機的基礎
public abstract class UIBasePanelControl : UIBaseObjectControl, IOldNGUIBase
{
    /// <summary>
    /// One callback key shared by all attached observers; empty until AttachObesrvCb runs.
    /// </summary>
    private string _obsrvCb = string.Empty;
    private List<Observer> _obsrv = new List<Observer>();

    protected UIBasePanel _panel;

    // 類別共通
    public UIBasePanelControl(bool isMsg = false, bool bundle = false, GameObject sourcePrefab = null)
        : base(GetAnchor(isMsg), bundle, sourcePrefab)
    {

    }

    // 是否支援Escape事件
    protected virtual bool IsSupportEscape
    {
        get { return false; }
    }

    /// <summary>
    /// Static because it runs in the base-constructor argument list. With isMsg true, the path is
    /// "MessageBox_Root/MessageBox_Camera/MessageBox_Anchor", otherwise the same with "UILayer". A
    /// miss is logged and null becomes the parent.
    /// </summary>
    private static GameObject GetAnchor(bool isMsg)
    {
        string path = string.Format("{0}_Root/{0}_Camera/{0}_Anchor", isMsg ? "MessageBox" : "UILayer");
        GameObject obj = GameObject.Find(path);

        if (obj == null)
        {
            Debug.LogError(string.Format("Not Find {0}", path));
        }
        return obj;
    }

    protected override void V_Create()
    {
        base.V_Create();
        // The prefab root must carry a UIBasePanel, or this cast throws.
        _panel = (UIBasePanel) _uiObj;
    }

    protected override void V_Destroy()
    {
        base.V_Destroy();
        DestroyObserver();
    }

    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        base.V_PostVisible(isVisible, param);
        // Because animated Hide calls this after the clip, the escape registration lasts until the
        // hide animation ends.
        if (isVisible)
        {
            if (IsSupportEscape)
            {
                EscapeManager.Instance.Register(this);
            }
        }
        else
        {
            if (IsSupportEscape)
            {
                EscapeManager.Instance.Unregister(this);
            }
        }
        
    }

    /// <summary>
    /// Waiting sets this true after Show; the panel's own code clears it to let Waiting move on to
    /// Hide.
    /// </summary>
    protected bool _isWaiting;

    // 顯示視窗,null解讀
    // EX:
    // isDestroy: 關閉後解構此Prefab,略過則解讀false
    // showParam: Show函式時顯示window的客製化參數, null則忽略
    // hideParam: Hide時顯示window的客製化參數, null則忽略
    public IEnumerator Waiting(bool isDestroy, object[] showParam = null, object[] hideParam = null)
    {
        //showParam和hideParam會再window的狀態機做處理 EX: WindowLogin_UIC
        //若傳null,則表示由他自己來解讀,不處理
        
        yield return Show(showParam);

        // 給BOSS等沒enum的Window自己設定的函式判斷用
        _isWaiting = true;

        // The flag is set only after Show completes, so a clear during the show animation is
        // overwritten; the loop checks once per frame.
        while (_isWaiting)
        {
            yield return null;
        }

        yield return Hide(isDestroy, hideParam);
    }

    public void onNguiWndEvent(aNguiEvent e)
    {
        var ret = V_OnNguiWndEvent(e);
        if (GameConfig.DEBUG) Debug.Log("NGUI 事件處理是否成功 : " + ret);
    }

    protected virtual bool V_OnNguiWndEvent(aNguiEvent e)
    {
        return false;
    }

    // nguibridge processing
    // 批次處理功能需要從這個function進去, 避開退桌相關的依賴參照
    protected void OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Notifications before Create or after Destroy are logged and dropped.
        if (IsCreate())
        {
            V_OnNguiBridge(suject, notify_kind, args);
        }
        else
        {
            Debug.LogError("收到事件, 但是panel還未被創出來: " + PrefabName);
        }
    }

    protected virtual void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Warns only in debug builds when an observer is attached but no override handles its
        // notifications.
        if (!_obsrvCb.Equals(string.Empty) && GameConfig.DEBUG)
            Debug.LogWarning("not override virtual function, nameID=" + PrefabName);
    }

    protected void AttachObesrvCb(Observer ujObsrv)
    {
        // The key is PrefabName plus "_cbOp_NguiBridge", e.g.
        // "share/Panel_Example_cbOp_NguiBridge". Sharing one key lets DestroyObserver and
        // DetachObserver detach by key alone.
        _obsrvCb = this.PrefabName + "_cbOp_NguiBridge";

        // A repeated observer is skipped, so each one carries the callback at most once.
        if (_obsrv.Contains(ujObsrv))
        {
            if (GameConfig.DEBUG) Debug.LogWarning("attach observer duplicate, Observer = " + ujObsrv);
            return;
        }

        _obsrv.Add(ujObsrv);
        ujObsrv.AttachOpCb(_obsrvCb, this.OnNguiBridge);
    }

    public void DestroyObserver()
    {
        foreach (Observer obs in _obsrv)
        {
            obs.DetachOpCb(_obsrvCb);
        }
        _obsrv.Clear();
    }

    /// <summary>
    /// This detaches the callback and drops the observer from the list, so it can be attached
    /// again.
    /// </summary>
    public void DetachObserver(Observer obs)
    {
        if (_obsrv.Contains(obs))
        {
            // cb detach
            obs.DetachOpCb(_obsrvCb);
            _obsrv.Remove(obs);
        }
    }

    public void create(string nameID, bool createFinish)
    {
        // Both arguments are ignored; this creates the panel if needed and shows it.
        Create().Show(null);
    }

    public void destroy()
    {
        Destroy();
    }

    public bool visible
    {
        get { return Visible; }
    }

    /// <summary>
    /// The default escape only hides, without destroying.
    /// </summary>
    public virtual void EscapeHandle()
    {
        Hide();
    }

    // bunnygirl create in 3D space
    protected void createBunnyGirlInCircle(GameObject parent_obj, int layer = 30)
    {
        string path = "_prefab/ngui/BunnyGirlInCircle";
        if(DefCommon.Growup)
            path = "_prefab/ngui/BunnyGirlGrowInCircle";
        GameObject obj = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

        if (obj == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
        }
        else
        {
            // The copy keeps the prefab's local scale, position and rotation, and
            // NGUITools.SetLayer moves it and its children to layer.
            GameObject child =
                (GameObject) GameObject.Instantiate(obj);
            child.transform.parent = parent_obj.transform;
            child.transform.localScale = obj.transform.localScale;
            child.transform.localPosition = obj.transform.localPosition;
            child.transform.localRotation = obj.transform.localRotation;
            NGUITools.SetLayer(child, layer);
        }
    }

    // createBunnyGirlInUI
    protected void createBunnyGirlInUI(UISprite spBody, UISprite spEars, UISprite spFace, int id)
    {
       if (Application.platform == RuntimePlatform.WebGLPlayer)
       {
           return;
       } 
       
       // This branch sets only body and ears, leaving spFace as it is, and gives the body the
       // higher depth. The other branch sets all three sprites and leaves depths alone. id must be
       // valid for every DefCommon table read.
       if (DefCommon.Growup)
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
