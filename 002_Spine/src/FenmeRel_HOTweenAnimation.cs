/*
 * Plays show and hide animations by copying the enabled tween components from a mediator object
 * onto a target, then calls back once the longest copied tween should be done. Awake hides the
 * target and Start may call showTween. showTween or hideTween store one shared callback and event,
 * wait their delay in a coroutine, load or restart the tweens through checkShowTween or
 * checkHideTween, and then invoke the callback after callbackDelayTime. The tweens are copied only
 * on the first check; later checks restart and replay the stored copies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[AddComponentMenu("HOTween/FenmeRel_HOTweenAnimation")]
public class FenmeRel_HOTweenAnimation : MonoBehaviour
{
	//=================== Attribute ======================
	public tween_mediator showTweenMediator;	        // 顯示動畫設定
    public tween_mediator hideTweenMediator;			// 隱藏動畫設定

	public GameObject target;					        // 要複製動畫的目標物件
	public bool startRun = true;						// 是否直接執行Show動畫

	private bool _isLoadShowTween = false;			// 是否已讀取顯示動畫
    private bool _isLoadHideTween = false;			// 是否已讀取隱藏動畫
	private List<IHOTweener> _showTweens = new List<IHOTweener>();			// 顯示動畫
    private List<IHOTweener> _hideTweens = new List<IHOTweener>();			// 隱藏動畫

	public float startTweenDelayTime = 0.0f;			// 動畫延遲時間
    public float hideTweenDelayTime = 0.0f;				// 動畫延遲時間
	
	/// <summary>
	/// Show and hide share this value and it is never reset, so once both sets are loaded it holds
	/// the longest duration across both; e.g. show tweens of 0.5 and 1.2 seconds set it to 1.2.
	/// </summary>
	private float callbackDelayTime = 0.0f;				// 動畫結束回叫函數的延遲時間(取動畫設定的最大值)

    /// <summary>
    /// Only one callback and one event are held, so a hideTween call made before a pending show
    /// callback fires replaces what that callback will invoke.
    /// </summary>
    private HOTweenCallbackFun callback_fun = null;
    private HOTweenAnimEvent _event = null;
    //===================== function =====================

	/* 新Unity UI系統並沒有一開始就讓Objec自己關閉，所以需要自行關閉
	 */ 
	void Awake()
	{
		if(target == null)
		{
			Debug.LogError("FenmeRel_HOTweenAnimation target tween is null");
			return;
		}

		// The target stays inactive until checkShowTween activates it.
		target.SetActive( false );
	}

	// Use this for initialization
	void Start () 
	{
		if(startRun)
		{
            showTween();
		}
	}
	
	//===================== function =====================

    /// <summary>
    /// 顯示動畫(copy一份物件顯示在目標上)
    /// </summary>
    /// <param name="onCallback">callback</param>
    /// <param name="args">回叫之參數</param>
    public void showTween(HOTweenCallbackFun onCallback = null , object[] args = null)
    {
        if (onCallback == null)
        {
            // With no callback given, the default destroys the event's sourse object once the
            // animation time has passed.
            callback_fun = new HOTweenCallbackFun(onDestroy);
        }
        else
        {
            callback_fun = new HOTweenCallbackFun(onCallback);
        }

        _event = new HOTweenAnimEvent(this.gameObject, args);
        
        // If this object is inactive no coroutine starts, but the callback and event above have
        // still been replaced.
        if (this.gameObject.activeInHierarchy)
        {
            this.StartCoroutine(delayShow());
        }
    }

    /// <summary>
    /// 隱藏動畫(copy一份物件顯示在目標上)
    /// </summary>
    /// <param name="onCallback">回叫</param>
    /// <param name="args">回叫之參數</param>
    public void hideTween(HOTweenCallbackFun onCallback = null, object[] args = null)
    {
        if (onCallback == null)
        {
            callback_fun = new HOTweenCallbackFun(onDestroy);
        }
        else
        {
            callback_fun = new HOTweenCallbackFun(onCallback);
        }

        _event = new HOTweenAnimEvent(this.gameObject, args);
        // Unlike showTween, this starts the coroutine without checking whether the object is
        // active.
        this.StartCoroutine(delayHide());
    }

	/// <summary>
	/// 檢查顯示動畫是否設定
	/// 若已經設定過就直接Reset動畫，不會重抓設定
	/// </summary>
	/// <returns><c>true</c> if check show tween; otherwise, <c>false</c>.</returns>
	public bool checkShowTween()
	{
		if( showTweenMediator == null )
		{
			return false;
		}
        
        if (target == null)
        {
            return false;
        }
        
        // The target is activated before loading, so every show check makes it visible;
        // checkHideTween leaves its active state alone.
        target.SetActive( true );

		if( !_isLoadShowTween )
		{
            Component[] t_components = showTweenMediator.gameObject.GetComponents<Component>();
			
			if( t_components.Length == 0 )
				return false; 
			
			for( int i=0; i<t_components.Length; i++ )
			{
				// IsSubclassOf excludes HOTweener itself. HOTweenSequence is not a HOTweener, so
				// the next branch matches it by exact type.
				if(t_components[i].GetType().IsSubclassOf(typeof(HOTweener)))
				{
					HOTweener t_tween = t_components[i] as HOTweener;
					
					if( t_tween.enabled )
					{
						// Nothing is played here on first load; only later calls restart and play
						// the stored copies.
						HOTweener tween = t_components[i].CopyComponent(target) as HOTweener;
						
						if( callbackDelayTime < tween.duration )
							callbackDelayTime = tween.duration;
						
						_showTweens.Add(tween);
					}
				}
                else if (t_components[i].GetType().Equals(typeof(HOTweenSequence)))
                {
                    HOTweenSequence t_tween = t_components[i] as HOTweenSequence;

                    if (t_tween.enabled)
                    {
                        HOTweenSequence tween = t_components[i].CopyComponent(target) as HOTweenSequence;

                        if (callbackDelayTime < tween.duration)
                            callbackDelayTime = tween.duration;

                        _showTweens.Add(tween);
                    }
                }
			}
			
			// This is set even when no enabled tween was found, so later calls skip the scan and
			// return false.
			_isLoadShowTween = true;
			
			return _showTweens.Count > 0;
		}
		else
		{
			Debug.Log("Tweens reset");

			if( _showTweens.Count == 0 )
				return false;

            foreach (IHOTweener item in _showTweens)
            {
                // On a HOTweenSequence, restart does nothing and play builds a fresh sequence.
                item.restart();
                item.play(true);
            }
		}

		return true;
	}

    /// <summary>
    /// 檢查隱藏動畫是否設定
    /// 若已經設定過就直接Reset動畫，不會重抓設定
    /// </summary>
    /// <returns></returns>
    public bool checkHideTween()
    {
        if (hideTweenMediator == null)
        {
            return false;
        }

        if (target == null)
        {
            return false;
        }

        if (!_isLoadHideTween)
        {
            Component[] t_components = hideTweenMediator.gameObject.GetComponents<Component>();

            if (t_components.Length == 0)
                return false;

            for (int i = 0; i < t_components.Length; i++)
            {
                if (t_components[i].GetType().IsSubclassOf(typeof(HOTweener)))
                {
                    HOTweener t_tween = t_components[i] as HOTweener;

                    if (t_tween.enabled)
                    {
                        // copy一份動畫物件組件
                        HOTweener tween = t_components[i].CopyComponent(target) as HOTweener;

                        // 歸算出回應的時間
                        if (callbackDelayTime < tween.duration)
                            callbackDelayTime = tween.duration;

                        _hideTweens.Add(tween);
                    }
                }
                else if (t_components[i].GetType().Equals(typeof(HOTweenSequence)))
                {
                    HOTweenSequence t_tween = t_components[i] as HOTweenSequence;

                    if (t_tween.enabled)
                    {
                        // copy一份動畫物件組件
                        HOTweenSequence tween = t_components[i].CopyComponent(target) as HOTweenSequence;

                        // 歸算出回應的時間
                        if (callbackDelayTime < tween.duration)
                            callbackDelayTime = tween.duration;

                        _hideTweens.Add(tween);
                    }
                }
            }

            _isLoadHideTween = true;

            return _hideTweens.Count > 0;
        }
        else
        {
            Debug.Log("Tweens reset");

            if (_hideTweens.Count == 0)
                return false;

            foreach (IHOTweener item in _hideTweens)
            {
                item.restart();
                item.play(true);
            }
        }

        return true;
    }

	// 延遲顯示動畫
    private IEnumerator delayShow()
    {
        yield return new WaitForSeconds(startTweenDelayTime);

        // The result is ignored, so the callback still fires after callbackDelayTime even when no
        // tweens were loaded.
        checkShowTween();
        this.StartCoroutine(delayCallback());
    }

    // 延遲隱藏動畫
    private IEnumerator delayHide()
    {
        yield return new WaitForSeconds(hideTweenDelayTime);

        checkHideTween();
        this.StartCoroutine(delayCallback());
    }

    // 延遲回叫
    private IEnumerator delayCallback()
    {
        // The wait is counted from when the tweens load, so a show callback fires
        // startTweenDelayTime plus callbackDelayTime after showTween, e.g. 0.3 + 1.2 = 1.5
        // seconds.
        yield return new WaitForSeconds(callbackDelayTime);
        callback_fun(_event);
    }

    private void onDestroy(HOTweenAnimEvent e)
    {
        Destroy(e.sourse);
    }
}
