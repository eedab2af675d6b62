/*
 * Shows a number as a right-aligned row of child UISprites, each named "number_" plus one
 * character, and animates it. PlayScrollValue sets a goal, and FixedUpdate moves the shown value
 * _addVaule toward it each physics step, collecting fractional steps and showing only whole jumps.
 * scrollTextureAni counts _coinBase down, and scrollAddTextureAni counts _coinTotal up to
 * _coinBase, each by _frameNum per call and calling CancelInvoke at the end. init must run first
 * to collect the sprites.
 */
using UnityEngine;

public class cs_pachislot_score_texture : MonoBehaviour {

	private const int UPDATE_VALUE_TYPE_FREE = 0;
	private const int UPDATE_VALUE_TYPE_FIXED_TIME = 1;
	
	// 表示スタイル
	public const int STYLE_FORMAT_NONE = 0;
	public const int STYLE_FORMAT_VALUE = 1;
	private const int STYLE_NUM = STYLE_FORMAT_VALUE + 1;

	UISprite[] m_sprite;
	private int _style;

	private double _frameNum, _coinBase, _coinTotal, _addVaule;
	private bool isAdd = true;
	private UnityEngine.GameObject score_up_target;
	private cs_pachislot_score_texture _script;

	private double _goalValue;				// 最終的な目標値
	private double _displayValue;			// 実際の表示値
	private	double _showTime;				// 演出時間

	private double _meanUpdValue;			// 平均更新分
	private int _updValueType;				// 演出更新タイプ
	private int _restUpdNum;				// 残り演出更新回数

	private double _incValue;				// UpValueコール時の増加総額
	
	private double _remainingValue;			// 前回更新時の余り
	private double _tempIncValue;			// 今回更新可能値
	private bool _isScroll;					// 演出加算中

	void Start () 
	{
	}

	/// <summary>
	/// Each tick adds the step from GetIncreaseValue to _incValue. Only when that total reaches a
	/// size of at least 1 is it floored, applied and shown, with the fraction kept in
	/// _remainingValue. With a step of 0.4, the shown value holds for two ticks, rises by 1 on the
	/// third, and 0.2 carries over.
	/// </summary>
	void FixedUpdate()
	{
		if (this._isScroll)
		{
			this._displayValue = _addVaule;

			if (this._displayValue != this._goalValue)
			{
				this._incValue = GetIncreaseValue(this._displayValue, this._goalValue) + this._incValue;

				if ((this._incValue >= 1.0) || (this._incValue <= -1.0))
				{
					this._incValue += this._remainingValue;
					this._tempIncValue = System.Math.Floor(this._incValue);
					_addVaule = this._displayValue + this._tempIncValue;
					this.showNumTexture(_addVaule);

					this._remainingValue = this._incValue - System.Math.Floor(this._incValue);
					this._incValue = 0;
				}
			}
			else
			{
				// Scrolling ends only when the shown value equals the goal exactly.
				this._isScroll = false;
			}
		}
	}

	/// <summary>
	/// Collects every child UISprite, in GetComponentsInChildren order, as the digit slots.
	/// </summary>
	public void init (int style = STYLE_FORMAT_NONE)
	{
		m_sprite = this.gameObject.GetComponentsInChildren<UISprite>();
		this._script = this.gameObject.GetComponent<cs_pachislot_score_texture>();
		this._style = style;
	}
	
	/// <summary>
	/// The frame time is truncated to whole seconds. For example, 900 coins over 1.5 give a step of
	/// 900 / 30 = 30, while any frame time under 1 makes the divisor 1 and the step equal to the
	/// whole amount.
	/// </summary>
	public void playScrollTexture(double _coin, float _frameTime, bool _isAdd)
	{
		this._coinBase = _coin;
		if(this._coinBase > 0)
		{
			// scrollTextureAni and scrollAddTextureAni step by the amount over 30 ticks a second of
			// _frameTime, in whole steps of at least 1.
			this._frameNum = System.Math.Max(1.0, System.Math.Floor(_coin / System.Math.Max(1, 30 * (int)_frameTime)));
			this.PlayScrollValue(_coin, _frameTime);
		}
		else
		{
			// A zero or negative amount stops scrolling and shows 0 at once.
			this._coinBase = 0;
			this._isScroll = false;
			this._addVaule = 0;
			showNumTexture(this._coinBase);
		}
	}

	/// <summary>
	/// Gradually scroll to the active value.
	/// </summary>
	/// <param name="goalValue">目標値</param>
	/// <param name="showTime">演出時間</param>
	public void PlayScrollValue(double goalValue, double showTime)
	{
		this._goalValue = goalValue;
		this._isScroll = true;
		this._showTime = showTime;

		// Only a positive showTime switches to fixed-time mode. Otherwise _updValueType keeps its
		// last value, which starts as the free mode (0).
		if (this._showTime > 0)
		{
			this._updValueType = UPDATE_VALUE_TYPE_FIXED_TIME;
			// One update per 0.02 s, Unity's default fixed timestep. For example, a showTime of
			// 1.5 gives 75 updates.
			this._restUpdNum = (int)(this._showTime / 0.02);
			
			// The mean is taken from 0, not from the value currently shown. A goal of 900 over 75
			// updates gives a mean step of 12.
			double nowValue = 0;
			this._meanUpdValue = (goalValue - nowValue) / this._restUpdNum;
		}
	}
	
	/// <summary>
	/// An unknown update type gives 0, which leaves the shown value unchanged.
	/// </summary>
	private double GetIncreaseValue(double nowValue, double goalValue)
	{
		switch (this._updValueType)
		{
		case UPDATE_VALUE_TYPE_FREE: 		return GetIVFree(nowValue, goalValue);
		case UPDATE_VALUE_TYPE_FIXED_TIME:	return GetIVFixedFrame(nowValue, goalValue);
		}
		return 0;
	}
	
	/// <summary>
	/// 指定時間で表示するための更新値を取得
	/// </summary>
	/// <param name="nowValue">現在値</param>
	/// <param name="goalValue">目標値</param>
	/// <returns>更新値</returns>
	private double GetIVFree(double nowValue, double goalValue)
	{
		double subValue = goalValue - nowValue;						// 差額
		double absSubValue = subValue > 0 ? subValue : - subValue;	// 差額絶対値
		
		// 途中経過でアビリティを取ってマイナスになった場合即終わる
		if (absSubValue < 0)
		{
			nowValue = goalValue;
			this._isScroll = false;
		}

		// Steps a seventh of the gap, rounded down, while the gap exceeds 7; then 2 while it
		// exceeds 2; then 1, each with the gap's sign. A gap of 100 gives 14 and a gap of 5 gives
		// 2.
		double upNum = 0.0;

		// 差額 / 7
		if (absSubValue > 7)
		{
			upNum = absSubValue / 7;
			upNum = System.Math.Floor(upNum);
		}
		else if (absSubValue > 2)
		{
			upNum = 2;
		}
		else
		{
			upNum = 1;
		}

		// 符号を戻す
		if(subValue > 0)
		{
			return upNum;
		}
		return (-upNum);
	}
	
	/// <summary>
	/// フレーム数固定で表示するための更新値を取得
	/// </summary>
	/// <param name="nowValue">現在値</param>
	/// <param name="goalValue">目標値</param>
	/// <returns>更新値</returns>
	private double GetIVFixedFrame(double nowValue, double goalValue)
	{
		double subValue = goalValue - nowValue;						// 差額
		double absSubValue = subValue > 0 ? subValue : - subValue;	// 差額絶対値

		// 途中経過でアビリティを取ってマイナスになった場合即終わる
		if (absSubValue < 0)
		{
			nowValue = goalValue;
			this._isScroll = false;
		}
		
		double upNum = 0.0;		// 取得値
		// For the last 10 updates there is no jitter; the remaining gap is split evenly, so a gap
		// of 50 with 10 updates left gives 5. Once no updates remain, the whole gap is returned.
		if (this._restUpdNum > 10)	// 指定フレームに近い
		{
			upNum = this._meanUpdValue + (Random.value * 1.99 - 1) * (this._meanUpdValue / 3);		//  this._meanUpdValue ±33%ブレ
		}
		else if (this._restUpdNum > 0)	// 終了間近
		{
			upNum = (subValue / this._restUpdNum);
		}
		else	// 終了タイミング
		{
			upNum = subValue;
		}
		
		// A step that would pass the goal is replaced by the exact gap, so the value lands on the
		// goal. _restUpdNum drops by one either way.
		if (nowValue + upNum <= goalValue)	// 通常
		{
			this._restUpdNum--;
			return upNum;
		}
		
		this._restUpdNum--;
		// 最後
		return subValue;
	}


	public void resetCoin()
	{
		this._coinBase = 0;
		this._addVaule = 0;
	}
	
	/// <summary>
	/// Counts _coinBase down by _frameNum per call, clamped at 0. On reaching 0 it cancels every
	/// Invoke on this component, but still shows 0 on that call.
	/// </summary>
	public void scrollTextureAni()
	{
		if(this._coinBase <= 0)
		{
			this._coinBase = 0;
			this.CancelInvoke();
		}
		
		this._coinBase -= this._frameNum;
		if(this._coinBase <= 0)
		{
			this._coinBase = 0;
		}
		
		// スコア表示
		showNumTexture(this._coinBase);
		
	}
	
	/// <summary>
	/// Counts _coinTotal up by _frameNum toward _coinBase and clamps it there. Once the total is
	/// reached, it cancels every Invoke on this component.
	/// </summary>
	public void scrollAddTextureAni()
	{
		if(this._coinTotal >= this._coinBase) 
		{
			this._coinTotal = this._coinBase;
			this.CancelInvoke();
		}
		
		this._coinTotal += this._frameNum;
		if(this._coinTotal >= this._coinBase)
		{
			this._coinTotal = this._coinBase;
		}
		
		// スコア表示
		showNumTexture(this._coinTotal);
		
	}


	/// <summary>
	/// Writes characters from the last sprite backwards, so the final character always sits in the
	/// last slot, then hides the unused leading sprites. With five sprites, 42 puts "number_2" in
	/// slot 4 and "number_4" in slot 3, and hides slots 0 to 2. The text must not be longer than
	/// the sprite count, or the index goes below 0 and throws.
	/// </summary>
	public void showNumTexture(double _change_score)
	{	
		string stock = string.Empty + _change_score;
		if(this._style == STYLE_FORMAT_VALUE)
		{
			// STYLE_FORMAT_VALUE passes the text through GMethod.conversionCashPoint first, and
			// its output characters also become sprite names.
			stock = GMethod.conversionCashPoint(stock,3,"c");
		}
		int len = stock.Length;
		
		int sprite_num = m_sprite.Length;
		for(int i=len-1; i>=0; i--) 
		{
			sprite_num--;
			string num = stock.Substring(i ,1);
			m_sprite[sprite_num].spriteName = "number_" + num;
			m_sprite[sprite_num].enabled = true;
		}
		
		int u_num = m_sprite.Length - len;
		for(int i=0; i<u_num; i++) 
		{
			m_sprite[i].enabled = false;
		}
	}
	
	/// <summary>
	/// Draws _addVaule like showNumTexture, but without style formatting and only the part before
	/// any '.'. For example, 123.7 shows as 123.
	/// </summary>
	private void showNumTextureAni()
	{
		double value = this._addVaule;
		string str = value + string.Empty;
		string[] int_value = str.Split('.');
		string stock = int_value[0];
		int len = stock.Length;
		
		int sprite_num = m_sprite.Length;
		for(int i=len-1; i>=0; i--) 
		{
			sprite_num--;
			string num = stock.Substring(i ,1);
			m_sprite[sprite_num].spriteName = "number_" + num;
			m_sprite[sprite_num].enabled = true;
		}
		
		int u_num = m_sprite.Length - len;
		for(int i=0; i<u_num; i++) 
		{
			m_sprite[i].enabled = false;
		}
	}
	
	private void showNumTextureAniAndStopInvoke()
	{
		CancelInvoke();
		this.showNumTextureAni();
	}
}
