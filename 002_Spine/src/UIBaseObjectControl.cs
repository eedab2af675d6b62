/*
 * Owns one UI prefab instance under a parent. Create loads the prefab by name or takes a supplied
 * one, initializes its UIBaseObject, runs V_Create and leaves it hidden. Show and Hide flip
 * Visible, apply it by deactivating or moving the object, and run hooks around any animation,
 * returning its coroutine or null to yield on. Destroy runs V_Destroy and removes the instance,
 * after which Create can build it again.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class UIBaseObjectControl : IUIControl
{
    protected UIBaseObject _uiObj;

    private bool _isBundlePrefab;       //是否直接指定source prefab
    private GameObject _sourcePrefab;   //指定的source prefab

    private GameObject _parent;         //instantiate來源
    

    public UIBaseObjectControl(GameObject parnet, bool bundle = false, GameObject sourcePrefab = null)
    {
        _parent = parnet;
        _isBundlePrefab = bundle;
        _sourcePrefab = sourcePrefab;
    }
    // 須實作
    protected virtual string PrefabName
    {
        // Reading this without an override throws, so name-loaded controls must supply it; it also
        // appears in log messages.
        get { throw new NotSupportedException("PrefabName必須被override"); }
    }

    /// <summary>
    /// Active hides by deactivating the object; Move keeps it active and parks it at local (3000,
    /// 3000).
    /// </summary>
    protected virtual UIVisibleType VisibleType
    {
        get { return UIVisibleType.Active; }
    }

    public UIBaseObject UIObj
    {
        get { return _uiObj; }
    }

    public bool Visible { get; private set; }

    // 建立GameObject
    public IUIControl Create()
    {
        if (IsCreate())
        {
            return this;
        }

        GameObject obj = null;
        if (!_isBundlePrefab)
        {
            string path = "_prefab/ngui/" + PrefabName;
            obj = ResourcesBundleLoader.Load(path, typeof (GameObject)) as GameObject;
        }
        else
        {
            obj = _sourcePrefab;    //launcher置換bundle時用
        }

        // On a missing prefab or component, _uiObj stays null, so IsCreate stays false and Show
        // and Hide do nothing.
        if (obj == null)
        {
            Debug.LogError(string.Format("Missing prefab: {0}", PrefabName));
            return this;
        }

        GameObject child = _parent.ExAddChild(obj, true);
        _uiObj = child.GetComponent<UIBaseObject>();

        if (_uiObj == null)
        {
            Debug.LogError(string.Format("Missing UIBaseObject in {0}", PrefabName));
            return this;
        }

        _uiObj.Init(this);
        // When the parent has a UIAddPoint, every child depth is shifted by its Depth.
        var uiAddPoint = _parent.GetComponent<UIAddPoint>();
        if (uiAddPoint != null)
        {
            _uiObj.OffsetDepth(uiAddPoint.Depth);
        }

        // V_Create runs before the instance is hidden; Visible is still false, so the first Show
        // applies visibility.
        V_Create();
        SetVisible(false);
        return this;
    }

    protected virtual void V_Create() { }

    protected bool IsCreate()
    {
        if (_uiObj == null)
        {
            return false;
        }
        return true;
    }

    public Coroutine Show(object[] param = null)
    {
        if (IsCreate() && !Visible)
        {
            Visible = true;
            SetVisible(Visible);
            V_PostVisible(Visible, param);

            if (_uiObj.IsHaveAnimation)
            {
                return CoroutineV2.Serial(
                    _uiObj.PlayShowAnimation(),
                    CoroutineV2.Action(V_AfterShow)
                    ).Start(_uiObj);
            }
            V_AfterShow();
        }

        return null;
    }

    public Coroutine Hide(bool isDestroy = false, object[] param = null)
    {
        if (IsCreate() && Visible)
        {
            // Visible flips at once, so repeated Hide calls are ignored. With an animation,
            // V_PostVisible, SetVisible and the optional Destroy wait until the clip ends.
            Visible = false;

            if (_uiObj.IsHaveAnimation)
            {
                return CoroutineV2.Serial(
                _uiObj.PlayHideAnimation(),
                CoroutineV2.Action(() =>
                {
                    V_PostVisible(Visible, param);
                    SetVisible(Visible);
                    if (isDestroy)
                    {
                        Destroy();
                    }
                })).Start(_uiObj);
            }

            V_PostVisible(Visible, param);
            SetVisible(Visible);

            if (isDestroy)
            {
                Destroy();
            }
        }

        return null;
    }

    protected virtual void V_PostVisible(bool isVisible, object[] param)
    {

    }

    protected virtual void V_AfterShow()
    {

    }

    private void SetVisible(bool value)
    {
        switch (VisibleType)
        {
            case UIVisibleType.Active:
                _uiObj.gameObject.SetActive(value);
                break;
            case UIVisibleType.Move:
                if (value)
                {
                    _uiObj.RestorePosition();
                }
                else
                {
                    // The spot is recorded before parking, and Show's RestorePosition brings it
                    // back.
                    _uiObj.SetPositionAndRecord(3000f, 3000f);
                }
                break;
        }
    }

    [Obsolete("已經合併進Hide(), by阿明")]
    public IEnumerator HideThenDestroy()
    {
        if (IsCreate() && Visible)
        {
            yield return Hide();
            Destroy();
        }
    }

    // 刪除
    public void Destroy()
    {
        // V_Destroy runs while the instance still exists, and Visible is reset so a rebuilt panel
        // starts hidden.
        V_Destroy();
        CoroutineV2.StopCoroutinesBy(this, true);

        if (_uiObj != null)
        {
            GameObject.Destroy(_uiObj.gameObject);
            _uiObj = null;
            Visible = false;
        }
    }

    // 刪除Callback
    protected virtual void V_Destroy() { }

    // 位置
    public void SetPosition(float x, float y)
    {
        _uiObj.SetPosition(x, y);
    }

    // 縮放
    public void SetScale(float x, float y)
    {
        _uiObj.SetScale(x, y);
    }

    // 圖層
    public void OffsetDepth(int value)
    {
        _uiObj.OffsetDepth(value);
    }

    // 新增只要有btn元件 , 就綁上onScrollPanel
    // 為了在實作WebGLInput, 無法panel滑動, 導致 讀取的物件超出面板, 無法使用
    public void AddDragScrollView()
    {
        // Only active children are found, since includeInactive is not passed; buttons that
        // already have UIDragScrollView are skipped.
        UIButtonBaseEx[] btns = _uiObj.gameObject.GetComponentsInChildren<UIButtonBaseEx>();
        foreach (var btn in btns)
        {
            if (btn.gameObject.GetComponent<UIDragScrollView>() == null)
                btn.gameObject.AddComponent<UIDragScrollView>();
        }
    }
}
