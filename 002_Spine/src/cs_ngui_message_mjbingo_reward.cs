/*
 * Shows the cs_mjbingo_main reward panel, where _type chooses the title object, the coin particle
 * group and the scroll duration. setCoinType records one or two active particle groups. hideCoin
 * later turns off their looping and reveals the share and close buttons. Both a button press and
 * checkAutoSpinSkip end in clearBigWin, which clears the message and asks cs_mjbingo_main for its
 * next state. rejectAutoSpinSkip must run before a button closes the panel, so the automatic path
 * cannot fire afterwards.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_message_mjbingo_reward : cs_ngui_base, cs_ngui_message_autospinskip_interface {
	/// <summary>
	/// Selectors for setCoinType, each mapping to one particle group in the effect prefab.
	/// </summary>
	const int COIN_TYPE_BANKNOTE = 0;
	const int COIN_TYPE_GOLD = 1;
	const int COIN_TYPE_SILVER = 2;
	const int COIN_TYPE_COPPER = 3;

	/// <summary>
	/// Expected values of the constructor's type. Any other value leaves the three titles as the
	/// prefab set them, logs an error and skips setCoinType.
	/// </summary>
	const int TYPE_JP = 1;
	const int TYPE_MEGAWIN = 2;
	const int TYPE_BIGWIN_COPPER = 3;
	const int TYPE_BIGWIN_SILVER = 4;

	GameObject _title;
	GameObject _btn_enter;
	GameObject _btn_x;

	GameObject _bigwin;
	GameObject _jp;
	GameObject _megawin;

	GameObject _effect_coin;
	GameObject _effect_firework;
	GameObject _effect_diamond;

	GameObject _effect_coin_gold;
	GameObject _effect_coin_silver;
	GameObject _effect_coin_copper;

	/// <summary>
	/// The groups whose looping hideCoin turns off. The second one is set only for banknote and
	/// gold.
	/// </summary>
	GameObject _effect_coin_now_1;
	GameObject _effect_coin_now_2;

	cs_scroll_value _label_coin;
	
	double _coin;

	int _type;

	/// <summary>
	/// Starts true and is cleared for good by rejectAutoSpinSkip.
	/// </summary>
	bool _can_autospin_skip = true;

	public cs_ngui_message_mjbingo_reward(double coin, int type, bool isBundlePrefab = false, GameObject panelPrefab = null) : base(true, isBundlePrefab, panelPrefab) {
		_prefabName		= "message/panel_message_MJBingoReward";
		_pixelPerfect	= false;

		_coin = coin;

		_type = type;
    }
	
	protected override void V_Create() {
		// 按鈕
		_btn_enter	= bindGameObject("button_enter");
		_btn_x		= bindGameObject("button_x");

		_bigwin		= bindGameObject ("bigwin");
		_jp			= bindGameObject ("jackpot");
		_megawin	= bindGameObject ("megawin");

		_btn_enter.SetActive(false);
		_btn_x.SetActive(false);

		// Exactly one of bigwin, jackpot or megawin is active for a known type. Copper and silver
		// share the big-win title.
		switch(_type) {
		case TYPE_JP:
			_bigwin.SetActive (false);
			_jp.SetActive (true);
			_megawin.SetActive (false);
			break;
		case TYPE_MEGAWIN:
			_bigwin.SetActive (false);
			_jp.SetActive (false);
			_megawin.SetActive (true);
			break;
		case TYPE_BIGWIN_COPPER:
		case TYPE_BIGWIN_SILVER:
			_bigwin.SetActive (true);
			_jp.SetActive (false);
			_megawin.SetActive (false);
			break;
		}

		_label_coin	= _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
		// Resets the label to 0 so the scroll always counts up from zero.
		_label_coin.InitDisplayValue(0);

		// Forces y to 80 and keeps the current x and z.
		Vector3 new_pos = new Vector3 (_panelGameObj.transform.localPosition.x, 80, _panelGameObj.transform.localPosition.z);
		_panelGameObj.transform.localPosition = new_pos;

		// The skin is tried first, and the prefab below is the fallback, the same as in the
		// minor-win panel.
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

				_effect_firework		= _effect_coin.transform.Find("Particle_Firework").gameObject;
				_effect_diamond			= _effect_coin.transform.Find("Particle_Diamond").gameObject;

				_effect_coin_gold		= _effect_coin.transform.Find("Particle_CoinGold").gameObject;
				_effect_coin_silver		= _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
				_effect_coin_copper		= _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
			}
		}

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

				_effect_firework		= _effect_coin.transform.Find("Particle_Firework").gameObject;
				_effect_diamond			= _effect_coin.transform.Find("Particle_Diamond").gameObject;

				_effect_coin_gold		= _effect_coin.transform.Find("Particle_CoinGold").gameObject;
				_effect_coin_silver		= _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
				_effect_coin_copper		= _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
			}
		}

		// Scroll seconds per type: mega 10, jackpot 15, silver and copper 5. An unknown type keeps
		// the default of 5.
		float coin_scroll_time = 5;

		switch (_type) {
		case TYPE_MEGAWIN:
			coin_scroll_time = 10;
			setCoinType (COIN_TYPE_BANKNOTE);
			break;
		case TYPE_JP:
			coin_scroll_time = 15;
			setCoinType (COIN_TYPE_GOLD);
			break;
		case TYPE_BIGWIN_SILVER:
			coin_scroll_time = 5;
			setCoinType (COIN_TYPE_SILVER);
			break;
		case TYPE_BIGWIN_COPPER:
			coin_scroll_time = 5;
			setCoinType (COIN_TYPE_COPPER);
			break;
		default:
			Debug.LogError ("big win effect error");
			break;
		}
			
		// No scroll sound is started here, unlike the minor-win panel.
		_label_coin.PlayScrollValue(_coin, coin_scroll_time);

		setOrder(DefNguiOrder.MESSAGE);
	}

	private void setCoinType(int type) {
		// Both references are cleared first, so a type that sets only one never keeps a group from
		// an earlier call.
		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;
		switch (type) {
		case COIN_TYPE_BANKNOTE:
			_effect_firework.SetActive (true);
			_effect_diamond.SetActive (true);

			_effect_coin_gold.SetActive (false);
			_effect_coin_silver.SetActive (false);
			_effect_coin_copper.SetActive (false);

			// Banknote is the only type that shows diamond and firework together. For example,
			// COIN_TYPE_SILVER turns on only silver and leaves _effect_coin_now_2 null.
			_effect_coin_now_1 = _effect_diamond;
			_effect_coin_now_2 = _effect_firework;
			break;
		case COIN_TYPE_GOLD:
			_effect_firework.SetActive (false);
			_effect_diamond.SetActive (false);

			_effect_coin_gold.SetActive (true);
			_effect_coin_silver.SetActive (false);
			_effect_coin_copper.SetActive (false);

			_effect_coin_now_1 = _effect_coin_gold;
			_effect_coin_now_2 = _effect_firework;
			break;
		case COIN_TYPE_SILVER:
			_effect_firework.SetActive (false);
			_effect_diamond.SetActive (false);

			_effect_coin_gold.SetActive (false);
			_effect_coin_silver.SetActive (true);
			_effect_coin_copper.SetActive (false);

			_effect_coin_now_1 = _effect_coin_silver;
			break;
		case COIN_TYPE_COPPER:
			_effect_firework.SetActive (false);
			_effect_diamond.SetActive (false);

			_effect_coin_gold.SetActive (false);
			_effect_coin_silver.SetActive (false);
			_effect_coin_copper.SetActive (true);

			_effect_coin_now_1 = _effect_coin_copper;
			break;
		}
	}
	
	/// <summary>
	/// Same click flow as the minor-win panel. Every click is handled, and the share path may leave
	/// the panel open while permissions are requested.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
			if (e.fromGameObj.Equals(_btn_enter)) {
				rejectAutoSpinSkip();

				cs_game_social csgs = cs_main.getInstance.getCsGs;
				if (csgs.isFacebookLogin () == false) {
					clearBigWin ();
					return true;
				}
				if (csgs.checkPublishPermissions()) {
					csgs.postImageToSN();
					clearBigWin ();			
				}
				else {
					csgs.LogInWithPublishPermissions();
				}
			}
			else if (e.fromGameObj.Equals(_btn_x)) {

				rejectAutoSpinSkip();

				clearBigWin ();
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

	private void clearBigWin () {
		// The message is cleared before the next state is requested.
		cs_main.getInstance.getCsMM.clearMessage();

		cs_mjbingo_main.getInstance.AskForNextState ();
	}

	/// <summary>
	/// 按跳過的時候、隱藏地上面的金幣
	/// </summary>
	/// <param name="CanSkip">If set to <c>true</c> can skip.</param>
	public void hideCoin(bool CanSkip)
	{
		// Only with CanSkip true is the main told the MEGA_WIN state may be skipped. The buttons
		// appear either way.
		if (cs_mjbingo_main.getInstance != null && CanSkip == true)
			cs_mjbingo_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MEGA_WIN, true);
		cs_main.getInstance.getCsGs.screenPostImage();
		_btn_enter.SetActive (true);
		_btn_x.SetActive (true);

		if (_effect_coin == null) {
			return;
		}
		// Null when setCoinType never ran for an unknown type, so only the buttons change.
		if (_effect_coin_now_1 == null) {
			return;
		}

		// Each MainModule copy writes loop back to its particle system, so every child system
		// stops after its current cycle.
		ParticleSystem[] particleSystems = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < particleSystems.Length; ++i) {
			ParticleSystem.MainModule mainmodule = particleSystems [i].main;
			mainmodule.loop = false;
		}
		if (_effect_coin_now_2 != null) {
			ParticleSystem[] particleSystems2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < particleSystems2.Length; ++i) {
				ParticleSystem.MainModule mainmodule2 = particleSystems2 [i].main;
				mainmodule2.loop = false;
			}
		}
	}

	/// <summary>
	/// 拒絕自動轉輪跳過（按button確認)
	/// </summary>
	public void rejectAutoSpinSkip()
	{
		_can_autospin_skip = false;

		// Reports MEGA_WIN with false, the opposite of the true that hideCoin sends.
		if (cs_mjbingo_main.getInstance != null)
			cs_mjbingo_main.getInstance.checkAutoSpinSkipMsg((int)cs_msg_def.MSG_STATE.MEGA_WIN, false);
	}

	/// <summary>
	/// 檢查是否可以自動轉輪跳過（等待時間== 0)
	/// </summary>
	public void checkAutoSpinSkip()
	{
		// Only reached while no button has been pressed.
		if (_can_autospin_skip == false)
		{
			return;
		}
		clearBigWin();
	}
}
