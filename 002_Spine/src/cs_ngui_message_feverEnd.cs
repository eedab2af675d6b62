/*
 * Shows the end-of-free-spin result, choosing the prefab from the current machine ID and, for two
 * of those machines, also showing a spin count. The panel drops in from above with a short bounce.
 * Only when that tween finishes does it take the share screenshot, accept clicks and tell the
 * nine-square main to allow its auto-spin skip. Every exit goes through clearFreeSpinEnd, which
 * sends slot action 9 before clearing the message. Through the auto-spin interface the host can
 * close the panel with checkAutoSpinSkip unless rejectAutoSpinSkip was called first.
 */
using Holoville.HOTween;
using UnityEngine;

public sealed class cs_ngui_message_feverEnd : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
	private GameObject _btn_enter;

	private GameObject _btn_share;

	private UILabel _label_win;

	private UILabel _label_count;

	private double _win;

	private int _count;

	private bool isAnimFinish;

	private bool _can_autospin_skip = true;

	/// <summary>
	/// Read once at construction, so the constructor and V_Create see the same machine ID.
	/// </summary>
	private int _id = cs_main.getInstance.getCsNSc.MachineID;

	public cs_ngui_message_feverEnd(double win, int count = 0)
		: base(msg: true, bundle: false)
	{
		if (_id == 85)
		{
			base._prefabName = "message/panel_message_sherlockFreeSpinEnd";
			base._pixelPerfect = false;
		}
		else if (_id == 87)
		{
			base._prefabName = "message/panel_message_pandaFreeSpinEnd";
			base._pixelPerfect = false;
		}
		else
		{
			base._prefabName = "message/panel_message_feverEnd";
			base._pixelPerfect = false;
		}
		_win = win;
		_count = count;
	}

	protected override void V_Create()
	{
		_btn_enter = bindGameObject("button_enter");
		_btn_share = bindGameObject("button_share");
		_label_win = bindLabel("label_win");
		_label_win.text = GMethod.conversionCashPoint(_win, 3);
		if (_id == 85 || _id == 87)
		{
			_label_count = bindLabel("label_count");
			_label_count.text = GMethod.conversionCashPoint(_count, 3);
		}
		float x = _panelGameObj.transform.localPosition.x;
		float z = _panelGameObj.transform.localPosition.z;
		// The panel starts at y 1000, falls to -40 in 0.4 s, rises to 50 in 0.15 s and settles at
		// 0 in 0.2 s, about 0.75 s in total.
		_panelGameObj.transform.localPosition = new Vector3(x, 1000f, z);
		Sequence sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(_panelGameObj.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(x, -40f, z)).Ease(EaseType.Linear)));
		sequence.Append(HOTween.To(_panelGameObj.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(x, 50f, z)).Ease(EaseType.Linear)));
		sequence.Append(HOTween.To(_panelGameObj.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(x, 0f, z)).Ease(EaseType.Linear).OnComplete(onAnimFinish)));
		sequence.Play();
		isAnimFinish = false;
		int num = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int num2 = cs_xml_data.getInstance.getSlotID(num);
		// The current bet ID maps to a slot ID, and the child under Fever with that number is
		// shown as the title; a missing one is only logged in debug builds.
		GameObject gameObject = bindGameObject("Fever/" + num2);
		if (gameObject != null)
		{
			gameObject.SetActive(value: true);
		}
		else if (GameConfig.DEBUG)
		{
			Debug.LogWarning("3x3 fever結束訊息，沒有title icon, slotID = " + num2);
		}
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// Returning false leaves early clicks unhandled until the screenshot has been taken.
			if (!isAnimFinish)
			{
				return false;
			}
			if (e.fromGameObj.Equals(_btn_enter))
			{
				clearFreeSpinEnd();
			}
			else if (e.fromGameObj.Equals(_btn_share))
			{
				cs_game_social csGs = cs_main.getInstance.getCsGs;
				if (!csGs.isFacebookLogin())
				{
					clearFreeSpinEnd();
				}
				else if (csGs.checkPublishPermissions())
				{
					csGs.postImageToSN();
					clearFreeSpinEnd();
				}
				else
				{
					csGs.LogInWithPublishPermissions();
				}
			}
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
	}

	private void onAnimFinish()
	{
		Debug.LogWarning("動畫完成");
		cs_main.getInstance.getCsGs.screenPostImage();
		isAnimFinish = true;
		if (cs_nineSquare_main.getInstance != null)
		{
			cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(5, true);
		}
	}

	private void clearFreeSpinEnd()
	{
		cs_net_sender_slots.getInstance.sendAction(9);
		cs_main.getInstance.getCsMM.clearMessage();
	}

	public void rejectAutoSpinSkip()
	{
		_can_autospin_skip = false;
		if (cs_nineSquare_main.getInstance != null)
		{
			cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(5, false);
		}
	}

	public void checkAutoSpinSkip()
	{
		if (_can_autospin_skip)
		{
			clearFreeSpinEnd();
		}
	}
}
