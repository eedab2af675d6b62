/*
 * Shows a check-style message panel with a money amount, a timestamp and the player's nickname,
 * then captures the screen so the share button can post that image. V_Create binds the labels and
 * four corner sprites, picks the sprite art and draw order from whichNum, and calls takePhoto.
 * Share and close both end in clearCheck, which runs the big-win collect check when that event
 * exists and then clears the message.
 */
using UnityEngine;

public sealed class cs_ngui_message_check : cs_ngui_base
{
	private long lTime;

	private long lMoney;

	private int _whichNum;

	private GameObject _btn_share;

	private GameObject _btn_x;

	private UILabel LBMoney;

	private UILabel LBTime;

	private UILabel LBName;

	private cs_scroll_value _label_coin;

	private double _coin;

	private double _total_bet;

	private int _slot_id;

	private int _type_for_mario;

	private UISprite[] _spBox = new UISprite[4];

	public cs_ngui_message_check(long time, long money, int whichNum)
		: base(msg: true, bundle: false)
	{
		base._prefabName = "message/panel_message_check";
		base._pixelPerfect = false;
		lTime = time;
		lMoney = money;
		_whichNum = whichNum;
	}

	protected override void V_Create()
	{
		_btn_share = bindGameObject("obj_panel/button_share");
		_btn_x = bindGameObject("obj_panel/button_cancal");
		LBMoney = bindLabel("obj_panel/Label(Money)");
		LBTime = bindLabel("obj_panel/Label(Date)");
		LBName = bindLabel("obj_panel/Label(Name)");
		_spBox[0] = bindSprite("obj_panel/Sprite(UL)");
		_spBox[1] = bindSprite("obj_panel/Sprite(UR)");
		_spBox[2] = bindSprite("obj_panel/Sprite(DR)");
		_spBox[3] = bindSprite("obj_panel/Sprite(DL)");
		LBMoney.text = "$   " + GMethod.conversionCashPoint(lMoney.ToString(), 3);
		// A default DateTime is 0001-01-01, so adding 1969 years gives 1970-01-01; adding the
		// fixed 8 hours and then lTime seconds turns a Unix-second value into that shifted clock,
		// e.g. lTime 0 shows 1970/01/01 8:00. The escaped slashes keep '/' literal instead of
		// using the culture's date separator.
		LBTime.text = $"{new System.DateTime().AddYears(1969).AddHours(8.0).AddSeconds(lTime):yyyy\\/MM\\/dd H:mm}";
		LBName.text = cs_player_self_data.getInstance.full_show_info.nickname;
		if (_whichNum == 6)
		{
			for (int i = 0; i < _spBox.Length; i++)
			{
				_spBox[i].spriteName = "Lottery_Check_01";
			}
		}
		else
		{
			for (int j = 0; j < _spBox.Length; j++)
			{
				_spBox[j].spriteName = "Lottery_Check_2";
			}
		}
		// whichNum 6 also draws one order step above the other messages.
		if (_whichNum == 6)
		{
			setOrder(DefNguiOrder.MESSAGE + 1f);
		}
		else
		{
			setOrder(DefNguiOrder.MESSAGE);
		}
		takePhoto();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_share))
			{
				cs_game_social csGs = cs_main.getInstance.getCsGs;
				if (!csGs.isFacebookLogin())
				{
					clearCheck();
				}
				else if (csGs.checkPublishPermissions())
				{
					csGs.postImageToSN();
					clearCheck();
				}
				else
				{
					// Without publish permission it only requests them, so the panel stays open
					// and share can be pressed again.
					csGs.LogInWithPublishPermissions();
				}
			}
			else if (e.fromGameObj.Equals(_btn_x))
			{
				clearCheck();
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

	private void clearCheck()
	{
		if (cs_main.getInstance.getActivityMng.getEvtBigWinCollect != null)
		{
			cs_main.getInstance.getActivityMng.getEvtBigWinCollect.check();
		}
		cs_main.getInstance.getCsMM.clearMessage();
	}

	public void takePhoto()
	{
		cs_main.getInstance.getCsGs.screenPostImage();
	}
}
