/*
 * Shows a number as a row of NGUI digit sprites, with a separator every three digits. showTexture
 * pops the number in at once, while playScrollTexture counts up to it on a 0.03 s repeating timer.
 * Each redraw rewrites sprite names, hides unused sprites and, for centered alignment, shifts the
 * row. With a positive stay time, the sprites fade out over that time once the target is shown,
 * and the object is then hidden and reset. initOriginal must run first, because it captures the
 * start position and child sprites that every draw uses.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class cs_ngui_scroll_valueSprite : MonoBehaviour
{
	private enum AlignType
	{
		Right = 0,
		Left,
		Center
	}

	/// <summary>
	/// Child sprites in hierarchy order; slot 0 holds the rightmost digit.
	/// </summary>
	private UISprite[] _spNum;
	private Vector3 _orgPos = new Vector3(0, 0, 1);
	
	[SerializeField]
		private string sprites_name;

	private double _targetCoin = 0;
	private double _frameNum;

	private double _nowCoin = 0;
	private float _stayTime = 0;

	[SerializeField]
		private Vector3 _center = new Vector3(0, 0, 1);
	[SerializeField] private float _offsetX;
	[SerializeField] private float _offsetDot;

	[SerializeField] private AlignType _align;

	void Start ()
	{
	}

	public double getTargetCoin
	{
		get{ return _targetCoin; }
	}

	public void initOriginal()
	{
		_orgPos = this.gameObject.transform.localPosition;
		_spNum = this.gameObject.GetComponentsInChildren<UISprite>();
	}

	public void showTexture(double _coin, float _stay = 1)
	{
		_targetCoin = _coin;
		_nowCoin = _coin;
		_stayTime = _stay;

		Vector3 _scale = this.gameObject.transform.localScale;
		_scale.Set(0.1F, 0.1F, 1);
		this.gameObject.transform.localScale = _scale;

		// This runs before the coroutine starts and activates the object, which Unity requires for
		// StartCoroutine to work.
		showNumTexture(_targetCoin);

		StartCoroutine("ZoomToAppear");
	}

	public void playScrollTexture(double _coin, double _baseCoin, int flushTimes = 30, float _stay = 1)
	{
		_targetCoin = _coin;
		_nowCoin = _baseCoin;

		_stayTime = _stay;

		int _count = flushTimes;
		
		// The step is the whole part of coin / flushTimes, taken by cutting the invariant-culture
		// text at the dot, with a minimum of 1. Example: 1000 over 30 gives 33.33, so the step is
		// 33.
		_frameNum = (double)_coin / (double)_count; 

		double _decimal = 0;

		string[] _split = _frameNum.ToString(CultureInfo.InvariantCulture).Split(new char[]{'.'});

		_frameNum = double.Parse(_split[0], CultureInfo.InvariantCulture);
		if (_frameNum < 1)
		{
			_frameNum = 1;
		}

		InvokeRepeating("scrollTextureAni", 0f, 0.03f);
	}

	public void playScrollTexture(double _coin, float _frameTime, float _stay = 1)
	{
		_targetCoin = _coin;
		_nowCoin = 0;

		_stayTime = _stay;

		// Thirty steps per whole second of _frameTime, with the fraction dropped: 2.7 gives 60
		// steps, so 1200 moves by 20 per tick.
		int _count = 30 * (int)_frameTime; //frame
		
		_frameNum = _coin / _count; 

		double _decimal = 0;

		string[] _split = _frameNum.ToString(CultureInfo.InvariantCulture).Split(new char[]{'.'});

		_frameNum = double.Parse(_split[0], CultureInfo.InvariantCulture);

		InvokeRepeating("scrollTextureAni", 0f, 0.03f);
	}

	public void scrollTextureAni()
	{
		// On reaching the target the timer is cancelled, but the rest of this call still runs and
		// redraws the clamped value once more. With a stay time, fading and the final reset start
		// together.
		if (_nowCoin >= _targetCoin)
		{
			_nowCoin = _targetCoin;
			
			if(_stayTime > 0)
			{
				StartCoroutine("delayTimeToDisappear");
				StartCoroutine(delayToRun(_stayTime, closeAndReset));
			}			
			
			CancelInvoke();
		}

		_nowCoin += _frameNum;
		if (_nowCoin > _targetCoin)
		{
			_nowCoin = _targetCoin;
		}

		showNumTexture(_nowCoin,true);

	}
	
	void showNumTexture(double _payMoney, bool beBigger = false)
	{
		string _totalNum = _payMoney + "";
		
		int _totalKeyNum = _totalNum.Length;
		
		// Separator count for the digit string: 7 characters give 2, while 6 give 1, since a full
		// leading group needs none.
		int _dotCount = _totalKeyNum/3;
		if(_totalKeyNum % 3 == 0)
		{
			_dotCount = _dotCount - 1;
		}
		
		if(_align == AlignType.Center)
		{
			Vector3 _pos = this.gameObject.transform.localPosition;
			// Shifts the row relative to a 12-digit, 3-separator layout; 7 digits with 2
			// separators move by 5 offsetX plus 1 offsetDot.
			this.gameObject.transform.localPosition = new Vector3(_orgPos.x+(12-_totalKeyNum) * _offsetX + (3-_dotCount) * _offsetDot, _pos.y, 0);
		}
		
		// Each counting tick grows the row by 5% and raises it 5 units, until the scale reaches 1,
		// where it stops growing and rising.
		if (beBigger)
		{
			Vector3 _scale = this.gameObject.transform.localScale;
			_scale.Set(_scale.x*1.05f, _scale.y*1.05f, 1);

			float _offsetY = 5;

			if(_scale.x >= 1)
			{
				_scale.Set(1, 1, 1);
				_offsetY = 0;
			}

			this.gameObject.transform.localScale = _scale;

			if(_align == AlignType.Center)
			{
				Vector3 _pos = this.gameObject.transform.localPosition;
				float _offsetx = (_pos.x-_center.x) * _scale.x;
				this.gameObject.transform.localPosition = new Vector3(_offsetx + _center.x, _pos.y + _offsetY, 0);
			}
		}
		
		int _maxSpNum = _spNum.Length;
		
		for (int _index = _maxSpNum -1; _index >= 0 ; _index--)
		{
			if(_index >= _totalKeyNum + _dotCount)
			{
				_spNum[_index].enabled = false;
			}
			else
			{
				_spNum[_index].enabled = true;
			}
		}
		
		if(!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}
		
		string[] _split = new string[_totalKeyNum];

		for (int _index = 0; _index < _totalKeyNum; _index++) 
		{
			_split[_index] = _totalNum.Substring(_totalKeyNum - _index - 1, 1);
		}
		
		int _dotNow = 0;
		int _maxKeyNum = _totalKeyNum + _dotCount -1;

		// Every fourth slot except the last becomes the separator sprite, and _dotNow shifts the
		// digit lookup past it. For 1234567, the slots read 7,6,5,c,4,3,2,c,1 from slot 0.
		for (int _index = 0; _index < _totalKeyNum + _dotCount; _index++) 
		{
			if((_index != 0) && (_index+1)%4 == 0 && (_index != _maxKeyNum))
			{
				_spNum[_index].spriteName = sprites_name+ "_c";
				
				_dotNow = _dotNow +1;
			}
			else
			{
				_spNum[_index].spriteName = sprites_name+"_"+_split[_index- _dotNow];
			}
		}
	}

	private IEnumerator ZoomToAppear()
	{
		Vector3 _scale = this.gameObject.transform.localScale;
		_scale.Set(0.1F, 0.1F, 1);
		this.gameObject.transform.localScale = _scale;

		Vector3 _pos = this.gameObject.transform.localPosition;
		float _offsetx = (_pos.x-_center.x) * _scale.x;
		this.gameObject.transform.localPosition = new Vector3(_offsetx + _center.x, _pos.y, 0);
		this.gameObject.SetActive(true);
				
		int _count = 10;
		bool isBreak = false;
		
		// Scale doubles every 0.03 s from 0.1: 0.2, then 0.4, then 0.8, which is clamped to 0.6,
		// and the loop ends after that wait.
		for (int _index = 0; _index < _count; ++_index) 
		{
			_scale = this.gameObject.transform.localScale;
			_scale.Set(_scale.x*2, _scale.y*2, 1);

			if(_scale.x >= 0.6F)
			{
				_scale.Set(0.6f, 0.6f, 1);
				
				isBreak = true;
			}

			this.gameObject.transform.localScale = _scale;

			_offsetx = (_pos.x-_center.x) * _scale.x;
			this.gameObject.transform.localPosition = new Vector3(_offsetx + _center.x, _pos.y, 0);

			yield return new WaitForSeconds(0.03f);

			if(isBreak)
			{
				break;
			}
		}
	}

	private IEnumerator delayTimeToDisappear()
	{
		int _count = 10; 

		SpriteRenderer _target = this.gameObject.GetComponent<SpriteRenderer>();

		// Ten steps of stayTime/10, each dropping alpha by 0.1, so enabled sprites reach zero just
		// as delayToRun calls closeAndReset.
		float _delaytime = _stayTime/_count; 

		for (int _index = 0; _index < _count; ++_index) 
		{
			for(int _scaleIdx = 0; _scaleIdx < _spNum.Length; _scaleIdx++)
			{
				if(_spNum[_scaleIdx].enabled)
				{
					Color _color = _spNum[_scaleIdx].color;
					_color.a -= 0.1f;
					_spNum[_scaleIdx].color = _color;
					
					if(_color.a <= 0)
					{
						_color.a = 0;
						_spNum[_scaleIdx].color = _color;
					}
				}
			}
			
			yield return new WaitForSeconds(_delaytime);
		}
	}

	private IEnumerator delayToRun(float delaytime, System.Action callback)
	{
		yield return new WaitForSeconds(delaytime);
		
		callback();
	}

	private void closeAndReset()
	{
		SpriteRenderer _target = this.gameObject.GetComponent<SpriteRenderer>();

		this.gameObject.SetActive(false);

		//reset
		for(int _scaleIdx = 0; _scaleIdx < _spNum.Length; _scaleIdx++)
		{
			if(_spNum[_scaleIdx].enabled)
			{
				Color _color = _spNum[_scaleIdx].color;
				_color.a = 1;
				_spNum[_scaleIdx].color = _color;
			}
			
		}

		Vector3 _scale = this.gameObject.transform.localScale;
		_scale.Set(1, 1, 1);
		this.gameObject.transform.localScale = _scale;
		
		Vector3 _pos = this.gameObject.transform.localPosition;
		// Only y is restored, undoing the lift from counting; x stays where the last draw put it.
		_pos.y = _orgPos.y;
		this.gameObject.transform.localPosition = _pos;
	}

}
