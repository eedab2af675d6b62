/*
 * Shows the scratch-game reward popup. V_Create picks a title sprite and a particle group from the
 * reward type, then scrolls the coin label from 0 up to the won amount over a number of seconds
 * that depends on the type. The coin particles are cloned from the message manager's ParticleCoin
 * skin when one is registered, and from a bundled default otherwise. hideCoin is the next step a
 * caller drives: it reveals the share and close buttons and lets the active particles stop
 * looping. Either button, or checkAutoSpinSkip while no button has been pressed, closes the popup
 * through clearBigWin, which clears the message and notifies the scratch main.
 */
using UnityEngine;

public class cs_ngui_message_scratch_reward : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    /// <summary>
    /// Effect groups chosen by setCoinType. They are separate from the reward type values passed to
    /// the constructor, which V_Create maps onto them.
    /// </summary>
    private const int COIN_TYPE_BANKNOTE = 0;
    private const int COIN_TYPE_GOLD = 1;
    private const int COIN_TYPE_SILVER = 2;
    private const int COIN_TYPE_COPPER = 3;

    private GameObject _title;
    private GameObject _btn_enter;
    private GameObject _btn_x;
    private GameObject _effect_coin;
    private GameObject _effect_firework;
    private GameObject _effect_diamond;
    private GameObject _effect_coin_gold;
    private GameObject _effect_coin_silver;
    private GameObject _effect_coin_copper;
    /// <summary>
    /// The effects left active by setCoinType, whose particle systems hideCoin stops looping. The
    /// second field is set only for the banknote and gold groups, which add the firework.
    /// </summary>
    private GameObject _effect_coin_now_1;
    private GameObject _effect_coin_now_2;

    private cs_scroll_value _label_coin;

    private double _coin;
    /// <summary>
    /// Reward type from the constructor. V_Create handles 1, 2, 3, 4, 5 and 11, mapping each to a
    /// title sprite and a coin group.
    /// </summary>
    private int _type;

    /// <summary>
    /// Starts true and is cleared for good by rejectAutoSpinSkip once either button is clicked, so
    /// checkAutoSpinSkip does nothing after a manual close.
    /// </summary>
    private bool _can_autospin_skip = true;

    public cs_ngui_message_scratch_reward(double coin, int type)
        : base(true, false)
    {
        _prefabName = "message/panel_message_scratch_reward";
        _pixelPerfect = false;

        _coin = coin;
        _type = type;
    }

    protected override void V_Create()
    {
        _title = bindGameObject("Sprite_title");
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");

        // The share and close buttons stay hidden until hideCoin shows them.
        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);
        string str_word = string.Empty;
        // Example: _type 2 gives str_word "Scratch_share_word_02", so the sprite name is that
        // word, an underscore and the language file name. A type outside the listed cases leaves
        // str_word empty, and the name then starts with the underscore.
        switch (_type)
        {
            case 1:
                str_word = "Scratch_share_word_03";
                break;
            case 2:
                str_word = "Scratch_share_word_02";
                break;
            case 3:
                str_word = "Scratch_share_word_01";
                break;
            case 4:
                str_word = "Scratch_share_word_06";
                break;
            case 5:
                str_word = "Scratch_share_word_07";
                break;
            case 11:
                str_word = "Scratch_share_word_04";
                break;
        }

        string fileName = string.Format("{0}_{1}", str_word, GMethod.getLanguageFileNameWithSpecialCase());
        _title.transform.GetComponent<UISprite>().spriteName = fileName;

        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
        // The label starts at 0 so that PlayScrollValue below counts up from it to _coin.
        _label_coin.InitDisplayValue(0);

        // Keeps the panel's x and z and fixes its local y at 80.
        Vector3 v = new Vector3(_panelGameObj.transform.localPosition.x, 80, _panelGameObj.transform.localPosition.z);
        _panelGameObj.transform.localPosition = v;

        // First choice is the skin registered under ParticleCoin. It is cloned and parented to the
        // panel with an identity local transform, and its five named particle children are looked
        // up.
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
        }
        
        // Reached both when no skin is registered and when the registered skin came back null; the
        // bundled prefab is set up the same way as the skin.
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

        // Example: type 11 scrolls for 15 seconds with gold coins, and type 1 for 10 seconds with
        // the banknote effects. Types 2 to 5 scroll for 5 seconds. An unknown type logs an error,
        // keeps 5 seconds and skips setCoinType, so hideCoin later finds no active effect.
        int playsec = 5;
        switch (_type)
        {
            case 1:
                playsec = 10;
                setCoinType(COIN_TYPE_BANKNOTE);
                break;
            case 11:
                playsec = 15;
                setCoinType(COIN_TYPE_GOLD);
                break;
            case 2:
            case 3:
                playsec = 5;
                setCoinType(COIN_TYPE_SILVER);
                break;
            case 4:
            case 5:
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
    /// Activates exactly one of the diamond, gold, silver and copper effects, and turns the
    /// firework on as well for banknote and gold. Both current-effect fields are cleared first, so
    /// an unmatched type leaves them null.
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
    /// Returns true for every click, whether or not it hit one of the two buttons, and false for
    /// other event types.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                // Runs before any branch so that an auto-skip arriving during the share flow
                // cannot also close the popup.
                rejectAutoSpinSkip();
                cs_game_social social = cs_main.getInstance.getCsGs;
                // Without a login the popup simply closes and nothing is posted.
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
                    // The popup stays open here, so the button can be pressed again after the
                    // permission request.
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
    /// Clears the current message through the message manager, then tells the scratch main the
    /// reward is done. Both buttons and checkAutoSpinSkip close the popup through here.
    /// </summary>
    private void clearBigWin()
    {
        cs_main.getInstance.getCsMM.clearMessage();
        cs_scratch_main.getInstance.onRewardClear();
    }

    /// <summary>
    /// The auto-skip notice, the screen capture and the button display run even when no effect
    /// exists. The particle steps after the null checks apply only when a coin group was chosen.
    /// </summary>
    public void hideCoin()
    {
        if (cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.checkAutoSpinSkipMsg(11, true);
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

        // Turning loop off lets each system finish its current cycle instead of repeating. main is
        // a module handle, so setting loop on the local copy still changes the particle system.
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
    /// Also notifies the scratch main, when it exists, with false, the opposite of the value
    /// hideCoin sends.
    /// </summary>
    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;

        if (cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.checkAutoSpinSkipMsg(11, false);
        }
    }

    /// <summary>
    /// Auto-spin entry from the interface: it closes the popup only if no button has been clicked
    /// yet.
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
