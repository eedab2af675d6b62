/*
 * MonoBehaviour base for UI prefab roots driven by a control. Init stores the control, records the
 * local position and picks show and hide clips from the Animator. While a clip plays, the object
 * holds one Open on cs_main's EmptyLoad. OnDestroy unregisters events, stops coroutines and
 * releases that Open if an animation was cut short. Helpers cover position, scale, depth, digit
 * sprites and child lookups by path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBaseObject : MonoBehaviour
{
    private Animator _animator;
    private AnimationClip _showAnimationClip;
    private AnimationClip _hideAnimationClip;
    protected IUIControl _uiControl;

    private List<ObjectEventData> _objEvents;

    protected UIBaseObject()
    {
    }

    protected virtual string AnimationShowName
    {
        get { return "Show"; }
    }

    protected virtual string AnimationHideName
    {
        get { return "Hide"; }
    }

    public IUIControl UIControl
    {
        get { return _uiControl; }
    }

    public void Init(IUIControl uiControl)
    {
        _uiControl = uiControl;
        // Recording here lets RestorePosition work before any SetPositionAndRecord call.
        _recordPosition = transform.localPosition;
        InitialAnimation();
    }

    /// <summary>
    /// Closing the mask here keeps the EmptyLoad count balanced when the object dies mid-animation.
    /// </summary>
    void OnDestroy()
    {
        RemoveAllEvent();
        StopCoroutines();
        CloseMask();
    }

    /// <summary>
    /// The callback is registered at once by ObjectEventData's constructor and removed again on
    /// destroy.
    /// </summary>
    public void AddEvent(EventRegister register, int type, Action<object[]> callback)
    {
        if (_objEvents == null)
        {
            _objEvents = new List<ObjectEventData>();
        }

        _objEvents.Add(new ObjectEventData(register, type, callback));
    }

    private void RemoveAllEvent()
    {
        if (_objEvents != null)
        {
            foreach (var data in _objEvents)
            {
                data.Remove();
            }
            _objEvents.Clear();
            _objEvents = null;
        }
    }

    private void StopCoroutines()
    {
        CoroutineV2.StopCoroutinesBy(this, true);
        StopOtherCoroutines();
    }

    protected virtual void StopOtherCoroutines()
    {

    }

    /// <summary>
    /// The wait equals the clip length; without a show clip it ends immediately, with no mask.
    /// </summary>
    public IEnumerator PlayShowAnimation()
    {
        if (_showAnimationClip != null)
        {
            OpenMask();
            _animator.Play(AnimationShowName);
            yield return new WaitForSeconds(_showAnimationClip.length);
            CloseMask();
        }
    }

    public IEnumerator PlayHideAnimation()
    {
        if (_hideAnimationClip != null)
        {
            OpenMask();
            _animator.Play(AnimationHideName);
            yield return new WaitForSeconds(_hideAnimationClip.length);
            CloseMask();
        }
    }

    /// <summary>
    /// True whenever an Animator exists, even with no matching clip, in which case the play methods
    /// finish at once.
    /// </summary>
    public bool IsHaveAnimation
    {
        get
        {
            return _animator != null;
        }
    }

    /// <summary>
    /// A clip whose name contains "_" plus the show name becomes the show clip, otherwise one
    /// containing "_" plus the hide name becomes the hide clip. The last match wins, and a name
    /// matching both counts only as show.
    /// </summary>
    private void InitialAnimation()
    {
        _animator = null;
        _showAnimationClip = null;
        _hideAnimationClip = null;

        _animator = GetComponent<Animator>();
        if (_animator != null)
        {
            var clips = _animator.runtimeAnimatorController.animationClips;
            foreach (var clip in clips)
            {
                if (clip.name.Contains("_" + AnimationShowName))
                {
                    _showAnimationClip = clip;
                }
                else if (clip.name.Contains("_" + AnimationHideName))
                {
                    _hideAnimationClip = clip;
                }
            }
        }
    }

    /// <summary>
    /// Keeps this object at one EmptyLoad Open and one matching Close at a time, even when show and
    /// hide overlap.
    /// </summary>
    private bool _isOpenMask;

    private void OpenMask()
    {
        if (!_isOpenMask)
        {
            _isOpenMask = true;
            cs_main.getInstance.EmptyLoad.Open();
        }
    }

    private void CloseMask()
    {
        if (_isOpenMask)
        {
            _isOpenMask = false;
            cs_main.getInstance.EmptyLoad.Close();
        }
    }

    // 設定位置
    public void SetPosition(float x, float y)
    {
        transform.localPosition = new Vector3(x, y, 0);
    }

    private Vector2 _recordPosition;

    // 設定並記錄目前放置位置
    public void SetPositionAndRecord(float x, float y)
    {
        // The pre-move position is stored so RestorePosition returns there; only x and y survive,
        // because SetPosition sets z to 0.
        _recordPosition = transform.localPosition;
        SetPosition(x, y);
    }

    // 還原所記錄的放置位置
    public void RestorePosition()
    {
        SetPosition(_recordPosition.x, _recordPosition.y);
    }

    // 設定縮放
    public void SetScale(float x, float y)
    {
        transform.localScale = new Vector3(x, y, transform.localPosition.z);
    }

    // 設定圖層
    public void OffsetDepth(int value)
    {
        gameObject.ExOffsetAllChildrenDepth(value);
    }

    // 創出數字, UI介面用
    public void CreateNumber(string num_name, int num, float offset_x, GameObject parent, int depth = 0, int align = 0)
    {
        // Builds one sprite per decimal digit, named "<num_name>_<digit>", from the number prefab
        // under parent. Negative numbers make nothing.
        GameObject obj = null;
        string path = "_prefab/ngui/number/" + num_name;

        obj = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

        if (obj == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
            return;
        }

        obj.layer = gameObject.layer;

        if (num < 0)
        {
            return;
        }

        // 算出數字的位數
        var num_list = new List<int>();
        var c_num = num;
        int c_num_count = 0;

        while (true)
        {
            // Digits are collected least significant first, and 0 still yields one digit: 305
            // gives [5, 0, 3] with a count of 3.
            num_list.Add(c_num % 10);
            c_num /= 10;
            c_num_count++;

            if (c_num == 0)
            {
                break;
            }
        }

        // 算出要從哪個座標開始放置
        var c_first = c_num_count / 2;
        // c_x is where the ones digit, placed first, goes; each following digit moves size +
        // offset_x further left.
        float c_size = obj.GetComponent<UIWidget>().width;
        var c_x = 0f;

        // align 0 centers on x = 0. For 3 digits, c_x = size/2 + 0 + offset_x + size/2, so the
        // digits sit at size+offset_x, 0 and -(size+offset_x). For 2 digits, c_x = offset_x/2 +
        // size/2, giving ±(size+offset_x)/2.
        if (align == 0)
        {
            if (c_num_count % 2 == 0)
            {
                c_x = (offset_x / 2) + (c_size * (c_first - 1)) + (offset_x * (c_first - 1)) + (c_size / 2);
            }
            else
            {
                c_x = (c_size / 2) + (c_size * (c_first - 1)) + (offset_x * (c_first)) + (c_size / 2);
            }
        }
        else if (align == 1)
        {
            // align 1 puts the leading digit at 0 with the number extending right; any other align
            // leaves c_x at 0, so the ones digit sits at 0 and the number extends left.
            c_x = (c_num_count - 1) * (c_size + offset_x);
        }

        // 依序放置
        for (int i = 0; i < c_num_count; ++i)
        {
            var child = (GameObject)Instantiate(obj);
            child.transform.parent = parent.transform;
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = new Vector3(c_x, obj.transform.localPosition.y, obj.transform.localPosition.z);
            child.transform.localRotation = obj.transform.localRotation;
            child.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", num_name, num_list[i]);
            child.GetComponent<UISprite>().depth = depth;
            c_x = c_x - offset_x - c_size;
        }
    }

    public GameObject BindGameObject(string path)
    {
        var result = this.gameObject.bindGameObject(path);
        return result;
    }

    public UILabel BindLabel(string path)
    {
        var result = this.gameObject.bindComponent<UILabel>(path);
        return result;
    }

    public UIInput BindInput(string path)
    {
        var result = this.gameObject.bindComponent<UIInput>(path);
        return result;
    }

    public WebGLNativeInputField BindWebGlInput(string path)
    {
        var result = this.gameObject.bindComponent<WebGLNativeInputField>(path);
        if(result == null)
            Debug.LogError(path + " does not have WebGLNativeInputField");
        return result;
    }

    public UISprite BindSprite(string path)
    {
        return this.gameObject.bindComponent<UISprite>(path);
    }

    public UIToggle BindToggle(string path)
    {
        var result = this.gameObject.bindComponent<UIToggle>(path);
        return result;
    }

    public UITexture BindTexture(string path)
    {
        return this.gameObject.bindComponent<UITexture>(path);
    }

    public UITable BindTable(string path)
    {
        return this.gameObject.bindComponent<UITable>(path);
    }

    public UIScrollView BindScrollView(string path)
    {
        return this.gameObject.bindComponent<UIScrollView>(path);
    }

    public TweenAlpha BindTweenAlpha(string path)
    {
        return this.gameObject.bindComponent<TweenAlpha>(path);
    }

    public TweenScale BindTweenScale(string path)
    {
        return this.gameObject.bindComponent<TweenScale>(path);
    }

    /// <summary>
    /// Creating one registers the callback; it keeps the exact register, type and callback so that
    /// same pair can be removed.
    /// </summary>
    class ObjectEventData
    {
        private EventRegister _register;
        private int _type;
        private Action<object[]> _callback;

        public ObjectEventData(EventRegister register, int type, Action<object[]> callback)
        {
            _register = register;
            _type = type;
            _callback = callback;
            _register.Add(_type, _callback);
        }

        public void Remove()
        {
            _register.Remove(_type, _callback);
        }
    }
}
