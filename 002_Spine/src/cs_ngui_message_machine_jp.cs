/*
 * Shows a grand win popup for a machine jackpot that scrolls the coin amount up over a
 * configurable duration and plays coin particles. When one of the special particles lists reward
 * 5, that special particle replaces the gold coins. Closing runs the caller's callback once with
 * CONFIRM, sends the next-state action unless an observer notification turned it off, and clears
 * the message. It listens to the alter-message observer, which can close the popup or change
 * whether the action is sent. HideCoin reveals the buttons and stops every particle system from
 * emitting.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_message_machine_jp : cs_ngui_base, ICoinMessage
{
    private GameObject _btn_enter;
    private GameObject _btn_x;

    private GameObject _effect_coin;                    // 코인 오브젝트
    private GameObject _effect_firework;                // 불꽃놀이 오브젝트
    private GameObject _effect_diamond;
    private GameObject _effect_coin_gold;               // 금색상 오브젝트
    private GameObject _effect_coin_silver;             // 은색상 오브젝트
    private GameObject _effect_coin_copper;             // 동색상 오브젝트
    private GameObject _effect_special;                 // 사용자 이펙트 오브젝트
    private SpecialParticle _scSpecialParticle;         // 스페셜 이펙트 스크립트

    private cs_scroll_value _label_coin;
    private UILabel _label_ui_coin;

    private double _coin;
    int COIN_SCROLL_TIME = 15;

    bool _can_autospin_skip = true;
    /// <summary>
    /// Invoked at most once, because ClearCustomMachineJP nulls it after calling it.
    /// </summary>
    private DelegateMsgCallback _callback = null;

    // 넥스트 전문 전송등을 오버라이딩한다.
    private bool _autoSendNextState = true;

    public cs_ngui_message_machine_jp(double coin, DelegateMsgCallback callBack, bool isBundlePrefab, GameObject panelPrefab = null)
        : base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_grand_win";           // 프리팹 이름
        _pixelPerfect = false;

        _coin = coin;
        _callback = callBack;
    }

    /// <summary>
    /// 스크롤 타임만큼 전광판에 보여줄 머니를 올린다.
    /// </summary>
    public cs_ngui_message_machine_jp SetDuration(int duration)
    {
        // V_Create reads this value, so it must be set before the panel is created to change the
        // scroll length. It returns the instance so the call can be chained after the constructor.
        COIN_SCROLL_TIME = duration;
        return this;
    }

    protected override void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");            // 확인 버튼
        _btn_x = bindGameObject("button_x");                    // 취소 버튼

        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
        _label_ui_coin = _panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();

        // In game 7 the panel goes to the origin when the bonus game is FULL. Otherwise it moves
        // 165 units left and to y = 0.
        if (cs_player_self_data.getInstance.game_id == 7)
        {
            bool isBonusGameFull = cs_mario_main.getInstance.FULL;
            Vector3 position = Vector3.zero;
            if (!isBonusGameFull)
                position = new Vector3(_panelGameObj.transform.localPosition.x - 165, 0f, _panelGameObj.transform.localPosition.z);

            _panelGameObj.transform.localPosition = position;
        }

        // 잭팟 이펙트
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
        {
            _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
            if (_effect_coin == null) { Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null")); }
            else
            {
                _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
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

        if (_effect_coin == null)
        {
            string _bigWinNguiPath = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(_bigWinNguiPath, typeof(GameObject)) as GameObject;
            if (_effect_coin == null) { Debug.LogError(string.Format("missing prefab: {0}", _bigWinNguiPath)); }
            else
            {
                _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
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

        // Copied once, so the label scroll and the sound stop use the same length.
        int durationTime = COIN_SCROLL_TIME;

        GameObject objSP = _effect_coin.transform.Find("Particle_Special").gameObject;

        int iChildren = objSP.transform.childCount;
        // Special effects are searched only when Particle_Special has children.
        if (iChildren > 0)
        {
            SpecialParticle[] scSpecialParticles = objSP.GetComponents<SpecialParticle>();
            foreach (SpecialParticle scSpecialParticles_Element in scSpecialParticles)
            {
                if (scSpecialParticles_Element.PlaceReward != null)
                {
                    // The break leaves only this inner loop. If several components list 5, each
                    // one gets SetLight and the last one stays in _scSpecialParticle and
                    // _effect_special.
                    for (int i = 0; i < scSpecialParticles_Element.PlaceReward.Length; i++)
                    {
                        if (scSpecialParticles_Element.PlaceReward[i] == 5)
                        {
                            _scSpecialParticle = scSpecialParticles_Element;
                            _scSpecialParticle.SetLight();

                            _effect_special = objSP.transform.Find(scSpecialParticles_Element.ParticleName).gameObject;
                            break;
                        }
                    }
                }
            }
        }

        // A matched special effect takes the place of the gold coins, and the fireworks stay off
        // in this popup.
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

        _label_coin.PlayScrollValue(_coin, durationTime);

        // CoinEarn : ScrollValue
        cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value");

        Sequence oneSec = new Sequence(new SequenceParms().AutoKill(true));
        oneSec.AppendInterval(durationTime);
        oneSec.AppendCallback(StopScrollValue);
        oneSec.Play();

        // Subscribes to alter-message notifications, which V_OnNguiBridge handles.
        attachObesrvCb(AlterMsgObs.Instance);
        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                cs_game_social scGs = cs_main.getInstance.getCsGs;
                if (!scGs.isFacebookLogin())
                {
                    ClearCustomMachineJP();
                    return true;
                }

                if (scGs.checkPublishPermissions())
                {
                    scGs.postImageToSN();
                    ClearCustomMachineJP();
                }
                else
                {
                    // The popup stays open while publish permission is requested, so the player
                    // must press again or close it.
                    scGs.LogInWithPublishPermissions();
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                ClearCustomMachineJP();
            }
            return true;
        }

        return false;
    }

    protected override void V_OnNguiBridge(Subject subject, int notify_kind, System.Collections.ArrayList args)
    {
        if (subject.getSubjectKind() == SubjectKind.ALTER_MESSAGE)
        {
            switch (notify_kind)
            {
                case 999:
                    ClearCustomMachineJP();
                    break;
                case 1001:
                    // Notification 1001 carries a bool in args[0]. False stops
                    // ClearCustomMachineJP from sending action 9.
                    _autoSendNextState = (bool)args[0];
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == false)
            return;

    }

    protected override void V_Destroy()
    {

    }

    /// <summary>
    /// 메세지를 해제한다.
    /// </summary>
    void ClearCustomMachineJP()
    {
        if (_callback != null)
        {
            _callback(MsgUserResponse.CONFIRM);
            _callback = null;
        }

        // 다음 상태가 없는 경우에만 메세지를 발송한다.
        if (_autoSendNextState)
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);

        cs_main.getInstance.getCsMM.clearMessage();
    }

    public void HideCoin()
    {
        cs_main.getInstance.getCsGs.screenPostImage();

        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);


        if (_effect_coin == null)
            return;

        // Returns early when the firework or diamond child was not found. Otherwise every particle
        // system under the coin effect stops emitting and its live particles are left to finish.
        if (_effect_firework == null || _effect_diamond == null) return;
        ParticleSystem[] allPs = _effect_coin.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < allPs.Length; i++)
        {
            allPs[i].Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }

    }

    private void StopScrollValue()
    {
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }
}
