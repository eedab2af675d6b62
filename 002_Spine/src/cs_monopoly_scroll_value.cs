/*
 * Animates a UILabel from one number to another. Fire stores a target and a duration, and Update
 * interpolates linearly each frame from the last settled value toward the target, formatting the
 * result with the chosen Format. SetValue writes a value at once and makes it the new starting
 * point, and a finished tween does the same.
 */
using UnityEngine;
using System;

public class cs_monopoly_scroll_value : MonoBehaviour
{
	#region Private fields

	private DateTime _fireTime;
	private double _initialValue;
	private double _targetValue;
	private double _duration;
	private Format _format;

	private bool _active;
	private string _prefix;

	#endregion
	#region Public fields

	public UILabel Label;

	#endregion
	#region Public methods

	/// <summary>
	/// These are plain values, not flags. COMMA_SIGNED equals COMMA | ABBREVIATE in bits but is
	/// handled as its own case.
	/// </summary>
	public enum Format
	{
		COMMA = 0x01,
		ABBREVIATE = 0x02,
		COMMA_SIGNED = 0x03,
		ABBREVIATE_SIGNED = 0x04,
		COMMA_CUSTOM_PREFIX = 0x05
	}

	#endregion
	void Start()
	{
		if (Label == null)
		{
			Label = transform.GetComponent<UILabel>();
		}
	}

	public void Fire(double targetValue, double duration, Format format, string prefix = "")
	{
		if (Label == null)
		{
			return;
		}
		// A duration of about zero skips the tween and writes the value at once.
		if (Mathf.Approximately((float)duration, 0f))
		{
			SetValue(targetValue, format, prefix);
		}
		else
		{
			// _initialValue is left as it is. A second Fire during a tween therefore restarts from
			// the last settled value, not from the number on screen.
			_targetValue = targetValue;
			_fireTime = DateTime.UtcNow;
			_duration = duration;
			_format = format;
			_prefix = prefix;
			_active = true;
		}
	}

	public void SetValue(double targetValue, Format format, string prefix = "")
	{
		if (Label == null)
		{
			return;
		}
		_prefix = prefix;
		switch (format)
		{
			case Format.COMMA:
				targetValue = Math.Round(targetValue);
				Label.text = GMethod.conversionCashPoint(targetValue, 3, ",");
				break;
			case Format.ABBREVIATE:
				Label.text = GMethod.FixedDigitsAbbreviation(targetValue, 4);
				break;
			case Format.COMMA_SIGNED:
				targetValue = Math.Round(targetValue);
				// Only a non-negative value gets a "+" prefix; a negative one gets no added
				// prefix.
				_prefix = targetValue >= 0 ? "+" : string.Empty;
				Label.text = _prefix + GMethod.conversionCashPoint(targetValue, 3, ",");
				break;
			case Format.ABBREVIATE_SIGNED:
				// Only this signed abbreviated case rounds to 3 decimals here; Update does not
				// round it.
				targetValue = Math.Round(targetValue, 3);
				_prefix = targetValue >= 0 ? "+" : string.Empty;
				Label.text = _prefix + GMethod.FixedDigitsAbbreviation(targetValue, 4);
				break;
			case Format.COMMA_CUSTOM_PREFIX:
				targetValue = Math.Round(targetValue);
				Label.text = _prefix + GMethod.conversionCashPoint(targetValue, 3, ",");
				break;
			default:
				break;
		}
		_initialValue = targetValue;
		_targetValue = targetValue;
	}

	void Update()
	{
		if (!_active)
		{
			return;
		}

		if (Label == null)
		{
			return;
		}

		double result;
		// Elapsed time is measured from Fire. Example: from 100 to 300 over 2 s, at 0.5 s the
		// ratio is 0.25 and the label shows 150.
		double elapsedTime = DateTime.UtcNow.Subtract(_fireTime).TotalSeconds;
		// Time up, finish task
		if (elapsedTime >= _duration)
		{
			// Once time is up, the exact target is shown and stored as the next starting value,
			// and the tween stops.
			result = _targetValue;
			_initialValue = _targetValue;
			_active = false;
		}
			// Tweening
		else
		{
			// Time interval takes whole duration, in [0f ~ 1f]
			double timeInterval = elapsedTime / _duration;
			// Value takes whole interval in [_targetValue - _initialValue]
			double valueInterval = (_targetValue - _initialValue) * timeInterval;
			// Current value between current start ~ target
			result = _initialValue + valueInterval;
		}

		switch (_format)
		{
			case Format.COMMA:
				result = Math.Round(result);
				Label.text = GMethod.conversionCashPoint(result, 3, ",");
				break;
			case Format.ABBREVIATE:
				Label.text = GMethod.FixedDigitsAbbreviation(result, 4);
				break;
			case Format.COMMA_SIGNED:
				result = Math.Round(result, 0);
				_prefix = result >= 0 ? "+" : string.Empty;
				Label.text = _prefix + GMethod.conversionCashPoint(result, 3, ",");
				break;
			case Format.ABBREVIATE_SIGNED:
				_prefix = result >= 0 ? "+" : string.Empty;
				Label.text = _prefix + GMethod.FixedDigitsAbbreviation(result, 4);
				break;
			// COMMA_CUSTOM_PREFIX uses the prefix passed to Fire, while the signed cases overwrite
			// _prefix from the sign on every frame.
			case Format.COMMA_CUSTOM_PREFIX:
				result = Math.Round(result, 0);
				Label.text = _prefix + GMethod.conversionCashPoint(result, 3, ",");
				break;
			default:
				break;
		}
	}
}
