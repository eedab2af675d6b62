/*
 * Animates a number label toward a target value; FixedUpdate drives it once PlayScrollValue sets a
 * goal. Each step chooses an increment in one of two modes. Free mode moves a seventh of the
 * remaining gap, or 2 or 1 for small gaps. Fixed-time mode moves a randomly varied share of the
 * remaining steps. Fractions are carried between steps, so whole-number labels move in integer
 * steps, and the text is formatted by style into one or two labels. PlayScrollValueCandyplanet
 * adds a color change and a HOTween scale pulse that can destroy the object; playScrollAverageAni
 * is a separate countdown run by InvokeRepeating.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class cs_candyplanet_num : MonoBehaviour {

    public const int STYLE_FORMAT_VALUE = 0;
    public const int STYLE_SHORT_VALUE = 1;
    public const int STYLE_FORMAT_VALUE_WITH_DOLLAR_SIGN = 2;
    public const int STYLE_FORMAT_VALUE_COMMA_F2 = 3;
    public const int STYLE_NUM = 4;

    public const int UPDATE_VALUE_TYPE_FREE = 0;
    public const int UPDATE_VALUE_TYPE_FIXED_TIME = 1;

    /// <summary>
    /// Holds one of the STYLE_ constants and chooses the label format in FixedUpdate and
    /// SetLabelText.
    /// </summary>
    private int _style = STYLE_FORMAT_VALUE;
    /// <summary>
    /// Decimal places that STYLE_SHORT_VALUE passes to conversionCash in SetLabelText.
    /// </summary>
    private int _short_value_point;

    private int _updValueType = UPDATE_VALUE_TYPE_FREE;
    private double _goalValue;
    protected double _displayValue = 0;
    protected double _meanUpdValue;
    /// <summary>
    /// Steps left in fixed-time mode. Every step decrements it, so it can go below zero.
    /// </summary>
    private int _restUpdNum = 0;

    public UILabel _targetLable = null;
    public UILabel _targetLable2 = null;
    private bool _isScroll = false;
    private double _showTime;
    /// <summary>
    /// _incValue gathers increments between label updates; _remainingValue carries the fraction
    /// left after flooring or rounding into the next update.
    /// </summary>
    private double _incValue = 0;
    private double _remainingValue = 0;
    protected double _tempIncValue = 0;

    //顥示值
    private double _uiValue;
    private int _point;

    // Use this for initialization
	void Start () {	
	}

    //文字滾動
    public void PlayScrollValue(double goalValue)
    {
        PlayScrollValue(goalValue, 0f);
    }

    public void PlayScrollValue(double goalValue, double showTime)
    {
        PlayScrollValue(goalValue, showTime, false);
    }

    /// <summary>
    /// The scroll uses fixed-time mode when showTime &gt; 0. The relative sequence grows the scale
    /// from 1 to 1.2 over showTime, then after 0.4 s shrinks it by 0.1 over 0.3 s. With bSuicide, a
    /// zero relative move adds a 0.3 s wait before the object is destroyed.
    /// </summary>
    public void PlayScrollValueCandyplanet(int colorIndex, double goalValue, double showTime, bool bSuicide)
    {
        changeColor(colorIndex);

        PlayScrollValue(goalValue, showTime, false);

        Transform NumTrans = gameObject.transform;
        NumTrans.transform.localScale = Vector3.one;

        float tweenTime_Total = (float)showTime;

        if (NumTrans != null)
        {
            Sequence s = new Sequence(new SequenceParms());// <--- Create a sequence
            s.Append(HOTween.To(NumTrans, tweenTime_Total, new TweenParms().Prop("localScale", new Vector3(0.2f, 0.2f, 0f), true).Ease(EaseType.Linear)));// <--- Adds a Tween sequentially
            s.Append(HOTween.To(NumTrans, 0.3f, new TweenParms().Prop("localScale", new Vector3(-0.1f, -0.1f, 0f), true).Delay(0.4f).Ease(EaseType.Linear)));// <--- Adds a Tween sequentially
            if (bSuicide)
            {
                s.Append(HOTween.To(NumTrans, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, 0f), true).Ease(EaseType.Linear)));// <--- Adds a Tween sequentially
                s.AppendCallback(Suicide);
            }
            s.Play();

        }
    }

    /// <summary>
    /// Counts _uiValue down to goalValue in steps of the gap divided by 30 times the whole seconds,
    /// cut to its whole part by splitting the number's text at '.', and never below 1. For example,
    /// 1000 to 400 over 2 s gives 600 / 60 = 10 per tick, every 0.03 s.
    /// </summary>
    public void playScrollAverageAni(double goalValue, float showTime, int point = 3)
    {
        _goalValue = goalValue;
        _point = point;
        _displayValue = _uiValue;

        double dis = _uiValue - _goalValue;
        int showNum = 30 * (int)showTime;

        _meanUpdValue = dis / showNum;
        string str_meanUpdValue =  _meanUpdValue + "";
        string[] strs_meanUpdValue =  str_meanUpdValue.Split('.');
        _meanUpdValue =  double.Parse(strs_meanUpdValue[0]);
        if (_meanUpdValue < 1)
            _meanUpdValue = 1;
        InvokeRepeating("scrollAverageAni", 0, 0.03f);
    }

    /// <summary>
    /// Once the value is at or below the goal, it is set to the goal and the repeat is cancelled.
    /// Otherwise the step is subtracted and clamped at the goal, then formatted with _point
    /// decimals.
    /// </summary>
    private void scrollAverageAni()
    {
        if (_uiValue <= _goalValue)//文字固定是減少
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
    /// Records the goal and turns on FixedUpdate scrolling. With showTime &gt; 0 the gap is split
    /// into showTime / 0.02 steps, which is Unity's default FixedUpdate interval. For example, 1 s
    /// from 0 to 500 gives 50 steps of 10. Otherwise free mode is used.
    /// </summary>
    public void PlayScrollValue(double goalValue, double showTime, bool isNowValueToGoalValue, int point = 0)
    {
        _goalValue = goalValue;
        _isScroll = true;
        _showTime = showTime;
        _point = point;

        if (_showTime > 0)
        {
            _updValueType = UPDATE_VALUE_TYPE_FIXED_TIME;
            _restUpdNum = (int)(_showTime / 0.02);
            _meanUpdValue = ((goalValue - _uiValue) / _restUpdNum);
        }
        else
        {
            _updValueType = UPDATE_VALUE_TYPE_FREE;
        }
    }

    /// <summary>
    /// Sets the starting value for later scrolls without animation and writes its plain ToString
    /// text to both labels.
    /// </summary>
    public void InitDisplayValue(double _displayValue)
    {
        this._uiValue = _displayValue;
        string _snow_value = _displayValue.ToString();

        if (_targetLable != null)
            _targetLable.text = _snow_value;

        if (_targetLable2 != null)
            _targetLable2.text = _snow_value;
    }

    /// <summary>
    /// Same as InitDisplayValue, except the text comes from conversionCashPoint with point 3.
    /// </summary>
    public void InitDisplayCashPointValue(double _displayValue)
    {
        _uiValue = _displayValue;
        string _snow_value = GMethod.conversionCashPoint(_displayValue, 3);

        if (_targetLable != null)
            _targetLable.text = _snow_value;

        if (_targetLable2 != null)
            _targetLable2.text = _snow_value;
    }

    /// <summary>
    /// While more than 10 steps remain, the step is the mean varied randomly by up to about a third
    /// either way. In the last 10 steps, the remaining gap is split evenly; at zero steps or fewer,
    /// the step is the whole gap. A step that would pass the goal is replaced by the exact gap, and
    /// every call uses up one step.
    /// </summary>
    private double GetIVFixedFrame(double nowValue, double goalValue)
    {
        double abValue = goalValue - nowValue;
        double absValue = abValue > 0 ? abValue : -abValue;
        if (absValue < 0 && _point==0)
        {
            nowValue = goalValue;
            _isScroll = false;
        }

        double tempValue = 0;
        if (_restUpdNum > 10)
        {
            tempValue = _meanUpdValue + (UnityEngine.Random.value * 1.99 - 1) * (_meanUpdValue / 3);
        }
        else if (_restUpdNum > 0)
        {
            tempValue = (abValue / _restUpdNum);
        }
        else
        {
            tempValue = abValue;
        }

        if (abValue >= 0 ? nowValue + tempValue <= goalValue : nowValue + tempValue >= goalValue)
        {
            _restUpdNum--;
            return tempValue;
        }
        else
        {
            _restUpdNum--;
            return abValue;
        }
    }

    public void SetStyle(int style, int point)
    {
        _style = style;
        _short_value_point = point;
    }

    /// <summary>
    /// 取得要增加的果
    /// </summary>
    /// <param name="nowValue">當前的值</param>
    /// <param name="goalValue">目標的</param>
    /// <returns>要加的值/returns>
    private double GetIVFree(double nowValue,double goalValue)
    {
        double abValue = goalValue - nowValue;
        double absValue = abValue > 0? abValue:-abValue;
        if (absValue < 0 && _point == 0)//如果停留小於0時
        {
            nowValue = goalValue;
            _isScroll = false;
        }
        //取四捨五入以後的值達到真正需要變化累加的值
        double tempValue = 0;
        // Gaps above 7 move a seventh of the gap, rounded to _point decimals when _point is
        // nonzero; for example, gap 70 steps 10. Gaps above 2 up to 7 step by 2, and smaller gaps
        // by 1. The sign follows the gap.
        if (absValue > 7)
        {
            tempValue = absValue/7;
            if (_point == 0)
                System.Math.Floor(tempValue);//使用math函數
            else
                tempValue = System.Math.Round(tempValue, _point);//使用math函數
        }
        else
        {
            if (absValue > 2)
            {
                tempValue = 2;
            }
            else
            {
                tempValue = 1;
            }
        }

        if (abValue > 0)
        {
            return tempValue;
        }
        else
        {
            return -tempValue;
        }
    }

    /// <summary>
    /// 取得文字的變化值
    /// </summary>
    /// <returns></returns>
    private double GetIncreaseValue(double nowValue, double goalValue) {

        // An unknown mode yields 0, so the value stops changing.
        switch (_updValueType)
        {
            case UPDATE_VALUE_TYPE_FREE:
                return GetIVFree(nowValue, goalValue);
            case UPDATE_VALUE_TYPE_FIXED_TIME:
                return GetIVFixedFrame(nowValue, goalValue);
        }

        return 0;
    }

    /// <summary>
    /// Each fixed step moves _uiValue toward _goalValue, and reaching equality ends the scroll.
    /// With _point 0, increments gather until they reach one whole unit; the floored amount is
    /// applied and the fraction kept. For example, steps of 0.4 show nothing until 1.2, which
    /// applies 1 and keeps 0.2. With decimals, each step is rounded, clamped at the goal when
    /// rising, and formatted by style here rather than through SetLabelText.
    /// </summary>
    void FixedUpdate()
    {
        if (_isScroll == true)
        {
            _displayValue = _uiValue;

            if (_displayValue != _goalValue)
            {
                if (_point == 0)
                {
                    _incValue = GetIncreaseValue(_displayValue, _goalValue) + _incValue;
                    if (_incValue >= 1 || _incValue <= -1)
                    {
                        _incValue = _incValue + _remainingValue;
                        _tempIncValue = System.Math.Floor(_incValue);
                        _uiValue = _displayValue + _tempIncValue;

                        SetLabelText(_uiValue);
                        _remainingValue = _incValue - System.Math.Floor(_incValue);
                        _incValue = 0;
                    }
                }
                else
                {
                    _incValue = GetIncreaseValue(_displayValue, _goalValue);
                    _incValue = _incValue + _remainingValue;
                    _remainingValue = _incValue - System.Math.Round(_incValue, _point);
                    _tempIncValue = System.Math.Round(_incValue, _point);
                    
                    double tempVUVIU = _displayValue + _tempIncValue;

                    if (tempVUVIU >= _goalValue)
                        tempVUVIU = _goalValue;

                    _uiValue = System.Math.Round(tempVUVIU, _point);

                    if (_style == STYLE_SHORT_VALUE)
                    {
                        string _snow_value = GMethod.conversionCash(_uiValue, _point);

                        if (_targetLable != null)
                            _targetLable.text = _snow_value;

                        if (_targetLable2 != null)
                            _targetLable2.text = _snow_value;
                    }
                    else
                    {
                        string _snow_value;
                        // STYLE_FORMAT_VALUE_COMMA_F2 adds group separators only above 1000, and
                        // always shows two decimals; other styles use plain ToString.
                        if (_style == STYLE_FORMAT_VALUE_COMMA_F2)
                        {
                            if (_uiValue > 1000)
                                _snow_value = _uiValue.ToString("0,0.00");
                            else
                                _snow_value = _uiValue.ToString("0.00");
                        }
                        else
                        {
                            _snow_value = _uiValue.ToString();
                        }

                        if (_targetLable != null)
                            _targetLable.text = _snow_value;

                        if (_targetLable2 != null)
                            _targetLable2.text = _snow_value;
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
    /// 更新文字
    /// </summary>
    /// <param name="value"></param>
    private void SetLabelText(double value)
    {
        if (_style == STYLE_SHORT_VALUE)
        {
            string _snow_value = GMethod.conversionCash(value, _short_value_point);

            if (_targetLable != null)
            {
                if (_targetLable.bitmapFont.name.Equals("DSF_B_common"))
                {
                    _targetLable.ExBBBoldText(_snow_value);
                }
                else
                {
                    _targetLable.text = _snow_value;
                }
            }
                
            
            if (_targetLable2 != null)
                _targetLable2.text = _snow_value;
        }
        else
        {
            if (value < 1000000)
                UpdateFontSZ(10);

            string _snow_value = GMethod.conversionCashPoint(value, 3);

            if (_targetLable != null)
            {
                if (_targetLable.bitmapFont.name.Equals("DSF_B_common"))
                {
                    _targetLable.ExBBBoldText(_snow_value);
                }
                else
                {
                    _targetLable.text = _snow_value;
                }
            }

            if (_targetLable2 != null)
                _targetLable2.text = _snow_value;
        }
    }

    public void UpdateFontSZ(int fontSize)
    {
        if (_targetLable != null)
            _targetLable.fontSize = fontSize;

        if (_targetLable2 != null)
            _targetLable2.fontSize = fontSize;
    }

    /// <summary>
    /// 刪除自己本身
    /// </summary>
    public void Suicide()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Indexes 4 to 9 choose fixed colors, and any other index leaves white. Alpha is always 1, and
    /// the color is set on the label's UIWidget.
    /// </summary>
    public void changeColor(int nColorIndex)
    {
        if (_targetLable == null)
        {
            Debug.Log("not fin front num");
            return;
        }

        float R = 1;
        float G = 1;
        float B = 1;
        float alfa = 1;

        switch (nColorIndex)
        {
            case 4://紅
                R = 1;
                G = 0;
                B = 0;
                break;

            case 5://紅107
                R = 1;
                G = 0.2f;
                B = 187f / 255f;
                break;

            case 6://橘
                R = 1;
                G = 210f / 255f;
                B = 17f / 255f;
                break;

            case 7://黃綠
                R = 51f / 255f;
                G = 170f / 255f;
                B = 34f / 255f;
                break;

            case 8://藍綠
                R = 0;
                G = 145f / 255f;
                B = 0.8f;
                break;

            case 9://紫
                R = 136f / 255f;
                G = 0;
                B = 187f / 255f;
                break;

        }


        _targetLable.GetComponent<UIWidget>().color = new Color(R, G, B, alfa);
    }

}
