/*
 * Counts a displayed coin amount down to zero with child number sprites. playScrollTexture derives
 * a whole-number step and repeats scrollTextureAni every 0.03 s. Each tick subtracts the step,
 * clamps at zero and redraws through showNumTexture, which lays out digits from the last one with
 * a separator after every three.
 */
using System;
using UnityEngine;

public class cs_scroll_valueTexture : MonoBehaviour
{

    UISprite[] _spNum;
    double _frameNum;
    double _coinBase;

    void Start()
    {

    }

    void FixedUpdate()
    {

    }

    public void playScrollTexture(double _coin, float _frameTime)
    {
        _spNum = gameObject.GetComponentsInChildren<UISprite>();
        _coinBase = _coin;
        // The step is the amount divided by 30 ticks per whole second of frameTime, with the
        // fraction cut off and at least 1. Example: 9000 over 3 s gives 90 ticks and a step of 100.
        // A frameTime below 1 is counted as a single tick.
        int _frameCount = Math.Max(1, 30 * (int)_frameTime);
        _frameNum = _coin / _frameCount;
        // The fraction is dropped by taking the text before '.', then the step is raised to at
        // least 1.
        string frameStr = "" + _frameNum;
        string[] strArr = frameStr.Split('.');

        _frameNum = Math.Max(1.0, double.Parse(strArr[0]));
        
        InvokeRepeating("scrollTextureAni", 0, 0.03f);
    }

    public void scrollTextureAni()
    {

        // Cancelling happens one tick after the count hits zero, and that tick redraws 0 once
        // more.
        if (_coinBase <= 0.0)
        {
            _coinBase = 0.0;
            CancelInvoke();
        }

        _coinBase -= _frameNum;

        if (_coinBase <= 0.0)
        {
            _coinBase = 0;
        }

        showNumTexture(_coinBase);
    }

    private void showNumTexture(double _payMoney)
    {
        string strNum = "" + _payMoney;
        int iDigit = strNum.Length;
        // One separator per full group of three digits, less one when the digits divide evenly:
        // 1234567 has 7 digits and 2 separators, 9 sprites in all.
        int iSplit = iDigit / 3;

        if (iDigit % 3 == 0)
            iSplit--;

        // Sprites past the digits and separators are hidden; sprite 0 shows the last digit.
        for (int i = _spNum.Length - 1; i >= 0; --i)
        {
            if (i >= iDigit + iSplit)
                _spNum[i].enabled = false;
            else
                _spNum[i].enabled = true;
        }

        string[] strFrames = new string[iDigit];

        for (int i = 0; i < iDigit; ++i)
        {
            strFrames[i] = strNum.Substring(iDigit - i - 1, 1);
        }

        int tempSplitIndex = 0;
        int lastIndex = iDigit + iSplit - 1;

        for (int i = 0; i < iDigit + iSplit; ++i)
        {
            // Indices 3, 7, 11 and so on hold separators unless last; for 1234567 sprites 0-2 show
            // 7,6,5, sprite 3 a separator, 4-6 show 4,3,2, 7 a separator, and 8 shows 1.
            if (i != 0 && (i + 1) % 4 == 0 && i != lastIndex)
            {
                _spNum[i].spriteName = "coinbank_num_c";
                tempSplitIndex++;
            }
            else
            {
                _spNum[i].spriteName = "coinbank_num_" + strFrames[i - tempSplitIndex];
            }
        }
    }
}
