/*
 * Drives one reel cell of the candy planet slot: it shows a symbol frame with an optional
 * multiplier badge, a wild overlay and a tinted background, and it animates spins, wild moves and
 * clear-outs with HOTween sequences. The packed value in _final_plate is the shared state. Its
 * ones digit picks the symbol frame and the rest is the multiplier, and setShowPlate,
 * changeFirstEndPlate, ChangeBackgroundColor and spinFinish all read it. ResetPos or
 * ResetPos_Other must run before Spin or ClearPlane, because they fill the ready, original and
 * final positions and the distances that time those tweens.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;


public class cs_slot_plate_candyplanet : cs_slot_plate
{
	//rumtime,v =s/t
	const float RUNTIME = 0.0002f;
	/// <summary>
	/// Length of each half of the squash-and-recover bounce added to every landing in this class.
	/// </summary>
	const float TENDERLY_CHEWY_TIME = 0.06f;//手感时间
	/// <summary>
	/// Slot count of _oNumberDigits: the sign, then the tens digit, then the units digit.
	/// </summary>
	const int _nMulDigits = 3;

	GameObject _oWild = null;
	
	GameObject _oNumberParent = null;
	//乘号，10位，1位
	GameObject[] _oNumberDigits = null;

	/// <summary>
	/// Current spin sequence, kept so ClearAllState can stop it partway through.
	/// </summary>
	Sequence _seqPerfromace;
	//倍数
	int _mulValue;

	Animator _wildAnimator;
	SpriteRenderer _spriteRenderer;
	SpriteRenderer _spriteBackground;

	/// <summary>
	/// True only for the cell whose object is named "plate_6".
	/// </summary>
	bool IsDebug()
	{
		if (gameObject.name == "plate_6"){
			return true;
		}return false;
	}

#region FUNCTION
	/// <summary>
	/// Looks up the "wild", "number" and "background" children, then starts the cell with no badge,
	/// no wild overlay and a transparent background. It must run before SetMul or setDark, which
	/// index _oNumberDigits.
	/// </summary>
	void Awake()
	{
		_cs_IconSprite = gameObject.GetComponent<IconSprite>();
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		_oWild = transform.Find("wild").gameObject;;
		if (_oWild){
			_wildAnimator = _oWild.GetComponent<Animator>();
		}
		
		_oNumberParent = transform.Find("number").gameObject;
		if (_oNumberParent != null)
		{
			_oNumberDigits = new GameObject[_nMulDigits];
			_oNumberDigits[0] = _oNumberParent.transform.Find("number_x").gameObject;
			_oNumberDigits[1] = _oNumberParent.transform.Find("number_0").gameObject;
			_oNumberDigits[2] = _oNumberParent.transform.Find("number_1").gameObject;
		}
		Transform trans = transform.Find("background");
		if (trans != null)
		{
			_spriteBackground = trans.gameObject.GetComponent<SpriteRenderer>();
		}

		SetMul(0);
		playWildAni(false);
		ChangeBackgroundColor(false);
	}

	void Start () 
	{
		// The reel manager is taken to be this cell's grandparent.
		_slot_manager = gameObject.transform.parent.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		_original_position = gameObject.transform.localPosition;
		_cs_PackedSprite = gameObject.GetComponent<PackedSprite>();

		// -1 marks no result yet; spinFinish puts _final_plate_first and _vipMode back to -1 after
		// each stop.
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;
	}
	//播放Wild闪烁动画
	public void playWildAni(bool bOpen)
	{
		// Does nothing when the wild child or its Animator is missing.
		if (_oWild && _wildAnimator)
		{
			if (bOpen)
			{
				_oWild.SetActive(true);
				_wildAnimator.SetTrigger("shine");
			}
			else
			{
				_oWild.SetActive(false);
			}
		}
	}

	//wild移动 
	public void wildMov(Vector3 newPos,bool bAdd)
	{
		// Arcs the cell to newPos and lands it with a squash. When x differs, the peak sits at the
		// x midpoint, 30 units above the current y; a move from x 0 to x 200 peaks at x 100. In
		// the same column, the peak is 30 above the higher of the two ends. The rise takes 0.36 s
		// and the fall 0.18 s, followed by the squash and recover. With bAdd, the multiplier goes
		// up when the sequence ends.
		Transform transItem = gameObject.transform;
		Sequence itemSeq = new Sequence(new SequenceParms().AutoKill(true));

		float wx = Mathf.Abs(newPos.x-gameObject.transform.localPosition.x);
		float wy = 0f;
		float hy = 0f;
		//同行
		if (wx > 0)
		{
			if (newPos.x > transform.localPosition.x)
			{
				wy = transform.localPosition.x + (wx/2f);
			}
			else
			{
				wy = transform.localPosition.x - (wx/2f);
			}

			hy = transform.localPosition.y + 30;
			itemSeq.Append(HOTween.To (transItem, 0.36f, new TweenParms ().Prop ("localPosition", new Vector3(wy,hy,0f)).Prop ("localScale",new Vector3(0.9f,1.1f,1f)).Ease (EaseType.EaseOutCirc)));
			itemSeq.Append(HOTween.To (transItem, 0.18f, new TweenParms ().Prop ("localPosition", newPos).Prop ("localScale",new Vector3(1f,1f,1f)).Ease (EaseType.EaseInCirc)));
		}
		else//同列
		{
			if (newPos.y > transform.localPosition.y)
			{
				hy = newPos.y + 30;
			}
			else
			{
				hy = transform.localPosition.y + 30;
			}
			wy = transform.localPosition.x;
			itemSeq.Append(HOTween.To (transItem, 0.36f, new TweenParms ().Prop ("localPosition", new Vector3(wy,hy,0f)).Prop ("localScale",new Vector3(0.9f,1.1f,1f)).Ease (EaseType.EaseOutCirc)));
			itemSeq.Append(HOTween.To (transItem, 0.18f, new TweenParms ().Prop ("localPosition", newPos).Prop ("localScale",new Vector3(1f,1f,1f)).Ease (EaseType.EaseInCirc)));
		}
		itemSeq.Append(HOTween.To (transItem, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localScale", new Vector3(1.2f,0.7f,1f)).Ease (EaseType.Linear)));
		itemSeq.Append(HOTween.To (transItem, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localScale", new Vector3(1f,1f,1f)).Ease (EaseType.Linear)));
		if (bAdd)
		{
			itemSeq.AppendCallback(addWild);
		}
		itemSeq.Play();
	}
	//wild从框跳
	public void wildJump()
	{
		Vector3 originPos = transform.localPosition;
		Transform transItem = gameObject.transform;
		float wy = transform.localPosition.x;
		float hy = transform.localPosition.y+30;

		// Only shows the wild overlay and fires its "shine" trigger; the cell does not move.
		playWildAni(true);
	}

	void addWild()
	{
		// SetMul hides any badge below 2, so the first added wild jumps straight to x2 and later
		// ones count 3, 4 and so on.
		if (_mulValue == 0)
		{
			_mulValue = 2;
		}
		else
		{
			_mulValue ++;
		}
		SetMul(_mulValue);
	}

	//move to
	public void moveDown(float offY, float time)
	{
		// Every tween here is relative. The cell falls by offY, dips 20 more while squashed, then
		// rises 20, so the net move is offY.
		Sequence _seqItemP = new Sequence(new SequenceParms().AutoKill(true));
		Transform transItem = gameObject.transform;
		
		_seqItemP.Append(HOTween.To (transItem, time, new TweenParms ().Prop ("localPosition", new Vector3(0f,offY,0f),true).Ease (EaseType.EaseInQuart)));
		_seqItemP.Append(HOTween.To (transItem, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localPosition", new Vector3(0,-20f,0f),true).Prop("localScale",new Vector3 (1.2f, 0.8f, 1f)).Ease (EaseType.Linear)));
		_seqItemP.Append(HOTween.To (transItem, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localPosition", new Vector3(0,20f,0f),true).Prop("localScale",new Vector3 (1f, 1f, 1f)).Ease (EaseType.Linear)));
		_seqItemP.Play();
	}
	//move to
	public void moveDown(Vector3 newPos, float time)
	{
		Sequence _seqItemP = new Sequence(new SequenceParms().AutoKill(true));
		Transform transItem = gameObject.transform;

		// The fall goes to the absolute newPos, followed by the same relative 20-unit dip and
		// return.
		TweenParms tp = new TweenParms ();
		tp.Prop ("localPosition", newPos);
		tp.Ease (EaseType.EaseInQuart);
		_seqItemP.Append(HOTween.To (gameObject.transform, time, tp));
		_seqItemP.Append(HOTween.To (transItem, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localPosition", new Vector3(0,-20f,0f),true).Prop("localScale",new Vector3 (1.2f, 0.8f, 1f)).Ease (EaseType.Linear)));
		_seqItemP.Append(HOTween.To (transItem, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localPosition", new Vector3(0,20f,0f),true).Prop("localScale",new Vector3 (1f, 1f, 1f)).Ease (EaseType.Linear)));
		_seqItemP.Play();
	}
	//zero from -1 to 1
	public void scaleToZero(float time)
	{
		TweenParms tp = new TweenParms ();
		tp.Prop ("localScale", Vector3.zero);
		tp.Ease (EaseType.EaseInQuart);
		// After scaling to zero the cell is deactivated, so it must be reactivated and rescaled
		// before reuse.
		tp.OnComplete(cbHideSelf);
		HOTween.To (gameObject.transform, time, tp);
	}
	void cbHideSelf()
	{
		gameObject.SetActive(false);
	}
#endregion


	//设置倍数
	//none倍数倍数是 0，1
	//设置倍数
	public void SetMul(int nMul)
	{
		// Logs and leaves the badge unchanged when the number child or any digit is missing.
		if (_oNumberParent == null || _oNumberDigits[0] == null || _oNumberDigits[1] == null || _oNumberDigits[2] == null)
		{
			Debug.Log("not find mul object");
			return;
		}

		// 0 and 1 both mean no multiplier, so the whole badge is hidden.
		if (nMul <= 1)
		{
			_oNumberParent.SetActive(false);
		}
		else
		{
			// 设置倍数值
			IconSprite stone0 = _oNumberDigits[1].GetComponent<IconSprite>();
			IconSprite stone1 = _oNumberDigits[2].GetComponent<IconSprite>();

			// 2位
			if (nMul >= 10)
			{
				// 强制更新
				stone0.SetFrame(nMul/10);
				stone1.SetFrame(nMul%10);
				
				_oNumberDigits[0].transform.localPosition = new Vector3(-25, 0, 0);
				_oNumberDigits[1].transform.localPosition = new Vector3(-2, 0, 0);
				_oNumberDigits[2].transform.localPosition = new Vector3(23, 0, 0);
				
				_oNumberDigits[0].SetActive(true);
				_oNumberDigits[1].SetActive(true);
				_oNumberDigits[2].SetActive(true);
			}
			else // 1位
			{
				// 强制更新
				stone1.SetFrame(nMul);
				
				// With one digit, the tens slot is hidden and the sign and units close in to -15
				// and 13.
				_oNumberDigits[0].transform.localPosition = new Vector3(-15, 0, 0);
				_oNumberDigits[1].SetActive(false);
				_oNumberDigits[2].transform.localPosition = new Vector3(13, 0, 0);
				
				_oNumberDigits[0].SetActive(true);
				_oNumberDigits[2].SetActive(true);
			}
			
			_oNumberParent.SetActive(true);
		}
	}
	//草料个数   
	//前面是倍数
	public void SetIcon(int id)
	{
		//12 = 1 mul 2
		_final_plate = id;

		// For example, id 35 shows symbol frame 5 with an x3 badge, and id 5 shows frame 5 with no
		// badge.
		setShowPlate();
	}
	//set order layer
	private void changeOrderLayer(int newLayer)
	{
		// Writes only on change and skips when there is no SpriteRenderer.
		if (_spriteRenderer && _spriteRenderer.sortingOrder != newLayer)
		{
			_spriteRenderer.sortingOrder = newLayer;
		}
	}

	//重新设置 即将滚动的图的坐标
	public void ResetPos(float offY, int height, float readyY)
	{
		// 除开第4个图块
		_original_position = gameObject.transform.localPosition;
		// Subtracting a negated product adds it: original y 0, offY 2 and height 100 give a final
		// y of 200.
		float yPos = _original_position.y - offY * height * -1;
		_final_position = new Vector3(_original_position.x, yPos, 0);
		_ready_position = new Vector3(_original_position.x, readyY, 0);
		
		// Distances must be refreshed whenever these positions change, since they set the spin and
		// clear durations.
		CalcDistance();
	}

	//重新设置准备图标
	public void ResetPos_Other(float final, float ready)
	{
		_original_position = gameObject.transform.localPosition;
		_final_position =  new Vector3(_original_position.x, final, 0);
		_ready_position =  new Vector3(_original_position.x, ready, 0);
		
		CalcDistance();
	}

	// 计算移动插值
	private void CalcDistance()
	{
		// _oTof times ClearPlane, and _rToo times the spin's drop from the ready position.
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
	}
	//turn cycle
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		// Spin runs the full sequence with spinFinish at its end; SpinNoCallback runs the same
		// motion without it.
		doSpin(isFastSpin,specialIcon,true);
	}

	//spin not run callback
	public void SpinNoCallback()
	{
		doSpin(false,false,false);
	}

	void doSpin(bool isFastSpin, bool specialIcon = false,bool bUseCallback = false)
	{
		playWildAni(false);

		// 选择速度
		CYCLE = CYCLE_FASTSPIN;
		
		// 创建运行对象
		_seqPerfromace = new Sequence(new SequenceParms().AutoKill(true));
		// The sequence is given an id of "plate_" plus the cell ID.
		_seqPerfromace.id = "plate_" + ID;
		
		// T（滚动）
		Transform trans = gameObject.transform;
		
		// A zero-length jump to the ready position; its step-complete callback swaps in the final
		// symbol before the drop begins.
		_seqPerfromace.Append(HOTween.To (trans, 0f, new TweenParms ().Prop ("localPosition", _ready_position).Ease (EaseType.Linear).OnStepComplete (changeFirstEndPlate)));
		
		// The drop back to rest is stretched to 0.8 by 1.2 and lasts _rToo * RUNTIME; 1000 units
		// gives 0.2 s.
		_seqPerfromace.Append(HOTween.To (trans, _rToo * RUNTIME, new TweenParms ().Prop ("localPosition", _original_position).Prop("localScale",new Vector3 (0.8f, 1.2f, 1f)).Ease (EaseType.Linear)));
		
		_seqPerfromace.AppendCallback(Bounce);
		
		// The x here is read when the sequence is built, not when this step plays.
		_seqPerfromace.Append(HOTween.To (trans, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localPosition", new Vector3(trans.localPosition.x,(_original_position.y - 20f),0f)).Prop("localScale",new Vector3 (1.2f, 0.8f, 1f)).Ease (EaseType.Linear)));
		_seqPerfromace.Append(HOTween.To (trans, TENDERLY_CHEWY_TIME, new TweenParms ().Prop ("localPosition", _original_position).Prop("localScale",Vector3.one).Ease (EaseType.Linear)));
		
		if (bUseCallback)
		{
			_seqPerfromace.AppendCallback(spinFinish);
		}
		_seqPerfromace.Play();
	}

	//改变隐藏的最下面的图
	public override void changeFirstEndPlate()
	{
		// Only the ones digit is the symbol, so 35 gives _now_plate 5.
		int nPlate = _final_plate % 10;

		_now_plate = nPlate;
		
		setShowPlate();
	}

	//设置显示的plate
	private void setShowPlate()
	{
		int nPlate = _final_plate%10;
		_mulValue = _final_plate / 10;
		// Showing a new symbol always turns the wild overlay off.
		playWildAni(false);
		
		if (_cs_IconSprite != null)
		{
			// Symbol 1 is drawn at sorting order 13, above the 3 used for the others.
			if (nPlate == 1)
			{
				changeOrderLayer(13);
			}
			else
			{
				changeOrderLayer(3);
			}
			// 静止的时候显示新的plate
			_cs_IconSprite.SetFrame(nPlate);
		}
		SetMul(_mulValue);
	}

	//set sprite alpha
	public void ChangeSpriteAlpha(float alpha = 0f)
	{
		// Changes only alpha and keeps rgb; PlayShowIcon later fades alpha back to 1 over 0.3 s.
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		Color col = spriteRenderer.color;
		col.a = alpha;
		spriteRenderer.color = col;
	}
	
	public void PlayShowIcon()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		Color col = spriteRenderer.color;
		col.a = 1;
		HOTween.To (spriteRenderer, 0.3f, new TweenParms().Prop ("color", col));
	}
	
#region CLEARPLANE

	// 进行清栏动作
	public void ClearPlane()
	{
		Transform trans = gameObject.transform;
		
		// Motion starts after a delay of one fifth of its duration: _oTof 500 gives 0.1 s of
		// movement after 0.02 s.
		HOTween.To (trans, _oTof * RUNTIME, new TweenParms ().Prop ("localPosition", _final_position).Delay(_oTof * RUNTIME / 5.0f).Ease (EaseType.Linear));
	}
	//clear all callback
	public void ClearPlaneUseCallback()
	{
		Transform trans = gameObject.transform;
		
		// Same motion as ClearPlane, but then tells the candy planet manager the clear has ended.
		HOTween.To (trans, _oTof * RUNTIME, new TweenParms ().Prop ("localPosition", _final_position).Delay(_oTof * RUNTIME / 5.0f).Ease (EaseType.Linear).OnComplete(cleanFinish));
	}

	protected void cleanFinish()
	{
		// manager
		cs_slot_manager_candy_planet manager = _slot_manager.GetComponent<cs_slot_manager_candy_planet>();
		// If the reel manager has no cs_slot_manager_candy_planet, nothing is notified.
		if (manager != null)
		{
			// 通知
			manager.freeSpinCleanEnd();
		}
	}
#endregion

#region OTHER_FUN
	//set dark scene
	public void setDark(bool bSetDark)
	{
		// Dark sets every channel to 56/255 and light restores white. The main sprite keeps its
		// alpha, while the digits get alpha 1.
		float r=1f,g=1f,b=1f;
		if (bSetDark)
		{
			r = 56f / 255f;
			g = 56f / 255f;
			b = 56f / 255f;
		}

		//mul color
		if (_spriteRenderer)
		{
			float a = _spriteRenderer.color.a;
			_spriteRenderer.color = new Color(r,g,b,a);
		}

		if (_oNumberDigits[0] != null && _oNumberDigits[1] != null && _oNumberDigits[2] != null)
		{
			Color col = new Color(r,g,b,1f);
			_oNumberDigits[0].GetComponent<SpriteRenderer>().color = col;
			_oNumberDigits[1].GetComponent<SpriteRenderer>().color = col;
			_oNumberDigits[2].GetComponent<SpriteRenderer>().color = col;
		}
	}
	//change back color  
	public void ChangeBackgroundColor(bool bShow)
	{
		if (_spriteBackground == null)
		{
			return;
		}
		// The tint follows the current symbol. Symbols 4 to 9 each get their own colour, symbol 1
		// stays transparent and others are white; bShow false makes every case transparent.
		int pp = _final_plate % 10;
		float r=1f,g=1f,b=1f,a=1f;
		if (!bShow)
		{
			a = 0f;
		}
		switch(pp)
		{
		case 4:
			r = 1f;g = 0f;b = 0f;
			break;
		case 5:
			r = 1f;g = 0f;b = 200f/255f;
			break;
		case 6:
			r = 1f;g = 150f/255f;b = 0f;
			break;
		case 7:
			r = 0f;g = 188f/255f;b = 22f/255f;
			break;
		case 8:
			r = 0f;g = 200f/255f;b = 1f;
			break;
		case 9:
			r = 150f/255f;g = 0f;b = 1f;
			break;
		case 1:
			a = 0f;
			break;
		}
		_spriteBackground.color = new Color(r,g,b,a);
	}

	protected override void changePlate()
	{
		int nRandom;
		// Symbol ids in the config list or _symbolPool start at 1, so 1 is subtracted to get a
		// frame index; id 3 shows frame 2.
		if(_symbolPool == null)
		{
			int symbolListTotal = cs_main.getInstance.getCsCandyplanet.getMachineConfig.symbolList.Length;
			int randomIndex = UnityEngine.Random.Range(0, symbolListTotal);
			nRandom = cs_main.getInstance.getCsCandyplanet.getMachineConfig.symbolList[randomIndex] - 1;
		}
		else 
		{
			nRandom = _symbolPool[UnityEngine.Random.Range(0, _symbolPool.Count)] - 1;
		}

		// 静态下改变对象
		if (_cs_PackedSprite != null)
		{
			// Whichever of the packed sprite and icon sprite is present gets the same frame.
			_cs_PackedSprite.SetFrame("slot", nRandom);
		}
		
		if (_cs_IconSprite != null)
		{
			_cs_IconSprite.SetFrame(nRandom);
		}
		SetShowTypeInt(0, false);
	}

	protected override void spinFinish()
	{
		_vipMode = -1;
		_final_plate_first = -1;
		// Snaps the cell to rest so any offset left by the bounce tweens is removed.
		gameObject.transform.localPosition = _original_position;
		
		//regist symbol event
		cs_slot_manager _Manager = _slot_manager.GetComponent<cs_slot_manager>();
		if (_Manager != null)
		{
			_Manager.SlotStop(ID);
			// 特殊出现
			if (cs_main.getInstance.getCsCandyplanet.getMachineConfig.earlyPlaySymbol != null)
			{
				_Manager.ForceShowPrize(gameObject);
			}
		}
		
		// Effects are keyed by the full packed value, multiplier included, so 12 plays "Effect12".
		if (_stopEffects.ContainsKey(_final_plate))
		{
			_stopEffects[_final_plate].Play(string.Format("Effect{0}", _final_plate)); //这里是最后停下来的符号显示相关效果
		}
		
	}
	#endregion

	//clear state
	public void ClearAllState()
	{
		setDark(false);
		ChangeSpriteAlpha(1);
		ChangeBackgroundColor(false);

		// Only a started sequence is paused and killed, but the reference is dropped in every
		// case.
		if (_seqPerfromace != null)
		{
			if (_seqPerfromace.hasStarted)
			{
				_seqPerfromace.Pause();
				_seqPerfromace.Kill();
			}
			_seqPerfromace = null;
		}
	}
}
