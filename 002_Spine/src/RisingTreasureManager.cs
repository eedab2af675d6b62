/*
 * Runs one slot seat that, once a result reports remaining free spins, enters a rise-up mode. In
 * that mode a second set of 15 bonus plates replaces the normal reels, bonus symbols stay held
 * between spins, and only the other plates spin. runSlot and spinPlatePlane decide when to enter
 * the mode. A curtain tween hides the swap and calls the chosen half and end delegates, and
 * CopyPlate moves symbols and values between the two plate sets. Bounce and stop counters run
 * UpdateBonusInfo and then MainAnimation once every spun plate has landed. MainAnimation flies
 * collected values into new yellow and green symbols and adds extra spins, with
 * _oldBonusServerSymbolsByIndex as the shared record of held symbols; other players' seats skip
 * the visuals and settle at once.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Many steps check isPlayer(): only the local player's seat binds and drives the background
/// panels, curtain, sounds and network actions, while other seats only keep their plates and held
/// symbols in step.
/// </summary>
public class RisingTreasureManager : cs_slot_manager
{
    /// <summary>
    /// Registered with the game-state and animator subjects in PostAwake, routed to OnBridge, and
    /// detached from both in OnDestroy.
    /// </summary>
    private ObserverImpl _observer;
    /// <summary>
    /// Stays true until the first runSlot that gets past the _started check, so a seat whose very
    /// first spin is already a free spin can jump straight into rise-up mode.
    /// </summary>
    private bool _firstSpin = true;
    /// <summary>
    /// Used on other players' seats only: holds Time.frameCount of the last rise-up runSlot, and
    /// MainAnimation resets it to 0. A nonzero value at the next runSlot means that settling has
    /// not run yet.
    /// </summary>
    private int _runSlotFrame;
    /// <summary>
    /// Set by runSlot or spinPlatePlane and cleared by closeEffect; spinPlatePlane and SlotStop use
    /// it to pick the bonus-plate path over the base reel path.
    /// </summary>
    private bool _isRiseUp;

    /// <summary>
    /// Count of bonus plates. It bounds every loop over _risingTreasurePlates, and it caps the
    /// number of result symbols that UpdateBonusInfo reads.
    /// </summary>
    private const int _maxPlate = 15;
    private GameObject[] _slot_plate_bonus;
    protected RisingTreasureBonusPlate[] _risingTreasurePlates;
    /// <summary>
    /// Number of bonus plates actually started in the current spin, which excludes held plates;
    /// both the bounce count and the stop count are compared against it.
    /// </summary>
    private int _spinCount;

    /// <summary>
    /// HOTween finds this field and MajorTiltLevel by their name strings, so renaming them breaks
    /// the jackpot tweens. 0 marks the jackpot as open (its activate effect plays) and 1 as closed;
    /// the value is written to the _TintLevel shader property.
    /// </summary>
    public float GrandTiltLevel;
    public float MajorTiltLevel;

    /// <summary>
    /// Parking position that hides the fly effect, the info panel and the start banner without
    /// deactivating them.
    /// </summary>
    private Vector3 FAR_AWAY = new Vector3(5000, 5000, 0);
    /// <summary>
    /// Rest position that the transition curtain slides back to at the end of every TweenCurtain.
    /// </summary>
    private Vector3 CURTAIN_DEFAULT = new Vector3(0, 700, 0);
    /// <summary>
    /// One material instance shared by every normal plate, so a single alpha tween fades them all
    /// together.
    /// </summary>
    private Material _normalPlateMaterial;
    private Material _stencilBundleMaterial;
    private Material _bonusBundleMaterial;
    /// <summary>
    /// One bonus material per row, each with its own stencil reference value, plus a matching
    /// tweener in _bonusTweenSharedAlpha.
    /// </summary>
    private Material[] _bonusRuntimeMaterial;
    private TweenSharedAlpha _plateTweenSharedAlpha;
    private TweenSharedAlpha[] _bonusTweenSharedAlpha;

    private Transform _tTransition;

    private Transform _tFreeSpinStart;
    private TweenSharedAlpha _twsaFreeSpinStart;

    private CurtainHalfDelegate _curtainHalfDelegate;
    private CurtainEndDelegate _curtainEndDelegate;

    // Jackpot
    private Transform _tJackpotRoot;
    /// <summary>
    /// The four lists are filled only on the player's seat by BindJackpotInfo, indexed by jackpot
    /// slot 0 to 3; _jpActiveEffects holds only slots 0 and 1.
    /// </summary>
    private List<cs_scroll_value> _jpNumbers = new List<cs_scroll_value>();
    private List<Material> _jpBackgrounds = new List<Material>();
    private List<Material> _jpTitles = new List<Material>();
    private List<Animator> _jpActiveEffects = new List<Animator>();
    private int _jpActivateEffectHash;
    private int _tintLavelID;

    // ThemeBonus
    private int _preStopCount;
    /// <summary>
    /// Totals shown on the left and right info numbers. _nextYellow sums held red values and
    /// _nextGreen sums held red, yellow and green values.
    /// </summary>
    private int _nextYellow;
    private int _nextGreen;

    /// <summary>
    /// Server symbol ids are 1-based, while plates store id minus one in _final_plate, hence the +1
    /// and -1 conversions throughout.
    /// </summary>
    private const int ServerWild = 1;
    private const int ServerRed = 16;
    private const int ServerYellow = 17;
    private const int ServerGreen = 18;
    private const int ServerPlusOne = 19;

    private int _hashRed;
    private int _hashFlyYellow;
    private int _haslFlyGreen;
    private int _hashExtraSpin;

    private int _displayFreeSpins;
    /// <summary>
    /// _soundColor is the source colour of the current collect animation. _soundPitch is reset to 1
    /// by MainAnimation and raised on each animation event, which steps the collect sound up.
    /// </summary>
    private int _soundColor;
    private int _soundPitch;

    private Animator _extraSpinEffect;
    private SpriteRenderer _extraSpinRenderer;

    private Transform _riseUpInfo;
    private TMPro.TextMeshPro _tmproFreeSpin;
    private TMPro.TextMeshPro _tmproNextYellow;
    private TMPro.TextMeshPro _tmproNextGreen;
    private TweenScale _twsExtraSpin;
    private GameObject _objRows;

    public GameObject _objEffectRiseUp;
    private Transform _tFlyAnchor;
    private Animator _effectRiseUp;
    private cs_animator_notifier _effectNotifier;
    private Transform _tFrom;
    private Renderer _effectFly;
    private Transform _tTo;
    /// <summary>
    /// Maps plate index to server id for bonus symbols that stay held and are not spun.
    /// CollectBonusInfo never stores plus-one here, but initPlate records any bonus id found in the
    /// start frames.
    /// </summary>
    private Dictionary<int, int> _oldBonusServerSymbolsByIndex = new Dictionary<int, int>();
    /// <summary>
    /// Rebuilt by UpdateBonusInfo after each rise-up spin: yellow, green and plus-one symbols that
    /// landed on plates that were not held.
    /// </summary>
    private Dictionary<int, int> _newBonusSymbolsByIndex;

    /// <summary>
    /// Copy of the held set taken at the start of each TargetSymbolAnimation. A key is removed the
    /// moment its value is added to the target, either by the animation event in OnBridge or by the
    /// check after the wait, so each source is counted once.
    /// </summary>
    private Dictionary<int, int> _collectProgress = new Dictionary<int, int>();

    /// <summary>
    /// Server ids treated as bonus symbols: they are kept out of the spin pool and are held or
    /// collected in rise-up mode.
    /// </summary>
    private List<int> _bonusSymbols = new List<int> {
        ServerRed,
        ServerYellow,
        ServerGreen,
        ServerPlusOne
    };

    protected override void PostAwake()
    {
        _observer = new ObserverImpl(GetInstanceID().ToString());
        _observer.AttachObesrvCb(GameStateObs.Instance);
        _observer.OnSubjectNotify = OnBridge;
        _observer.AttachObesrvCb(AnimatorObs.Instance);
        _observer.OnSubjectNotify = OnBridge;
    }

    private bool _started;
    void Start()
    {
        _started = true;
    }

    private void OnDestroy()
    {
        _observer.DetachObserver(GameStateObs.Instance);
        _observer.DetachObserver(AnimatorObs.Instance);
    }

    /// <summary>
    /// Handles the two observed subjects. The game-state branch feeds the jackpot panel and the
    /// prize-finish curtain, and the animator branch steps the collect sound and adds a source
    /// value to its target when the fly effect signals.
    /// </summary>
    private void OnBridge(Subject subject, int notify_kind, ArrayList args)
    {
        switch (subject.getSubjectKind())
        {
            case SubjectKind.GAME_STATE:
                switch (notify_kind)
                {
                    case GameStateSubject.SYNC_JACKPOT_VALUE:
                        if (isPlayer())
                        {
                            // args[0] holds one value per jackpot slot; the index check below
                            // skips slots that BindJackpotInfo did not bind.
                            double[] newJpNumbers = (double[])args[0];
                            for (int i = 0; i < newJpNumbers.Length; i++)
                            {
                                if (_jpNumbers != null
                                    && _jpNumbers.Count >= (i + 1))
                                {
                                    _jpNumbers[i].PlayScrollValue(newJpNumbers[i]);
                                }                                
                            }
                        }
                        break;

                    case GameStateSubject.SYNC_JACKPOT_INFO:
                        {
                            if (!isPlayer())
                                break;

                            // Slots 2 and 3 show fixed multiples of the allocation: for 20000 they
                            // show 10,000,000 and 4,000,000, and that value falls in the band that
                            // opens Major only.
                            int potAlloc = (int)args[0];
                            _jpNumbers[2].InitDisplayCashPointValue(potAlloc * 500d);
                            _jpNumbers[3].InitDisplayCashPointValue(potAlloc * 200d);

                            if (potAlloc >= 50000)   // Both Grand & Major
                            {
                                // Every tween below runs only when the current level is on the
                                // other side of 0.5, so repeated syncs in the same band neither
                                // restart tweens nor replay the activate effect.
                                if (GrandTiltLevel > 0.5f)
                                {
                                    HOTween.To(this, 0.3f, new TweenParms()
                                        .Prop("GrandTiltLevel", 0f)
                                        .OnUpdate(UpdateJPBackground, 0));

                                    _jpActiveEffects[0].GetComponent<Renderer>().enabled = true;
                                    _jpActiveEffects[0].Play(_jpActivateEffectHash);
                                }

                                if (MajorTiltLevel > 0.5f)
                                {
                                    HOTween.To(this, 0.3f, new TweenParms()
                                        .Prop("MajorTiltLevel", 0f)
                                        .OnUpdate(UpdateJPBackground, 1));

                                    _jpActiveEffects[1].GetComponent<Renderer>().enabled = true;
                                    _jpActiveEffects[1].Play(_jpActivateEffectHash);
                                }
                            }
                            else if (potAlloc >= 10000)  // Only Major
                            {
                                if (GrandTiltLevel < 0.5f)
                                {
                                    HOTween.To(this, 0.3f, new TweenParms()
                                        .Prop("GrandTiltLevel", 1f)
                                        .OnUpdate(UpdateJPBackground, 0));
                                }

                                if (MajorTiltLevel > 0.5f)
                                {
                                    HOTween.To(this, 0.3f, new TweenParms()
                                        .Prop("MajorTiltLevel", 0f)
                                        .OnUpdate(UpdateJPBackground, 1));

                                    _jpActiveEffects[1].GetComponent<Renderer>().enabled = true;
                                    _jpActiveEffects[1].Play(_jpActivateEffectHash);
                                }
                            }
                            else    // Closed!
                            {
                                if (GrandTiltLevel < 0.5f)
                                {
                                    HOTween.To(this, 0.3f, new TweenParms()
                                        .Prop("GrandTiltLevel", 1f)
                                        .OnUpdate(UpdateJPBackground, 0));
                                }

                                if (MajorTiltLevel < 0.5f)
                                {
                                    HOTween.To(this, 0.3f, new TweenParms()
                                        .Prop("MajorTiltLevel", 1f)
                                        .OnUpdate(UpdateJPBackground, 1));
                                }
                            }
                        }
                        break;

                    case GameStateSubject.FINISH_STATISTIC_PRIZE:
                        if (isPlayer())
                        {
                            // special_event 2 selects big-win sound variant 1, matching the
                            // variant that SelfCloseEffect started.
                            if (_slots_result_data.special_event == 2)
                                stopSound_winBigWin(1);
                            else
                                stopSound_winBigWin(0);

                            // Returns to the normal plates behind the curtain, using the slow
                            // variant if rise-up mode is still set at this point.
                            PlayCurtainOrCallDelegate(_isRiseUp, SwitchBackToNormalPlate, AfterSwitchBackToNormalPlate);
                        }                        
                        break;
                }                    
                break;

            case SubjectKind.ANIMATOR:
                switch (notify_kind)
                {
                    case AnimatorSubject.ON_ANIMATION_EVENT:
                        {
                            if (args == null)
                            {
                                Debug.Log("???");
                                break;
                            }

                            // The layout is set in TargetSymbolAnimation as seat, stage, source
                            // plate, target plate; events from other seats' effects are ignored.
                            int seatId = (int)args[0];
                            if (seatId != seatID)
                                break;

                            int stage = (int)args[1];
                            int fromIndex = (int)args[2];
                            int toIndex = (int)args[3];

                            // The base index selects a colour bank: red starts at 0, yellow at 8
                            // and green at 17. With the pitch starting at 1, red plays bonus_1 to
                            // bonus_8, yellow bonus_9 to bonus_17 and green bonus_18 to bonus_26.
                            int soundIndex = 0;
                            if (_soundColor == ServerYellow)
                                soundIndex = 0 + 8;
                            else if (_soundColor == ServerGreen)
                                soundIndex = 17;

                            cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + (soundIndex + _soundPitch), false);
                            int maxPitch = 8;
                            if (_soundColor != ServerRed)
                                maxPitch = 9;

                            // The pitch climbs once per hit and then holds at the top of its bank.
                            _soundPitch++;
                            if (_soundPitch > maxPitch)
                                _soundPitch = maxPitch;

                            // Adds the source value only if TargetSymbolAnimation has not already
                            // added it after its wait.
                            if (_collectProgress.ContainsKey(fromIndex))
                            {
                                _collectProgress.Remove(fromIndex);
                                _risingTreasurePlates[toIndex].AccumulateShowTypeText(_risingTreasurePlates[fromIndex].ShowTypeInfo);                                
                            }

                            // Pulses the target's show-type element each time a value arrives.
                            TweenScale ts = _risingTreasurePlates[toIndex].GetComponentFromShowType<TweenScale>();
                            if (ts != null)
                            {
                                ts.ResetToBeginning();
                                ts.PlayForward();
                            }                            
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The OnUpdate argument picks the jackpot slot: 0 reads GrandTiltLevel and 1 reads
    /// MajorTiltLevel; the value goes to both the background and the title materials.
    /// </summary>
    private void UpdateJPBackground(TweenEvent e)
    {
        int id = (int)((object[])e.parms)[0];
        float val = 0;
        if (id == 0)
            val = GrandTiltLevel;
        else if (id == 1)
            val = MajorTiltLevel;

        _jpBackgrounds[id].SetFloat(_tintLavelID, val);
        _jpTitles[id].SetFloat(_tintLavelID, val);
    }

    /// <summary>
    /// Entry 0 of the bundled list is the stencil material and entry 1 the bonus material.
    /// InitMaterial copies both, so they must be set before initPlate runs.
    /// </summary>
    public override void LoadPatchData()
    {
        base.LoadPatchData();

        cs_g_assetbundle_manager a = cs_main.getInstance.getCsAM;
        GameObject matsContainer = a.GameBundle.GetGameObject(Slot107Request.ExKey.BonusMaterialList.ToString());
        _stencilBundleMaterial = matsContainer.GetComponent<MaterialList>().Materials[0];
        _bonusBundleMaterial = matsContainer.GetComponent<MaterialList>().Materials[1];
    }

    public override void initPlate(GameObject obj, int[] start_frame)
    {
        // The seat's copy of the symbol list loses the four bonus ids before base.initPlate runs,
        // so the pool holds no bonus symbols.
        _symbolPool = new List<int>(_machineConfig.symbolList);        
        _symbolPool.Remove(ServerRed);
        _symbolPool.Remove(ServerYellow);
        _symbolPool.Remove(ServerGreen);
        _symbolPool.Remove(ServerPlusOne);

        base.initPlate(obj, start_frame);
        _earlyStopSoundEffect = true;

        getCsSlotPrizeManager().seatID = _seat_id;

        // A single fly-effect instance is reused for every collect shot; it waits at FAR_AWAY
        // between uses.
        _objEffectRiseUp = UnityEngine.Object.Instantiate<GameObject>(_bundleFreeSpinEffect);
        _objEffectRiseUp.transform.parent = transform;
        _objEffectRiseUp.transform.localScale = Vector3.one;
        _objEffectRiseUp.transform.localPosition = FAR_AWAY;

        _effectRiseUp = _objEffectRiseUp.GetComponent<Animator>();
        _hashRed = Animator.StringToHash("RedLayer.From");
        _hashFlyYellow = Animator.StringToHash("BaseLayer.FlyY");
        _haslFlyGreen = Animator.StringToHash("BaseLayer.FlyG");
        _effectNotifier = _objEffectRiseUp.GetComponent<cs_animator_notifier>();
        _tFrom = _objEffectRiseUp.transform.Find("From");
        _tFlyAnchor = _objEffectRiseUp.transform.Find("FlyAnchor");
        _effectFly = _objEffectRiseUp.transform.Find("FlyAnchor/Fly").GetComponent<Renderer>();
        _tTo = _objEffectRiseUp.transform.Find("To");

        if (cs_main.getInstance != null)
        {
            int id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            _slot_id = cs_xml_data.getInstance.getSlotID(id);
        }

        // Only the array's length (15) is used, to size the two bonus arrays.
        int[] mapping = new int[] {
            0,	5,	10,
            1,	6,	11,
            2,	7,	12,
            3,	8,	13,
            4,	9,	14
        };

        _risingTreasurePlates = new RisingTreasureBonusPlate[mapping.Length];
        _slot_plate_bonus = new GameObject[mapping.Length];

        // Each base plate has a RiseUp child holding its bonus plate; children past the first 15
        // are deactivated and skipped.
        for (int i = 0; i < MAX_PLATE; i++)
        {
            GameObject obj2 = _slot_plate[i].transform.Find("RiseUp").gameObject;
            if (i < _maxPlate)
                obj2.SetActive(true);
            else
            {
                obj2.SetActive(false);
                continue;
            }
            RisingTreasureBonusPlate risePlate = obj2.gameObject.GetComponentInChildren<RisingTreasureBonusPlate>();
            risePlate.ID = i;
            risePlate.OnBounce = OnBonusPlateBounce;
            risePlate.OnStop = SlotStop;
            // start_frame holds 1-based server ids, so the plate gets the 0-based frame.
            risePlate.InitPlate(start_frame[i] - 1);
            _slot_plate_bonus[i] = obj2;
            _risingTreasurePlates[i] = risePlate;

            // Bonus symbols already on screen at start count as held, so they will not be spun.
            if (_bonusSymbols.Contains(start_frame[i]))
                _oldBonusServerSymbolsByIndex.Add(i, start_frame[i]);
        }

        _dontHideOnPrize.Add(ServerRed);

        InitMaterial();
        ApplyMaterial(start_frame);
        CreateMaterialSharedTweener();

        BindJackpotInfo();
        BindRiseUpInfo();
        BindTrasition();
        BindFreeSpinStart();

        if (isPlayer())
        {
            _collectSymbol = 1;
            InGameTableSubject.Instance.SubjectNotify(InGameTableSubject.RESET_BET_CASH, null);
        }            
    }

    /// <summary>
    /// Builds the shared normal material and one stencil and bonus material pair per row.
    /// </summary>
    private void InitMaterial()
    {        
        // Renderer.material returns a per-renderer instance; assigning it to every plate as
        // sharedMaterial makes all normal plates use that one instance.
        _normalPlateMaterial = _slot_plate[0].GetComponent<Renderer>().material;
        for (int i = 0; i < MAX_PLATE; i++)
        {
            _slot_plate[i].GetComponent<Renderer>().sharedMaterial = _normalPlateMaterial;
            _slot_plate[i].GetComponent<Renderer>().sharedMaterial.name = _normalPlateMaterial.name.Replace("Instance", string.Format("Seat{0}", seatID));
        }

        int bonusMaterialCount = _affectiveHeight;
        _bonusRuntimeMaterial = new Material[bonusMaterialCount];
        for (int i = 0; i < bonusMaterialCount; i++)
        {
            // The stencil and bonus copies for row i share the reference value i+1, which pairs
            // each row's masks with its bonus art.
            Material runtimeSM = new Material(_stencilBundleMaterial);
            runtimeSM.SetInt("_RefValue", i + 1);

            _bonusRuntimeMaterial[i] = new Material(_bonusBundleMaterial);
            _bonusRuntimeMaterial[i].SetInt("_RefValue", i + 1);

            for (int j = 0; j < _width; j++)
            {
                // Plates are laid out column by column, so index = row + column *
                // _affectiveHeight; with a height of 3, row 1 covers plates 1, 4, 7, 10 and 13.
                _risingTreasurePlates[i + j * _affectiveHeight].InitSharedMaterial(runtimeSM, _bonusRuntimeMaterial[i]);
            }
        }
    }

    /// <summary>
    /// Passes the raw 1-based start ids to each bonus plate.
    /// </summary>
    private void ApplyMaterial(int[] frames)
    {       
        for (int i = 0; i < _maxPlate; i++)
        {
            _risingTreasurePlates[i].ApplyBonusMaterial(frames[i]);
        }
    }

    /// <summary>
    /// Each tweener needs a renderer on its own object, so a hidden object carries each shared
    /// material. Tweening that shared material fades every plate that uses it: normal plates go
    /// from 1 to 0 and bonus rows from 0 to 1.
    /// </summary>
    private void CreateMaterialSharedTweener()
    {
        GameObject go = new GameObject("normalMaterialControl");
        go.transform.parent = transform;
        SpriteRenderer g1 = go.AddComponent<SpriteRenderer>();
        g1.sharedMaterial = _normalPlateMaterial;
        _plateTweenSharedAlpha = go.AddComponent<TweenSharedAlpha>();
        _plateTweenSharedAlpha.from = 1;
        _plateTweenSharedAlpha.to = 0;
        _plateTweenSharedAlpha.duration = 0.5f;
        _plateTweenSharedAlpha.ResetToBeginning();
        _plateTweenSharedAlpha.enabled = false;

        int bonusMaterialCount = _affectiveHeight;
        _bonusTweenSharedAlpha = new TweenSharedAlpha[bonusMaterialCount];
        for (int i = 0; i < bonusMaterialCount; i++)
        {
            GameObject go1 = new GameObject("bonusMaterialControl_" + i);
            go1.transform.parent = transform;
            SpriteRenderer g = go1.AddComponent<SpriteRenderer>();
            g.sharedMaterial = _bonusRuntimeMaterial[i];
            _bonusTweenSharedAlpha[i] = go1.AddComponent<TweenSharedAlpha>();
            _bonusTweenSharedAlpha[i].from = 0;
            _bonusTweenSharedAlpha[i].to = 1;
            _bonusTweenSharedAlpha[i].duration = 0.5f;
            _bonusTweenSharedAlpha[i].ResetToBeginning();
            _bonusTweenSharedAlpha[i].enabled = false;
        }

        
    }

    private void BindJackpotInfo()
    {
        if (!isPlayer())
            return;

        // Jackpot children are named "00" to "03"; only slots 0 (Grand) and 1 (Major) have
        // activate animators.
        _jpActivateEffectHash = Animator.StringToHash("Base Layer.JPActivate");
        _tJackpotRoot = Background.transform.Find("Jackpots");
        for (int i = 0; i < 4; i++)
        {
            Transform tJpInfo = _tJackpotRoot.Find(i.ToString("00"));
            _jpNumbers.Add(tJpInfo.Find("Number").GetComponent<cs_scroll_value>());
            _jpBackgrounds.Add(tJpInfo.Find("Background").GetComponent<SpriteRenderer>().material);
            _jpTitles.Add(tJpInfo.Find("Title").GetComponent<SpriteRenderer>().material);

            if (i == 0 || i == 1)
                _jpActiveEffects.Add(tJpInfo.GetComponent<Animator>());
        }

        _tintLavelID = Shader.PropertyToID("_TintLevel");
    }

    private void BindRiseUpInfo()
    {
        if (!isPlayer())
            return;

        _riseUpInfo = Background.transform.Find("RiseUpInfo");

        // The left number shows _nextYellow, the right number _nextGreen and the middle text the
        // remaining free spins.
        _tmproNextYellow = _riseUpInfo.Find("Left/Number").GetComponent<TMPro.TextMeshPro>();
        _tmproNextGreen = _riseUpInfo.Find("Right/Number").GetComponent<TMPro.TextMeshPro>();

        _tmproFreeSpin = _riseUpInfo.Find("Middle/Text").GetComponent<TMPro.TextMeshPro>();
        _twsExtraSpin = _riseUpInfo.Find("Middle").GetComponent<TweenScale>();
        _extraSpinEffect = _riseUpInfo.Find("MiddleEffect").GetComponent<Animator>();
        _extraSpinRenderer = _riseUpInfo.Find("MiddleEffect").GetComponent<SpriteRenderer>();
        _hashExtraSpin = Animator.StringToHash("Base Layer.MiddleEffect");

        _objRows = Background.transform.Find("RiseUpGrid").gameObject;

        _extraSpinRenderer.enabled = false;
        _twsExtraSpin.enabled = false;

        // The grid and the panel stay hidden until rise-up mode starts.
        _objRows.SetActive(false);
        _riseUpInfo.localPosition = FAR_AWAY;
    }

    private void BindTrasition()
    {
        if(!isPlayer())
            return;

        _tTransition = Background.transform.Find("Transition");
    }

    /// <summary>
    /// Plays the curtain as one sequence: slide in for 0.5 s, wait 0.1 s, half callback, hold,
    /// slide out for 0.5 s, end callback. With a pause of 1 the half callback fires at 0.6 s and
    /// the end at 2.0 s; with 0.16 they fire at 0.6 s and 1.16 s.
    /// </summary>
    private void TweenCurtain(float pauseOnBeforeHalf)
    {
        if (!isPlayer())
            return;

        // AutoKill(false) keeps the sequence alive after it completes rather than disposing of it.
        var sequence = new Sequence(new SequenceParms().AutoKill(false));
        sequence.Append(HOTween.To(_tTransition, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero)));

        sequence.AppendInterval(0.1f);
        sequence.AppendCallback(OnCurtainHalf);
        // The 0.1 s already spent before the half callback counts toward the pause, so any pause
        // of 0.1 or less adds no hold.
        sequence.AppendInterval(pauseOnBeforeHalf > 0.1f ? pauseOnBeforeHalf - 0.1f : 0);
        sequence.Append(HOTween.To(_tTransition, 0.5f, new TweenParms().Prop("localPosition", CURTAIN_DEFAULT)));

        sequence.AppendCallback(OnCurtainEnd);

        sequence.Play();
    }

    /// <summary>
    /// Calls whichever delegates PlayCurtainOrCallDelegate stored last; a newer call overwrites
    /// them.
    /// </summary>
    private void OnCurtainHalf()
    {
        if (_curtainHalfDelegate != null)
            _curtainHalfDelegate();
    }

    private void OnCurtainEnd()
    {
        if(_curtainEndDelegate != null)
            _curtainEndDelegate();
    }

    private void BindFreeSpinStart()
    {
        if (!isPlayer())
            return;

        // The start banner fades its background alpha from 0 to 1 in 0.3 s and waits at FAR_AWAY
        // until spinPlatePlane shows it.
        _tFreeSpinStart = Background.transform.Find("RiseUpStart");
        _twsaFreeSpinStart = _tFreeSpinStart.Find("Background").gameObject.AddComponent<TweenSharedAlpha>();
        _twsaFreeSpinStart.duration = 0.3f;
        _twsaFreeSpinStart.from = 0;
        _twsaFreeSpinStart.to = 1;
        _twsaFreeSpinStart.ResetToBeginning();

        _tFreeSpinStart.localPosition = FAR_AWAY;
    }

    /// <summary>
    /// true plays the shared-material tweeners toward bonus art and false plays them back; on the
    /// player's seat it also switches background sprite set 0 and shows or hides the grid rows.
    /// </summary>
    private void SwitchTheme(bool riseUp)
    {
        _plateTweenSharedAlpha.Play(riseUp);
        for (int i = 0; i < _affectiveHeight; i++)
        {
            _bonusTweenSharedAlpha[i].Play(riseUp);
        }

        if (isPlayer())
        {
            FadeBetweenSprites.Switch(0, riseUp);
            _objRows.SetActive(riseUp);
        }
    }

    private delegate void CurtainHalfDelegate();
    private delegate void CurtainEndDelegate();
    /// <summary>
    /// On the player's seat the delegates run from the curtain; other seats have no curtain, so
    /// half and end run at once, in that order.
    /// </summary>
    private void PlayCurtainOrCallDelegate(bool slow, CurtainHalfDelegate delHalf, CurtainEndDelegate delEnd)
    {
        if (isPlayer())
        {
            _curtainHalfDelegate = delHalf;
            _curtainEndDelegate = delEnd;

            if (slow)
                TweenCurtain(1f);
            else
                TweenCurtain(0.16f);
        }
        else
        {
            if (delHalf != null)
                delHalf();
            if (delEnd != null)
                delEnd();
        }
    }

    private void SwitchToBonusPlate()
    {
        if (!isPlayer())
            return;

        _riseUpInfo.localPosition = Vector3.zero;

        _twsaFreeSpinStart.PlayForward();
        _twsaFreeSpinStart.ResetToBeginning();
    }

    private void AfterSwitchToBonusPlate()
    {
        if (!isPlayer())
            return;

        _twsaFreeSpinStart.PlayReverse();
    }

    /// <summary>
    /// Called at curtain half when a seat enters rise-up on its first spin. It puts the result's
    /// symbols on the normal plates, moves them onto the bonus plates and counts plus-ones. For
    /// example, remain 6 with two plus-ones shows 7 free spins.
    /// </summary>
    private void ForceSwitchToBonusPlate()
    {
        ApplyNormalPlate(_slots_result_data);
        CopyPlate(true);
        int extraSpin = CollectBonusInfo(true);

        SwitchTheme(true);

        if (isPlayer())
        {
            _objRows.SetActive(true);
            _riseUpInfo.localPosition = Vector3.zero;
            _displayFreeSpins = _slots_result_data.remain - 1 + extraSpin;

            SetRemainFreespin(_displayFreeSpins);
        }
    }

    private void AfterForceSwitchToBonusPlate()
    {
        if (isPlayer())
        {
            // Sends actions 5 and 9 once the curtain has fully opened; MainAnimation sends the
            // same pair after a normal rise-up spin.
            cs_net_sender_slots.getInstance.sendAction(5, 0, 0);
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
    }

    /// <summary>
    /// Moves the bonus plates' symbols and values back to the normal plates and forgets every held
    /// symbol before fading back to normal art.
    /// </summary>
    private void SwitchBackToNormalPlate()
    {
        CopyPlate(false);
        _oldBonusServerSymbolsByIndex.Clear();
        SwitchTheme(false);

        if (isPlayer())
        {
            _riseUpInfo.localPosition = FAR_AWAY;
        }
    }

    private void AfterSwitchBackToNormalPlate()
    {
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }
    }

    /// <summary>
    /// Rebuilds the held set and the two totals from one plate set. For example, red 5 and yellow 3
    /// held give next yellow 5 and next green 8. Plus-ones are not held; they are returned as extra
    /// spins.
    /// </summary>
    private int CollectBonusInfo(bool fromRiseUp)
    {
        _nextYellow = 0;
        _nextGreen = 0;
        int extraSpin = 0;

        _oldBonusServerSymbolsByIndex.Clear();
        for (int i = 0; i < _maxPlate; i++)
        {
            Plate refSlotPlate;
            if (fromRiseUp)
                refSlotPlate = _risingTreasurePlates[i];
            else
                refSlotPlate = _slot_plate[i].GetComponent<Plate>();

            // _final_plate is 0-based, so adding one gives the server id to compare.
            int plate = refSlotPlate._final_plate + 1;
            int showTypeInfo = refSlotPlate.ShowTypeInfo;
            if (_bonusSymbols.Contains(plate))
            {
                if (plate != ServerPlusOne)
                {
                    _oldBonusServerSymbolsByIndex.Add(i, plate);

                    _nextGreen += showTypeInfo;
                    if (plate == ServerRed)
                        _nextYellow += showTypeInfo;
                }
                else
                    extraSpin++;
            }
        }

        if (isPlayer())
        {
            _tmproNextYellow.text = _nextYellow.ToString();
            _tmproNextGreen.text = _nextGreen.ToString();
        }

        return extraSpin;
    }

    /// <summary>
    /// Writes the result's server ids, minus one, into each normal plate's sprite and _final_plate,
    /// then lets the base apply show types.
    /// </summary>
    private void ApplyNormalPlate(cs_slots_result_data resultData)
    {
        for (int i = 0; i < resultData.source_symbol_types.Length; i++)
        {
            Plate refSlotPlate = _slot_plate[i].GetComponent<Plate>();
            IconSprite refIconModel = _slot_plate[i].GetComponent<IconSprite>();

            refIconModel.SetFrame(resultData.source_symbol_types[i] - 1);
            refSlotPlate._final_plate = resultData.source_symbol_types[i] - 1;
        }

        ProcessShowType(resultData, false);
    }

    /// <summary>
    /// Copies symbol and show-type value in one direction and gives bonus symbols their show-type
    /// material. The source plate's show type is then set to 0 so its value is not drawn twice.
    /// </summary>
    private void CopyPlate(bool toRiseUp)
    {
        for (int i = 0; i < _maxPlate; i++)
        {
            Plate from = _slot_plate[i].GetComponent<Plate>();
            Plate to = _risingTreasurePlates[i];

            if (toRiseUp)
            {
                to._final_plate = from._final_plate;
                to.ShowTypeInfo = from.ShowTypeInfo;
                to.changeFinalEndPlate();
                if (_bonusSymbols.Contains(to._final_plate + 1))
                    to.SetShowTypeMaterial(to._final_plate);

                from.SetShowTypeInt(0, true);
            }
            else
            {
                from._final_plate = to._final_plate;
                from.ShowTypeInfo = to.ShowTypeInfo;
                from.changeFinalEndPlate();
                if (_bonusSymbols.Contains(from._final_plate + 1))
                    from.SetShowTypeMaterial(from._final_plate);

                to.SetShowTypeInt(0, true);
            } 
        }
    }

    /// <summary>
    /// Decides rise-up entry before handing the result to the base spin. Calls arriving before
    /// Start are dropped.
    /// </summary>
    public override void runSlot(cs_slots_result_data incoming_slots_result_data, bool free_spin)
    {
        if (!_started)
        {
            return;
        }

        // A first spin that is already free (for example, after joining mid-feature) skips the
        // spin and switches to bonus plates behind a fast curtain.
        if (_firstSpin && free_spin && !_isRiseUp)
        {
            _firstSpin = false;
            _isRiseUp = true;

            _slots_result_data = incoming_slots_result_data;
            PlayCurtainOrCallDelegate(false, ForceSwitchToBonusPlate, AfterForceSwitchToBonusPlate);
            return;
        }
        _firstSpin = false;

        // A result that starts free spins while still in normal mode copies the current board onto
        // the bonus plates first, so held symbols and totals are ready when spinPlatePlane enters
        // rise-up.
        if (!_isRiseUp && incoming_slots_result_data.remain != 0)
        {
            CopyPlate(true);

            CollectBonusInfo(true);
            _displayFreeSpins = incoming_slots_result_data.remain;
            SetRemainFreespin(_displayFreeSpins);
        }

        if (_isRiseUp)
        {
            // On other seats, a nonzero frame marker means the previous rise-up result was not
            // settled, so it is settled here before the new result arrives.
            if (!isPlayer())
            {
                if (_runSlotFrame != 0)
                {
                    UpdateBonusInfo();
                    AfterStop();                    
                }
                _runSlotFrame = Time.frameCount;
            }
        }

        base.runSlot(incoming_slots_result_data, free_spin);

        // Bonus results force a prize layer on every wild position.
        if (incoming_slots_result_data.bonus)
            ForcePlayWildPrizeLayer(incoming_slots_result_data);
    }

    private void ForcePlayWildPrizeLayer(cs_slots_result_data resultData)
    {
        List<PrizeInfo> prizeLayerList = new List<PrizeInfo>();
        for (int i = 0; i < resultData.source_symbol_types.Length; i++)
        {
            if (resultData.source_symbol_types[i] != ServerWild)
                continue;

            // PrizeInfo is a struct, so it can be filled field by field without new.
            PrizeInfo pi;
            pi.prize_index = 0;
            pi.pos_index = i;

            prizeLayerList.Add(pi);
        }

        getCsSlotPrizeManager().setPrizeLayer(0, prizeLayerList.ToArray());
    }

    /// <summary>
    /// Entering rise-up on the player's seat shows the start banner. SwitchTheme runs 1.5 s in,
    /// while the slow curtain, whose half callback fires at 0.6 s, still covers the board, and the
    /// banner fades out and is parked 0.5 s later.
    /// </summary>
    protected override IEnumerator spinPlatePlane()
    {
        if (!_isRiseUp && _slots_result_data.remain != 0)
        {
            _isRiseUp = true;
            if (isPlayer())
            {
                PlayCurtainOrCallDelegate(_isRiseUp, SwitchToBonusPlate, AfterSwitchToBonusPlate);
                _tFreeSpinStart.localPosition = new Vector3( 162f, 0f, 0f);
                _twsaFreeSpinStart.value = 0;
                yield return new WaitForSeconds(1.5f);
                SwitchTheme(_isRiseUp);
                _twsaFreeSpinStart.PlayReverse();
                yield return new WaitForSeconds(.5f);
                _tFreeSpinStart.localPosition = FAR_AWAY;
            }
			else
			{
				SwitchTheme(_isRiseUp);
			}
        }
        
        // Rise-up spins only the bonus plates; otherwise the base reel spin runs.
        if (_isRiseUp)
            yield return StartCoroutine(SpinBonusPlates());
        else
            yield return StartCoroutine(base.spinPlatePlane());
    }

    /// <summary>
    /// Starts every bonus plate that is not held and counts them. Both counters are reset here
    /// because OnBonusPlateBounce and SlotStop compare against _spinCount.
    /// </summary>
    private IEnumerator SpinBonusPlates()
    {
        int[] bonusPlates = new int[_maxPlate];
        int spinLineCount = 3;
        int symPerLine = 5;

        _spinCount = 0;
        _preStopCount = 0;

        // The displayed count drops by one as this spin begins: remain 5 shows 4.
        _displayFreeSpins = _slots_result_data.remain - 1;
        SetRemainFreespin(_displayFreeSpins);
        for (int i = 0; i < _maxPlate; i++)
            _risingTreasurePlates[i].Reset();

        // 確認是否要使用快轉模式
        bool fastSpin = _slots_result_data.fastspin;

        // 將server的結果數值轉換成client放移動板塊的iSlotPlane上
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
        {
            int plateIndex = _slots_result_data.source_symbol_types[i] - 1;
            bonusPlates[i] = plateIndex;
        }

        // The nested loops walk the plates 0 to 14 in order, three lines of five.
        for (int i = 0; i < spinLineCount; i++)
        {
            for (int j = i * symPerLine; j < symPerLine + i * symPerLine; j++)
            {
                // Every plate, held or not, gets its final frame, but only plates that are not
                // held spin and count toward _spinCount.
                _risingTreasurePlates[j]._final_plate = bonusPlates[j];
                if (!_oldBonusServerSymbolsByIndex.ContainsKey(j))
                {
                    _risingTreasurePlates[j].Spin(true, false);
                    _spinCount++;
                }
            }
        }
        yield break;
    }

    private IEnumerator SpinNormalPlates()
    {
        // 確認是否要使用快轉模式
        bool fastSpin = _slots_result_data.fastspin;

        for (int i = 0; i < _width; i++)
        {
            for (int j = i * _height; j < _height + i * _height; j++)
            {
                Plate plate = _slot_plate[_plate_id[j]].GetComponentInChildren<Plate>();

                // XML table設定這個bonus要換盤面貼圖
                if (_isChangeShowSlot && _vipMode == 2)
                {
                    cs_changeshow_data_xml data = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
                    if (data != null)
                    {
                        // 判斷轉動的盤面是否在第一排開始改為true，並且得到圖形。
                        if (i == data.getSpSymbolRow)
                        {
                            plate.Spin(fastSpin, true);
                        }
                        else
                        {
                            plate.Spin(fastSpin, false);
                        }
                    }
                    else
                    {
                        plate.Spin(fastSpin, false);
                    }
                }
                else
                {
                    plate.Spin(fastSpin, false);
                }
            }

            yield return new WaitForSeconds(0.15f);
        }
    }

    /// <summary>
    /// On the player's seat, once a whole column has landed, plays each plate's reel-stop sound for
    /// that column. -1 marks a bounce with no plate.
    /// </summary>
    protected override void OnPlateBounce(int plateIndex)
    {
        if (plateIndex == -1)
            return;

        int columnIndex;
        if (isPlayer() && ColumnCompleted(plateIndex, ref _preStopFlag, out columnIndex) && _earlyStopSoundEffect)
        {
            for (int i = 0; i < _affectiveHeight; i++)
            {
                Plate sp = _slot_plate[columnIndex * _affectiveHeight + i].GetComponent<Plate>();
                playSound_reelStop(sp._final_plate);
            }
        }
    }

    /// <summary>
    /// Called by each bonus plate as it bounces; the last expected bounce reads the new bonus
    /// symbols and plays the landing sound.
    /// </summary>
    public void OnBonusPlateBounce(int index)
    {
        _preStopCount ++;
        if (_preStopCount == _spinCount)
            UpdateBonusInfo();
    }

    private void UpdateBonusInfo()
    {
        _newBonusSymbolsByIndex = new Dictionary<int, int>();
        // Reads at most 15 result symbols even if the result carries more.
        int loopLen = _slots_result_data.source_symbol_types.Length >= _maxPlate ? _maxPlate : _slots_result_data.source_symbol_types.Length;

        int soundColor = 0;
        for (int i = 0; i < loopLen; i++)
        {
            int newcomingSym = _slots_result_data.source_symbol_types[i];
            if (_oldBonusServerSymbolsByIndex.ContainsKey(i))
                continue;

            if (!_bonusSymbols.Contains(newcomingSym))
                continue;
            
            // Red is never recorded as new; only yellow, green and plus-one on plates that were
            // not held.
            if (newcomingSym == ServerYellow || newcomingSym == ServerGreen || newcomingSym == ServerPlusOne)
            {
                _newBonusSymbolsByIndex[i] = newcomingSym;

                // The landing sound follows the highest colour id among new yellow and green
                // symbols; plus-one is excluded.
                if (soundColor < newcomingSym && newcomingSym != ServerPlusOne)
                    soundColor = newcomingSym;
            }
        }

        if (isPlayer())
        {
            if (soundColor > 0)
            {
                // Yellow (17) maps to bonus_27 and green (18) to bonus_28; with no new colour the
                // plain stop sound plays.
                int soundIndex = soundColor - ServerYellow + 27;

                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + soundIndex, false);
            }
            else
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop", false);
        }
    }

    /// <summary>
    /// In rise-up, each stopping bonus plate is counted, and the last expected one runs AfterStop
    /// and resets the counter; in normal mode the base handles the stop.
    /// </summary>
    public override void SlotStop(int plateIndex)
    {
        if (_isRiseUp)
        {
            _stop_conut++;
            if (_stop_conut == _spinCount)
            {
                AfterStop();
                _stop_conut = 0;
            }
        }
        else
        {
            base.SlotStop(plateIndex);
        }
    }

    public void SlotStopBonus()
    {
    }

    private void AfterStop()
    {
        StartCoroutine(MainAnimation(_newBonusSymbolsByIndex));
    }

    /// <summary>
    /// Player seat: plays the collect sequence, then sends actions 5 and 9. Other seats: only
    /// update the held set and plates.
    /// </summary>
    private IEnumerator MainAnimation(Dictionary<int, int> newBonusSymbolsByIndex)
    {
        if (isPlayer())
        {
            float pauseBetweenColors = .3f;
            // A short lead-in is added only when something new landed.
            if (newBonusSymbolsByIndex.Count > 0)
            {
                yield return new WaitForSeconds(.5f);
            }

            cs_main.getInstance.getCsAudioM.setCurrentBGMusicVolume(0.8f);

            SortedDictionary<int, int> orderedYellow = new SortedDictionary<int, int>();
            // Yellows are processed first and added to the held set, so the green pass below can
            // collect from yellows that landed this spin.
            foreach (var newcoming in newBonusSymbolsByIndex)
            {
                if (newcoming.Value == ServerYellow)
                {
                    _soundPitch = 1;
                    yield return StartCoroutine(TargetSymbolAnimation(newcoming.Key, newcoming.Value, ServerRed, 0));
                    // The yellow is recorded as held only after it has collected, so it does not
                    // collect from itself.
                    _oldBonusServerSymbolsByIndex.Add(newcoming.Key, newcoming.Value);
                    _nextGreen += _nextYellow;
                    _tmproNextGreen.text = _nextGreen.ToString();
                }
            }

            foreach (var newcoming in newBonusSymbolsByIndex)
            {
                if (newcoming.Value == ServerGreen)
                {
                    _soundPitch = 1;
                    // A new green collects three times: from reds, then yellows (0.4 s extra per
                    // shot), then greens (0.6 s). Each green is added to the held set afterwards,
                    // so a later green in the same spin collects from it.
                    yield return StartCoroutine(TargetSymbolAnimation(newcoming.Key, newcoming.Value, ServerRed, 0));
                    yield return new WaitForSeconds(pauseBetweenColors);

                    _soundPitch = 1;
                    yield return StartCoroutine(TargetSymbolAnimation(newcoming.Key, newcoming.Value, ServerYellow, .4f));
                    yield return new WaitForSeconds(pauseBetweenColors);

                    yield return StartCoroutine(TargetSymbolAnimation(newcoming.Key, newcoming.Value, ServerGreen, .6f));

                    _oldBonusServerSymbolsByIndex.Add(newcoming.Key, newcoming.Value);
                    _nextGreen += _nextGreen;
                    _tmproNextGreen.text = _nextGreen.ToString();
                }
            }

            // The first plus-one silences the music and plays its sound; a later one more than 2 s
            // after that restores the music.
            bool plusOnePlayed = false;
            float time = Time.time;
            foreach (var newcoming in newBonusSymbolsByIndex)
            {
                if (newcoming.Value == ServerPlusOne)
                {
                    if (!plusOnePlayed)
                    {
                        time = Time.time;
                        plusOnePlayed = true;
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 29, false);
                    }
                    else if (Time.time - time > 2)
                    {
                        cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
                    }

                    // The extra-spin effect renderer is switched off and a frame passes before the
                    // scale tween and effect animation restart.
                    _extraSpinRenderer.enabled = false;
                    yield return new WaitForEndOfFrame();

                    _twsExtraSpin.ResetToBeginning();
                    _twsExtraSpin.PlayForward();
                    _extraSpinEffect.Play(_hashExtraSpin);
                    TweenScale em = _risingTreasurePlates[newcoming.Key].transform.Find("s01").GetComponent<TweenScale>();
                    em.duration = 0.2f;
                    em.ResetToBeginning();
                    em.PlayForward();
                    // Each plus-one adds one to the displayed free spins.
                    _displayFreeSpins++;
                    _tmproFreeSpin.text = string.Format("{0} {1}", _displayFreeSpins, Localization.Get("1113", true));
                    yield return new WaitForSeconds(0.5f);
                }
            }

            cs_main.getInstance.getCsAudioM.setCurrentBGMusicVolume(1);
            yield return new WaitForSeconds(pauseBetweenColors);
            cs_net_sender_slots.getInstance.sendAction(5, 0, 0);
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            
        }
        else
        {
            // Other seats only add new yellows and greens to the held set; a key already present
            // is logged instead of added.
            foreach (var newcoming in newBonusSymbolsByIndex)
            {
                if (newcoming.Value == ServerYellow || newcoming.Value == ServerGreen)
                {
                    if (!_oldBonusServerSymbolsByIndex.ContainsKey(newcoming.Key))
                    {
                        _oldBonusServerSymbolsByIndex.Add(newcoming.Key, newcoming.Value);
                    }
                    else
                    {
                        Debug.LogError(string.Format("other player {0} duplicate key {1} value {2}", seatID, newcoming.Key, newcoming.Value));
                    }
                }
            }

            // Refreshes show types from the result, copies the board onto the bonus plates, and
            // clears the frame marker that runSlot checks.
            ProcessShowType(_slots_result_data, false);
            CopyPlate(true);
            _runSlotFrame = 0;
        }
    }

    /// <summary>
    /// Flies each held fromSymbol plate's value into the target, one shot at a time. Each shot
    /// waits fromDuration + flyDuration + toDuration + pausePerShot, for example 0 + 0.2 + 0.29 +
    /// 0.4 = 0.89 s when collecting from yellows.
    /// </summary>
    private IEnumerator TargetSymbolAnimation(int targetIndex, int targetSymbol, int fromSymbol, float pausePerShot)
    {
        float fromDuration = 0;
        float flyDuration = 0.2f;
        float toDuration = 0.29f;

        // Red sources use the held set in its own order; yellow and green sources get their own
        // ordered copies below.
        IDictionary<int, int> dic = _oldBonusServerSymbolsByIndex;
        // Snapshot of the current held set; each source is struck from it once its value has been
        // added (see _collectProgress).
        _collectProgress = new Dictionary<int, int>(_oldBonusServerSymbolsByIndex);
        if (fromSymbol == ServerYellow)
        {
            dic = new SortedDictionary<int, int>();
            foreach (var p in _oldBonusServerSymbolsByIndex)
            {
                if (p.Value != fromSymbol)
                    continue;

                dic.Add(p.Key, p.Value);
            }
        }
        else if (fromSymbol == ServerGreen)
        {
            // Green sources are ordered by rising value through repeated minimum search; held
            // greens of 2, 7 and 4 fly in the order 2, 4, 7. Equal values keep the first one
            // found, and the loop ends once no green is left.
            dic = new Dictionary<int, int>();
            int len = _maxPlate;
            while (len > 0)
            {
                len--;
                int min = int.MaxValue;
                int findTarget = -1;
                foreach (var p in _oldBonusServerSymbolsByIndex)
                {
                    if (p.Value != ServerGreen)
                        continue;

                    if (_risingTreasurePlates[p.Key].ShowTypeInfo < min
                        && !dic.ContainsKey(p.Key))
                    {
                        min = _risingTreasurePlates[p.Key].ShowTypeInfo;
                        findTarget = p.Key;
                    }
                }

                if (findTarget != -1)
                    dic.Add(findTarget, ServerGreen);
                else
                    break;
            }
        }

        // The target's show-type material is refreshed before the values start arriving.
        _risingTreasurePlates[targetIndex].UpdateShowTypeMaterial();
        // OnBridge reads this to choose the sound bank for the shots.
        _soundColor = fromSymbol;
        foreach (var pair in dic)
        {
            if (pair.Value != fromSymbol)
                continue;

            TweenScale ts = _risingTreasurePlates[pair.Key].transform.Find("s01").GetComponent<TweenScale>();
            ts.duration = 0.2f;
            ts.ResetToBeginning();
            ts.PlayForward();

            // OnBridge reads this list when the effect's animation event fires, and it ignores
            // events whose seat differs.
            _effectNotifier.args = new ArrayList { seatID, 2, pair.Key, targetIndex };
            _objEffectRiseUp.transform.localPosition = Vector3.zero;

            // From and the fly anchor start at the source plate, To sits on the target, and the
            // anchor is then tweened to the target.
            _tFrom.localPosition = _slot_plate[pair.Key].transform.localPosition;
            _tFlyAnchor.localPosition = _slot_plate[pair.Key].transform.localPosition;
            _tTo.localPosition = _slot_plate[targetIndex].transform.localPosition;

            SetFlySpriteDirection(pair.Key, targetIndex);
            AnimationFrom(targetSymbol);
            HOTween.To(_tFlyAnchor, toDuration, new TweenParms().Prop("localPosition", _slot_plate[targetIndex].transform.localPosition));

            yield return new WaitForSeconds(fromDuration + flyDuration + toDuration + pausePerShot);

            if (_collectProgress.ContainsKey(pair.Key))
            {
                _collectProgress.Remove(pair.Key);
                _risingTreasurePlates[targetIndex].AccumulateShowTypeText(_risingTreasurePlates[pair.Key].ShowTypeInfo);
            }
        }

        // Parks the effect again once every shot has finished.
        _objEffectRiseUp.transform.localPosition = FAR_AWAY;
    }

    /// <summary>
    /// Both branches start the red layer's From state; the fly state is the yellow one for yellow
    /// targets and the green one otherwise.
    /// </summary>
    private void AnimationFrom(int targetSymbol)
    {
        if (targetSymbol == ServerYellow)
        {
            _effectRiseUp.Play(_hashRed);
            _effectRiseUp.Play(_hashFlyYellow);
        }
        else
        {
            _effectRiseUp.Play(_hashRed);
            _effectRiseUp.Play(_haslFlyGreen);
        }
    }

    /// <summary>
    /// Rotates the fly sprite along the line from the source to the target, plus 180 degrees. A
    /// target directly to the right gives 180 and one directly above gives 270.
    /// </summary>
    private void SetFlySpriteDirection(int fromIndex, int toIndex)
    {
        Vector3 from = _slot_plate[fromIndex].transform.localPosition;
        Vector3 to = _slot_plate[toIndex].transform.localPosition;

        float angle = (Mathf.Atan2(to.y - from.y, to.x - from.x) * 180.0f / Mathf.PI) + 180.0f;
        _objEffectRiseUp.transform.Find("FlyAnchor").localEulerAngles = new Vector3(0, 0, angle);
        _objEffectRiseUp.transform.Find("FlyAnchor/Fly").GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// The player's seat runs the timed win close-out, and FINISH_STATISTIC_PRIZE later swaps the
    /// plates back. Other seats swap back and clear held symbols at once. Rise-up mode ends here in
    /// both cases.
    /// </summary>
    public override void closeEffect()
    {
        if (isPlayer())
        {
            StartCoroutine(SelfCloseEffect());
        }
        else
        {
            if (_isRiseUp)
                SwitchBackToNormalPlate();

            if (_oldBonusServerSymbolsByIndex.Count > 0)
            {
                _oldBonusServerSymbolsByIndex.Clear();
            }
        }

        _isRiseUp = false;
    }

    private IEnumerator SelfCloseEffect()
    {
        // Polls every 0.3 s until the message manager reports its rolling-end message type.
        while (cs_main.getInstance.getCsMM.GetMsgType() != cs_message_manager.MSG_TYPE_ROLINGEND)
        {
            yield return new WaitForSeconds(.3f);
        }

        AlterMessageSubject.Instance.SubjectNotify(AlterMessageSubject.SHOW_LINE_EACH_OVER, new ArrayList { false });
        yield return new WaitForSeconds(0.5f);
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.OTHER_RESULT_ADD_STATISTIC_CENTER, new ArrayList { cs_player_self_data.getInstance.SeatID, _slots_result_data.win_line_value });

        ArrayList args = new ArrayList();
        if (_slots_result_data.special_event == 2)
            args.Add("gold");
        else
            args.Add("copper");

        AlterMessageSubject.Instance.SubjectNotify(AlterMessageSubject.TOP_CENTER_WIN_TEXT_DISPLAY_INIT, args);

        AlterMessageSubject.Instance.SubjectNotify(AlterMessageSubject.SHOW_TYPE_PREPARE, new ArrayList { false });
        yield return new WaitForSeconds(1f);

        // special_event 2 uses the gold display, big-win sound variant 1 and an 8.5 s hold;
        // anything else uses copper, variant 0 and 5 s.
        if (_slots_result_data.special_event == 2)
        {
            playSound_winBigWin(1);
            yield return new WaitForSeconds(8.5f);
            AlterMessageSubject.Instance.SubjectNotify(AlterMessageSubject.SHOW_LINE_EACH_OVER, new ArrayList { true });
        }
        else
        {
            playSound_winBigWin(0);
            yield return new WaitForSeconds(5f);
            AlterMessageSubject.Instance.SubjectNotify(AlterMessageSubject.SHOW_LINE_EACH_OVER, new ArrayList { true });
        }
    }

    /// <summary>
    /// Writes the count followed by the localized "1113" text into the middle panel; other seats
    /// have no panel.
    /// </summary>
    private void SetRemainFreespin(int remain)
    {
        if (!isPlayer())
            return;

        _tmproFreeSpin.text = string.Format("{0} {1}", remain, Localization.Get("1113", true));
    }
}
