/*
 * Shows the XiangqiMJ reward popup for jackpot, mega win and two big win types, each with its own
 * banner, coin effect and scroll length. V_Create clones the ParticleCoin skin when one is
 * registered and adjusts its light when the skin has a Particle_Special child. Otherwise it loads
 * the bundled inner big win prefab. hideCoin reveals the share and close buttons and stops the
 * active particles from looping. Closing through a button or checkAutoSpinSkip runs clearBigWin,
 * which clears the message and asks the net sender for the next state.
 */
using System;
using UnityEngine;

public class cs_ngui_message_xiangqimj_reward : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    private const int COIN_TYPE_BANKNOTE = 0;
    private const int COIN_TYPE_GOLD = 1;
    private const int COIN_TYPE_SILVER = 2;
    private const int COIN_TYPE_COPPER = 3;

    /// <summary>
    /// Reward types passed to the constructor. They select the banner, the coin group and the
    /// scroll time in V_Create, and are separate from the COIN_TYPE values.
    /// </summary>
    private const int TYPE_JP = 1;
    private const int TYPE_MEGAWIN = 2;
    private const int TYPE_BIGWIN_COPPER = 3;
    private const int TYPE_BIGWIN_SILVER = 4;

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
    private GameObject _effect_coin_silver;
    private GameObject _effect_coin_copper;
    /// <summary>
    /// Effects left active by setCoinType for hideCoin. The second field is set only for mega win
    /// and jackpot, which add the firework.
    /// </summary>
    private GameObject _effect_coin_now_1;
    private GameObject _effect_coin_now_2;

    private cs_scroll_value _label_coin;

    private double _coin;
    private int _type;

	/// <summary>
	/// Set only for mega win, on a skin that has Particle_Special and a non-empty Particle_Diamond.
	/// </summary>
	protected SpecialParticle _scSpecialParticle = null;

    /// <summary>
    /// Cleared for good by rejectAutoSpinSkip when a button is clicked, after which
    /// checkAutoSpinSkip does nothing.
    /// </summary>
    private bool _can_autospin_skip = true;

    /// <summary>
    /// isBundlePrefab and panelPrefab go straight to the base constructor and default to false and
    /// null.
    /// </summary>
    public cs_ngui_message_xiangqimj_reward(double coin, int type, bool isBundlePrefab = false, GameObject panelPrefab = null)
        : base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_XiangqiMJReward";
        _pixelPerfect = false;

        _coin = coin;
        _type = type;
    }

    protected override void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");
        _bigwin = bindGameObject("bigwin");
        _jp = bindGameObject("jackpot");
        _megawin = bindGameObject("megawin");

        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        // Exactly one banner is shown for types 1 to 4. Any other type leaves the three banners as
        // the prefab has them.
        switch (_type)
        {
            case TYPE_BIGWIN_COPPER:
            case TYPE_BIGWIN_SILVER:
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

        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
        _label_coin.InitDisplayValue(0);

        // Keeps the panel's x and z and fixes its local y at 80.
        Vector3 v = new Vector3(_panelGameObj.transform.localPosition.x, 80, _panelGameObj.transform.localPosition.z);
        _panelGameObj.transform.localPosition = v;

        // A registered ParticleCoin skin is cloned under the panel with an identity local
        // transform, and its particle children are looked up by name.
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
        {
            _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
            }
            else
            {
                _effect_coin = GameObject.Instantiate(_effect_coin);
                _effect_coin.transform.parent = _panelGameObj.transform;
                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;

                _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }

            // Skipped when the skin is null, in which case _effect_coin is null.
            // Skins with a Particle_Special child get their lighting adjusted here.
            if (_effect_coin != null && GMethod.CheckChildInParent("Particle_Special", _effect_coin.transform))
            {
                GameObject diamondObj = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                int particleCount = diamondObj.transform.childCount;

                // The lighting changes apply only when Particle_Diamond has child objects.
                if (particleCount > 0)
                {
                    if (_type == TYPE_MEGAWIN)
                    {
						_scSpecialParticle = diamondObj.GetComponent<SpecialParticle>();
                        _scSpecialParticle.SetLight();
                        GameObject lightObj = _effect_coin.transform.Find("light").gameObject;
                        lightObj.GetComponent<Light>().intensity = 1.8f;
                        // Starts from white and lowers green and blue to 0.86, giving the mega win
                        // light a colour of (1, 0.86, 0.86, 1).
                        Color _black = new Color();
                        _black = Color.white;
                        _black.g = 0.86f;
                        _black.b = 0.86f;
                        lightObj.GetComponent<Light>().color = _black;
                    }
                    else
                    {
                        // Other types reset the light to white at intensity 1, with a fixed local
                        // position, a fixed rotation and a near-unit scale.
                        GameObject lightObj = _effect_coin.transform.Find("light").gameObject;
                        lightObj.GetComponent<Light>().intensity = 1f;
                        lightObj.transform.localPosition = new Vector3(0, -443, -913.0151f);
                        lightObj.transform.localEulerAngles = new Vector3(-35.666f, 0, 0);
                        lightObj.transform.localScale = new Vector3(0.999f, 0.999f, 0.999f);
                        lightObj.GetComponent<Light>().color = Color.white;
                    }
                }
            }
        }

        // Also reached when the skin is registered but came back null; the bundled default is set
        // up the same way as the skin.
        if (_effect_coin == null)
        {
            // bundle default prefab
            string bundleInnerBigWinPath = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(bundleInnerBigWinPath, typeof(GameObject)) as GameObject;
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", bundleInnerBigWinPath));
            }
            else
            {
                _effect_coin = GameObject.Instantiate(_effect_coin);
                _effect_coin.transform.parent = _panelGameObj.transform;
                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;

                _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }
        }

        // Example: TYPE_MEGAWIN scrolls for 10 seconds with the banknote effects, and TYPE_JP for
        // 15 seconds with gold. The two big win types scroll for 5 seconds with silver or copper.
        // Any other type logs an error, keeps 5 seconds and skips setCoinType, so hideCoin finds
        // no active effect.
        int playsec = 5;
        switch (_type)
        {
            case TYPE_MEGAWIN:
                playsec = 10;
                setCoinType(COIN_TYPE_BANKNOTE);
                break;
            case TYPE_JP:
                playsec = 15;
                setCoinType(COIN_TYPE_GOLD);
                break;
            case TYPE_BIGWIN_SILVER:
                playsec = 5;
                setCoinType(COIN_TYPE_SILVER);
                break;
            case TYPE_BIGWIN_COPPER:
                playsec = 5;
                setCoinType(COIN_TYPE_COPPER);
                break;
            default:
                Debug.LogError("big win effect error");
                break;
        }


        _label_coin.PlayScrollValue(_coin, playsec);

        setOrder(DefNguiOrder.MESSAGE);
    }

    /// <summary>
    /// Activates one of the diamond, gold, silver and copper effects, and adds the firework for
    /// banknote and gold. Both current-effect fields are cleared first, so an unmatched type leaves
    /// them null.
    /// </summary>
    private void setCoinType(int type)
    {
        _effect_coin_now_1 = null;
        _effect_coin_now_2 = null;

        switch (type)
        {
            case COIN_TYPE_BANKNOTE:
                _effect_firework.SetActive(true);
                _effect_diamond.SetActive(true);
                _effect_coin_gold.SetActive(false);
                _effect_coin_silver.SetActive(false);
                _effect_coin_copper.SetActive(false);
                _effect_coin_now_1 = _effect_diamond;
                _effect_coin_now_2 = _effect_firework;
                break;
            case COIN_TYPE_GOLD:
                _effect_firework.SetActive(false);
                _effect_diamond.SetActive(false);
                _effect_coin_gold.SetActive(true);
                _effect_coin_silver.SetActive(false);
                _effect_coin_copper.SetActive(false);
                _effect_coin_now_1 = _effect_coin_gold;
                _effect_coin_now_2 = _effect_firework;
                break;
            case COIN_TYPE_SILVER:
                _effect_firework.SetActive(false);
                _effect_diamond.SetActive(false);
                _effect_coin_gold.SetActive(false);
                _effect_coin_silver.SetActive(true);
                _effect_coin_copper.SetActive(false);
                _effect_coin_now_1 = _effect_coin_silver;
                break;
            case COIN_TYPE_COPPER:
                _effect_firework.SetActive(false);
                _effect_diamond.SetActive(false);
                _effect_coin_gold.SetActive(false);
                _effect_coin_silver.SetActive(false);
                _effect_coin_copper.SetActive(true);
                _effect_coin_now_1 = _effect_coin_copper;
                break;
        }
    }

    /// <summary>
    /// Every click returns true, even one on neither button; other event types return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                // Runs before the share steps so that an auto-skip cannot also close the popup.
                rejectAutoSpinSkip();
                cs_game_social social = cs_main.getInstance.getCsGs;
                if (!social.isFacebookLogin())
                {
                    clearBigWin();
                    return true;
                }

                if (social.checkPublishPermissions())
                {
                    social.postImageToSN();
                    clearBigWin();
                }
                else
                {
                    // Without publish permission the popup stays open and only the permission
                    // login starts, so the button can be pressed again.
                    social.LogInWithPublishPermissions();
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearBigWin();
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
    /// Clears the current message, then has cs_net_sender_xiangqimj send the next state. Both
    /// buttons and checkAutoSpinSkip close the popup through here.
    /// </summary>
    private void clearBigWin()
    {
        cs_main.getInstance.getCsMM.clearMessage();
        cs_net_sender_xiangqimj.getInstance.SendNextState();
    }

    /// <summary>
    /// CanSkip defaults to false, so the main game is notified with true only when the caller asks.
    /// The capture, the button display and the particle stop run either way.
    /// </summary>
    public void hideCoin(bool CanSkip = false)
    {
        //not auto skip msg
        if (cs_xiangqimj_main.getInstance != null && CanSkip == true)
        {
            cs_xiangqimj_main.getInstance.checkAutoSpinSkipMsg(18, true);
        }

        cs_main.getInstance.getCsGs.screenPostImage();
        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);

        if (_effect_coin == null)
        {
            return;
        }

        if (_effect_coin_now_1 == null)
        {
            return;
        }

        // Turning loop off lets each system end after its current cycle. main is a module handle,
        // so the write reaches the particle system.
        ParticleSystem[] ps_array_1 = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < ps_array_1.Length; ++i)
        {
            var main = ps_array_1[i].main;
            main.loop = false;
        }

        if (_effect_coin_now_2 != null)
        {
            ParticleSystem[] ps_array_2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < ps_array_2.Length; ++i)
            {
                var main = ps_array_2[i].main;
                main.loop = false;
            }
        }
    }

    /// <summary>
    /// Notifies cs_xiangqimj_main, when it exists, with false.
    /// </summary>
    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;

        if (cs_xiangqimj_main.getInstance != null)
        {
            cs_xiangqimj_main.getInstance.checkAutoSpinSkipMsg(18, false);
        }
    }

    /// <summary>
    /// Interface entry for auto-spin: it closes the popup only while no button has been clicked.
    /// </summary>
    public void checkAutoSpinSkip()
    {
        if (!_can_autospin_skip)
        {
            return;
        }
        clearBigWin();
    }
}
