/*
 * Animates a UILabel counting toward a target number and writes each value with comma grouping.
 * PlayScrollValue sets the goal and picks either the Free rule or the fixed-time rule. Each
 * FixedUpdate parses the current number back from the label, asks that rule for a step and writes
 * the new value, and it stops once the value is within 1 of the goal. The label text is the only
 * record of the displayed value, so anything else that writes to the label changes where the count
 * resumes.
 */
using UnityEngine;

public class TurnScrollValue : MonoBehaviour
{
    // 顯示數字的樣式
    public const int STYLE_FORMAT_VALUE = 0;
    public const int STYLE_PERFIX_VALUE = 1;
    public const int STYLE_FORMAT_VALUE_WITH_DOLLAR_SIGN = 2;

    public const int STYLE_NUM = 3;

    // 更新的數值使用方法。
    // Free 順滑地更新，不論顯示時間
    // FixedTime 在指定的時間內更新，不順滑
    public const int UPDATE_VALUE_TYPE_FREE = 0;
    public const int UPDATE_VALUE_TYPE_FIXED_TIME = 1;

    private int _style;

    private int _updValueType;

    // 要顯示出來的數值
    private double _goalValue;
    // 顯示中的數值
    private double _displayValue;
    private double _meanUpdValue;
    private int _restUpdNum;

    // 最終要顯示出來的UI目標
    public UILabel _targetLable;

    private bool _isScroll;

    // Show時間
    private double _showTime;
    // Increase數值
    private double _incValue;
    // 上次留下來沒用到的數值
    private double _remainingValue;
    /// <summary>
    /// The temp increase value
    /// </summary>
    private double _tempIncValue;

    private void Awake()
    {
        _targetLable.text = "0";
    }

    void Start()
    {

    }

    #region "GAME LOOP"

    //在固定時間觸發的function中計算數字，避免每個frame都計算
    void FixedUpdate()
    {
        if (_isScroll)
        {
            double targetNum = 0.0;
            if (!double.TryParse(_targetLable.text, out targetNum))
            {
                Debug.LogError("can not Parse " + _targetLable.text);
                return;
            }

            _displayValue = targetNum;

            if (System.Math.Abs(this._displayValue - this._goalValue) >= 1)
            {
                // Steps accumulate until they reach a size of at least 1; then the fraction left
                // over from the last write is added and only the whole part is applied. Example:
                // steps of 0.6 and 0.6 make 1.2, so the label gains 1 and 0.2 is carried.
                _incValue = GetIncreaseValue(_displayValue, _goalValue) + _incValue;

                if (_incValue >= 1 || _incValue <= -1)
                {
                    _incValue = _incValue + _remainingValue;
                    _tempIncValue = System.Math.Floor((_incValue));
                    _targetLable.text = conversionCashPoint(_displayValue + _tempIncValue);
                    _remainingValue = _incValue - System.Math.Floor((_incValue));
                    _incValue = 0;
                }
            }
            else
            {
                // The scroll stops without snapping, so the label can end just under 1 away from
                // goalValue.
                _isScroll = false;
            }
        }
    }

    public void SetTargetLable(UILabel targetLabel)
    {
        _targetLable = targetLabel;
        // Resets the new label to 0, so the next scroll starts from zero.
        _targetLable.text = "0";
    }
    #endregion

    #region "方案選擇"

    //使用FREE方式
    public void PlayScrollValue(double goalValue)
    {
        this.PlayScrollValue(goalValue, 0, false);
    }

    //使用Fixed方式，不指定NowValue來源
    public void PlayScrollValue(double goalValue, double showTime)
    {
        this.PlayScrollValue(goalValue, showTime, false);
    }

    //可以選擇是跳動，或是有顯示過程
    public void PlayScrollValue(double goalValue, double showTime, bool isNowValueToGoalValue)
    {
        this._goalValue = goalValue;
        this._isScroll = true;
        this._showTime = showTime;
        // With showTime zero or less, only the goal and the scroll flag change; the update type
        // keeps its last value, which is Free until a fixed-time call sets it.
        if (this._showTime > 0)
        {
            this._updValueType = UPDATE_VALUE_TYPE_FIXED_TIME;
            // Divides the time by 0.02 s per step. Example: showTime 1.5 gives 75 steps, and a
            // goal of 750 counted from 0 gives a mean step of 10.
            this._restUpdNum = (int)(this._showTime / 0.02);

            double currentValueDouble = 0.0;
            // 設定顯示出現金錢的初始值
            if (isNowValueToGoalValue && !double.TryParse(_targetLable.text, out currentValueDouble))
            {
                Debug.LogError("can not Parse " + _targetLable.text);
                return;
            }
            this._meanUpdValue = (goalValue - currentValueDouble) / _restUpdNum;
        }
    }

    #endregion

    #region "方案實作"

    //固定時間的數值更新方法
    private double GetIVFixedFrame(double nowValue, double goalValue)
    {
        double d = goalValue - nowValue;
        double absD = (d > 0) ? d : (-d);

        if (absD < 0)
        {
            nowValue = goalValue;
            this._isScroll = false;
        }

        double increaseValue = 0;
        // 最後的數值時，特別進行調整
        if (_restUpdNum > 10)
        {
            //在平均值上加入一些隨機性
            increaseValue = this._meanUpdValue + (Random.value * 1.99 - 1) * (_meanUpdValue / 3);
        }
        else if(_restUpdNum > 0)
        {
            increaseValue = d / _restUpdNum;
        }
        else
        {
            increaseValue = d;
        }

        // A step that would pass the goal is replaced by the exact distance left, and every call
        // counts down _restUpdNum.
        if ((nowValue + increaseValue) <= goalValue)
        {
            _restUpdNum -= 1;
            return increaseValue;
        }
        else
        {
            _restUpdNum -= 1;
            return d;
        }

    }

    //自由增減數值的算式
    private double GetIVFree(double nowValue, double goalValue)
    {
        double d = goalValue - nowValue;
        double absD = (d > 0) ? d : (-d);

        if (absD < 0)
        {
            nowValue = goalValue;
            this._isScroll = false;
        }

        double increaseValue = 0;

        // 設定要增加值域
        if (absD > 7)
        {
            increaseValue = absD / 7;
            increaseValue = System.Math.Floor(increaseValue);
        }
        else if (absD > 2)
        {
            increaseValue = 2;
        }
        else
        {
            increaseValue = 1;
        }

        if (d > 0)
        {
            return increaseValue;
        }
        else
        {
            return -increaseValue;
        }
    }

    private double GetIncreaseValue(double nowValue, double goalValue)
    {
        switch (this._updValueType)
        {
            case UPDATE_VALUE_TYPE_FREE:
                return GetIVFree(nowValue, goalValue);
            case UPDATE_VALUE_TYPE_FIXED_TIME:
                return GetIVFixedFrame(nowValue, goalValue);
            default:
                return 0;
        }
    }

    #endregion

    #region "Cash Unit Format"
    private string conversionCashPoint(double num, int offset = 3, string insert = ",")
    {
        string str = string.Empty + num;
        return conversionCashPoint(str, offset, insert);
    }

    private string conversionCashPoint(string str, int offset = 3, string insert = ",")
    {
        int length = str.Length;
        int q = (length - 1) / offset;
        for (int i = 1; i <= q; i++)
        {
            // Inserts a separator every offset characters from the right. Example: "1234567" has
            // length 7, so q = 2, giving "1234,567" and then "1,234,567".
            str = str.Insert(length - offset * i, insert);
        }
        return str;
    }

    #endregion
}
