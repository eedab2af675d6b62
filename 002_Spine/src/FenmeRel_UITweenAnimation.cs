/*
 * Plays a window's show tweens and after-event tweens, then calls a callback. showTween stores the
 * callback and its args and starts delayShow. delayShow waits showDelayTime, then checkShowTween
 * copies the enabled UITweener components of showTweenMediator onto this object and sets
 * callbackDelayTime to the longest copied duration. If neither onClick nor onPress is set,
 * delayCallback then waits that long and invokes the callback. Otherwise OnClick, or OnPress on
 * press down, loads the after-event tweens and starts delayCallback. Both tween sets write to the
 * same callbackDelayTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/FenmeRel/FenmeRel_UITweenAnimation")]
public class FenmeRel_UITweenAnimation : MonoBehaviour
{
    //分成兩個動畫, 一個是畫面出現時用的
    //假如畫面添加一個畫面由小變大的tween, 那麼當畫面載入時, 就會使用這個tween
    //另一個則是點擊按鈕或觸發後事件時, 用的tween, 一般可能是切畫面收回視窗那樣
    public tween_mediator showTweenMediator;
    public tween_mediator afterEventTweenMediator;

    /// <summary>
    /// When either flag is set, showTween does not call back after the show delay; the matching
    /// touch event starts the callback instead.
    /// </summary>
    public bool onClick = false;
    public bool onPress = false;

    bool isHaveTouchEvent = false;

    bool _isLoadShowTween = false;
    bool _isLoadAfterEventTween = false;

    public float showDelayTime;
    public float callbackDelayTime;

    /// <summary>
    /// Set only by showTween, together with _params.
    /// </summary>
    UITweenCallbackFun callback_fun;
    ArrayList _params;

    //以前的做法直接修改這個動畫
    //現在直接copy一份, 每個動畫的conponent可以互相進行比較的動畫
    List<UITweener> _showTweens = new List<UITweener>();
    List<UITweener> _afterEventTweens = new List<UITweener>();

    void Awake()
    {

    }

    void Start()
    {
    }

    void OnClick()
    {
        if (this.onClick != true)
        {
            return;
        }

        if (this.checkAfterEventTween())
        {
            Debug.Log("After Event Tween");
        }

        this.StartCoroutine(this.delayCallback());
    }

    void OnPress(bool pressed)
    {
        // Only the press-down edge triggers the tween and callback; releases are ignored.
        if (this.onPress != true || pressed != true)
        {
            return;
        }

        if (this.checkAfterEventTween())
        {
            Debug.Log("After Event Tween");
        }

        this.StartCoroutine(this.delayCallback());
    }

    #region Tween
    public void showTween(UITweenCallbackFun onCallback = null, ArrayList args = null)
    {
        if (onCallback == null)
        {
            // With no callback given, the onDestroy method below is used, and it only writes a log
            // line.
            this.callback_fun = this.onDestroy;
        }
        else
        {
            this.callback_fun = onCallback;
        }

        this._params = args;
        // Captured at show time, so later changes to onClick or onPress do not change whether
        // delayShow calls back.
        this.isHaveTouchEvent = this.onClick || this.onPress;

        this.StartCoroutine(this.delayShow());
    }

    //沒什麼用了, 只有少數會需要用到特別判斷的打開視窗
    //主要是檢查與載入動畫
    public bool checkShowTween()
    {
        //reset 
        this.callbackDelayTime = 0;

        if (this.showTweenMediator == null)
        {
            return false;
        }

        // Tweens are copied only on the first call; later calls recompute the delay from the
        // copies and return true without recopying, even if the first found none.
        if (!this._isLoadShowTween)
        {
            var loadCmps = this.showTweenMediator.gameObject.GetComponents<Component>();

            if (loadCmps.Length == 0)
            {
                return false;
            }

            for (int i = 0; i < loadCmps.Length; i++)
            {
                if (loadCmps[i].GetType().IsSubclassOf(typeof(UITweener)))
                {
                    var tweener = loadCmps[i] as UITweener;
                    //有些 tween 可能一開始不啟用 於是給予 enabled 功能判斷
                    //因為UITweener mono 本質上是必須將enabled打開才可啟用的
                    //所以為了給予一開始不打開, 改為 開啟放大auto tween 功能
                    //於是給予這個判斷
                    if (tweener.enabled == true)
                    {
                        // The copy is added to this object and kept in the list; the mediator's
                        // own component is not changed here.
                        UITweener returnTween = GMethod.CopyComponent(loadCmps[i], this.gameObject) as UITweener;

                        //比較如果有多個 tween 的效果, 會以最久的時間為最大考量
                        if (this.callbackDelayTime < returnTween.duration)
                        {
                            // Example: enabled tweens lasting 0.3 and 0.5 seconds leave
                            // callbackDelayTime at 0.5.
                            this.callbackDelayTime = returnTween.duration;
                        }

                        this._showTweens.Add(returnTween);
                    }
                }
            }

            //已經載入過組件了, 所以就不需要再做loadComponents的動作
            this._isLoadShowTween = true;

            return this._showTweens.Count > 0 ? true : false;
        }

        for (int i = 0; i < this._showTweens.Count; i++)
        {
            // Copies destroyed since loading compare equal to null under Unity's object equality
            // and are skipped.
            if (this._showTweens[i] != null && this.callbackDelayTime < this._showTweens[i].duration)
            {
                this.callbackDelayTime = this._showTweens[i].duration;
            }
        }

        return true;
    }

    /// <summary>
    /// Unlike checkShowTween, this does not reset callbackDelayTime. The delay can only rise, so it
    /// becomes the longer of the earlier value and the after-event durations.
    /// </summary>
    public bool checkAfterEventTween()
    {

        if (this.afterEventTweenMediator == null)
        {
            return false;
        }

        // Tweens are copied only once. Later calls return true without recomputing the delay, even
        // if the first load found no enabled tween. An empty component array returns false before
        // the flag is set, so the load is tried again on the next call.
        if (!this._isLoadAfterEventTween)
        {
            var loadCmps = this.afterEventTweenMediator.gameObject.GetComponents<Component>();

            if (loadCmps.Length == 0)
            {
                return false;
            }


            for (int i = 0; i < loadCmps.Length; i++)
            {
                if (loadCmps[i].GetType().IsSubclassOf(typeof(UITweener)))
                {
                    var tweener = loadCmps[i] as UITweener;
                    //有些 tween 可能一開始不啟用 於是給予 enabled 功能判斷
                    //因為UITweener mono 本質上是必須將enabled打開才可啟用的
                    //所以為了給予一開始不打開, 改為 開啟放大auto tween 功能
                    //於是給予這個判斷
                    if (tweener.enabled == true)
                    {
                        UITweener returnTween = GMethod.CopyComponent(loadCmps[i], this.gameObject) as UITweener;

                        //比較如果有多個 tween 的效果, 會以最久的時間為最大考量
                        if (this.callbackDelayTime < returnTween.duration)
                        {
                            this.callbackDelayTime = returnTween.duration;
                        }

                        this._afterEventTweens.Add(returnTween);
                    }
                }
            }

            //已經載入過組件了, 所以就不需要再做loadComponents的動作
            this._isLoadAfterEventTween = true;

            return this._afterEventTweens.Count > 0 ? true : false;
        }

        return true;
    }

    IEnumerator delayShow()
    {
        yield return new WaitForSeconds(this.showDelayTime);

        // Runs after the show delay, so callbackDelayTime is set before delayCallback reads it.
        this.checkShowTween();

        //當沒有任何事件委派時, 直接呼叫callback
        if (!this.isHaveTouchEvent)
        {
            this.StartCoroutine(this.delayCallback());
        }
    }
    IEnumerator delayCallback()
    {
        // WaitForSeconds reads callbackDelayTime when the coroutine starts, so later changes do
        // not shorten or lengthen this wait.
        yield return new WaitForSeconds(this.callbackDelayTime);

        // Passes this GameObject and the args that showTween stored.
        this.callback_fun.Invoke(this.gameObject, this._params);
    }

    void onDestroy(GameObject obj, ArrayList args = null)
    {
        Debug.Log("沒做任何事");
    }
    #endregion
}
