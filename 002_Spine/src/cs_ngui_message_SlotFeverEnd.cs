/*
 * Shows the popup at the end of a slot fever round and closes it. It drops the panel in with a
 * bounce tween, shows the total as bet X multiplier = reward (or only the reward), and can add a
 * coin particle effect. Clicks are ignored until isAnimFinish is set, either by playSound (slot
 * 119) or by onAnimFinish. Every close path runs through clearFreeSpinEnd. Auto-spin can close the
 * popup through checkAutoSpinSkip, unless rejectAutoSpinSkip has already run.
 */
using UnityEngine;

public sealed class cs_ngui_message_SlotFeverEnd : cs_ngui_base, cs_ngui_message_autospinskip_interface
#region instance
{
	#region on scene object
	GameObject _btn_enter;
	GameObject _btn_share;
	#endregion

	#region Coin Effect
	GameObject _effect_coin;
	GameObject _effect_firework;
	GameObject _effect_diamond;
	GameObject _effect_coin_gold;
	GameObject _effect_coin_silver;
	GameObject _effect_coin_copper;
	#endregion

	#region Machine Special Effect
	GameObject _effect_special;
	SpecialParticle _scSpecialParticle;
	#endregion


	UILabel _label_total;
	double _totalReward;
	int _totalBet;
	bool _bCoinWaterfall;
	#endregion
	bool isAnimFinish;
    private bool _can_autospin_skip = true;
    private int _slot_id = 0;
    private int _id = cs_main.getInstance.getCsNSc.MachineID;
    public cs_ngui_message_SlotFeverEnd(int totalBet, double totalReward = 0, bool bCoinWaterfall = false, bool isBundlePrefab = false, GameObject panelPrefab = null)			
        :base(true, isBundlePrefab, panelPrefab)
	{
        _prefabName     = "message/cs_ngui_message_SlotFeverEnd";
        _pixelPerfect   = false;

		_totalBet = totalBet;
		_totalReward = totalReward;
		_bCoinWaterfall = bCoinWaterfall;
        // The slot id comes from the current table's bet id. It chooses the label format below,
        // and whether playSound turns on the coin effect and sound or only unlocks clicks.
        int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
    }
    #region overwrite access function

	protected override void V_Create()
	{
        isAnimFinish = false;

		_btn_enter = bindGameObject("button_enter");
		_btn_share = bindGameObject("button_share");
		_label_total = bindLabel("label_total");
		// The middle term is reward divided by bet. For example, bet 100 and reward 2500 give a
		// multiplier of 25. The bet > 0 test keeps that division away from zero.
		if(_totalBet>0)
		{
			_label_total.text = GMethod.conversionCashPoint(_totalBet                   , 3, ",") + " X " +
										GMethod.conversionCashPoint(_totalReward/_totalBet, 3, ",") + " = " +
										GMethod.conversionCashPoint(_totalReward          , 3, ",");				
		}
		else if(_slot_id==119)
		{
			// With no bet, slot 119 puts a dollar sign before the reward and other slots show the
			// bare reward.
			_label_total.text = "$" + GMethod.conversionCashPoint(_totalReward          , 3, ",");
		}
		else
		{
			_label_total.text = GMethod.conversionCashPoint(_totalReward          , 3, ",");
		}

        // Only y is tweened, so the panel keeps its own x and z throughout.
        float x = _panelGameObj.transform.localPosition.x;
        float z = _panelGameObj.transform.localPosition.z;

        // The panel starts at y 1000 and drops to -40 in 0.4 s. It bounces to 50 in 0.15 s and
        // settles at 0 in 0.2 s, which calls playSound. Then a 2 s tween to the same spot works as
        // a hold before onAnimFinish, so most slots ignore clicks for about 2.75 s.
        _panelGameObj.transform.localPosition = new Vector3(x, 1000.0f, z);
        Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence();
        seq.Append(Holoville.HOTween.HOTween.To(_panelGameObj.transform, 0.4f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(x, -40.0f, z)).Ease(Holoville.HOTween.EaseType.Linear)));
        seq.Append(Holoville.HOTween.HOTween.To(_panelGameObj.transform, 0.15f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(x, 50.0f, z)).Ease(Holoville.HOTween.EaseType.Linear)));
        seq.Append(Holoville.HOTween.HOTween.To(_panelGameObj.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(x, 0.0f, z)).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(playSound)));
        seq.Append(Holoville.HOTween.HOTween.To(_panelGameObj.transform, 2.0f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(x, 0.0f, z)).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(onAnimFinish)));
        seq.Play();

		// The message manager's coin skin is tried first. If it is missing or null, _effect_coin
		// stays null and the bundle prefab below is used instead.
		if( _bCoinWaterfall )
		{
			if( cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin) )
			{
				_effect_coin=cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
				
				if(_effect_coin == null)
				{
					Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
				}
				else
				{
					// Instantiate a copy of the skin, so the stored template itself is never
					// parented or moved.
					_effect_coin=(GameObject)Object.Instantiate(_effect_coin);
					// Parenting to the panel with a zero local transform makes the effect ride
					// along with the drop tween.
					_effect_coin.transform.parent=_panelGameObj.transform;
					_effect_coin.transform.localPosition=Vector3.zero;
					_effect_coin.transform.localEulerAngles=Vector3.zero;
					_effect_coin.transform.localScale=Vector3.one;
					
					_effect_coin_gold 	 =_effect_coin.transform.Find("Particle_CoinGold").gameObject;
				}
			}
			
			if(_effect_coin == null)
			{
				const string pre_path="_prefab/ngui/message/inner_big_win";
				_effect_coin = ResourcesBundleLoader.Load(pre_path, typeof(GameObject)) as GameObject;
				if(_effect_coin == null)
				{
					Debug.LogError(string.Format("missing prefab: {0}", pre_path));
				}
				else
				{
					_effect_coin=(GameObject)Object.Instantiate(_effect_coin);
					_effect_coin.transform.parent=_panelGameObj.transform;
					_effect_coin.transform.localPosition=Vector3.zero;
					_effect_coin.transform.localEulerAngles=Vector3.zero;
					_effect_coin.transform.localScale=Vector3.one;
					
					_effect_coin_gold 	 =_effect_coin.transform.Find("Particle_CoinGold").gameObject;
				}
			}
			// If both prefabs failed to load there are no gold coins to hide. The gold coins stay
			// hidden until playSound turns them on after the drop lands.
			if (_effect_coin_gold != null)
			{
				_effect_coin_gold.SetActive(false);
			}
		}
		// The popup is drawn at the message layer, above ordinary panels.
		setOrder(DefNguiOrder.MESSAGE);

	}
    protected override bool V_OnNguiWndEvent( aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
		{
			// Returning false before the animation ends leaves the click unhandled here, so
			// buttons can't close the popup mid-drop.
			if (!this.isAnimFinish)
				return false;
			
			if(e.fromGameObj.Equals(_btn_enter ))	
			{
                // Calling rejectAutoSpinSkip first tells slot main (false) and blocks a later
                // checkAutoSpinSkip from clearing a second time.
                rejectAutoSpinSkip();
                clearFreeSpinEnd();
            }
            else if(e.fromGameObj.Equals(_btn_share))	//share on facebook
			{
				// When not logged in, the popup simply closes. With publish permission, it posts
				// the image captured in onAnimFinish and closes. Otherwise it asks for login with
				// publish permission and stays open, so the player can press share again.
				cs_game_social fb = cs_main.getInstance.getCsGs;
				if (!fb.isFacebookLogin())
				{
					clearFreeSpinEnd();
					return true;
				}
				
				if (fb.checkPublishPermissions()) {
					fb.postImageToSN();
					clearFreeSpinEnd();
				}
				else {
					fb.LogInWithPublishPermissions();
				}
			}

			return true;
		}
		return false;
	}
	
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {


        }
    }

    protected override void V_Destroy()
	{

	}
	
	/// <summary>
	/// Runs when the drop settles at y 0, about 0.75 s in. For slot 119 it unlocks clicks at once,
	/// without the 2 s hold.
	/// </summary>
	private void playSound(){
        if (_slot_id == 119)
        {
            isAnimFinish = true;
        }
        else
        {
            if (_effect_coin_gold != null)
            {
                _effect_coin_gold.SetActive(true);
            }
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
        }
    }
    /// <summary>
    /// The screen is captured here, so the share button posts the finished popup. Slot main is then
    /// told (true) that the popup may be skipped by auto-spin.
    /// </summary>
    private void onAnimFinish()
    {
        cs_main.getInstance.getCsGs.screenPostImage();
        isAnimFinish = true;

        //老虎機自動spin的訊息
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(5,true);
        }
    }
    /// <summary>
    /// Sends action 9 to the slot server and notifies subject 1062. It then stops the win sound
    /// started in playSound and clears the message popup.
    /// </summary>
    void clearFreeSpinEnd()
	{
        cs_net_sender_slots.getInstance.sendAction(9);//送出善後指令
        ((Subject)CommonSubject.Instance).SubjectNotify(1062, null);
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsMM.clearMessage();
	}
    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(5, false);
        }
    }
    /// <summary>
    /// Reached through the auto-spin skip interface. After rejectAutoSpinSkip it does nothing.
    /// </summary>
    public void checkAutoSpinSkip()
    {
        if (_can_autospin_skip == false)
        {
            return;
        }
        clearFreeSpinEnd();
    }
    #endregion
}
