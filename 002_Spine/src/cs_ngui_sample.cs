/*
 * A minimal panel: V_Create binds a button, a label and every TweenPosition on "Tween_ABC". A
 * click on the button changes the label text, and each time the panel becomes visible all the
 * tweens restart from their beginning.
 */
using System;
using UnityEngine;

public sealed class cs_ngui_sample : cs_ngui_base
{
	private GameObject _button;

	private UILabel _label;

	private TweenPosition[] _tps;

	public cs_ngui_sample() : base(false, false, null)
	{
		this._prefabName = "XXXX";
		this._pixelPerfect = false;
	}

	protected override void V_Create()
	{
		this._button = base.bindGameObject("OOXX");
		this._label = base.bindLabel("XXMM");
		this._tps = this._panelGameObj.transform.Find("Tween_ABC").GetComponents<TweenPosition>();
		base.setOrder(999f);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(this._button))
			{
				this._label.text = "XXOO";
			}
			// Any click returns true, not only clicks on _button.
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		if (isVisible)
		{
			TweenPosition[] tps = this._tps;
			for (int i = 0; i < tps.Length; i++)
			{
				TweenPosition tweenPosition = tps[i];
				tweenPosition.ResetToBeginning();
				tweenPosition.Play(true);
			}
		}
	}

	protected override void V_Destroy()
	{
	}
}
