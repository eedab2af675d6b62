/*
 * Animates a number shown on up to three text targets (two UILabels and a TextMeshPro) from its
 * current value toward a goal. PlayScrollValue sets the goal and, given a positive duration, a
 * fixed-step plan. FixedUpdate then moves _uiValue each physics step by an amount from
 * GetIncreaseValue, carries leftover fractions between steps, and writes formatted text until the
 * goal is reached. InitDisplayValue and InitDisplayCashPointValue set the starting value without
 * animation. playScrollAverageAni is a separate countdown driven by InvokeRepeating that writes
 * only the first label.
 */
using UnityEngine;

public class cs_scroll_value : MonoBehaviour
{
	public const int STYLE_FORMAT_VALUE = 0;
	public const int STYLE_SHORT_VALUE = 1;
	public const int STYLE_FORMAT_VALUE_WITH_DOLLAR_SIGN = 2;
	public const int STYLE_FORMAT_VALUE_COMMA_F2 = 3;
	public const int STYLE_NUM = 4;

	public const int UPDATE_VALUE_TYPE_FREE = 0;
	public const int UPDATE_VALUE_TYPE_FIXED_TIME = 1;

	private int _style;
	private int _short_value_point;
	
	/// <summary>
	/// FREE or FIXED_TIME. It starts as FREE, is changed only by a PlayScrollValue call with
	/// positive duration, and is read by GetIncreaseValue.
	/// </summary>
	private int _updValueType;
	
	private double _goalValue;
	protected double _displayValue;
	
	/// <summary>
	/// In fixed-time mode, the goal distance divided by the step count; in playScrollAverageAni,
	/// the per-tick decrement.
	/// </summary>
	protected double _meanUpdValue;
	
	/// <summary>
	/// Steps left in fixed-time mode; decremented by every GetIVFixedFrame call that does not snap.
	/// </summary>
	private int _restUpdNum;
	
	public UILabel _targetLable;
	public UILabel _targetLable2;
	public TMPro.TextMeshPro _targetTMP;
	
	bool _isScroll;
	
	double _showTime;
	
	/// <summary>
	/// In whole-number mode, step amounts gather here across FixedUpdate calls until at least one
	/// whole unit can be applied.
	/// </summary>
	double _incValue;
	/// <summary>
	/// The fraction left after flooring or rounding a step, added into the next applied step so no
	/// amount is lost.
	/// </summary>
	double _remainingValue;
	protected double _tempIncValue;
	
	/// <summary>
	/// The value currently shown; every animation starts from it.
	/// </summary>
	double _uiValue;
	/// <summary>
	/// Decimal places used for rounding. 0 selects whole-number stepping in FixedUpdate and the
	/// snap to the goal when within 1.
	/// </summary>
	int _point;
	
	void Start ()
    {
	}

    public void PlayScrollValue(double goalValue)
    {
        // No duration is passed, so steps come from whichever update mode is already set.
        PlayScrollValue(goalValue, 0, false, 0);
    }

    public void PlayScrollValue(double goalValue, double showTime)
    {
        PlayScrollValue(goalValue, showTime, false, 0);
    }

    // 數字增加時讓UILabel放大再縮小 , 降為補償用，少彩金數字增加量比較大時才使用，請大家不要亂用
    public void PlayScrollValue(double goalValue, double showTime, float scaleSize)
    {
        // Pulses the object's scale: 25% of showTime growing to scaleSize, 10% holding it, and 65%
        // easing back to one. Meanwhile the number scrolls in a quarter of showTime. For example,
        // showTime 2 grows for 0.5 s, holds 0.2 s and shrinks for 1.3 s, while the number finishes
        // after 0.5 s.
        GameObject go = this.gameObject;
        // 數字的Label
        if (go != null)
        {
            Holoville.HOTween.Sequence playingSeq = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
            playingSeq.Append(Holoville.HOTween.HOTween.To(go.transform, (float)showTime * 0.25f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(scaleSize, scaleSize, scaleSize)).Ease(Holoville.HOTween.EaseType.EaseOutQuad)));
            playingSeq.Append(Holoville.HOTween.HOTween.To(go.transform, (float)showTime * 0.10f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(scaleSize, scaleSize, scaleSize)).Ease(Holoville.HOTween.EaseType.EaseOutQuad)));
            playingSeq.Append(Holoville.HOTween.HOTween.To(go.transform, (float)showTime * 0.65f, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one).Ease(Holoville.HOTween.EaseType.EaseOutQuint)));
            playingSeq.Play();
        }
        PlayScrollValue(goalValue, showTime / 4);
    }

    /// <summary>
    /// Counts down from the shown value. The total drop is split over 30 ticks per whole second of
    /// showTime, and the per-tick amount keeps only its integer part unless that part is 0. For
    /// example, 1000 to 100 over 1 s gives 30 per tick; a drop of 20 over 30 ticks keeps 0.666….
    /// </summary>
    public void playScrollAverageAni(double goalValue, float showTime, int point = 3)
    {
        _goalValue = goalValue;
        _point = point;
        _displayValue = _uiValue;
        
        double allMeanUpdValue = _uiValue - _goalValue;

        int frame = 30 * (int)showTime;
        _meanUpdValue = allMeanUpdValue / frame;

        // The truncation splits the number's text at '.' and parses the left part.
        string num = "" + _meanUpdValue;
        string[] arrString = num.Split('.');
        _meanUpdValue = double.Parse(arrString[0]);
        if (_meanUpdValue == 0)
        {
            _meanUpdValue = allMeanUpdValue / frame;
        }

        // scrollAverageAni then runs every 0.03 s until it cancels itself.
        InvokeRepeating("scrollAverageAni", 0, 0.03f);
    }
    /// <summary>
    /// Moves only downward: subtracts the step, clamps at the goal, and writes the first label with
    /// _point decimals. Once at or below the goal, CancelInvoke stops every InvokeRepeating on this
    /// component, but this call still finishes and writes the label.
    /// </summary>
    private void scrollAverageAni()
    {
        if (_uiValue <= _goalValue)
        {
            _uiValue = _goalValue;
            CancelInvoke();
        }
        _uiValue -= _meanUpdValue;

        if (_uiValue <= _goalValue)
        {
            _uiValue = _goalValue;
        }
        _targetLable.text = GMethod.conversionCashPoint(_uiValue, _point);
    }

    /// <summary>
    /// 滾動數字
    /// </summary>
    /// <param name="goalValue">目標數字</param>
    /// <param name="showTime">動畫時間 (ex:0.5秒寫0.5)</param>
    public void PlayScrollValue(double goalValue, double showTime, bool isNowValueToGoalValue, int point = 0)
	{
		
		_goalValue = goalValue;
		_isScroll = true;
		
		_showTime = showTime;
        _point = point;

		// With a positive showTime, the move is planned in 0.02-second steps; for example, 1 s
		// gives 50 steps, so 0 to 1000 averages 20 per step. A zero or negative showTime leaves
		// the previous mode and plan in place.
		if(_showTime > 0)
		{
			_updValueType = UPDATE_VALUE_TYPE_FIXED_TIME;
			
			// The int cast truncates. This count feeds the mean below and GetIVFixedFrame's
			// countdown.
			_restUpdNum = (int)(_showTime / 0.02);
			
			_meanUpdValue = (goalValue - _uiValue) / _restUpdNum;
		}
		
	}
	
	/// <summary>
	/// Sets the shown value without animation and writes its plain ToString to every assigned
	/// target. It does not stop a scroll already in progress.
	/// </summary>
	public void InitDisplayValue(double _displayValue)
	{
		_uiValue = _displayValue;
		
		string str = _displayValue.ToString();
		
		if (_targetLable != null)
		{
			_targetLable.text = str;
		}

        if (_targetTMP != null)
        {
            _targetTMP.text = str;
        }

		if (_targetLable2 != null)
		{
			_targetLable2.text = str;
		}
	}

    /// <summary>
    /// 初始化欲顯示之值(完整值以千號分隔)
    /// </summary>
    /// <param name="_displayValue"></param>
    public void InitDisplayCashPointValue(double _displayValue)
    {
        // Like InitDisplayValue, but the text is formatted by GMethod.conversionCashPoint with 3
        // as its second argument.
        _uiValue = _displayValue;

        string str = GMethod.conversionCashPoint(_displayValue, 3);

        if (_targetLable != null)
        {
            _targetLable.text = str;
        }

        if (_targetTMP != null)
        {
            _targetTMP.text = str;
        }

        if (_targetLable2 != null)
        {
            _targetLable2.text = str;
        }
    }
	
	/// <summary>
	/// Fixed-time step. Whole-number displays within 1 of the goal snap to it and stop scrolling.
	/// With more than 10 steps left, the mean is jittered by a factor from -1 to 0.99 of its third,
	/// giving about 0.67 to 1.33 times the mean. In the last 10 steps the remaining distance is
	/// split evenly, and with none left the whole distance is returned. If adding the step would
	/// exceed goalValue, the exact remaining distance is returned instead.
	/// </summary>
	private double GetIVFixedFrame(double nowValue , double goalValue)
    {


        //確認是否已經滾完
        double diff = goalValue - nowValue;

        double absDiff = diff > 0 ? diff : -diff;


        //最後換到顯示整數時的調整
        if (absDiff < 1 && _point == 0)
        {
            nowValue = goalValue;
            _isScroll = false;
            _uiValue = goalValue;
            SetLabelText(_uiValue);
            return 0;
        }


        double updValue = 0;

        if (_restUpdNum > 10)
        {
            updValue = _meanUpdValue + (  (Random.value * 1.99) - 1 )* (_meanUpdValue / 3);
        }
        else if (_restUpdNum > 0)
        {
            updValue = diff / _restUpdNum;
        }
        else
        {
            updValue = diff;
        }
        
        if (nowValue + updValue <= goalValue)
        {
            _restUpdNum--;
            return updValue;
        }
        else
        {
            _restUpdNum--;
            return diff;
        }
	}

    /// <summary>
    /// style picks the formatting branch. point is the decimal count SetLabelText uses only for
    /// STYLE_SHORT_VALUE.
    /// </summary>
    public void SetStyle(int style, int point)
    {
        _style = style;
        _short_value_point = point;
    }
	
	/// <summary>
	/// Free step, with the same whole-number snap as the fixed-time step. Over 7 away, it moves one
	/// seventh of the distance, rounded to _point decimals when _point is not 0. Over 2 away it
	/// moves 2, otherwise 1, signed toward the goal. For example, 0 to 700 steps by 100, then
	/// 85.71, slowing as it closes in.
	/// </summary>
	private double GetIVFree(double nowValue , double goalValue)
    {

        double diff = goalValue - nowValue;

        double absDiff = diff > 0 ? diff : -diff;



        //最後換到顯示整數時的調整
        if (absDiff < 1 && _point == 0)
        {
            nowValue = goalValue;
            _isScroll = false;
            _uiValue = goalValue;
            SetLabelText(_uiValue);
            return 0;
        }


        double updValue = 0;

        if (System.Math.Abs(diff) > 7)
        {
            updValue = System.Math.Abs(diff) / 7;

            if (_point != 0)
            {
                updValue = System.Math.Round(updValue, _point);
            }
        }
        else if (System.Math.Abs(diff) > 2)
        {
            updValue = 2;
        }
        else
        {
            updValue = 1;
        }

        if (diff > 0)
        {
            return updValue;
        }
        else
        {
            return -updValue;
        }
	}

    /// <summary>
    /// An unknown update type returns 0, which leaves the value unchanged.
    /// </summary>
    private double GetIncreaseValue(double nowValue , double goalValue)
    {
        switch(_updValueType)
        {
            case UPDATE_VALUE_TYPE_FREE:
                return GetIVFree(nowValue, goalValue);
            case UPDATE_VALUE_TYPE_FIXED_TIME:
                return GetIVFixedFrame(nowValue, goalValue);
            default:
                return 0;
        }
    }

    /// <summary>
    /// Runs once per physics step while scrolling; reaching the goal exactly clears _isScroll.
    /// </summary>
    void FixedUpdate()
    {
        if(_isScroll)
        {
            _displayValue = _uiValue;
            
            if(_displayValue != _goalValue)
            {
                // Whole-number mode: steps gather in _incValue until they reach ±1. Then the
                // carried fraction is added, the floor is applied and shown, and the new fraction
                // is kept. For example, a step of 85.71 with no carry shows +85 and carries 0.71.
                if (_point == 0)
                {
                    _incValue = GetIncreaseValue(_displayValue, _goalValue) + _incValue;

                    if (_incValue >= 1 || _incValue <= -1)
                    {
                        _incValue += _remainingValue;

                        _tempIncValue = System.Math.Floor(_incValue);

                        _uiValue = _displayValue + _tempIncValue;

                        SetLabelText(_uiValue);

                        _remainingValue = _incValue - System.Math.Floor(_incValue);

                        _incValue = 0;
                    }

                }
                else
                {
                    // Decimal mode: each step plus the carry is rounded to _point decimals, and
                    // the rounding difference becomes the new carry. The result is clamped to the
                    // goal when it reaches or passes it from below.
                    _incValue = GetIncreaseValue(_displayValue, _goalValue);

                    _incValue += _remainingValue;

                    _remainingValue = _incValue - System.Math.Round(_incValue, _point);

                    _tempIncValue = System.Math.Round(_incValue, _point);

                    double value = _displayValue + _tempIncValue;

                    if (value >= _goalValue)
                    {
                        value = _goalValue;
                    }

                    _uiValue = System.Math.Round(value, _point);

                    // This branch writes the targets directly rather than through SetLabelText, so
                    // overrides of SetLabelText do not apply here. STYLE_SHORT_VALUE here uses
                    // _point, not _short_value_point.
                    if (_style == STYLE_SHORT_VALUE)
                    {
                        string str = GMethod.conversionCash(_uiValue,_point);
                        
                        if (_targetLable != null)
                        {
                            _targetLable.text = str;
                        }

                        if (_targetTMP != null)
                        {
                            _targetTMP.text = str;
                        }

                        if (_targetLable2 != null)
                        {
                            _targetLable2.text = str;

                        }
                    }
                    else
                    {
                        string str;

                        if (_style == STYLE_FORMAT_VALUE_COMMA_F2)
                        {
                            // Thousands separators appear only above 1000; with comma and period
                            // separators, 1234.5 shows 1,234.50 and 999.5 shows 999.50.
                            if (_uiValue > 1000) str = _uiValue.ToString("0,0.00");
                            else str = _uiValue.ToString("0.00");
                        }
                        else str = _uiValue.ToString();
                        
                        if (_targetLable != null)
                        {
                            _targetLable.text = str;
                        }

                        if (_targetTMP != null)
                        {
                            _targetTMP.text = str;
                        }

                        if (_targetLable2 != null)
                        {
                            _targetLable2.text = str;
                        }
                    }
                }
            }
            else
            {
                _isScroll = false;
            }
        }
	}

    /// <summary>
    /// Virtual, so subclasses can change how a value is displayed. Short style formats with
    /// _short_value_point; other styles use conversionCashPoint with 3. When the first label's
    /// bitmap font is named DSF_B_common, its text is set through ExBBBoldText instead.
    /// </summary>
    protected virtual void SetLabelText(double value)
    {
        if (_style == STYLE_SHORT_VALUE)
        {
            string str = GMethod.conversionCash(value, _short_value_point);

            if (_targetLable != null)
            {
                if (_targetLable.bitmapFont.name.Equals("DSF_B_common"))
                    _targetLable.ExBBBoldText(str);
                else
                    _targetLable.text = str;
            }

            if (_targetTMP != null)
            {
                _targetTMP.text = str;
            }

            if (_targetLable2 != null)
            {
                _targetLable2.text = str;
            }
        }
        else
        {
            string str = GMethod.conversionCashPoint(value, 3);

            if (_targetLable != null)
            {
                if (_targetLable.bitmapFont.name.Equals("DSF_B_common"))
                    _targetLable.ExBBBoldText(str);
                else
                    _targetLable.text = str;
            }

            if (_targetTMP != null)
            {
                _targetTMP.text = str;
            }

            if (_targetLable2 != null)
            {
                _targetLable2.text = str;
            }
        }
    }

    /// <summary>
    /// Applies the size to every assigned target and skips unassigned ones.
    /// </summary>
    public void UpdateFontSZ(int fontSize)
    {
        if (_targetLable != null)
        {
            _targetLable.fontSize = fontSize;
        }

        if (_targetTMP != null)
        {
            _targetTMP.fontSize = fontSize;
        }

        if (_targetLable2 != null)
        {
            _targetLable2.fontSize = fontSize;
        }
    }
}
