/*
 * Shows a fish-hunter win message: one of three win titles, a coin label that counts up from zero
 * to the awarded amount, and a particle effect that matches the win type. The constructor only
 * stores the amount and type. V_Create binds the panel's children, takes the effect prefab from a
 * message-manager skin or else loads it from a bundle path, and then chooses which title and
 * particle groups are active. hideCoin turns off particle looping and can reveal the share and
 * close buttons. Clicks on those buttons end the message through clearBigWin, which also unpauses
 * the game.
 */
using UnityEngine;

public class cs_ngui_message_fishhunter_reward : cs_ngui_base
{
	/// <summary>
	/// Type codes compared with _type. Any other value leaves every title hidden and logs an error
	/// in V_Create.
	/// </summary>
	private const int TYPE_BIGWIN = 3;
    private const int TYPE_MEGAWIN = 4;
	private const int TYPE_JP = 5;

	#region variable

	private GameObject _title;

	private GameObject _btn_enter;
	private GameObject _btn_x;

    private GameObject _bigwin;
    private GameObject _jp;
    private GameObject _megawin;

    private GameObject _effect_coin;
	private GameObject _effect_firework;
	private GameObject _effect_diamond;
	private GameObject _effect_coin_gold;

	private GameObject _effect_coin_now_1;
	private GameObject _effect_coin_now_2;

	private cs_scroll_value _label_coin;
    private double _coin;
    private int _type;

    private bool _can_autospin_skip = true;

    #endregion

    /// <summary>
    /// Nothing is bound here; the panel's children are looked up only in V_Create.
    /// </summary>
    public cs_ngui_message_fishhunter_reward(double coin, int type, bool isBundlePrefab = false, GameObject panelPrefab = null)
        : base(true, isBundlePrefab, panelPrefab)
	{
        this._prefabName = "message/panel_message_FishHunterReward";

        this._pixelPerfect = false;
        this._coin = coin;
        this._type = type;
    }

    protected override void V_Create()
    {
		_btn_enter = bindGameObject("button_enter");
		_btn_x = bindGameObject("button_x");


        _bigwin = bindGameObject("bigwin");
        _jp = bindGameObject("jackpot");
        _megawin = bindGameObject("megawin");

        // The language suffix picks a per-language title sprite, for example "BigWin_" followed by
        // the suffix.
        string filename = DefMultiLang.GetFileNameWithFishCase();
        bindSprite("bigwin/Sprite(wintitle)").spriteName = "BigWin_" + filename;
        bindSprite("jackpot/Sprite(wintitle)").spriteName = "JP_" + filename;
        bindSprite("megawin/Sprite(wintitle)").spriteName = "MegaWin_" + filename;

        // Both buttons start hidden, and only hideCoin(true) shows them.
        _btn_enter.SetActive(false);
		_btn_x.SetActive(false);

		switch(_type)
		{
			case TYPE_BIGWIN:
			_bigwin.SetActive(true);
			_jp.SetActive(false);
            _megawin.SetActive(false);
			break;
			
			case TYPE_JP:
			_bigwin.SetActive(false);
			_jp.SetActive(true);
            _megawin.SetActive(false);
			break;

            case TYPE_MEGAWIN:
            _bigwin.SetActive(false);
            _jp.SetActive(false);
            _megawin.SetActive(true);
            break;
		}

		_label_coin = _panelGameObj.transform.Find ("label_coin").GetComponent<cs_scroll_value>();
        _label_coin.InitDisplayValue(0);

        // Only the local y is forced to 80; x and z keep their current values.
        Vector3 temppos = new Vector3(_panelGameObj.transform.localPosition.x, 80.0f, _panelGameObj.transform.localPosition.z);
        _panelGameObj.transform.localPosition = temppos;

        // The registered skin is tried first. If it is absent or null, control falls to the bundle
        // load. If that also fails, the goto skips all effect setup and leaves _effect_coin null.
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
		{
			_effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin) as GameObject;
            if(_effect_coin == null)
            {
                Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
                goto EFFECT_TP_CHECK;
            }
               
			_effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
			_effect_coin.transform.parent = _panelGameObj.transform;
			_effect_coin.transform.localPosition = Vector3.zero;
			_effect_coin.transform.localEulerAngles = Vector3.zero;
			_effect_coin.transform.localScale = Vector3.one;

			// These Find(...).gameObject calls need the effect prefab to contain all three named
			// children.
			_effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
			_effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
			_effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
		} 

        EFFECT_TP_CHECK:
        if (_effect_coin == null)
        {
            string effectName = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(effectName, typeof(GameObject)) as GameObject;
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", effectName));
                goto EFFECT_FINAL_CHECK;
            }
            _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
            _effect_coin.transform.parent = _panelGameObj.transform;
            _effect_coin.transform.localPosition = Vector3.zero;
            _effect_coin.transform.localEulerAngles = Vector3.zero;
            _effect_coin.transform.localScale = Vector3.one;

            _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
            _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
            _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        }

        EFFECT_FINAL_CHECK:

        float play_time = 1.7f;
        
        // All titles are hidden and then shown again by type, repeating the choice made by the
        // earlier switch. An unknown type ends with every title hidden and an error logged.
        _bigwin.SetActive(false);
		_megawin.SetActive(false);
		_jp.SetActive(false);

		setCoinType();
		switch(_type)
		{
			case TYPE_BIGWIN:
			_bigwin.SetActive(true);
			break;
			
			case TYPE_MEGAWIN:
			_megawin.SetActive(true);
			break;

			case TYPE_JP:
			_jp.SetActive(true);
			break;

			default:
			Debug.LogError("big win effect error");
			break;
		}
        // Starting from the 0 set by InitDisplayValue, the label scrolls to _coin over play_time
        // (1.7).
        _label_coin.PlayScrollValue (_coin, play_time);

        setOrder(DefNguiOrder.MESSAGE);
    }

    /// <summary>
    /// Big win shows only gold coins, while mega win and jackpot share diamonds and fireworks. The
    /// two "now" fields record which groups are active so that hideCoin changes only those. They
    /// are reset first, so an unknown type leaves both null.
    /// </summary>
    private void setCoinType()
	{
		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;
		
		switch(_type)
		{
			case TYPE_BIGWIN:
			_effect_firework.SetActive(false);
			_effect_diamond.SetActive(false);
			_effect_coin_gold.SetActive(true);
			_effect_coin_now_1 = _effect_coin_gold;
			break;
			
			case TYPE_MEGAWIN:
			case TYPE_JP:
			_effect_firework.SetActive(true);
			_effect_diamond.SetActive(true);
			_effect_coin_gold.SetActive(false);
			_effect_coin_now_1 = _effect_diamond;
			_effect_coin_now_2 = _effect_firework;
			break;
		}
	}

    /// <summary>
    /// Any click returns true as handled, even on other objects; other event types return false. If
    /// the user is not logged in to Facebook, the enter button just closes. With publish permission
    /// it posts the image and then closes. Without permission it only requests it and leaves the
    /// panel open, so a later click can post.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                cs_game_social gs = cs_main.getInstance.getCsGs;
                if (gs.isFacebookLogin() == false)
                {
                    clearBigWin();
                    return true;
                }

                if (gs.checkPublishPermissions())
                {
                    gs.postImageToSN();
                    clearBigWin();
                }
                else
                {
                    gs.LogInWithPublishPermissions();
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                clearBigWin();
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

    #region func

    /// <summary>
    /// Unpauses the fish-hunter game and clears the current message through the message manager.
    /// </summary>
    public void clearBigWin()
    {
        cs_fishhunter_main.getInstance.Pause(false);
        cs_main.getInstance.getCsMM.clearMessage();
    }

    public void hideCoin(bool showClose)
    {
		// Returns early when no effect was loaded or when setCoinType matched no type.
		if (_effect_coin == null)return;
		if (_effect_coin_now_1 == null) return;

		if (showClose)
		{
            // screenPostImage is called before the buttons are activated.
            cs_main.getInstance.getCsGs.screenPostImage();
			_btn_enter.SetActive(true);
			_btn_x.SetActive(true);
		}
		ParticleSystem[] l_parray_1 = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < l_parray_1.Length; ++i)
        {
			// MainModule is a struct that writes through to its particle system, so this copy is
			// enough to change it. With loop off, existing particles finish their cycle instead of
			// stopping abruptly.
			ParticleSystem.MainModule main = l_parray_1[i].main;
			main.loop = false;
		}

		// The second group exists only for mega win and jackpot; for big win it stays null.
		if (_effect_coin_now_2 != null)
        {
			ParticleSystem[] l_parray_2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < l_parray_2.Length; ++i)
            {
				ParticleSystem.MainModule main = l_parray_2[i].main;
				main.loop = false;
			}
		}
	}
    #endregion
}
