/*
 * Runs one scatter bonus game as a MonoBehaviour. It finds the Foreground, Middle and Background
 * layers and an optional button manager in Awake. Init runs Create once, then StartGame, which
 * starts the music, the start coroutine and the button enter effects. Play opens the game to
 * touches and may schedule an automatic skip. End, reached by a pick or by the skip, sends
 * GameResult, raises onEnd and then Close, which resets state and shows the slot again. Subclasses
 * customise each step through the virtual On* hooks and coroutines.
 */
using UnityEngine;
using System.Collections;
using System;

public class cs_ScatterGameBase : MonoBehaviour {
    /// <summary>
    /// Order of the result used by the skip path, passed to the button manager by OnSkip.
    /// </summary>
    public int DefaultResultOrder = 0;

    public ScatterGameResult[] ScatterGameResultData = new ScatterGameResult[0];
	public int OnClickSound = 0;
	
	[System.NonSerialized]
	public int ButtonNumber;
    /// <summary>
    /// Per-stage mode settings that BtnManager.Play reads for buttons, labels and click effects.
    /// </summary>
    public ShowButtonState btnEffectType = new ShowButtonState();
    public ShowLabelState TitleEffectType = new ShowLabelState();
    public ShowEffectState ShowEffectType = new ShowEffectState();
    
	protected GameObject _foreground;
	protected GameObject _middle;
	protected GameObject _background;
	protected BtnManager _btnManager;

	protected bool IsCreate{ get; private set; }
	protected bool IsStart{ get; private set; }

	public delegate void OnScatterGameResetHandler();
	public event OnScatterGameResetHandler onReset;
	public delegate void OnScatterGameCreateHandler();
	public event OnScatterGameCreateHandler onCreate;
	public delegate void OnScatterGameEndHandler();
	public event OnScatterGameEndHandler onEnd;
    public delegate void OnScatterGameObjectTouch(GameObject obj, TouchDownEvtArg e);
    public event OnScatterGameObjectTouch onObjTouchDown;

    /// <summary>
    /// Set from outside, by a pick through GetGameResult or by Reset and SkipPlay to the zero
    /// default. It is read here when ending the game.
    /// </summary>
    public ScatterGameResult GameResult { private get; set; }

    #region Unity default

    void Awake()
    {
        _foreground = transform.Find("Foreground").gameObject;
        _middle = transform.Find("Middle").gameObject;
        _background = transform.Find("Background").gameObject;
        Transform btnTrans = _middle.transform.Find("ButtonMain");
		// ButtonMain under Middle is optional. Without it, the button calls in StartGame and
		// OnSkip are skipped.
		if (btnTrans != null) {
			_btnManager = new BtnManager (this, btnTrans.gameObject);	
		}
    }

    void Start() { 
    }

    #endregion

    #region 遊戲操作

    public void Init()
    {
		IsStart = false;
        OnInit();
        // IsCreate guards Create, so later Init calls only restart the game and do not raise
        // onCreate again.
        if (!IsCreate)
        {
            Create();
        }
        StartGame();
    }

    public void Init(System.Collections.ArrayList args)
    {
		IsStart = false;
        OnInit(args);
        if (!IsCreate)
        {
            Create();
        }
        StartGame();
    }

    protected virtual void OnInit() { }
    protected virtual void OnInit(System.Collections.ArrayList args) { }

    public void Create()
    {
        OnCreate();
        if (onCreate != null) onCreate();
        IsCreate = true;
    }

    protected virtual void OnCreate() { }

    public void StartGame()
    {
        PlayGameBGM();
        StartCoroutine(StartGameCoroutine());
		if (_btnManager!= null) {
			_btnManager.Play((int)BtnManager.EffectType.EnterGame);
		}
    }

    public virtual void PlayGameBGM()
    {
        cs_main.getInstance.getCsAudioM.playBGMusic(12);
    }

    /// <summary>
    /// Waits for the subclass start sequence to finish, then opens the game to touches with Play.
    /// </summary>
    IEnumerator StartGameCoroutine()
    {
        yield return StartCoroutine(OnStarGame());
        Play();
    }

    protected virtual IEnumerator OnStarGame()
    {
        yield break;
    }

	Coroutine autoSkipGame = null;
	public void Play()
	{
		IsStart = true;
        // The guard keeps a single auto-skip check running. Reset and StopSkipPlay clear it so a
        // later Play can schedule one again.
        if (autoSkipGame == null)
        {
            autoSkipGame = StartCoroutine(CheckSkipStart());
        }
        OnPlay();
    }
    
    protected virtual void OnPlay(){ }
	
	
    public void End()
    {
        // Clearing IsStart first stops TouchAction from taking more input while the end sequence
        // runs.
        IsStart = false;
        StartCoroutine(EndGameCoroutine());
	}

    IEnumerator EndGameCoroutine()
    {
        // Order matters: the subclass end animation runs, then the result is sent, then onEnd
        // listeners run, then Close resets everything.
        yield return StartCoroutine(OnEnd(GameResult));
        cs_net_sender_slots.getInstance.sendFreeSpinGameResult(GameResult);
        if (onEnd != null) onEnd();
        Close();
    }

    protected virtual IEnumerator OnEnd(ScatterGameResult gameScript)
    {
        yield break;
    }

    public void Close()
    {
        OnClose();
        Reset();
        cs_slot_main.getInstance.ShowSlot();
    }

    protected virtual void OnClose()
    {

    }

    public void Reset()
    {
        // Returns the result to the zero default and forgets the skip coroutine before the reset
        // hooks and listeners run.
        GameResult = GetDefaultGameResult();
        autoSkipGame = null;
        OnReset();
        if (onReset != null) onReset();
    }

    protected virtual void OnReset() { }

	public void TouchAction(cs_TouchBoxParam param)
	{
		// Touches are ignored unless the game is started. Any accepted touch also cancels a
		// pending automatic skip.
		if (IsStart) {
			StopSkipPlay ();
			switch (param._mouseMode) {
			case "Down":
                    // A fresh argument is made for each touch down, so listeners add their waiting
                    // time to it.
                    TouchDownEvtArg e = new TouchDownEvtArg();
                    OnTouchActionDown(param._gameObject, e);
				break;
			case "Drag":
				OnTouchActionDrag(param._gameObject);
				break;
			case "Up":
				OnTouchActionUp(param._gameObject);
				break;	
            }
		}
	}

	protected virtual void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
	{
        if (onObjTouchDown != null)
        {
            onObjTouchDown(obj, e);
        }
    }
    
	protected virtual void OnTouchActionDrag(GameObject obj)
	{
		} 
	
	
    protected virtual void OnTouchActionUp(GameObject obj)
	{
	} 	

	public virtual void UnityAnimCompleted(GameObject GObj)
    {
        GObj.GetComponent<Animation> ().Stop();
        // An object named "Anchor", or one whose parent's name starts with "Anchor", removes its
        // parent; anything else removes only itself.
        if (GObj.name.Equals ("Anchor")||GObj.transform.parent.name.StartsWith("Anchor")) {
			Destroy (GObj.transform.parent.gameObject);
		} else {
			Destroy (GObj);
		}
	}

	public void CollisionAction(cs_CollisionBoxParam param)
	{
        switch (param._collisionMode)
        {
            case "Enter":
                OnCollisionActionEnter(param._gameObject);
                break;
            case "Stay":
                OnCollisionActionStay(param._gameObject);
                break;
            case "Exit":
                OnCollisionActionExit(param._gameObject);
                break;
        }
    }

    protected virtual void OnCollisionActionEnter(GameObject obj)
    {
    }

    protected virtual void OnCollisionActionStay(GameObject obj)
    {
    }

    protected virtual void OnCollisionActionExit(GameObject obj)
    {
        
    }
	
	public void TriggerAction(cs_TriggerBoxParam param)
	{
        switch (param._triggerMode)
        {
            case "Enter":
                OnTriggerActionEnter(param._gameObject);
                break;
            case "Stay":
                OnTriggerActionStay(param._gameObject);
                break;
            case "Exit":
                OnTriggerActionExit(param._gameObject);
                break;
        }
    }

    protected virtual void OnTriggerActionEnter(GameObject obj)
    {
    }

    protected virtual void OnTriggerActionStay(GameObject obj)
    {
    }

    protected virtual void OnTriggerActionExit(GameObject obj)
    {
    }

    protected void SetCloneSuffix(GameObject GObj)
    {
        // Also visits GObj's own PackedSprite, which the name check skips. For example, a child
        // "Coin" becomes "Coin(Clone)" and a name already ending in "(Clone)" is left as it is.
        var pss = GObj.GetComponentsInChildren<PackedSprite>();
        if (pss == null)
        {
            return;
        }
        for (int i = 0; i < pss.Length;i++ )
        {
            if (!pss[i].name.EndsWith("(Clone)") && !pss[i].name.Equals(GObj.name))
            {
                pss[i].name = pss[i].name + "(Clone)";
            }
        }
    }

    /// <summary>
    /// Maps a screen position into a 1280x800 space centred on 0, fitting a 16:10 area and ignoring
    /// the bars. For example, at 1920x1080 the width becomes 1728 with 96 on each side, so x 960
    /// maps to 0.
    /// </summary>
    public Vector3 ClickPositionCorrection(Vector3 pos)
    {
        float width = Screen.width;
        float height = Screen.height;
        float width_plus = 0;
        float height_plus = 0;
        if ((float)(Screen.width) / (float)(Screen.height) < (1.6f))
        {
            // For example, at 1024x768 the height becomes 640 with 64 above and below, so y 384
            // maps to 0.
            height = (float)(width) / (1.6f);
            height_plus = (Screen.height - height) / 2f;
        }
        else if ((float)(Screen.width) / (float)(Screen.height) > (1.6f))
        {
            width = height * 1.6f;
            width_plus = (Screen.width - width) / 2f;
        }
        return new Vector3((pos.x - width / 2 - width_plus) * (1280f / width), (pos.y - height / 2 - height_plus) * (800f / height), pos.z);
    }

    public void PlaySound(int soundId)
    {
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", soundId), false);
    }

	public delegate void DelayCallback(); 

	/// <summary>
	/// Calls callback once, after time seconds, on a coroutine of this component.
	/// </summary>
	public void DelayCall(float time, DelayCallback callback)
	{
		StartCoroutine(delayCallCoroutine(time, callback));
	}

	IEnumerator delayCallCoroutine(float time, DelayCallback callback)
	{
		yield return new WaitForSeconds(time);
		callback();
	}

    /// <summary>
    /// 自動玩法回合設定，若開啟則進行自動模式！
    /// </summary>
    protected virtual IEnumerator CheckSkipStart()
    {
        // The auto-skip runs only when all three flags are set and the configured delay is above
        // zero. Otherwise the coroutine ends and nothing is skipped.
        if (cs_main.getInstance.getCsGc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.isAutoSpinSkip[6])
		{
			if (cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0f)
			{
				yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
                SkipPlay();
			}
		}
    }

    protected void SkipPlay()
    {
        // The skip always ends with the zero default result, whatever button was shown.
        GameResult = GetDefaultGameResult();
        StartCoroutine(skipCoroutine());
    }

    IEnumerator skipCoroutine() 
    {
        // The subclass skip sequence must finish before End sends the result.
        yield return OnSkip();
        End();
    }

    protected virtual IEnumerator OnSkip()
    {
        if (_btnManager != null)
        {
            _btnManager.ShowButton(DefaultResultOrder, BtnManager.EffectType.OnSkip, ShowButtonState.ShowButtonType.NoEffect);
        }
        yield break;
    }

    protected void StopSkipPlay()
    {
        // Nulling the handle after stopping lets Play schedule a new check later.
        if (autoSkipGame != null)
        {
            StopCoroutine(autoSkipGame);
            autoSkipGame = null;
        }
    }

    public virtual ScatterGameResult GetGameResult(int order)
    {
        // The order is the button index parsed in BtnManager, so it must be below the length of
        // the result data or the lookup throws.
        return ScatterGameResultData[order];
    }

    protected virtual ScatterGameResult GetDefaultGameResult()
    {
        return new ScatterGameResult()
        {
            multiplier = 0,
            spinTimes = 0
        };
    }
    #endregion
}
