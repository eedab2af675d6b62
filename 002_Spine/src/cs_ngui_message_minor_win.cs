/*
 * Shows a minor-win panel whose coin total counts up over 15 seconds while a coin particle effect
 * plays. The effect comes from a message skin, or from a fallback prefab when that fails. V_Create
 * hides both buttons, starts the scroll and a looping sound, and queues a HOTween sequence that
 * stops the sound when the scroll time ends. hideCoin then reveals the buttons and turns off
 * looping on the active particles so they wind down. The panel closes through clearMinorWin,
 * either from a button after rejectAutoSpinSkip has blocked the automatic path, or from
 * checkAutoSpinSkip while _can_autospin_skip is still true.
 */
using UnityEngine;
using Holoville.HOTween;


public class cs_ngui_message_minor_win : cs_ngui_base, cs_ngui_message_autospinskip_interface {
    // Coin effect of the win (0 copper and 1 silver big win, 2 mega, 3 jackpot, 4 machine jackpots).
    public enum Type
    {
        Minor = 4,
    }

	/// <summary>
	/// Both buttons start hidden in V_Create and only become active in hideCoin.
	/// </summary>
	GameObject _btn_enter;
	GameObject _btn_x;
	/// <summary>
	/// Instantiated particle root. Both load paths fill the firework, diamond and coin fields from
	/// its named children, so the prefab must contain all five.
	/// </summary>
	GameObject _effect_coin;
	GameObject _effect_firework;
	GameObject _effect_diamond;

	GameObject _effect_coin_gold;
	GameObject _effect_coin_silver;
	GameObject _effect_coin_copper;
	
	/// <summary>
	/// Set only when a SpecialParticle with 5 in its PlaceReward list is found. When set, it takes
	/// the place of the gold coins both here and in hideCoin.
	/// </summary>
	GameObject _effect_special;

    private SpecialParticle _scSpecialParticle;
    /// <summary>
    /// Seconds used both for the label scroll and for the HOTween interval, so the sound stops
    /// exactly when counting ends.
    /// </summary>
    int COIN_SCROLL_TIME = 15;
	cs_scroll_value _label_coin;

	UILabel _label_ui_coin;

	double _coin;

	/// <summary>
	/// Starts true. rejectAutoSpinSkip clears it, and nothing sets it back, so after any button
	/// press checkAutoSpinSkip does nothing.
	/// </summary>
	bool _can_autospin_skip = true;
	
	/// <summary>
	/// Only records values here. All scene objects are bound later in V_Create.
	/// </summary>
	public cs_ngui_message_minor_win(double coin, bool isBundlePrefab = false, GameObject panelPrefab = null) : base(true, isBundlePrefab, panelPrefab) {
		_prefabName		= "message/panel_message_minor_win";
		_pixelPerfect	= false;

		_coin = coin;

		_specialEventID = (int)DefSpecialEvent.COIN_EFFECT_SHOW;
    }
	
	protected override void V_Create() {
		// 按鈕.
		_btn_enter	= bindGameObject("button_enter");
		_btn_x		= bindGameObject("button_x");

		_btn_enter.SetActive(false);
		_btn_x.SetActive(false);

		// Both components come from the same label_coin child. cs_scroll_value drives the counting
		// animation.
		_label_coin		= _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
        _label_ui_coin = _panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();

        // For MARIO, the panel's local position is replaced. When not FULL, it moves 165 left of
        // its current x with y forced to 0 (x 0 becomes -165). When FULL, it moves to the origin.
        if (cs_player_self_data.getInstance.game_id == (int)GAME_CLASSIC.MARIO)
        {
            bool full = cs_mario_main.getInstance.FULL;
            Vector3 new_pos = Vector3.zero;
            if (!full)
            {
                new_pos = new Vector3(_panelGameObj.transform.localPosition.x - 165, 0, _panelGameObj.transform.localPosition.z);
            }
            _panelGameObj.transform.localPosition = new_pos;
        }

        // The skin is tried first. A missing or null skin leaves _effect_coin null, which sends
        // control to the prefab path below.
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
		{
			_effect_coin	= cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
			if (_effect_coin == null)
			{
				Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
			}
			else
			{
				_effect_coin	= MonoBehaviour.Instantiate(_effect_coin) as GameObject;
				_effect_coin.transform.parent			= _panelGameObj.transform;
				_effect_coin.transform.localPosition	= Vector3.zero;
				_effect_coin.transform.localEulerAngles	= Vector3.zero;
				_effect_coin.transform.localScale		= Vector3.one;

				_effect_firework    = _effect_coin.transform.Find("Particle_Firework").gameObject;
				_effect_diamond     = _effect_coin.transform.Find("Particle_Diamond").gameObject;

				_effect_coin_gold   = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
				_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
				_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
			}
		}

        // Fallback that runs when the skin path produced nothing. Its instantiation and child
        // lookups mirror the skin branch.
        if (_effect_coin == null)
		{
			string prefabName = "_prefab/ngui/message/inner_big_win";

			_effect_coin = ResourcesBundleLoader.Load(prefabName, typeof (GameObject)) as GameObject;
			if (_effect_coin == null) 
			{
				Debug.LogError(string.Format("missing prefab: {0}", prefabName));
			}
			else
			{
				_effect_coin	= MonoBehaviour.Instantiate(_effect_coin) as GameObject;
				_effect_coin.transform.parent			= _panelGameObj.transform;
				_effect_coin.transform.localPosition	= Vector3.zero;
				_effect_coin.transform.localEulerAngles	= Vector3.zero;
				_effect_coin.transform.localScale		= Vector3.one;

				_effect_firework    = _effect_coin.transform.Find("Particle_Firework").gameObject;
				_effect_diamond     = _effect_coin.transform.Find("Particle_Diamond").gameObject;

				_effect_coin_gold   = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
				_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
				_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
			}
		}

        int iTime = COIN_SCROLL_TIME;

        // The Particle_Special child's child count only decides whether to search. The search
        // itself reads SpecialParticle components on Particle_Special itself.
        GameObject objSpecialEffect = _effect_coin.transform.Find("Particle_Special").gameObject;

        int iChildCount = objSpecialEffect.transform.childCount;
        if (iChildCount > 0)
        {
            SpecialParticle[] particles = objSpecialEffect.GetComponents<SpecialParticle>();
            foreach (SpecialParticle temp in particles)
            {
                if (temp.PlaceReward != null)
                {
                    for (int j = 0; j < temp.PlaceReward.Length; j++)
                    {
                        // The break leaves only the inner loop, so if several components list 5,
                        // the last one wins and each match calls SetLight.
                        if (temp.PlaceReward[j] == 5)
                        {
                            _scSpecialParticle = temp;
                            _scSpecialParticle.SetLight();
                            _effect_special = ((GameObject)objSpecialEffect.transform.Find(temp.ParticleName).gameObject);
                            break;
                        }
                    }
                }
            }
        }

        // Exactly one of the special effect or the gold coins is shown. Diamond, firework, silver
        // and copper are always turned off.
        if (_effect_special != null)
        {
            _effect_special.SetActive(true);
            _effect_coin_gold.SetActive(false);
        }
        else
        {
            _effect_coin_gold.SetActive(true);
        }

        _effect_diamond.SetActive(false);
		_effect_firework.SetActive(false);

        _effect_coin_silver.SetActive(false);
		_effect_coin_copper.SetActive(false);

		// The scroll and the looping sound start together. StopScrollValue ends the sound after
		// the same iTime seconds.
		_label_coin.PlayScrollValue(_coin, (float)iTime);		
		cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value", false);


		// AutoKill lets HOTween dispose of the sequence after the callback fires.
		Sequence mySequence  = new Sequence( new SequenceParms().AutoKill(true));
		mySequence.AppendInterval(iTime);
        mySequence.AppendCallback(StopScrollValue);
        mySequence.Play();

        setOrder(DefNguiOrder.MESSAGE);
	}
	
	/// <summary>
	/// Every click is reported as handled, even one on neither button. Non-click events return
	/// false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
			if (e.fromGameObj.Equals(_btn_enter)) {
				// The automatic close is blocked first, so the timer cannot clear the panel while
				// the share flow runs.
				rejectAutoSpinSkip();

				cs_game_social csgs = cs_main.getInstance.getCsGs;

				// Not logged in to Facebook means a plain close. With publish permission the image
				// is posted, then the panel closes. Otherwise a permission login starts and the
				// panel stays open.
				if (csgs.isFacebookLogin () == false) {
					clearMinorWin ();
					return true;
				}

				if (csgs.checkPublishPermissions()) {
					csgs.postImageToSN();
					clearMinorWin ();			
				}
				else {
					csgs.LogInWithPublishPermissions();
				}
			}
			else if (e.fromGameObj.Equals(_btn_x)) {
				
				rejectAutoSpinSkip();

				clearMinorWin ();
			}

			return true;
		}
		
		return false;
	}
	
	protected override void V_postVisible(bool isVisible) {
		if (!isVisible) {
		}
	}
	
	protected override void V_Destroy() {

	}

	/// <summary>
	/// 清除小獎訊息
	/// </summary>
	private void clearMinorWin ()
	{
		// Reads the game id from table_Info, not from the player data that V_Create checks. The
		// listed classic ids send action 9 to the slots server. MARIO calls OnFinishBigWin. Any
		// other id skips this step but still notifies and clears.
		switch (cs_player_self_data.getInstance.table_Info.game_id) 
		{
		      case (int)GAME_CLASSIC.SLOTS: 
		case (int)GAME_CLASSIC.BAR : 
		case (int)GAME_CLASSIC.LINZI : 
		case (int)GAME_CLASSIC.CHENGZHU : 
		case (int)GAME_CLASSIC.WUSHU : 
		case (int)GAME_CLASSIC.FINESTAR: 
		case (int)GAME_CLASSIC.OLDSLOT :
		case (int)GAME_CLASSIC.KONGFU :
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			break;

		case (int)GAME_CLASSIC.MARIO :
        cs_mario_main.getInstance.OnFinishBigWin((int)cs_msg_def.MSG_MARIO_SCENE.MARIO_SPECIAL);
            break;
		}

        ((Subject)CommonSubject.Instance).SubjectNotify((int)DefSubject.SUBJ_PLAY_SPECIAL_COIN_OVER);
		cs_main.getInstance.getCsMM.clearMessage();
	}

    /// <summary>
    /// 按跳過的時候，隱藏地上面的金幣
    /// </summary>
    public void hideCoin()
    {
        // Each game main that currently exists is told the MINOR_WIN state may be skipped. A
        // missing main is skipped.
        if (cs_slot_main.getInstance != null)
            cs_slot_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MINOR_WIN, true);
        if (cs_mario_main.getInstance != null)
            cs_mario_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MINOR_WIN, true);
        if (cs_nineSquare_main.getInstance != null)
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MINOR_WIN, true);
        if (cs_classic_main.getInstance != null)
            cs_classic_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MINOR_WIN, true);
        // Runs before the buttons appear. The enter button's postImageToSN follows later.
        cs_main.getInstance.getCsGs.screenPostImage();
		_btn_enter.SetActive (true);
		_btn_x.SetActive (true);

        // The buttons are already visible, so these early returns only skip the particle
        // wind-down.
        if (_effect_coin == null) {
			return;
		}
		if (_effect_firework == null || _effect_diamond == null) {
			return;
		}
		
		ParticleSystem[] particleSystems;

        // Winds down the same group that V_Create turned on.
        if (_effect_special != null)
        {
            particleSystems = _effect_special.GetComponentsInChildren<ParticleSystem>();
        }
        else
        {
            particleSystems = _effect_coin_gold.GetComponentsInChildren<ParticleSystem>();
        }
        
		for (int i = 0; i < particleSystems.Length; ++i) {
			// MainModule is a struct, but Unity writes property sets through to the particle
			// system, so setting loop on the local copy takes effect.
			ParticleSystem.MainModule mainmodule = particleSystems [i].main;
			mainmodule.loop = false;
		}
	}

    /// <summary>
    /// 拒絕自動转轮跳过（按button确认）
    /// </summary>
    public void rejectAutoSpinSkip()
    {
        // The MESSAGE state goes to every existing main. Slot, Mario and nineSquare get false,
        // while classic gets true.
        _can_autospin_skip = false;

        if (cs_slot_main.getInstance != null)
            cs_slot_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MESSAGE, false);
        if (cs_mario_main.getInstance != null)
            cs_mario_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MESSAGE, false);
        if (cs_nineSquare_main.getInstance != null)
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MESSAGE, false);
        if (cs_classic_main.getInstance != null)
            cs_classic_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MESSAGE, true);
    }

    /// <summary>
    /// 檢查是否可以自動转轮跳过（等待时间 == 0）
    /// </summary>
    public void checkAutoSpinSkip()
    {
        // 是否可以跳过
        if(!_can_autospin_skip)
        {
            return;
        }
        // Only reached while no button has been pressed.
        clearMinorWin();
    }

    public void AutoFireWorkStop()
    {
        // Requires a ParticleSystem on the firework root itself. Stop halts emission on that
        // system.
        _effect_firework.GetComponent<ParticleSystem>().Stop();
    }

    private void StopScrollValue()
    {
        // Stops the sound started in V_Create by name.
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }
}
