/*
 * Runs one scratch-card surface from pointer events. Init finds the card texture and binds press
 * and drag handlers to it. It also points the camera tagged FogOfWarTag at a temporary
 * RenderTexture, which the card material reads as "_Mask". Every scratch step, whether from the
 * pointer, the end of a drag or AutoScratchAnim's fixed path, goes through DoScratch. DoScratch
 * moves the "mask" sprite under that camera to a spot mapped from the card's local coordinates.
 * Scratching is blocked until cs_scratch_main holds result data: a press before then asks for a
 * result, and Update sets _haveResult once it arrives. resetCardTexture repeats the Init setup on
 * a card object picked by layout and language, and the public callbacks report touch, drag and
 * effect events outward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_scratch_base : MonoBehaviour
{
	/// <summary>
	/// 刮刮卡層級紋理
	/// </summary>
	public GameObject _mainTexture;

	/// <summary>
	/// UITexture
	/// </summary>
	private UITexture _uiTex;

	/// <summary>
	/// 刮刮卡設定的固定紋理
	/// </summary>
	private Texture2D _tex;

	/// <summary>
	/// 刮刮卡寬度
	/// </summary>
	private int _mWidth;

	/// <summary>
	/// 刮刮卡高度
	/// </summary>
	private int _mHeight;

	/// <summary>
	/// 刷子大小
	/// </summary>
	private int _brushSize;


	private int c_frame;

	/// <summary>
	/// 是否有拿到結果
	/// </summary>
	private bool _haveResult = false;

	/// <summary>
	/// 開始刮卡
	/// </summary>
	private bool _isStart = false;

	/// <summary>
	/// touch down右邊
	/// </summary>
    public Action<bool, Vector3> cb_touchDown = null;

	/// <summary>
	/// drag start右邊
	/// </summary>
    public Action cb_dragStart = null;

	/// <summary>
	/// drag end右邊
	/// </summary>
    public Action cb_dragEnd = null;

	/// <summary>
	/// on drag右邊
	/// </summary>
    public Action<Vector3> cb_onDrag = null;

	/// <summary>
	/// 觸發特效右邊
	/// </summary>
    public Action<bool> cb_showEffect = null;

	/// <summary>
	/// 奧比作用
	/// </summary>
	private GameObject[] cardTexture;
	/// <summary>
	/// Filled only for LayOutType 2, with three entries that resetCardTexture shows or hides by the
	/// same index as cardTexture.
	/// </summary>
	private GameObject[] cardBackground;
	private GameObject[] cardGroup;

	/// <summary>
	/// 刮刮卡的攝影機
	/// </summary>
	private Camera _fogOfWarCamera;

	/// <summary>
	/// 設定刮刮卡攝影機的rendertexture
	/// </summary>
	private RenderTexture _rt;

	/// <summary>
	/// 刮刮卡功能用
	/// </summary>
	private Transform _mask;
	/// <summary>
	/// Trailing sprite that jumps to _mask when scratching turns on and then follows it in Update.
	/// </summary>
	private Transform _maskf;
	private SpriteRenderer _mask_renderer;
	private SpriteRenderer _maskf_renderer;
	/// <summary>
	/// True while both mask renderers are on, so EnableScratch can tell the first stamp after a
	/// pause from the ones that follow.
	/// </summary>
	private bool _sprite_enabled;

	/// <summary>
	/// 開始刮卡位置
	/// </summary>
	private Vector3 _startPos = Vector3.zero;

	/// <summary>
	/// 刮卡比例
	/// </summary>
	private float rt_scale = 1 / 4f;

	/// <summary>
	/// 奧比作用
	/// </summary>
	private int layoutType;
	/// <summary>
	/// Read by Init, AutoScratchAnim and resetCardTexture, so it must be set before Init runs; 2
	/// gives three alternate cards, and 1 gives two when UseMultiLang is also set.
	/// </summary>
	public int LayOutType{
		get{return layoutType;}
		set{layoutType = value;}
	}

	/// <summary>
	/// 台灣在多國語系會圖片會不一樣
	/// </summary>
	private bool bUseMultiLang;
	/// <summary>
	/// Only has an effect together with LayOutType 1, where it adds the language-dependent second
	/// card texture.
	/// </summary>
	public bool UseMultiLang{
		get{return bUseMultiLang;}
		set{bUseMultiLang = value;}
	}

	#region 初始化 刮刮卡Init
    /// <summary>
    /// Must run before any pointer event, reset or DoScratch, because it fills _uiTex, the camera,
    /// _rt and the mask transforms that all of them use.
    /// </summary>
    public void Init()
	{
		//--gm 關閉log text開啟
		if(GameConfig.GM)
		{
			// Turns the GM log gesture off while this card is live; OnDestroy turns it back on.
			cs_main.getInstance.SwitchLogGuesture (false);
		}
		
		// Always starts on main/card_Texture, even when a layout has alternates; resetCardTexture
		// moves it to the chosen one.
		_mainTexture = gameObject.transform.Find ("main/card_Texture").gameObject;
		cardTexture = null;
		cardBackground = null;
		cardGroup = null;

		// Index 0 is the plain card_Texture, and indexes 1 and 2 use numbered suffixes;
		// backgrounds and groups are numbered from 0, so entry i of each array belongs together.
		if (LayOutType == 2) {
			cardTexture = new GameObject[3];
			cardTexture[0] = gameObject.transform.Find ("main/card_Texture").gameObject;
			for (int i = 1; i < cardTexture.Length; i++) {
				string textureString = string.Format ("main/card_Texture_{0}", i);
				GameObject texObj = gameObject.transform.Find (textureString).gameObject;
				if (texObj != null) {
					cardTexture [i] = texObj;
				}
			}

			cardBackground = new GameObject[3];
			for (int i = 0; i < cardBackground.Length; i++) {
				string textureString = string.Format ("main/card(Background_{0})", i);
				GameObject texObj = gameObject.transform.Find (textureString).gameObject;
				if (texObj != null) {
					cardBackground [i] = texObj;
				}
			}

			cardGroup = new GameObject[3];
			for (int i = 0; i < cardGroup.Length; i++) {
				string textureString = string.Format ("main/group(world_{0})", i);
				GameObject texObj = gameObject.transform.Find (textureString).gameObject;
				if (texObj != null) {
					cardGroup [i] = texObj;
				}
			}
		}

		// Index 0 is the default card and index 1 the "_tw" card, which resetCardTexture picks by
		// language.
		if (LayOutType == 1 && UseMultiLang) {
			cardTexture = new GameObject[2];
			cardTexture [0] = gameObject.transform.Find ("main/card_Texture").gameObject;
			cardTexture [1] = gameObject.transform.Find ("main/card_Texture_tw").gameObject;
		}

		//--?檢查是否有刮刮卡，沒有刮刮卡會error退出
		if(_mainTexture == null)
		{
            Debug.LogError("_mainTexture = null");
		}

		//--綁訂按鈕
		UIEventListener.Get(_mainTexture).onPress += OnPointerPress;
		UIEventListener.Get(_mainTexture).onDragStart += OnDragStart;
		UIEventListener.Get(_mainTexture).onDrag += OnPointerDrag;
		UIEventListener.Get(_mainTexture).onDragEnd += OnDragEnd;

		//--取得刮刮卡上層層級
		
		if(_mainTexture != null)
		{
			_uiTex = _mainTexture.GetComponentInChildren<UITexture>();
		}
		
		//--設定刮刮卡預設圖片
		_tex = (Texture2D)_uiTex.mainTexture;
		_mWidth = _tex.width;
		_mHeight = _tex.height;
		
		//--設定刷子大小
		_brushSize = 50;
		
		//--設定刮卡用攝影機
		_fogOfWarCamera = GameObject.FindGameObjectWithTag("FogOfWarTag").GetComponent<Camera>();
		// Each frame the camera output starts as opaque black wherever no mask sprite is drawn.
		_fogOfWarCamera.clearFlags = CameraClearFlags.SolidColor;
		_fogOfWarCamera.backgroundColor = new Color32(0, 0, 0, 255);
		_fogOfWarCamera.enabled = true;
		
		//--?沒有設定會進來
		if(_rt == null)
		{
			//--畫刮卡板load texture
			_rt = RenderTexture.GetTemporary((int)(_uiTex.width * rt_scale), (int)(_uiTex.height * rt_scale));
			//--顯示刮掉後的畫質
			_fogOfWarCamera.targetTexture = _rt;
		}
		
		//--預設刮刮卡紋理與刮刮卡遮罩
		_uiTex.material.mainTexture = _uiTex.mainTexture;
		// The card material reads the camera output through its _Mask property, which links the
		// sprite positions to what shows on the card.
		_uiTex.material.SetTexture("_Mask", _rt);
		
		//--刮刮卡攝影機的介面紋理
		_mask = _fogOfWarCamera.transform.Find("mask");
		_maskf = _fogOfWarCamera.transform.Find("maskf");
		// Renderers are cached so that EnableScratch and DisableScratch only toggle them.
		_mask_renderer = _mask.GetComponent<SpriteRenderer>();
		_maskf_renderer = _maskf.GetComponent<SpriteRenderer>();

		// Starts with the mask sprites hidden and _haveResult false.
		reset();
	}
	#endregion

    /// <summary>
    /// Undoes Init in reverse order: clears the material slots, detaches and releases the texture,
    /// hides the sprites, disables the camera and restores the GM gesture.
    /// </summary>
    private void OnDestroy()
    {
		//--解除遮罩
		if(_uiTex.material != null)
		{
			_uiTex.material.mainTexture = null;
			_uiTex.material.SetTexture("_Mask", null);
		}

		//--將刮刮卡攝影機的rt設定取消掉
		if(_fogOfWarCamera != null)
		{
			_fogOfWarCamera.targetTexture = null;
		}
		
		// A texture taken with GetTemporary goes back to Unity's pool. The camera was detached
		// first so it no longer renders into it.
		RenderTexture.ReleaseTemporary(_rt);
		
		//--設定rt
		_rt = null;
		
		reset();
		
		//--將刮刮卡攝影機關掉
		if(_fogOfWarCamera != null)
		{
			_fogOfWarCamera.enabled = false;
		}

		//--gm 關閉log text開啟
		if(GameConfig.GM)
		{
			cs_main.getInstance.SwitchLogGuesture (true);
		}
    }

    /// <summary>
    /// Does nothing until a press has started the card. It then polls for result data each frame
    /// until it appears, which unlocks TryDrag and press scratching.
    /// </summary>
    void Update()
    {
		if(_isStart == false)
		{
			return;
		}
		
		if(_haveResult == false)
		{
			if(cs_scratch_main.getInstance.getResultData != null)
			{
				_haveResult = true;
			}
		}
		
		// MoveTowards moves at most 0.2 world units per frame, so a gap of 1 unit closes in 5
		// frames and the trailing sprite lags behind fast strokes.
		if(_maskf_renderer.enabled)
		{
			//--磨刮時的特效運動
            _maskf.position = Vector3.MoveTowards(_maskf.transform.position, _mask.position, 0.2f);
		}
    }
	
	#region 重置與預設值 reset
    /// <summary>
    /// Clears _haveResult, so after a reset the next scratch again waits for Update to see result
    /// data.
    /// </summary>
    public void reset()
	{
		DisableScratch();
		
		_mainTexture.SetActive(true);
		_haveResult = false;
		
		// StartCoroutine cannot run on an inactive object, so the one-frame clear switch is
		// skipped when the card is hidden.
		if(gameObject.activeSelf)
		{
			if(gameObject.activeInHierarchy)
			{
				// For one frame the camera does not clear its target; resetBack restores
				// SolidColor on the next frame.
				_fogOfWarCamera.clearFlags = CameraClearFlags.Nothing;
            	StartCoroutine(resetBack());
			}
		}
	}

    IEnumerator resetBack()
    {
        yield return null;
        _fogOfWarCamera.clearFlags = CameraClearFlags.SolidColor;
    }
	#endregion
	
	#region 設定是否開始刮卡 callAutoScratchAnim
	/// <summary>
	/// Started by name so that callStopAutoScrathAnim can stop it by the same name, because
	/// StopCoroutine(string) only stops coroutines started that way.
	/// </summary>
	public void callAutoScratchAnim()
	{
		StartCoroutine("AutoScratchAnim");
	}
	/// <summary>
	/// Reports a drag end right away, so listeners act as if the pointer was lifted mid-path.
	/// </summary>
	public void callStopAutoScrathAnim()
	{
		StopCoroutine("AutoScratchAnim");
		if(cb_dragEnd != null)
		{
			cb_dragEnd();
		}
	}
	
	/// <summary>
	/// Draws a zigzag through fixed points in the card's local space by stamping DoScratch every
	/// _brushSize/5 = 10 units along each segment. This needs no result data and fires the same
	/// drag and effect callbacks as a real drag.
	/// </summary>
	IEnumerator AutoScratchAnim()
	{
		Vector3[] autoPath;
		float timespeed;
		int speed;
		switch(layoutType){
		case 0:
		case 1:
			{
				//--?自動刮卡的軌跡
				autoPath = new Vector3[]
				{
					//--開始
					new Vector3(-290f, -12f),
					new Vector3(150f, 130f),
					new Vector3(-60f, -100f),
					//--結束
					new Vector3(240f, -60f)
				};
				//--?設定刮刮卡到最後一秒的時間
				timespeed = 0.005f;
				// After every fourth stamp the coroutine waits timespeed; layout 2 waits after
				// every sixth stamp.
				speed = 4;
				break;
			}
		case 2:
			{
				autoPath = new Vector3[]
				{
					//--開始
					new Vector3(-400f, -12f),
					new Vector3(150f, 130f),
					new Vector3(-60f, -100f),
					//--結束
					new Vector3(450f, -60f)
				};
				// Layout 2 uses a wider path to cover its wider card.
				timespeed = 0.001f;
				speed = 6;
				break;
			}
		default:
			{
				//--?自動刮卡的軌跡
				autoPath = new Vector3[]
				{
					//--開始
					new Vector3(-290f, -12f),
					new Vector3(150f, 130f),
					new Vector3(-60f, -100f),
					//--結束
					new Vector3(240f, -60f)
				};
				//--?設定刮刮卡到最後一秒的時間
				timespeed = 0.005f;
				speed = 4;
				break;
			}
		}

		int i = 0;
		Vector3 curPos = Vector3.zero;
		Vector3 newPos = Vector3.zero;

		//--按下左鍵時
		if(cb_touchDown != null)
		{
			// The press is reported at the local origin, not at the first path point.
			cb_touchDown(true, curPos);
		}
		
		//--刮卡開始
		while(i < autoPath.Length)
		{
			int nextPoint = i + 1;
			// The last point only ends a segment, so four points give three segments.
			if(nextPoint >= autoPath.Length)
			{
				break;
			}
			
			curPos = autoPath[i];
			newPos = autoPath[nextPoint];
			
			//--開始刮刮卡
			int minDis = _brushSize / 5;
			Vector3 transfPos = (newPos - curPos).normalized;
			// The length is truncated to whole units. For (-290,-12) to (150,130) the length is
			// about 462.3, which becomes 462; 462/10 gives 46 stamps at 10, 20, … 460 units from
			// the start.
			int distance = (int)(newPos - curPos).magnitude;
			int size = distance / minDis;
			Vector3[] posTmp = new Vector3[size];
			
			for(int count = 0; count < posTmp.Length; count++)
			{
				// Stamps start one step past curPos, so a segment's start point is never stamped
				// itself; the last stamp of the previous segment lies within 10 units of it.
				posTmp[count] = curPos + transfPos * (count + 1) * minDis;
			}
			
			//--計數器
			int temp = 0;
			for(int count = 0; count < posTmp.Length; count++)
			{
				temp++;
				
				// A wait this short still resumes no earlier than the next frame, so about speed
				// stamps are drawn per frame.
				if(temp % speed == 0)
				{
					yield return new WaitForSeconds(timespeed);
				}
				
				DoScratch(posTmp[count]);
				if(cb_onDrag != null)
				{
					cb_onDrag(posTmp[count]);
				}
				
				if(cb_showEffect != null)
				{
					cb_showEffect(true);
				}
			}
			
			// The next segment starts at the point that ended this one.
			++i;
		}
		
		//--刮刮卡的遮罩
		DisableScratch();
		
		//--滑鼠起來的動作
		if(cb_dragEnd != null)
		{
			cb_dragEnd();
		}
	}
	#endregion

	#region 開始刮卡轉換位置
	/// <summary>
	/// Maps a screen point through the NGUI camera into the UITexture's local space, the same space
	/// autoPath uses. It returns false without scratching until _haveResult is set.
	/// </summary>
	private bool TryDrag(Vector3 pScreenPos)
	{
		if(_haveResult == false)
		{
			return false;
		}
		
		var midButtomWorld = UICamera.mainCamera.ScreenToWorldPoint(pScreenPos);
		var local1 = _uiTex.gameObject.transform.InverseTransformPoint(midButtomWorld);
		
		if(cb_onDrag != null)
		{
			cb_onDrag(local1);
		}
        DoScratch(local1);
		return true;
	}
	#endregion
	
	#region 刮卡 DoScratch()
	/// <summary>
	/// Maps local card coordinates to pixels of the quarter-size mask texture with the local origin
	/// at its centre. With a 200-wide texture, local x = 100 becomes 100*0.25 + 100 = 125. The
	/// camera then turns that pixel into the world position of the mask sprite.
	/// </summary>
	private void DoScratch(Vector3 localPos)
	{
		//--計算刮刮卡桌面畫質寬度大小
		var x = localPos.x * rt_scale + (_rt.width * 0.5f);
		var y = localPos.y * rt_scale + (_rt.height * 0.5f);
		
		//--設定刮刮卡的刮卡遮罩
		_mask.position = _fogOfWarCamera.ScreenToWorldPoint(new Vector3(x, y));
		
		// The trailing sprite snaps to the brush only on the first stamp after being hidden; after
		// that, Update moves it.
		if(EnableScratch())
		{
			_maskf.position = _mask.position;
		}
    }
	#endregion
	
	#region 開啟刮卡機制 EnableScratch / DisableScratch
	/// <summary>
	/// Returns true only when it turns the sprites on, not when they are already on.
	/// </summary>
	private bool EnableScratch()
	{
		if(_sprite_enabled == false)
		{
			_mask_renderer.enabled = true;
			_maskf_renderer.enabled = true;
			_sprite_enabled = true;
			return true;
		}
		
		return false;
	}
	
	private void DisableScratch()
	{
		if(_sprite_enabled)
		{
			_mask_renderer.enabled = false;
			_maskf_renderer.enabled = false;
			_sprite_enabled = false;
		}
	}
	#endregion

	#region 除錯 檢查都刮開了
	// 判斷圖層是否刮開
	private bool checkAllAlpahZero(Color[] cols)
	{
		// Starts as true, so an empty array counts as fully scratched; any pixel with alpha above
		// zero makes the result false.
		bool haveChange = true;
		for(var i = 0; i < cols.Length; ++i)
		{
			if(cols[i].a > 0)
			{
				haveChange = false;
				break;
			}
		}
		return haveChange;
	}
	#endregion

	#region 按下去
	/// <summary>
	/// 滑鼠按下鍵盤時
	/// </summary>
	/// <param name="_go"></param>
	/// <param name="isPressed"></param>
	private void OnPointerPress(GameObject _go, bool isPressed)
	{
		//--按鍵按下去的時候
		//--按下滑鼠
		//--按下開啟刮刮卡的機制
		if(isPressed)
		{
			//--遊戲邏輯底層開始
			if(cs_scratch_main.getInstance.getResultData == null)
			{
				//--遊戲邏輯底層請求開始遊戲
				if(GameConfig.DEBUG)
				{
					Debug.Log("OnPointerClick..." + Input.mousePosition);
				}
				
				// Asks for a result. If the request is refused, _isStart stays false and the reset
				// at the end of this handler runs.
				_isStart = cs_scratch_main.getInstance.btn_ask_result();
			}
			else
			{
				// A result already exists, so the press only starts the card.
				if(_isStart == false)
				{
					_isStart = true;
				}
			}
		}
		
		//--區塊globa遊戲世界coordinate下的位置
		var midButtomWorld = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// Computed on release too, so cb_touchDown receives the position for both states.
		var local2 = _uiTex.gameObject.transform.InverseTransformPoint(midButtomWorld);
		
		//--按下左鍵時
		if(cb_touchDown != null)
		{
			cb_touchDown(isPressed, local2);
		}
		
		//--按下滑鼠左鍵
		if(isPressed)
		{
			//--設定刮刮卡打開刮卡機制
			if(_haveResult)
			{
                // Before a result exists, a press only requests it and draws nothing.
                DoScratch(local2);
			}
		}
		else
		{
			//--停止刮刮卡
			DisableScratch();
		}

		// Runs on release as well, so a card that never started is reset after each press.
		if(_isStart == false)
		{
			//--刮刮卡重置
			reset();
		}
	}
	#endregion

	#region 拖移
    /// <summary>
    /// 拖移
    /// </summary>
    /// <param name="_go"></param>
    /// <param name="_position"></param>
    private void OnPointerDrag(GameObject _go, Vector2 _position)
	{
        //--滑鼠拖移時
        if(TryDrag(Input.mousePosition))
		{
			// The effect is shown only when TryDrag actually scratched, which means a result
			// exists.
			if(cb_showEffect != null)
			{
				cb_showEffect(true);
			}
		}
	}
	#endregion

	#region 拖移開始
	/// <summary>
	/// 拖移開始
	/// </summary>
	/// <param name="_go"></param>
	private void OnDragStart(GameObject _go)
	{
		//--區塊globa遊戲世界coordinate下的位置
		var midButtomWorld = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		//--取得桌面位置
		_startPos = _uiTex.gameObject.transform.InverseTransformPoint(midButtomWorld);
		
		//--?觸發滑鼠拖移動作時
		if(cb_dragStart != null)
		{
			// Listeners are told about the drag start after _startPos has been recorded.
			cb_dragStart();
		}
	}
	#endregion

	#region 拖移結束
	/// <summary>
	/// 拖移結束
	/// </summary>
	/// <param name="_go"></param>
	private void OnDragEnd(GameObject _go)
	{
		// Stamps the final pointer position before hiding the sprites, so the last point of the
		// stroke is drawn.
		TryDrag(Input.mousePosition);
		DisableScratch();
		
		//--滑鼠拖移結束
		if(cb_dragEnd != null)
		{
			cb_dragEnd();
		}
	}
	#endregion


	#region 奧比機台

	//=====切換刮刮圖=====
	//=====切換奧比機台=====
	public void resetCardTexture(int index){
		// Null unless Init saw LayOutType 2, or LayOutType 1 with UseMultiLang; otherwise this
		// call changes nothing.
		if (cardTexture == null)
			return;
		
		if(LayOutType == 1 && UseMultiLang){
			for(int i=0; i<cardTexture.Length; i++){
				cardTexture[i].SetActive(false);
			}
			// The "Chinese" and "Simplified" languages use the "_tw" card at index 1, and every
			// other language uses index 0.
			if(Localization.language == "Chinese" || Localization.language == "Simplified"){
				_mainTexture = cardTexture[1];
				cardTexture[1].SetActive(true);
			}else{
				_mainTexture = cardTexture[0];
				cardTexture[0].SetActive(true);
			}
		}else{
			for(int i=0; i<cardTexture.Length; i++){
				cardTexture[i].SetActive(false);
			}
			// In this branch backgrounds and groups are hidden together with the cards, so only
			// one set shows afterwards.
			for(int i=0; i<cardBackground.Length; i++){
				cardBackground[i].SetActive(false);
			}
			for(int i=0; i<cardGroup.Length; i++){
				cardGroup[i].SetActive(false);
			}
			
			// An index past the end falls back to set 0.
			if(index>= cardTexture.Length){
				if (GameConfig.DEBUG){
					Debug.Log("BetSetting is out of range!");
				}
				_mainTexture = cardTexture [0];
				cardTexture[0].SetActive(true);
				cardBackground [0].SetActive(true);
				cardGroup [0].SetActive (true);
			}else{
				_mainTexture = cardTexture [index];
				cardTexture[index].SetActive(true);
				cardBackground [index].SetActive(true);
				cardGroup [index].SetActive (true);
			}
		}
		
		//--?檢查是否有刮刮卡，沒有刮刮卡會error退出
		if(_mainTexture == null)
		{
			Debug.LogError("_mainTexture = null");
		}
		// Handlers are removed first so a card chosen again does not get each handler twice.
		UIEventListener.Get(_mainTexture).onPress -= OnPointerPress;
		UIEventListener.Get(_mainTexture).onDragStart -= OnDragStart;
		UIEventListener.Get(_mainTexture).onDrag -= OnPointerDrag;
		UIEventListener.Get(_mainTexture).onDragEnd -= OnDragEnd;
		
		//--綁訂按鈕
		UIEventListener.Get(_mainTexture).onPress += OnPointerPress;
		UIEventListener.Get(_mainTexture).onDragStart += OnDragStart;
		UIEventListener.Get(_mainTexture).onDrag += OnPointerDrag;
		UIEventListener.Get(_mainTexture).onDragEnd += OnDragEnd;
		
		//--取得刮刮卡上層層級
		if(_mainTexture != null)
		{
			// From here on, the Init setup repeats for the new card so that _uiTex and its
			// material follow the chosen object.
			_uiTex = _mainTexture.GetComponentInChildren<UITexture>();
		}
		
		//--設定刮刮卡預設圖片
		_tex = (Texture2D)_uiTex.mainTexture;
		_mWidth = _tex.width;
		_mHeight = _tex.height;
		
		//--設定刷子大小
		_brushSize = 50;
		
		//--設定刮卡用攝影機
		_fogOfWarCamera = GameObject.FindGameObjectWithTag("FogOfWarTag").GetComponent<Camera>();
		_fogOfWarCamera.clearFlags = CameraClearFlags.SolidColor;
		_fogOfWarCamera.backgroundColor = new Color32(0, 0, 0, 255);
		_fogOfWarCamera.enabled = true;
		
		//--?沒有設定會進來
		if(_rt == null)
		{
			//--畫刮卡板load texture
			_rt = RenderTexture.GetTemporary((int)(_uiTex.width * rt_scale), (int)(_uiTex.height * rt_scale), 0);
			//--顯示刮掉後的畫質
			_fogOfWarCamera.targetTexture = _rt;
		}
		
		//--預設刮刮卡紋理與刮刮卡遮罩
		_uiTex.material.mainTexture = _uiTex.mainTexture;
		_uiTex.material.SetTexture("_Mask", _rt);
		
		//--刮刮卡攝影機的介面紋理
		_mask = _fogOfWarCamera.transform.Find("mask");
		_maskf = _fogOfWarCamera.transform.Find("maskf");
		_mask_renderer = _mask.GetComponent<SpriteRenderer>();
		_maskf_renderer = _maskf.GetComponent<SpriteRenderer>();
		
		//call reset
		reset();
		
	}
	#endregion
}
