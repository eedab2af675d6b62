using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using TMPro;
using Spine.Unity;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Path;

public class cs_slot_manager_luckybuddha : cs_slot_manager
{
    /// <summary>
    /// Created in PostAwake and attached to both GameStateObs and AnimatorObs; OnDestroy detaches
    /// it from the same two subjects, so the two lists must be kept in step if a subject is added
    /// or removed.
    /// </summary>
    private ObserverImpl _observer = null;
    /// <summary>
    /// True from construction until the first runSlot finishes, and set back to true by
    /// doOtherPlayerLeave. While true, SwitchCollection clears gold-ball numbers and reseeds
    /// strips, and runSlot runs its full first-spin rebuild for layout modes 1 and 3.
    /// </summary>
    private bool _firstSpin = true;
    private int _runSlotFrame = 0;
    private bool _isRiseUp = false;
    /// <summary>
    /// Set by runSlot on a paid spin when symbol frame 1 appears at least twice among all but the
    /// last three result cells. SpinNormalPlates then holds later columns back with extra cycles,
    /// and SlotStop counts stops to move the ready-hand effect and remove those cycles; it is
    /// cleared after the twentieth stop.
    /// </summary>
    private bool _isReadyHand = false;

    /// <summary>
    /// Serves both as the number of grid cells that own bonus strips (indices 0 to 14) and as the
    /// zero-based frame of the gold-ball symbol; "== _maxPlate" checks mostly compare a frame,
    /// while "&lt; _maxPlate" checks compare a plate index.
    /// </summary>
    private const int _maxPlate = 15; // 關鍵數字

    /// <summary>
    /// playSound formats the numeric value into "bonus_{n}", so each member names one effect clip;
    /// Ready_Hand (14) plays "bonus_14". Renumbering a member changes which clip plays.
    /// </summary>
    private enum SoundType
    {
        Wild_Win_Line           = 1,
        In_Free_Spin            = 2,
        In_Collection_Spin      = 3,
        Collection_Spin         = 4,
        Collection_C1_Add       = 5,
        Collection_End          = 6,
        Collection_Dragon_Fly   = 7,
        Collection_Dragon_Fly_Board = 8,
        C1_Level_1              = 9,
        C1_Level_2              = 10,
        C1_Level_3              = 11,
        C1_Level_4              = 12,
        C1_Level_5              = 13,
        Ready_Hand              = 14,
    }

    /// <summary>
    /// Both delegate types take and return nothing; PlayCurtainOrCallDelegate stores one of each,
    /// and TweenCurtain's sequence fires the half delegate after 0.1 seconds and the end delegate
    /// when its pause runs out.
    /// </summary>
    private delegate void CurtainEndDelegate();
    private delegate void CurtainHalfDelegate();

    // power_2s
    private GameObject[] _slot_plate_bonus;
    /// <summary>
    /// One strip per grid cell 0 to 14, found under each cell's "RiseUp" child in initPlate. Strips
    /// run the collection respins and report back through SlotStep, SlotLastStep and SlotStop,
    /// passing their ID, which equals the grid index.
    /// </summary>
    protected RisingTreasureBonusPlate[] _risingTreasurePlates;
    /// <summary>
    /// Each cell's "stencil" sprite; it is enabled while the cell takes part in a collection respin
    /// and disabled when plates return to normal, so it follows whether the cell is absent from
    /// _oldBonusServerSymbolsByIndex.
    /// </summary>
    protected SpriteRenderer[] _spriteRenderers;
    /// <summary>
    /// Number of strips started by SpinBonusPlates or SpinBonus2Plates for the current spin; held
    /// cells are skipped, so with nine held cells it becomes 6, and SlotStop calls afterStop once
    /// _preStopCount equals it.
    /// </summary>
    private int _spinCount = 0;
    
    /// <summary>
    /// Public so HOTween can tween them by property name. Each sits between 0 and 1: OnBridge
    /// tweens it to 0 when the bet reaches that jackpot's limit and to 1 below it, and
    /// UpdateJPBackground copies the current value into the "_TintLevel" float of that jackpot's
    /// background and title.
    /// </summary>
    public float GrandTiltLevel;
    public float MajorTiltLevel;
    /// <summary>
    /// Only a 1-second tween target; what matters is the tween's completion, which calls
    /// enableJPLockBord to close the unlock board.
    /// </summary>
    public float timeTiltLevel;
    /// <summary>
    /// Filled in InitMaterial with the property id of "_TintLevel", one entry per cell and indexed
    /// like _risingTreasurePlates. SlotStep sets that float to 1 on strip symbols that are ordinary
    /// symbols and to 0 on gold-balls.
    /// </summary>
    public int[] _bonusTintLavelID;
    /// <summary>
    /// Position used to park RiseUpInfo and RiseUpStart out of view instead of deactivating them.
    /// </summary>
    private Vector3 FAR_AWAY = new Vector3(5000f, 5000f, 0f);
    private Vector3 CURTAIN_DEFAULT = new Vector3(0f, 700f, 0f);
    /// <summary>
    /// Instance material taken from plate 0 in InitMaterial and assigned as sharedMaterial to every
    /// plate, so one change to it reaches all plates of this seat.
    /// </summary>
    private Material _normalPlateMaterial = null;
    /// <summary>
    /// Templates from the bundle's MaterialList, loaded in LoadPatchData (index 0 stencil, index 1
    /// bonus); InitMaterial clones them per cell, so LoadPatchData has to run before initPlate.
    /// </summary>
    private Material _stencilBundleMaterial = null;
    private Material _bonusBundleMaterial = null;
    private Material[] _bonusRuntimeMaterial = null;
    private TweenSharedAlpha _plateTweenSharedAlpha = null;
    private TweenSharedAlpha[] _bonusTweenSharedAlpha = null;
    private Transform _tTransition = null;
    private Transform _tFreeSpinStart = null;
    private TweenSharedAlpha _twsaFreeSpinStart = null;
    private CurtainHalfDelegate _curtainHalfDelegate = null;
    private CurtainEndDelegate _curtainEndDelegate = null;

    /// <summary>
    /// Root of the four jackpot displays, children "00" to "03". BindJackpotInfo reads them in that
    /// order, so index 0 of each list below is the grand display, 1 the major, and 2 and 3 the
    /// displays derived from the bet.
    /// </summary>
    private Transform _tJackpotRoot = null;
    /// <summary>
    /// Scrolling numbers per display: OnBridge scrolls 0 and 1 to pool × rate / 10000 and
    /// initialises 2 and 3 to five and twenty-five times the maximum bet.
    /// </summary>
    private List<cs_scroll_value> _jpNumbers = new List<cs_scroll_value>();
    private List<Material> _jpBackgrounds = new List<Material>();
    private List<Material> _jpTitles = new List<Material>();
    /// <summary>
    /// Holds only two entries, the grand unlock effect at 0 and the major at 1; both start inactive
    /// and are switched on when a bet change unlocks that jackpot.
    /// </summary>
    private List<Animation> _jpActiveEffects = new List<Animation>();
    private List<TextMeshPro> _jpNumbersColor = new List<TextMeshPro>();
    /// <summary>
    /// Property id of "_TintLevel" for the jackpot materials; assigned only for the local player in
    /// BindJackpotInfo.
    /// </summary>
    private int _tintLavelID = 0;

    /// <summary>
    /// Strip stops seen in the current collection spin; reset when strips start and compared to
    /// _spinCount in SlotStop.
    /// </summary>
    private int _preStopCount = 0;
    private Animator _extraSpinEffect = null;
    private SpriteRenderer _extraSpinRenderer = null;
    /// <summary>
    /// RiseUpInfo panel; BindRiseUpInfo binds its text fields and effects from it and parks it at
    /// FAR_AWAY.
    /// </summary>
    private Transform _riseUpInfo = null;
    private TextMeshPro _tmproFreeSpin = null;
    private TextMeshPro _tmproNextYellow = null;
    private TextMeshPro _tmproNextGreen = null;
    private TweenScale _twsExtraSpin = null;

    /// <summary>
    /// RiseUpGrid overlay for the local player; SwitchTheme(true) shows it, and runSlot hides it
    /// for collection and normal layouts.
    /// </summary>
    private GameObject _objRows = null;
    /// <summary>
    /// For other seats initPlate instantiates _bundleFreeSpinEffect here and toggles it wherever
    /// the local player would toggle _objRows.
    /// </summary>
    public GameObject _objEffectRiseUp = null;
    private Transform _tFlyAnchor = null;
    private Animator _effectRiseUp = null;
    private cs_animator_notifier _effectNotifier = null;
    private Transform _tFrom = null;
    private Renderer _effectFly = null;
    private Transform _tTo = null;

    private Transform _riseCollect = null;
    /// <summary>
    /// Ready-hand effect root and its three particle children; SlotStop and initSlotState switch
    /// the four on and off together, and SlotStop moves the root along x to follow the column that
    /// has just stopped.
    /// </summary>
    private GameObject _objReadyHandEffect = null;
    private GameObject _objReadyHandParticle1 = null;
    private GameObject _objReadyHandParticle2 = null;
    private GameObject _objReadyHandParticle3 = null;

    // power2s
    private cs_luckybuddha_wheel_data wheel_data;
    /// <summary>
    /// Source of random gold-ball show types for symbols that pass while cycling: randomOddsType(1)
    /// on normal plates and collection strips, randomOddsType(2) on the free-spin layout.
    /// </summary>
    private cs_luckybuddha_icon_odds_data icon_odds_data;

    /// <summary>
    /// Ready-hand groups built by SpinNormalPlates: _threePlates holds column 2, _fourPlates column
    /// 3 and _finalPlates column 4 when they are held back. Each group starts with extra cycles,
    /// and SlotStop takes those cycles off again as earlier columns finish.
    /// </summary>
    private List<Plate> _twoPlates = new List<Plate>();
    private List<Plate> _threePlates = new List<Plate>();
    private List<Plate> _fourPlates = new List<Plate>();
    private List<Plate> _finalPlates = new List<Plate>();
    /// <summary>
    /// Stops counted on a ready-hand spin. SlotStop acts at multiples of four, matching four plates
    /// per column (three cells plus one of ids 15 to 19), so 4, 8, 12 and 16 mark the ends of
    /// columns 0 to 3 and 20 the end of the spin.
    /// </summary>
    private int _stopConutForReadyHand = 0;
    /// <summary>
    /// One-based column of the cell where the second frame-1 symbol was found, or -1 when there is
    /// none. For hits at cells 1 and 4 the second is at i = 4, 4 / 3 = 1, so the value is 2.
    /// </summary>
    private int _readyHandStartPlateIndex = -1;

    /// <summary>
    /// Stops counted on a paid spin; at counts 2, 6, 10, 14 and 18 SlotStop checks
    /// normal_gold_sound for columns 0 to 4 and raises spin_level for each column holding a
    /// gold-ball.
    /// </summary>
    private int spin_level_count = 0;
    /// <summary>
    /// Extra normal and fast cycles given to ready-hand groups in SpinNormalPlates; SlotStop
    /// subtracts the same start_count values and sets the fast cycle back to 2, so both places must
    /// read these fields.
    /// </summary>
    private int start_count2 = 0;
    private int start_fast_count2 = 0;
    private int start_count3 = 0;
    private int start_fast_count3 = 0;
    private int start_count4 = 0;
    private int start_fast_count4 = 0;
    private int start_count5 = 0;
    private int start_fast_count5 = 0;

    /// <summary>
    /// Grid index of each held gold-ball cell; every add stores _maxPlate as the value. Held cells
    /// are skipped by collection respins, stay opaque in SwitchCollection and fly dragons at
    /// collection end, and six or more entries turn a scatter into the gold animation in afterStop.
    /// </summary>
    private Dictionary<int, int> _oldBonusServerSymbolsByIndex = new Dictionary<int, int>();//舊的Bonus圖示
    private Dictionary<int, int> _newBonusSymbolsByIndex = null;//新的Bonus圖示
    private Dictionary<int, int> _collectProgress = new Dictionary<int, int>();
    /// <summary>
    /// Frames counted as collectable bonus symbols; it holds only _maxPlate, so Contains(x) means x
    /// == 15.
    /// </summary>
    private List<int> _bonusSymbols = new List<int> { _maxPlate };
    /// <summary>
    /// CollectAniTarget node. Every flying piece's HOPathDemoBrain targets it, and its being active
    /// signals that a collection-end display is still on screen and must be closed before anything
    /// new starts.
    /// </summary>
    private GameObject _collectAniTargetBg = null;
    /// <summary>
    /// Per grid cell, three multiplier displays from children s00, s01 and s02. Index 1 carries the
    /// final result set by SlotLastStep and checkSmallGoldBallData; indices 0 and 2 only show
    /// values while the strip turns.
    /// </summary>
    private Dictionary<int, GoldBallNum[]> _goldballOfPlate = new Dictionary<int, GoldBallNum[]>();

    /// <summary>
    /// Bet id to jackpot rate for the grand pool (priceID 1) and the major pool (priceID 2), filled
    /// in initPlate from the JP win-rate table and read by getJPRate.
    /// </summary>
    private Dictionary<int, int> win_rate_grand = new Dictionary<int, int>();
    private Dictionary<int, int> win_rate_major = new Dictionary<int, int>();
    /// <summary>
    /// Bet id of the first entry with a positive rate in enumeration order; bets at or above it
    /// unlock that jackpot in OnBridge. Stays 0 on other seats, where the tables are empty.
    /// </summary>
    private int limit_bet_grand;
    private int limit_bet_major;

    /// <summary>
    /// Raw pool values last received; the displayed amounts are derived from them with the rate for
    /// _now_bet.
    /// </summary>
    private double _nowJP_grand;
    private double _nowJP_major;
    /// <summary>
    /// Last bet score from onSlot_doSetBetScore and the key for getJPRate; before any bet it is 0,
    /// which, unless 0 is a bet id with a positive rate, makes getJPRate fall back to the first
    /// positive rate.
    /// </summary>
    private int _now_bet = 0;

    /// <summary>
    /// Values from the last onSlot_collectionSpinEnd: spin count, total income and the board kind
    /// (1, 2 or 3) that picks the end sequence.
    /// </summary>
    private int spin_times = 0;
    private double income = 0;
    private int borad = 0;
    /// <summary>
    /// Copied from the result in afterStop when the result carries them; read by playGrandCoin,
    /// playMajorCoin and showGrandOrMajor, and set to null by the coin coroutines once used.
    /// </summary>
    private int[] JpPoolID = null;  // 中獎的池子ID 
    private double[] JpWin = null;  // 中獎的金額
    private bool _started = false;
    /// <summary>
    /// Latest pool array from onSvr_doMachineJpWinRate, kept so a later bet change can redraw the
    /// grand and major values with the new rate.
    /// </summary>
    private double[] m_shopJP = null;


    // power3
    private cs_luckybuddha_wheel_data.wheel wheel_type_list_one;
    /// <summary>
    /// Reel tables by type: one feeds onChangePlate on normal spins, three feeds the free-spin
    /// layout, two feeds collection strips through _plateReelData, and four feeds mode-3 strips
    /// through _plateReelData2.
    /// </summary>
    private cs_luckybuddha_wheel_data.wheel wheel_type_list_two;
    private cs_luckybuddha_wheel_data.wheel wheel_type_list_three;
    private cs_luckybuddha_wheel_data.wheel wheel_type_list_four;
    /// <summary>
    /// Set to 1 by SpinNormalPlates and to 3 by SpinFreeSpinPlates; onChangePlate and
    /// onCompletedPlate branch on it, and their branches for 2 do nothing.
    /// </summary>
    private int wheel_type = 1;                 //1.一般冰盤 2.一般領獎 3.Free冰盤
    /// <summary>
    /// Read positions in the five normal reel tables, one per column. Each wraps to 0 once it
    /// reaches its table's length and keeps its place between spins, so successive spins continue
    /// through the table instead of restarting it.
    /// </summary>
    private int wheel_type1_1_index = 0;
    private int wheel_type1_2_index = 0;
    private int wheel_type1_3_index = 0;
    private int wheel_type1_4_index = 0;
    private int wheel_type1_5_index = 0;
    /// <summary>
    /// Read positions for the free-spin layout: column 0, the big plates, and column 4.
    /// </summary>
    private int wheel_type2_1_index = 0;
    private int wheel_type2_2_index = 0;
    private int wheel_type2_3_index = 0;
    /// <summary>
    /// Passed to randomOddsType in onChangePlate; set to 1 on normal spins and 2 on the free-spin
    /// layout just before each draw.
    /// </summary>
    private int collect_type = 1;               //1.一般機率 2.bonus機率
    /// <summary>
    /// SpeciallTime of the result on free spins; 1 marks the first spin of a sequence and triggers
    /// the delayed setup in spinPlatePlane and the board in checkSpecialEvent. closeFreeSpinEffect
    /// sets it to 0 and CollectionSpin2End back to 1.
    /// </summary>
    private int free_spin_count = 0;
    /// <summary>
    /// Copy of the previous result's LayoutMode, updated near the end of runSlot; when an incoming
    /// mode differs, runSlot resets the combo counters and switches music before updating it.
    /// </summary>
    private int scatter_mode = 0;               //0.一般 1.bonus 2.free 3.瑞獸曳尊
    /// <summary>
    /// Number of big plates, 2, set with the arrays below in InitBigPlate.
    /// </summary>
    private int MAX_PLATE_BIG;
    /// <summary>
    /// Ids {7, 8} given to the big plates; callbacks recognise a big plate by plate_id 7 or 8 and
    /// map it to index plate_id − 7.
    /// </summary>
    private int[] _plate_big_id;
    private GameObject[] _slot_plate_big;
    private GameObject go_plate_big;
    /// <summary>
    /// Set by runSlot when a paid spin starts while big plate 1 is still showing; SpinNormalPlates
    /// then starts every column without the 0.15-second stagger and clears it.
    /// </summary>
    private bool isTurnNormalTranform = false;
    /// <summary>
    /// Prize animation prototypes from the "prize_object" layer, keyed 0 to 14 and built on the
    /// first runSlot; keys 3 and 8 reuse "prize0". doBeforeEntering and createBigPlatePrize clone
    /// them for the big plate.
    /// </summary>
    private Dictionary<int, GameObject> _prize_buffer_big = new Dictionary<int, GameObject>();
    /// <summary>
    /// Server symbol id to zero-based plate frame. deCodePlateID stores frame + 1 and every reader
    /// subtracts 1, so id 27 becomes 16 in the result and frame 15, the gold-ball, on the plate.
    /// </summary>
    private Dictionary<int, int> SYMBOL_TO_PLATE = new Dictionary<int, int>
        {
            { 27, _maxPlate },
            //第一組
            { 6,  8 },
            { 1,  3 },
            { 8,  10 },
            //第二組
            { 4,  6 },
            { 3,  5 },
            { 7,  9 },
            { 9,  11 },
            //第三組
            { 20, 1 },
            { 2,  4 },
            { 10, 12 },
            //第四組
            { 16, 0 },
        };
    /// <summary>
    /// Big plate frame to key in _prize_buffer_big; frames 15 to 18 all map to 1, as does frame 1.
    /// A frame without a key, such as 2 or 7, makes the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, int> SYMBOL_TO_BIGPLATE_ANI = new Dictionary<int, int>
        {
            { 0,  0},
            { 1,  1},
            { 3,  4},
            { 4,  5},
            { 5,  6},
            { 6,  7},
            { 8,  9},
            { 9,  10},
            { 10, 11},
            { 11, 12},
            { 12, 13},
            { 15, 1},
            { 16, 1},
            { 17, 1},
            { 18, 1},
        };

    // power3s lv.1
    private cs_luckybuddha_goldball[] _normal_goldball_number;
    /// <summary>
    /// Two background sets; showFreeSpinBackGround shows the first for layouts 0 and 2 and the
    /// second for 1 and 3, with their left and right sprites held in the arrays below.
    /// </summary>
    private GameObject _free_spin1 = null;
    private GameObject _free_spin2 = null;
    private SpriteRenderer[] _sp_free_spin1 = new SpriteRenderer[2];
    private SpriteRenderer[] _sp_free_spin2 = new SpriteRenderer[2];
    private bool _isAddFreeSpinCount = false;

    /// <summary>
    /// Set by checkWildWinLine when a win line holds frame 0; playFullPrizeAnimation plays
    /// Wild_Win_Line when it reaches that line index and then clears both.
    /// </summary>
    private bool isWildSound = false;
    private int isWildSoundIndex = 0;




    // power3s lv.2
    private int c1_combo = 0;
    /// <summary>
    /// Gold-balls landed during the current collection spin on the local player's seat; picks the
    /// C1_Level sound, with 5 and higher all playing level 5. Reset on every free spin and on
    /// layout changes.
    /// </summary>
    private int c1_level = 0;
    /// <summary>
    /// Columns with a gold-ball that have stopped on a paid spin, driving playC1SpinLevelSound;
    /// reset by runSlot on layout 0.
    /// </summary>
    private int spin_level = 0;

    /// <summary>
    /// Big plate origin and spacing. InitBigPlate varies only the row, so the local player's big
    /// plates sit at y 445 and −60 (445 − 505), and other seats' 25 lower and 5 further left.
    /// </summary>
    private float OP_X_BIG;
    private float OP_Y_BIG = 445f;
    private float OFF_X_BIG;
    private float OFF_Y_BIG = -505f;
    /// <summary>
    /// Set at the end of initPlate; runSlot returns at once until then, since it relies on the
    /// tables built there.
    /// </summary>
    private bool isInitPlate = false;
    /// <summary>
    /// Local position of big plate 1, used to place prize clones over it.
    /// </summary>
    private Vector3 bigIconAniPos = Vector3.zero;
    /// <summary>
    /// Normal cycle count of every plate captured in initPlate; initSlotState writes these back
    /// before each spin, undoing cycle changes made by ready-hand and free-spin boosts.
    /// </summary>
    private int[] plateCycleCount;
    /// <summary>
    /// One flag per column, set by runSlot when that column's result holds a gold-ball; SlotStop
    /// reads them at stop counts 2, 6, 10, 14 and 18.
    /// </summary>
    private int[] normal_gold_sound = new int[5];
    /// <summary>
    /// Per-cell read position in _plateReelData used by SlotStep in mode 1; wraps to 0 at the table
    /// length and is reset to 0 whenever the tables are rebuilt.
    /// </summary>
    private int[] _reelCount = new int[_maxPlate];
    /// <summary>
    /// Per-cell strip table for collection mode 1, rebuilt by initPlate and runSlot with the same
    /// assignment rule described at those loops.
    /// </summary>
    private Dictionary<int, int[]> _plateReelData = new Dictionary<int, int[]>();
    /// <summary>
    /// Same as _reelCount, for _plateReelData2 in mode 3.
    /// </summary>
    private int[] _reelCount2 = new int[_maxPlate];
    /// <summary>
    /// Mode-3 strip tables exist only for cells 0, 1, 2, 12, 13 and 14, the outer columns; runSlot
    /// marks the middle three columns held in that mode.
    /// </summary>
    private Dictionary<int, int[]> _plateReelData2 = new Dictionary<int, int[]>();


    protected override void PostAwake()
	{
		// One observer, named by the instance id, is attached to both subjects and routes both to
		// OnBridge, which filters by subject kind itself.
		_observer = new ObserverImpl(GetInstanceID().ToString());
		_observer.AttachObesrvCb(GameStateObs.Instance);
		_observer.OnSubjectNotify = OnBridge;
		_observer.AttachObesrvCb(AnimatorObs.Instance);
		_observer.OnSubjectNotify = OnBridge;
	}

    void Start()
    {
        // Marks that Unity has run Start for this component.
        _started = true;
    }

	void OnDestroy()
	{
		// Detaches from the same two subjects PostAwake attached to, so notifications stop once
		// the seat is destroyed.
		_observer.DetachObserver(GameStateObs.Instance);
		_observer.DetachObserver(AnimatorObs.Instance);
	}



    private void OnBridge(Subject subject, int notify_kind, System.Collections.ArrayList args)
	{
        // Only game-state notifications are handled; animator notifications reach this method but
        // fall through. Every branch also requires the local player's seat, so other seats ignore
        // jackpot and collection events.
        if (subject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                // Pool totals from the server, index 0 grand and index 1 major; further indices
                // are ignored.
                case NotifyKind.onSvr_doMachineJpWinRate:
                    if (isPlayer())
                    {
                        double[] totalJP = (double[])args[0];
                        m_shopJP = totalJP;

                        for (int i = 0; i < totalJP.Length; ++i)
                        {
                            // The bounds check skips displays that were not bound, which is every
                            // display on other seats.
                            if (_jpNumbers != null && _jpNumbers.Count >= i+1)
                            {
                                if (i == 0)
                                {
                                    _nowJP_grand = totalJP[i];
                                    // 大獎
                                    int jpRateGrand = getJPRate(1, _now_bet);
                                    // Displayed value is floor(pool × rate / 10000); a pool of
                                    // 2,000,000 with rate 50 scrolls to 10,000.
                                    double temp1 = System.Math.Floor((_nowJP_grand * jpRateGrand) / 10000.0);
                                    _jpNumbers[i].PlayScrollValue(temp1);
                                }
                                else if (i == 1)
                                {
                                    _nowJP_major = totalJP[i];
                                    // 中獎
                                    int jpRateMajor = getJPRate(2, _now_bet);
                                    double temp2 = System.Math.Floor((_nowJP_major * jpRateMajor) / 10000.0);
                                    _jpNumbers[i].PlayScrollValue(temp2);
                                }
                            }
                        }
                    }
                    break;
                // Bet change: redraws the jackpot values with the rate for the new bet, resets the
                // two bet-based displays, and animates locking or unlocking of each jackpot.
                case NotifyKind.onSlot_doSetBetScore:
                    if (isPlayer())
                    {
                        int betScore = (int)args[0];
                        int multiplying_power = cs_main.getInstance.getCsGc.getMachineConfig.max_bet_line;
                        // Maximum bet is the bet score times the machine's max_bet_line.
                        double max_bet = betScore * multiplying_power;
                        _now_bet = betScore;

                        if (m_shopJP != null)
                        {
                            for (int i = 0; i < m_shopJP.Length; ++i)
                            {
                                if (_jpNumbers != null && _jpNumbers.Count >= i+1)
                                {
                                    if (i == 0)
                                    {
                                        _nowJP_grand = m_shopJP[i];
                                        // 大獎
                                        int jpRateGrand = getJPRate(1, _now_bet);
                                        double temp1 = System.Math.Floor((_nowJP_grand * jpRateGrand) / 10000.0);
                                        _jpNumbers[i].PlayScrollValue(temp1);
                                    }
                                    else if (i == 1)
                                    {
                                        _nowJP_major = m_shopJP[i];
                                        // 中獎
                                        int jpRateMajor = getJPRate(2, _now_bet);
                                        double temp2 = System.Math.Floor((_nowJP_major * jpRateMajor) / 10000.0);
                                        _jpNumbers[i].PlayScrollValue(temp2);
                                    }
                                }
                            }
                        }

                        // Display 3 shows 25 times and display 2 five times the maximum bet; with
                        // bet 10 and max_bet_line 50 that is 12,500 and 2,500. Both indices need
                        // all four displays bound, which BindJackpotInfo does for the local
                        // player.
                        _jpNumbers[3].InitDisplayCashPointValue((max_bet) * 25);
                        _jpNumbers[2].InitDisplayCashPointValue((max_bet) * 5);

                        // Each tween starts only when the level sits on the wrong side of 0.5, so
                        // repeated bets in the same range do not restart it; the unlock effect
                        // plays only on the move to 0.
                        if (betScore >= limit_bet_grand)
                        {
                            if (GrandTiltLevel > 0.5f)
                            {
                                HOTween.To
                                (
                                    this,
                                    0.3f,
                                    new TweenParms()
                                        .Prop("GrandTiltLevel", 0f)
                                        .OnUpdate(UpdateJPBackground, 0)
                                );
                                _jpActiveEffects[0].gameObject.SetActive(true);
                                _jpActiveEffects[0].Play("fx_gradon_unlock");
                            }
                        }
                        else
                        {
                            if (GrandTiltLevel < 0.5f)
                            {
                                HOTween.To
                                (
                                    this,
                                    0.3f,
                                    new TweenParms()
                                        .Prop("GrandTiltLevel", 1f)
                                        .OnUpdate(UpdateJPBackground, 0)
                                );
                            }
                        }

                        if (betScore >= limit_bet_major)
                        {
                            if (MajorTiltLevel > 0.5f)
                            {
                                HOTween.To
                                (
                                    this,
                                    0.3f,
                                    new TweenParms()
                                        .Prop("MajorTiltLevel", 0f)
                                        .OnUpdate(UpdateJPBackground, 1)
                                );

                                _jpActiveEffects[1].gameObject.SetActive(true);
                                _jpActiveEffects[1].Play("fx_major_unlock");
                            }
                        }
                        else
                        {
                            if (MajorTiltLevel < 0.5f)
                            {
                                HOTween.To
                                (
                                    this,
                                    0.3f,
                                    new TweenParms()
                                        .Prop("MajorTiltLevel", 1f)
                                        .OnUpdate(UpdateJPBackground, 1)
                                );
                            }
                        }

                        // These checks read tilt levels whose 0.3-second tweens have only just
                        // been started, so they reflect the lock state before this bet change.
                        // Board code 1 is shown when both jackpots are now unlocked and grand was
                        // locked, 4 when both are now locked and major was unlocked, and 6 or 5
                        // when only major is now unlocked and both were previously locked or
                        // unlocked.
                        if (betScore >= limit_bet_grand && betScore >= limit_bet_major)
                        {
                            if (GrandTiltLevel > 0.5f)
                            {
                                cs_slot_main.getInstance.getNguiSlotMenu.showJPUnlock(SlotGameId.LUCKY_BUDDAH, 1);
                                HOTween.To
                                (
                                    this,
                                    1f,
                                    new TweenParms()
                                        .Prop("timeTiltLevel", 0f)
                                        .OnComplete(enableJPLockBord)
                                );
                            }
                        }
                        else if (betScore < limit_bet_grand && betScore < limit_bet_major)
                        {
                            if (MajorTiltLevel < 0.5f)
                            {
                                cs_slot_main.getInstance.getNguiSlotMenu.showJPUnlock(SlotGameId.LUCKY_BUDDAH, 4);
                                HOTween.To
                                (
                                    this,
                                    1f,
                                    new TweenParms()
                                        .Prop("timeTiltLevel", 0f)
                                        .OnComplete(enableJPLockBord)
                                );
                            }
                        }
                        else if (betScore < limit_bet_grand && betScore >= limit_bet_major)
                        {
                            if (GrandTiltLevel > 0.5f && MajorTiltLevel > 0.5f)
                            {
                                cs_slot_main.getInstance.getNguiSlotMenu.showJPUnlock(SlotGameId.LUCKY_BUDDAH, 6);
                                HOTween.To
                                (
                                    this,
                                    1f,
                                    new TweenParms()
                                        .Prop("timeTiltLevel", 0f)
                                        .OnComplete(enableJPLockBord)
                                );
                            }
                            if (GrandTiltLevel < 0.5f && MajorTiltLevel < 0.5f)
                            {
                                cs_slot_main.getInstance.getNguiSlotMenu.showJPUnlock(SlotGameId.LUCKY_BUDDAH, 5);
                                HOTween.To
                                (
                                    this,
                                    1f,
                                    new TweenParms()
                                        .Prop("timeTiltLevel", 0f)
                                        .OnComplete(enableJPLockBord)
                                );
                            }
                        }
                    }
                    break;
                // Returns to normal plates: stopSound_winBigWin gets 1 for special_event 2 and 0
                // otherwise, then the curtain runs SwitchBackToNormalPlate at its midpoint and
                // AfterSwitchBackToNormalPlate, which sends PROCEED_TO_MULTIPLY, at its end.
                case NotifyKind.onSlot_doMultiplyBet:
                    if (isPlayer())
                    {
                        if (_slots_result_data.special_event == 2)
                        {
                            stopSound_winBigWin(1);
                            PlayCurtainOrCallDelegate(
                                false,
                                new CurtainHalfDelegate(SwitchBackToNormalPlate),
                                new CurtainEndDelegate(AfterSwitchBackToNormalPlate)
                            );
                        }
                        else
                        {
                            stopSound_winBigWin(0);
                            PlayCurtainOrCallDelegate(
                                false,
                                new CurtainHalfDelegate(SwitchBackToNormalPlate),
                                new CurtainEndDelegate(AfterSwitchBackToNormalPlate)
                            );
                        }
                    }
                    break;
                case NotifyKind.onTableInfo_action:
                    break;
                case NotifyKind.onSlot_collectionSpinEnd:
                    if (isPlayer())
                    {
                        // Arguments are spin count (int), income (double) and board kind (int);
                        // the casts throw if the sender packs other types.
                        spin_times = (int)args[0];
                        income = (double)args[1];
                        borad = (int)args[2];
                        // An active collect target means an earlier collection-end display is
                        // still up; it is closed before a new end sequence starts.
                        if (_collectAniTargetBg.activeSelf)
                        {
                            _collectAniTargetBg.SetActive(false);
                            cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(false, income);
                        }

                        if (income > 0)
                        {
                            // Board 1 runs CollectionSpinEnd; board 2 ends a free-spin sequence by
                            // queuing message 60 with the spin count and income; board 3 runs
                            // CollectionSpin2End, which hands back to the free-spin board. With no
                            // income only the side boards close.
                            if (borad == 1)
                            {
                                cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinOtherBorad(SlotGameId.LUCKY_BUDDAH, false);
                                StartCoroutine(CollectionSpinEnd(spin_times, income));
                            }
                            else if (borad == 2)
                            {
                                cs_main.getInstance.getCsAudioM.playEffectSound("effect_free_spin_end", false);
                                System.Collections.ArrayList args_fx = new System.Collections.ArrayList();
                                args_fx.Add(spin_times);
                                args_fx.Add(income);
                                cs_main.getInstance.getCsMM.addMessage(60, args_fx);
                                closeFreeSpinEffect();
                                cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinBoard(SlotGameId.LUCKY_BUDDAH, -1);
                                cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinOtherBorad(SlotGameId.LUCKY_BUDDAH, false);
                            }
                            else if (borad == 3)
                            {
                                cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinOtherBorad(SlotGameId.LUCKY_BUDDAH, false);
                                StartCoroutine(CollectionSpin2End(spin_times, income));
                            }
                        }
                        else
                        {
                            cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinOtherBorad(SlotGameId.LUCKY_BUDDAH, false);
                            cs_slot_main.getInstance.getNguiSlotMenu.showCollectionOtherBorad(SlotGameId.LUCKY_BUDDAH, false);
                        }

                        _isAddFreeSpinCount = false;
                        // Board 3 returns to the free-spin layout, so the feature music is started
                        // whatever the income.
                        if (borad == 3)
                        {
                            cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.BackgroundMusic_FEATURE);
                        }
                    }
                    break;
            }
        }
        
    }








    // power2

    private void UpdateJPBackground (Holoville.HOTween.TweenEvent e)
    {
        // OnUpdate handler of the tilt tweens: the tween parameter (0 grand, 1 major) picks which
        // level to copy into the "_TintLevel" of that display's background and title on every
        // tween frame.
        int id = (int)((object[])e.parms)[0];

        float temp1 = 0;
        float temp2 = 0;

        if (id == 0)
        {
            temp1 = GrandTiltLevel;
        }
        else if (id == 1)
        {
            temp1 = MajorTiltLevel;
        }

        temp2 = 1.0f - temp1;

        _jpBackgrounds[id].SetFloat(_tintLavelID, temp1);
        _jpTitles[id].SetFloat(_tintLavelID, temp1);
    }
    private void enableJPLockBord ()
    {
        // Completion handler of the 1-second timeTiltLevel tweens; it hides the unlock board by
        // passing false.
        cs_slot_main.getInstance.getNguiSlotMenu.showJPUnlockBorad(SlotGameId.LUCKY_BUDDAH, false);
    }

    private int[] deCodePlateID(int[] data)
	{
		// Maps each server symbol id to its plate frame plus one by scanning SYMBOL_TO_PLATE. An
		// id missing from the table leaves 0, which readers turn into frame −1. Example: id 20
		// maps to frame 1 and is stored as 2. Returns a new array of the same length, leaving data
		// unchanged.
		int[] new_data = new int[data.Length];
        for (int i = 0; i < new_data.Length; ++i)
        {
            int temp = data[i];
            foreach (KeyValuePair<int, int> kvp in SYMBOL_TO_PLATE)
            {
                if (kvp.Key == temp)
                {
                    new_data[i] = kvp.Value+1;
                    break;
                }
            }
        }
        return new_data;
	}

    public override void LoadPatchData()
    {
        // Loads what this seat needs from the game bundle: materials 0 and 1 of the MaterialList
        // object and the big-plate prefab. initPlate uses all three, so this must run first.
        base.LoadPatchData();
        cs_g_assetbundle_manager loader = cs_main.getInstance.getCsAM;
        GameObject materialList = loader.GameBundle.GetGameObject(Slot119Request.ExKey.BonusMaterialList.ToString());
        _stencilBundleMaterial = materialList.GetComponent<MaterialList>().Materials[0];
        _bonusBundleMaterial = materialList.GetComponent<MaterialList>().Materials[1];
        go_plate_big = loader.GameBundle.GetGameObject(Slot119Request.ExKey.plateBig.ToString());
    }

    public override void initPlate(GameObject obj, int[] start_frame)
    {
        // Builds every per-seat structure in a fixed order: reel and odds tables, jackpot rates
        // (local player only), the decoded start frame, base plates, gold-ball helpers, big
        // plates, strip tables, RiseUp strips, then materials and scene bindings. InitMaterial
        // needs the strip and gold-ball arrays, and InitBigPlate needs _symbolPool from the base,
        // so the order matters.
        _prize_buffer_big.Clear();

        // Cleared first because the rate loop uses Add, which throws on a bet id that is already
        // present.
        win_rate_grand.Clear();
        win_rate_major.Clear();
        free_spin_count = 0;






        // power3

        wheel_data = new cs_luckybuddha_wheel_data(SlotGameId.LUCKY_BUDDAH);
        wheel_type_list_one = wheel_data.getTypeReelData(1);
        wheel_type_list_two = wheel_data.getTypeReelData(2);
        wheel_type_list_three = wheel_data.getTypeReelData(3);
        wheel_type_list_four = wheel_data.getTypeReelData(4);

        icon_odds_data = new cs_luckybuddha_icon_odds_data(SlotGameId.LUCKY_BUDDAH);

        // Splits the win-rate table by priceID into grand (1) and major (2); other price ids are
        // dropped.
        if (isPlayer())
        {
            cs_slots_jp_winrate jp_winrate = cs_main.getInstance.getCsGc.getJpWinRate;

            if (jp_winrate == null)
            {
                Debug.LogError("Slots機率機台JP獎金配比容器是空的, 請檢查 cs_game_control.cs 的封包 onSvr_doMachineJpWinRate~");
            }

            for (int i = 0; i < jp_winrate.betID.Length; ++i)
            {
                int betID = (int)jp_winrate.betID[i];
                int rate = jp_winrate.rate[i];

                if (jp_winrate.priceID[i] == 1)
                {
                    win_rate_grand.Add(betID, rate);
                }
                else if (jp_winrate.priceID[i] == 2)
                {
                    win_rate_major.Add(betID, rate);
                }
            }

            // Each pool's unlock limit is the bet id of its first entry with a positive rate.
            foreach (KeyValuePair<int, int> kvp in win_rate_grand)
            {
                if (kvp.Value > 0)
                {
                    limit_bet_grand = kvp.Key;
                    break;
                }
            }

            foreach (KeyValuePair<int, int> kvp in win_rate_major)
            {
                if (kvp.Value > 0)
                {
                    limit_bet_major = kvp.Key;
                    break;
                }
            }
        }
        else
        {
            // Other seats shift the plate origin by −25 in y and −5 in x and recompute FINAL_Y and
            // READY_Y from it; InitBigPlate applies the same offsets to the big plates.
            OP_Y = OP_Y - 25;
            OFF_X = OFF_X - 5;

            FINAL_Y = OP_Y + OFF_Y * _height;
            READY_Y = OP_Y;
        }


        // Start frame decoded once and shared by base plates, big plates, strip tables and RiseUp
        // strips, all of which subtract 1.
        int[] a = deCodePlateID(start_frame);
        base.initPlate(obj, a);

        // Stored at column × _height + row so initSlotState can restore each plate's normal cycle
        // by the same index.
        plateCycleCount = new int[_width * _height];
        for(int i = 0 ; i < _width ; i++)
        {
            for(int j = 0 ; j < _height ; j++)
            {
                plateCycleCount[i * _height + j] = _slot_plate[i * _height + j].GetComponent<cs_slot_plate>().getNormalCycle();
            }
        }
        





        // One gold-ball helper per plate, holding that plate's dragon pieces, its flying piece and
        // the flying piece's path child.
        _normal_goldball_number = new cs_luckybuddha_goldball[_slot_plate.Length];
        for (int i = 0; i < _slot_plate.Length; ++i)
        {
            _normal_goldball_number[i] = new cs_luckybuddha_goldball();
            _normal_goldball_number[i].Init(_slot_plate[i]);

            GameObject dragon1 = _slot_plate[i].transform.Find("icon_c1_dragon").gameObject;
            GameObject dragon2 = _slot_plate[i].transform.Find("icon_c1").gameObject;

            // Each dragon is switched on once and then off with its Spine state cleared, so it
            // starts hidden with no animation track playing.
            dragon1.SetActive(true);
            dragon2.SetActive(true);
            dragon1.SetActive(false);                   setSkeletonAnimationState(dragon1, false);
            dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);

            GameObject fly = _slot_plate[i].transform.Find("icon_c1_exploed").gameObject;
            // Only the local player's flying piece gets CollectAniTarget as its path target; the
            // piece is deactivated either way.
            if (isPlayer())
            {
                Transform t = Background.transform.Find("CollectAniTarget");

                HOPathDemoBrain hp = fly.GetComponent<HOPathDemoBrain>();
                hp.Target = t;
                fly.SetActive(true);
            }
            fly.SetActive(false);

            _normal_goldball_number[i]._icon_c1 = dragon2;
            _normal_goldball_number[i]._icon_c1_dragon = dragon1;
            _normal_goldball_number[i]._icon_c1_exploed = fly;
            _normal_goldball_number[i]._icon_c1_dragon_1 = fly.transform.Find("dragon1").gameObject;
        }








        // Big plates are built after the base init because they read _symbolPool, and before
        // BindRiseCollect, which walks _slot_plate_big.
        InitBigPlate(go_plate_big, a);

        // Collection strip tables: cells whose start frame is the gold-ball get reelOne, and other
        // cells take reelOne to reelNine in order of appearance. With gold-balls at cells 0 and 4,
        // cell 1 gets reelOne, cells 2 and 3 reelTwo and reelThree, and cell 5 reelFour; a tenth
        // non-gold cell gets no entry.
        _plateReelData.Clear();
        for (int i = 0; i < _reelCount.Length; ++i)
        {
            _reelCount[i] = 0;
        }

        int count1 = 3;
        int count2 = 5;
        int imgsIndex = 0;
        for (int i = 0; i < count1 * count2; ++i)
        {
            if (a[i] - 1 == _maxPlate) // _maxPlate = 15
            {
                _plateReelData.Add(i, wheel_type_list_two.reelOne);
            }
            else
            {
                imgsIndex++;
                switch (imgsIndex)
                {
                    case 1:
                        _plateReelData.Add(i, wheel_type_list_two.reelOne);
                        break;
                    case 2:
                        _plateReelData.Add(i, wheel_type_list_two.reelTwo);
                        break;
                    case 3:
                        _plateReelData.Add(i, wheel_type_list_two.reelThree);
                        break;
                    case 4:
                        _plateReelData.Add(i, wheel_type_list_two.reelFour);
                        break;
                    case 5:
                        _plateReelData.Add(i, wheel_type_list_two.reelFive);
                        break;
                    case 6:
                        _plateReelData.Add(i, wheel_type_list_two.reelSix);
                        break;
                    case 7:
                        _plateReelData.Add(i, wheel_type_list_two.reelSeven);
                        break;
                    case 8:
                        _plateReelData.Add(i, wheel_type_list_two.reelNight);
                        break;
                    case 9:
                        _plateReelData.Add(i, wheel_type_list_two.reelNine);
                        break;
                    default:
                        break;
                }
            }
        }

        // Mode-3 strips use fixed tables for columns 0 and 4 only, regardless of the start frame.
        _plateReelData2.Clear(); // (index, reel_data)
        {
            _plateReelData2.Add(0, wheel_type_list_four.reelOne);
            _plateReelData2.Add(1, wheel_type_list_four.reelTwo);
            _plateReelData2.Add(2, wheel_type_list_four.reelThree);
            _plateReelData2.Add(12, wheel_type_list_four.reelFour);
            _plateReelData2.Add(13, wheel_type_list_four.reelFive);
            _plateReelData2.Add(14, wheel_type_list_four.reelSix);
        }


        // Lets OnPlateBounce play stop sounds for each completed column.
        _earlyStopSoundEffect = true;


        // power3s lv.1
        getCsSlotPrizeManager().seatID = _seat_id;



        if (!isPlayer())
        {
            // Other seats get an overlay instance in place of the local RiseUpGrid, parented,
            // sized and hidden by InitBig3x3Mark.
            _objEffectRiseUp = GameObject.Instantiate(_bundleFreeSpinEffect);
            _objEffectRiseUp.transform.parent = this.transform;
            _objEffectRiseUp.transform.localScale = Vector3.one;
            _objEffectRiseUp.transform.localPosition = Vector3.one;

            InitBig3x3Mark(_objEffectRiseUp);
        }

        if (cs_main.getInstance)
        {
            // Slot id comes from the table's bet id and is later used to look up VIP change-show
            // data.
            int betId = (int)(cs_player_self_data.getInstance.table_Info.getBetID());
            _slot_id = cs_xml_data.getInstance.getSlotID(betId);
        }




        /////////////////////////////////////////////////////////////////////////////////////////////////
        // power2
        /////////////////////////////////////////////////////////////////////////////////////////////////
        
        int[] c = new int[] {0,5,10,1,6,11,2,7,12,3,8,13,4,9,14};
		// c is only used for its length, 15, which sizes the strip, stencil, RiseUp and tint-id
		// arrays.
		_risingTreasurePlates = new RisingTreasureBonusPlate[c.Length];
        _spriteRenderers = new SpriteRenderer[c.Length];
		_slot_plate_bonus = new GameObject[c.Length];
		_bonusTintLavelID = new int[c.Length];

        _oldBonusServerSymbolsByIndex.Clear();

        // Plates from 15 up have their RiseUp child turned off and get no strip, so only cells 0
        // to 14 take part in collection respins.
        for (int i = 0; i < MAX_PLATE; ++i)
        {
            GameObject rise_up = _slot_plate[i].transform.Find("RiseUp").gameObject;

            if (i < _maxPlate)
            {
                rise_up.SetActive(true);
            }
            else
            {
                rise_up.SetActive(false);
                continue;
            }

			RisingTreasureBonusPlate plate = rise_up.gameObject.GetComponentInChildren<RisingTreasureBonusPlate>();
			_spriteRenderers[i] = rise_up.gameObject.transform.Find("stencil").GetComponent<SpriteRenderer>();

			plate.ID = i;
			// Strips report every symbol step, their last step and their stop back to this class,
			// tagged with their ID, which is the grid index.
			plate.OnStep = SlotStep;
			plate.OnStop = SlotStop;
			plate.OnLastStep = SlotLastStep;
			// The strip starts on the cell's decoded start frame.
			plate.InitPlate(a[i] - 1);

			_slot_plate_bonus[i] = rise_up;
			_risingTreasurePlates[i] = plate;
			_risingTreasurePlates[i].IsNeedBeginCycle = false;

            // Three multiplier displays per strip, one for each of s00, s01 and s02.
            GoldBallNum[] goldball_number = new GoldBallNum[3];
			for (int j = 0; j < 3; j++)
			{
				GameObject target = rise_up.transform.Find("s0" + j + "/NumTarget").gameObject;
				GoldBallNum goldball = new GoldBallNum(target);
                goldball_number[j] = goldball;
            }
            _goldballOfPlate.Add(i, goldball_number);

            // Gold-balls already on the start frame become held cells, and c1_combo counts them.
            if (_bonusSymbols.Contains(a[i] - 1))
            {
				_oldBonusServerSymbolsByIndex.Add(i, a[i] - 1);
                c1_combo += 1;
            }
        }
		




        // power2
        InitMaterial();
        BindJackpotInfo();
        BindRiseUpInfo();
        BindTrasition();
        BindFreeSpinStart();
        BindRiseCollect();
        BindFreeSpinBackGround();

        // power3
        if (isPlayer())
        {
            // Tells the table subject that this game's table is ready; sent by the local player
            // only.
            InGameTableSubject.Instance.SubjectNotify(TableInfoKind.LUCKY_BUDDAH, null);
        }



        isInitPlate = true;
    }

    private int getJPRate(int priceId, int key)
    {
        // Returns the rate for the given bet when it is positive; otherwise the first positive
        // rate in the table; otherwise 0, which makes the displayed jackpot 0. With {100: 0, 200:
        // 30} and key 100 the result is 30.
        int jpRate = 0;
        if (priceId == 1)
        {
            foreach (KeyValuePair<int, int> kvp in win_rate_grand)
            {
                if (kvp.Key == key)
                {
                    if (kvp.Value > 0)
                    {
                        jpRate = kvp.Value;
                        return jpRate;
                    }
                }
            }

            if (jpRate == 0)
            {
                foreach (KeyValuePair<int, int> kvp in win_rate_grand)
                {
                    if (kvp.Value > 0)
                    {
                        jpRate = kvp.Value;
                        return jpRate;
                    }
                }
            }
        }
        else if (priceId == 2)
        {
            foreach (KeyValuePair<int, int> kvp in win_rate_major)
            {
                if (kvp.Key == key)
                {
                    if (kvp.Value > 0)
                    {
                        jpRate = kvp.Value;
                        return jpRate;
                    }
                }
            }

            if (jpRate == 0)
            {
                foreach (KeyValuePair<int, int> kvp in win_rate_major)
                {
                    if (kvp.Value > 0)
                    {
                        jpRate = kvp.Value;
                        return jpRate;
                    }
                }
            }
        }

        return jpRate;
    }

	private void InitBigPlate(GameObject obj, int[] start_frame)
	{
		// Creates two big plates from the bundle prefab. Only the first loop column runs, so j = 0
		// and 1 fill indices 0 and 1 with ids 7 and 8.
		MAX_PLATE_BIG = 2;
		_slot_plate_big = new UnityEngine.GameObject[MAX_PLATE_BIG];
		_plate_big_id = new int[] { 7, 8 };
        Vector3[] position_data = new Vector3[MAX_PLATE];
        for (int i = 0; i < 1 ; ++i)
		{
			for (int j = 0; j < 2; ++j)
			{
                if(isPlayer()){
                    // Local player: x at OP_X_BIG and y at 445 for the first plate and −60 for the
                    // second; other seats subtract 5 from x and 25 from y.
                    float temp_x = OP_X_BIG + OFF_X_BIG * i;
                    float temp_y = OP_Y_BIG + OFF_Y_BIG * j;
                    position_data[i*3 + j] = new Vector3(temp_x, temp_y, 0f);
                }else{
                    float temp_x = OP_X_BIG - 5 + OFF_X_BIG * i;
                    float temp_y = OP_Y_BIG - 25 + OFF_Y_BIG * j;
                    position_data[i*3 + j] = new Vector3(temp_x, temp_y, 0f);
                }
				
				GameObject new_obj = GameObject.Instantiate(obj);
                // The plate component is added at run time, so the prefab carries no plate script
                // of its own.
                cs_slot_plate plate = new_obj.AddComponent<cs_slot_platebig>();


				new_obj.transform.parent = this.gameObject.transform;
				new_obj.transform.localScale = new Vector3(1, 1, 1);
				new_obj.transform.localPosition = position_data [i*3 + j];
				new_obj.transform.name = "plateBig_" + _plate_big_id[i * 3 + j];


				plate.ID = _plate_big_id[i * 3 + j];
				plate.SetRandomSymbolPool(_symbolPool);
                // addCycleNum(i) adds nothing here, since i is 0.
                plate.addCycleNum(i);
				plate.GetComponent<cs_slot_platebig>().Init();
				_slot_plate_big[i*3+j] = new_obj;
				

                GameObject dragon1 = plate.transform.Find("icon_c1_dragon").gameObject;
                GameObject dragon2 = plate.transform.Find("icon_c1").gameObject;

                dragon1.SetActive(true);
                dragon2.SetActive(true);
                dragon1.SetActive(false);                   setSkeletonAnimationState(dragon1, false);
                dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);


                GameObject fly = plate.transform.Find("icon_c1_exploed").gameObject;
                if (isPlayer())
                {
                    Transform t = Background.transform.Find("CollectAniTarget");

                    HOPathDemoBrain hp = fly.GetComponent<HOPathDemoBrain>();
                    hp.Target = t;
                    fly.SetActive(true);
                }
                fly.SetActive(false);


                cs_slot_platebig mycs = plate as cs_slot_platebig;
                mycs._icon_c1 = dragon2;
                mycs._icon_c1_dragon = dragon1;
                mycs._icon_c1_exploed = fly;
                mycs._icon_c1_dragon_1 = fly.transform.Find("dragon1").gameObject;

                // Both ids are below 15, so each big plate takes cell 3's start frame; a gold-ball
                // start shows picture 10, any other start picture 0.
                if (_plate_big_id[i * _height + j] < _maxPlate)
                {
                    plate._final_plate = start_frame[3] - 1;
                    plate._now_plate = start_frame[3] - 1;
                    plate.changeFinalEndPlate();

                    if (plate._final_plate == _maxPlate)
                    {
                        plate.GetComponent<cs_slot_platebig>().SetShowTypePicture(10);
                    }
                    else
                    {
                        plate.GetComponent<cs_slot_platebig>().SetShowTypePicture(0);
                    }
                }
                else
                {
                    // A big plate id of 15 or more would show a random pool symbol and keep
                    // _final_plate −1, so no result is expected for it.
                    if (_symbolPool != null)
                    {
                        plate._final_plate = _symbolPool[UnityEngine.Random.Range(0, _symbolPool.Count)]-1;
                    }
                    else
                    {
                        plate._final_plate = UnityEngine.Random.Range(0, _machineConfig.symbol_type_num);
                    }
				
                    plate.changeFinalEndPlate();
                    plate._final_plate = -1;

                    plate.GetComponent<cs_slot_platebig>().SetShowTypePicture(0);
                }






				// Created hidden; SwitchTheme(true) shows them.
				new_obj.SetActive (false);

			}
		}
        // Saved for placing prize clones over big plate 1.
        bigIconAniPos = _slot_plate_big[1].gameObject.transform.localPosition;
	}

	private void InitBig3x3Mark(GameObject obj)
	{
		// Parents the other-seat overlay to this seat, sets its sprite size to 630 × 700 and hides
		// it until SwitchTheme(true) turns it on.
		obj.transform.parent = this.gameObject.transform;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.GetComponent<SpriteRenderer> ().size = new Vector2 (630, 700);
		obj.SetActive (false);
	}

	private void InitMaterial()
	{
		// Gives every plate one shared instance material renamed for this seat, then builds
		// per-cell stencil and bonus materials for the strips.
		_normalPlateMaterial = _slot_plate[0].GetComponent<Renderer>().material;

		for (int i = 0; i < MAX_PLATE; ++i)
		{
			_slot_plate[i].GetComponent<Renderer>().sharedMaterial = _normalPlateMaterial;
			// Replacing "Instance" with "Seat{n}" marks the shared material with this seat's id.
			_slot_plate[i].GetComponent<Renderer>().sharedMaterial.name = _normalPlateMaterial.name.Replace("Instance", string.Format("Seat{0}", seatID));
		}

		// Cell index is row + column × _affectiveHeight, and each cell's stencil and bonus
		// materials get _RefValue index + 1; row 2 of column 1 with height 3 is cell 5 with
		// reference 6. The gold-ball digits share the bonus material, so tinting it reaches them
		// too.
		for (int i = 0; i < _affectiveHeight; ++i)
		{
			for (int j = 0; j < _width; ++j)
			{
				Material materialStencilMat = new Material(_stencilBundleMaterial);
				materialStencilMat.SetInt("_RefValue", i + j * _affectiveHeight + 1);

                Material materialMatsBonus = new Material(_bonusBundleMaterial);
				materialMatsBonus.SetInt("_RefValue", i + j * _affectiveHeight + 1);
				_risingTreasurePlates[i + j * _affectiveHeight].InitSharedMaterial (materialStencilMat, materialMatsBonus);

                for (int k = 0; k < _goldballOfPlate[i + j * _affectiveHeight].Length; ++k)
                {
                    _goldballOfPlate[i + j * _affectiveHeight][k].initSharedMaterial(materialMatsBonus);
                }
                
                // Same property id for every cell, stored per cell for the call sites.
                _bonusTintLavelID[i + j * _affectiveHeight] = Shader.PropertyToID("_TintLevel");
            }
        }
	}

    

    private void BindJackpotInfo()
    {
        // Binds the four jackpot displays for the local player; the lists are only appended to
        // here, so this should run once per seat.
        if (isPlayer())
        {
            _tJackpotRoot = Background.transform.Find("Jackpots");

            for (int i = 0; i < 4; ++i)
            {
                Transform tJackpotDetail = _tJackpotRoot.transform.Find(i.ToString("00"));
                _jpNumbers.Add(tJackpotDetail.Find("Number").GetComponent<cs_scroll_value>());
                _jpNumbersColor.Add(tJackpotDetail.Find("Number").GetComponent<TextMeshPro>());
                _jpBackgrounds.Add(tJackpotDetail.Find("Background").GetComponent<SpriteRenderer>().material);
                _jpTitles.Add(tJackpotDetail.Find("Title").GetComponent<SpriteRenderer>().material);

                // Only the first two displays own an unlock effect, which starts hidden.
                if (i == 0)
                {
                    _jpActiveEffects.Add(tJackpotDetail.Find("fx_GRAMD").GetComponent<Animation>());
                    _jpActiveEffects[0].gameObject.SetActive(false);
                }
                else if(i == 1)
                {
                    _jpActiveEffects.Add(tJackpotDetail.Find("fx_MAJOR").GetComponent<Animation>());
                    _jpActiveEffects[1].gameObject.SetActive(false);
                }
            }
            _tintLavelID = Shader.PropertyToID("_TintLevel");
        }
    }

    private void BindRiseUpInfo()
    {
        // Binds RiseUpInfo text and effects, the RiseUpGrid overlay and the ready-hand effect for
        // the local player, leaving all of them hidden.
        if (isPlayer())
        {
            _riseUpInfo = Background.transform.Find("RiseUpInfo");
            _tmproNextYellow = _riseUpInfo.Find("Target/Left/Number").GetComponent<TextMeshPro>();
            _tmproNextGreen = _riseUpInfo.Find("Target/Right/Number").GetComponent<TextMeshPro>();
            _tmproFreeSpin = _riseUpInfo.Find("Target/Middle/Text").GetComponent<TextMeshPro>();
            _twsExtraSpin = _riseUpInfo.Find("Target/Middle").GetComponent<TweenScale>();
            _extraSpinEffect = _riseUpInfo.Find("Target/MiddleEffect").GetComponent<Animator>();
            _extraSpinRenderer = _riseUpInfo.Find("Target/MiddleEffect").GetComponent<SpriteRenderer>();
            _objRows = Background.transform.Find("RiseUpGrid").gameObject;
            _extraSpinRenderer.enabled = false;
            _twsExtraSpin.enabled = false;
            _objRows.SetActive(false);

            _objReadyHandEffect = Background.transform.Find("ReadyHandEffect").gameObject;
            _objReadyHandParticle1 = _objReadyHandEffect.transform.Find("root/root2/line_particle").gameObject;
            _objReadyHandParticle2 = _objReadyHandEffect.transform.Find("root/root2/particle1").gameObject;
            _objReadyHandParticle3 = _objReadyHandEffect.transform.Find("root/root2/particle2").gameObject;

            _objReadyHandEffect.SetActive(false);
            _objReadyHandParticle1.SetActive(false);
            _objReadyHandParticle2.SetActive(false);
            _objReadyHandParticle3.SetActive(false);
            _riseUpInfo.localPosition = FAR_AWAY;
        }
    }

    private void BindTrasition()
    {
        // Binds the Transition node for the local player.
        if (isPlayer())
        {
            _tTransition = Background.transform.Find("Transition");
        }
    }

    private void BindRiseCollect()
    {
        // Binds the collect target and randomises every dragon flight path once per seat, local
        // player only.
        if (isPlayer())
        {
		    _riseCollect = Background.transform.Find("RiseCollect");
            _riseCollect.gameObject.SetActive(false);


            Transform t1 = Background.transform.Find("CollectAniTarget");
            _collectAniTargetBg = t1.gameObject;

            for (int i = 0; i < _slot_plate.Length; ++i)
            {
                GameObject fly = _slot_plate[i].transform.Find("icon_c1_exploed").gameObject;
                HOPathDemoBrain hp = fly.GetComponent<HOPathDemoBrain>();
                hp.Target = t1;


                
                GameObject dragon = _slot_plate[i].transform.Find("icon_c1_exploed/dragon1").gameObject;
                Holoville.HOTween.Path.HOPath dragon_path = dragon.GetComponent<Holoville.HOTween.Path.HOPath>();

                // Each path point is drawn anew: cells 0 to 5 in [−300, 10) × [−350, 10), cells 6
                // to 8 in [−300, 300) × [−350, 350), cells 9 to 14 in [−10, 300) × [−10, 350), and
                // x is then doubled. Cells from 15 up keep every point at the origin.
                for (int pathNum = 0; pathNum < dragon_path.Points.Length; ++pathNum)
                {
                    float path_x = 0;
                    float path_y = 0;

                    if (i >= 0 && i < 6)
                    {
                        path_x = UnityEngine.Random.Range(-300, 10);
                        path_y = UnityEngine.Random.Range(-350, 10);
                    }
                    if (i >= 6 && i < 9)
                    {
                        path_x = UnityEngine.Random.Range(-300, 300);
                        path_y = UnityEngine.Random.Range(-350, 350);
                    }
                    if (i >= 9 && i < _maxPlate)
                    {
                        path_x = UnityEngine.Random.Range(-10, 300);
                        path_y = UnityEngine.Random.Range(-10, 350);
                    }

                    dragon_path.Points[pathNum] = new Vector3(path_x*2, path_y, 0);
                }
            }


            // Big plates get new random points within [−300, 300) × [−350, 350); the number of
            // points is read from the matching grid plate's path.
            for (int i = 0; i < _slot_plate_big.Length; ++i)
            {
                GameObject fly = _slot_plate_big[i].transform.Find("icon_c1_exploed").gameObject;
                HOPathDemoBrain hp = fly.GetComponent<HOPathDemoBrain>();
                hp.Target = t1;
                


                GameObject dragon = _slot_plate[i].transform.Find("icon_c1_exploed/dragon1").gameObject;
                Holoville.HOTween.Path.HOPath dragon_path = dragon.GetComponent<Holoville.HOTween.Path.HOPath>();
                GameObject dragon_big = _slot_plate_big[i].transform.Find("icon_c1_exploed/dragon1").gameObject;
                Holoville.HOTween.Path.HOPath dragon_big_path = dragon_big.GetComponent<Holoville.HOTween.Path.HOPath>();

                for (int pathNum = 0; pathNum < dragon_path.Points.Length; ++pathNum)
                {
                    float path_x = UnityEngine.Random.Range(-300, 300);
                    float path_y = UnityEngine.Random.Range(-350, 350);

                    dragon_big_path.Points[pathNum] = new Vector3(path_x, path_y, 0);
                }
            }
            // Hidden until CollectionSpinEnd or CollectionSpin2End shows it.
            _collectAniTargetBg.SetActive(false);
        }
    }

    private void BindFreeSpinBackGround()
    {
        // Binds the two free-spin background sets and their left and right sprites, both hidden
        // until showFreeSpinBackGround picks one.
        if (isPlayer())
        {
            _free_spin1 = Background.transform.Find("FreeSpinBackground/freegame_normal").gameObject;
            _free_spin2 = Background.transform.Find("FreeSpinBackground/freegame_background2").gameObject;
            _sp_free_spin1[0] = _free_spin1.transform.Find("left").GetComponent<SpriteRenderer>();
            _sp_free_spin1[1] = _free_spin1.transform.Find("right").GetComponent<SpriteRenderer>();
            _sp_free_spin2[0] = _free_spin2.transform.Find("left").GetComponent<SpriteRenderer>();
            _sp_free_spin2[1] = _free_spin2.transform.Find("right").GetComponent<SpriteRenderer>();

            _free_spin1.SetActive(false);
            _free_spin2.SetActive(false);
        }
    }





    private void TweenCurtain(float pauseOnBeforeHalf)
    {
        // Sequence of 0.1 s, the half callback, the rest of the pause, then the end callback. With
        // 4 the end fires at 4 s; with 0.16 it fires 0.06 s after the half; a pause of 0.1 or less
        // gives no gap. Only the local player builds it.
        if (isPlayer())
        {
            Sequence seqCurtain = new Sequence(
                new SequenceParms().AutoKill(false)
            );
            seqCurtain.AppendInterval(0.1f);
            seqCurtain.AppendCallback(OnCurtainHalf);
            seqCurtain.AppendInterval(pauseOnBeforeHalf > 0.1f ? pauseOnBeforeHalf - 0.1f : 0);
            seqCurtain.AppendCallback(OnCurtainEnd);
            seqCurtain.Play();
        }
    }

    /// <summary>
    /// Called from the curtain sequence; a null delegate is skipped.
    /// </summary>
    private void OnCurtainHalf() { if (_curtainHalfDelegate != null) { _curtainHalfDelegate(); } }
    private void OnCurtainEnd() { if (_curtainEndDelegate != null) { _curtainEndDelegate(); } }

    private void BindFreeSpinStart()
    {
        // Adds a 0.3-second alpha tween from 0 to 1 to the RiseUpStart background, rewinds it, and
        // parks the node off screen.
        if (isPlayer())
        {
            _tFreeSpinStart = Background.transform.Find("RiseUpStart");
            _twsaFreeSpinStart = _tFreeSpinStart.Find("Target/Background").gameObject.AddComponent<TweenSharedAlpha>();
            _twsaFreeSpinStart.duration = 0.3f;
            _twsaFreeSpinStart.from = 0;
            _twsaFreeSpinStart.to = 1f;
            _twsaFreeSpinStart.ResetToBeginning();
            _tFreeSpinStart.localPosition = FAR_AWAY;
        }
    }

    private void SwitchTheme(bool riseUp)
    {
        // With true, shows the overlay (grid for the local player, effect instance elsewhere) and
        // both big plates; with false nothing changes.
        if (riseUp)
        {
            if (isPlayer())
            {
                _objRows.SetActive(riseUp);
            }
            else
            {
                _objEffectRiseUp.SetActive(riseUp);
            }

            for (int i = 0; i < _slot_plate_big.Length; ++i)
            {
                _slot_plate_big[i].SetActive(riseUp);
            }
        }
    }

    private void SwitchCollection(bool isCollect)
    {
        // True enters collection view: non-held cells turn transparent so their strips show,
        // stencils enable, strip symbols get tint 1, and on a sequence's first spin every display
        // clears and strips are seeded. False hides the collect panel and restores color, dragons,
        // stencils and tint 0 on every cell.
        if (isCollect)
        {
            if (isPlayer())
            {
                _riseCollect.gameObject.SetActive(true);
            }

            for (int i = 0; i < _slot_plate.Length; ++i)
            {
                if (!_oldBonusServerSymbolsByIndex.ContainsKey(i))
                {
                    _slot_plate[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                }
            }

            for (int i = 0; i < _risingTreasurePlates.Length; ++i)
            {
                // Only on the first spin of a sequence are the multiplier displays cleared, so
                // later spins keep their values.
                if (free_spin_count == 1 || _firstSpin)
                {
                    _goldballOfPlate[i][0].init();
                    _goldballOfPlate[i][1].init();
                    _goldballOfPlate[i][2].init();
                }

                if (!_oldBonusServerSymbolsByIndex.ContainsKey(i))
                {
                    _spriteRenderers[i].enabled = true;

                    for (int j = 0; j < _risingTreasurePlates[i].RSymbols.Count; ++j)
                    {
                        _risingTreasurePlates[i].RSymbols[j].material.SetFloat(_bonusTintLavelID[i], 1.0f);
                    }

                    if (free_spin_count == 1 || _firstSpin)
                    {
                        // Seeds the three strip symbols with frames 3, the cell's current frame
                        // and 9; when the current frame is the gold-ball, its middle display shows
                        // 10.
                        int plate = _slot_plate[i].GetComponent<cs_slot_plate>()._now_plate;
                        _risingTreasurePlates[i].ChangeRSymbol(0, 3);
                        _risingTreasurePlates[i].ChangeRSymbol(1, plate);
                        _risingTreasurePlates[i].ChangeRSymbol(2, 9);

                        if (plate == _maxPlate)
                        {
                            _goldballOfPlate[i][1].setNumber(10);
                        }
                    }
                }
            }
        }
        else
        {
            if (isPlayer())
            {
                _riseCollect.gameObject.SetActive(false);
            }

            for (int i = 0; i < _risingTreasurePlates.Length; ++i)
            {
                _normal_goldball_number[i].SetColor(new Color(1f, 1f, 1f));
                _slot_plate[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

                GameObject dragon1 = _normal_goldball_number[i]._icon_c1_dragon;
                GameObject dragon2 = _normal_goldball_number[i]._icon_c1;

                dragon1.SetActive(false);                   setSkeletonAnimationState(dragon1, false);
                dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);

                _spriteRenderers[i].enabled = false;

                for (int j = 0; j < _risingTreasurePlates[i].RSymbols.Count; ++j)
                {
                    _risingTreasurePlates[i].RSymbols[j].material.SetFloat(_bonusTintLavelID[i], 0.0f);
                }
            }
		}
    }

	private void ApplyCollectionData()
    {
        // Puts each non-held strip on its final symbol; for a gold-ball the middle display shows
        // the show-type value, or is cleared and replaced by frame 16, 17 or 18 for the JP2, JP3
        // and JP4 codes. Other seats call it after the first-spin rebuild.
        for (int i = 0; i < _risingTreasurePlates.Length; ++i)
        {
            if (!_oldBonusServerSymbolsByIndex.ContainsKey(i))
            {
                _spriteRenderers[i].enabled = true;

                //plate type
                int plateFinalIndex = _slot_plate[i].GetComponent<cs_slot_plate>()._final_plate;

                //icon type
                int final_plate_type_info = _slot_plate[i].GetComponent<cs_slot_plate>().ShowTypeInfo;

                //change final plate icon
                _risingTreasurePlates[i].changeFinalEndPlate();

                if (plateFinalIndex == _maxPlate)
                {
                    for (int j = 0; j < _risingTreasurePlates[i].RSymbols.Count; ++j)
                    {
                        _risingTreasurePlates[i].RSymbols[j].material.SetFloat(_bonusTintLavelID[i], 0.0f);
                    }

                    switch (final_plate_type_info)
                    {
                        case cs_slot_platebig.kShowTypeInfo_JP2:
                            _goldballOfPlate[i][1].setNumber(0);
                            _risingTreasurePlates[i].ChangeRSymbol(1, 16);
                            break;
                        case cs_slot_platebig.kShowTypeInfo_JP3:
                            _goldballOfPlate[i][1].setNumber(0);
                            _risingTreasurePlates[i].ChangeRSymbol(1, 17);
                            break;
                        case cs_slot_platebig.kShowTypeInfo_JP4:
                            _goldballOfPlate[i][1].setNumber(0);
                            _risingTreasurePlates[i].ChangeRSymbol(1, 18);
                            break;
                        default:
                            _goldballOfPlate[i][1].setNumber(final_plate_type_info);
                            _risingTreasurePlates[i].ChangeRSymbol(1, _maxPlate);
                            break;
                    }
                }
            }
        }
    }

    private void PlayCurtainOrCallDelegate(bool slow, CurtainHalfDelegate delHalf, CurtainEndDelegate delEnd)
    {
        // The local player gets a timed curtain (4 s when slow, 0.16 s otherwise) that fires the
        // delegates; other seats call both at once, half first.
        if (isPlayer())
        {
            _curtainHalfDelegate = delHalf;
            _curtainEndDelegate = delEnd;

            if (slow)
            {
                TweenCurtain(4f);
            }
            else
            {
                TweenCurtain(0.16f);
            }
        }
        else
        {
            if (delHalf != null) { delHalf(); }
            if (delEnd != null) { delEnd(); }
        }
    }

    private void SwitchToBonusPlate()
    {
        // Local player only: plays the RiseUpStart background fade forward and rewinds it.
        if (isPlayer())
        {
            _twsaFreeSpinStart.PlayForward();
            _twsaFreeSpinStart.ResetToBeginning();
        }
    }
    private void AfterSwitchToBonusPlate()
    {
        if (isPlayer())
        {
            _twsaFreeSpinStart.PlayReverse();
        }
    }

    private void SwitchBackToNormalPlate()
    {
        // Clears the held cells; SwitchTheme(false) leaves the objects as they are.
        _oldBonusServerSymbolsByIndex.Clear();
        SwitchTheme(false);
    }

    private void AfterSwitchBackToNormalPlate()
    {
        // Sends PROCEED_TO_MULTIPLY when the curtain ends, local player only.
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
        }
    }

	private void ApplyNormalPlate(cs_slots_result_data resultData)
    {
		// Sets each plate's icon and final frame straight from the decoded result, then applies
		// show types without animating them.
		for (int i = 0; i < resultData.source_symbol_types.Length; ++i)
        {
            Plate sl_plate = _slot_plate[i].GetComponent<Plate>();
			IconSprite iconSprite = _slot_plate[i].GetComponent<IconSprite>();
			iconSprite.SetFrame(resultData.source_symbol_types[i] - 1);
            sl_plate._final_plate = resultData.source_symbol_types[i] - 1;
		}

		ProcessShowType(resultData, false);

    }

    private void InitSlotStateColor()
    {
        // Restores full color on every plate and big plate, and on the gold-ball digits of plates
        // now showing the gold-ball.
        for (int i = 0; i < _slot_plate.Length; ++i)
        {
            _slot_plate[i].gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);

            if (_slot_plate[i].GetComponent<cs_slot_plate>()._now_plate == _maxPlate)
            {
                _normal_goldball_number[i].SetColor(new Color(1f, 1f, 1f));
            }
        }

        for (int i = 0; i < _slot_plate_big.Length; ++i)
        {
            _slot_plate_big[i].gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
        }
    }

    public override void ProcessShowType(cs_slots_result_data slots_result_data, bool applyNow)
    {
        // When applying at once, reads show-type data into plates and switches views by layout: 1
        // collection view only, 2 big plates, 3 both; the local player's background then follows
        // the layout.
        base.ProcessShowType(slots_result_data, applyNow);
		if (applyNow)
		{
            checkProcessShowType(slots_result_data, false);
            int layoutType = slots_result_data.LayoutMode;
            if (layoutType == 1)
            {
                SwitchTheme(false);
                SwitchCollection(true);
            }
            else if (layoutType == 2)
            {
                checkGoldBallData();
                SwitchTheme(true);
            }
            else if (layoutType == 3)
            {
                checkGoldBallData();

                SwitchTheme(true);
                SwitchCollection(true);
            }

            if (isPlayer())
            {
                showFreeSpinBackGround(layoutType);
            }
        }
    }

    public override void initSlotState()
    {
        // Resets visuals before a spin: hides the ready-hand effect and any collection-end display
        // for the local player, restores colors on the prize layer by mode, restores every plate's
        // normal cycle with fast cycle 2, then runs the base reset.
        if (isPlayer())
        {
            if (_objReadyHandEffect.activeSelf)
            {
                _objReadyHandEffect.SetActive(false);
                _objReadyHandParticle1.SetActive(false);
                _objReadyHandParticle2.SetActive(false);
                _objReadyHandParticle3.SetActive(false);
            }

            if (_collectAniTargetBg.activeSelf)
            {
                _collectAniTargetBg.SetActive(false);
                cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(false, income);
            }
        }
        

        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            if (scatter_mode == 0) // 一般
            {
                InitSlotStateColor();
            }
            else if (scatter_mode == 2) // FreeSpin
            {
                // In mode 2 big plate 1 is hidden during line prizes; if it is still hidden it is
                // shown again here.
                if (_slot_plate_big[1] != null && !_slot_plate_big[1].activeSelf)
                {
                    InitSlotStateColor();
                    _slot_plate_big[1].gameObject.SetActive(true);
                }
            }
        }


        for (int i = 0 ; i < _slot_plate.Length ; i++)
		{
			_slot_plate[i].GetComponent<cs_slot_plate>().setNormalCycle(plateCycleCount[i]);
			_slot_plate[i].GetComponent<cs_slot_plate>().setFastCycle(2);
		}
		base.initSlotState();
	}

    public override void runSlot(cs_slots_result_data incoming_slots_result_data, bool free_spin)
    {
        // Entry point for every result. Decodes symbols in place, adjusts music and held cells for
        // the layout, runs first-spin rebuilds, prepares strip tables and ready-hand data, then
        // calls runSlotAfter once the prize buffer is ready. Returns at once until initPlate has
        // finished.
        if (!isInitPlate)
        {
            return;
        }
        
        // From here on source_symbol_types holds frame + 1, which every later reader relies on.
        int[] newPlateSource = deCodePlateID(incoming_slots_result_data.source_symbol_types);
        for (int i = 0; i < newPlateSource.Length; ++i)
        {
            incoming_slots_result_data.source_symbol_types[i] = newPlateSource[i];
        }

        int now_layoutmode = incoming_slots_result_data.LayoutMode;

        if (isPlayer())
        {
            showFreeSpinBackGround(now_layoutmode);
            // A layout change resets the combo counters and picks music: normal for 0, bonus for 1
            // and 3, feature for 2.
            if (scatter_mode != now_layoutmode)
            {
                c1_combo = 0;
                c1_level = 0;

                if (now_layoutmode == 0)
                {
                    cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.BackgroundMusic_NORMAL);
                }
                else if (now_layoutmode == 1 || now_layoutmode == 3)
                {
                    cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.BackgroundMusic_BONUS);
                }
                else if (now_layoutmode == 2)
                {
                    cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.BackgroundMusic_FEATURE);
                }
            }
        }

        // 當 Free 旋轉時
        if (free_spin)
        {
            free_spin_count = incoming_slots_result_data.SpeciallTime;
            // 瑞獸奪寶模式
            if (now_layoutmode == 3 && free_spin_count == 1)
            {
                // First spin of mode 3: cells 3 to 11, the middle three columns, are marked held
                // at once so only the outer columns respin.
                _oldBonusServerSymbolsByIndex.Clear();

                // 先把3x3的舊gold accumulate做執行 剩下的才是全新的gold accumulate前3個的集氣條
                for (int i = 0; i < incoming_slots_result_data.source_symbol_types.Length; ++i)
                {
                    if (i == 3 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8 || i == 9 || i == 10 || i == 11)
                    {
                        if (!_oldBonusServerSymbolsByIndex.ContainsKey(i))
                        {
                            _oldBonusServerSymbolsByIndex.Add(i, _maxPlate);
                        }
                    }
                }
            }
            // Shows the free-spin board, held dragons and side boards for the local player at the
            // start of a sequence.
            checkSpecialEvent(now_layoutmode, incoming_slots_result_data.remain);








            // Other seats set the big plates straight to their results in mode 3.
            if (!isPlayer() && now_layoutmode == 3)
            {
                for (int i = 0; i < _slot_plate_big.Length; ++i)
                {
                    Plate plate = _slot_plate_big[i].GetComponent<Plate>();
                    plate._final_plate = incoming_slots_result_data.source_symbol_types[plate.ID] - 1;
                    plate.changeFinalEndPlate();
                }
            }
        }

        // 當 Free 旋轉時
        if (free_spin)
        {
            // Mode 1 hides the overlay and big plates and shows collection view; mode 2 shows big
            // plates without collection view; mode 3 shows both.
            if (now_layoutmode == 1)
            {
                if (isPlayer())
                {
                    _objRows.SetActive(false);
                }
                else
                {
                    _objEffectRiseUp.SetActive(false);
                }
                

                for (int i = 0; i < _slot_plate_big.Length; ++i)
                {
                    _slot_plate_big[i].SetActive(false);
                }

                SwitchCollection(true);
            }
            else if (now_layoutmode == 2)
            {
                checkGoldBallData(now_layoutmode);
                SwitchCollection(false);
                SwitchTheme(true);
            }
            else if (now_layoutmode == 3)
            {
                checkGoldBallData(0);
                SwitchTheme(true);
                SwitchCollection(true);
            }


            // 特別的動畫場面
            if (_firstSpin && now_layoutmode == 1)
            {
                // First-spin rebuild for mode 1, used when this seat's first result is already a
                // collection spin: rebuilds strip tables from the result with the initPlate rule,
                // marks gold-ball cells held, snaps plates and strips to their results and shows
                // final multipliers.
                _plateReelData.Clear();
                for (int i = 0; i < _reelCount.Length; ++i)
                {
                    _reelCount[i] = 0;
                }

                int count1 = 3;
                int count2 = 5;
                int imgsIndex = 0;
                for (int i = 0; i < count1 * count2; ++i)
                {
                    if (incoming_slots_result_data.source_symbol_types[i] - 1 == _maxPlate)
                    {
                        _plateReelData.Add(i, wheel_type_list_two.reelOne);
                    }
                    else
                    {
                        imgsIndex++;
                        switch (imgsIndex)
                        {
                            case 1:
                                _plateReelData.Add(i, wheel_type_list_two.reelOne);
                                break;
                            case 2:
                                _plateReelData.Add(i, wheel_type_list_two.reelTwo);
                                break;
                            case 3:
                                _plateReelData.Add(i, wheel_type_list_two.reelThree);
                                break;
                            case 4:
                                _plateReelData.Add(i, wheel_type_list_two.reelFour);
                                break;
                            case 5:
                                _plateReelData.Add(i, wheel_type_list_two.reelFive);
                                break;
                            case 6:
                                _plateReelData.Add(i, wheel_type_list_two.reelSix);
                                break;
                            case 7:
                                _plateReelData.Add(i, wheel_type_list_two.reelSeven);
                                break;
                            case 8:
                                _plateReelData.Add(i, wheel_type_list_two.reelNight);
                                break;
                            case 9:
                                _plateReelData.Add(i, wheel_type_list_two.reelNine);
                                break;
                            default:
                                break;
                        }
                    }
                }


                // Held cells are rebuilt from this result; the ContainsKey check skips duplicates.
                _oldBonusServerSymbolsByIndex.Clear();
                for (int i = 0; i < incoming_slots_result_data.source_symbol_types.Length; ++i)
                {
                    if (_bonusSymbols.Contains(incoming_slots_result_data.source_symbol_types[i] - 1) && !_oldBonusServerSymbolsByIndex.ContainsKey(i))
                    {
                        _oldBonusServerSymbolsByIndex.Add(i, _maxPlate);
                    }
                }

                checkProcessShowType(incoming_slots_result_data, false);


                // Cells 15 to 19 show a random pool frame and keep _final_plate −1.
                for (int i = 0; i < _slot_plate.Length; ++i)
                {
                    Plate plate = _slot_plate[i].GetComponent<Plate>();

                    if (plate.ID < _maxPlate)
                    {
                        plate._final_plate = incoming_slots_result_data.source_symbol_types[plate.ID] - 1;
                        plate.changeFinalEndPlate();
                    }
                    else
                    {
                        if (_symbolPool != null)
                        {
                            plate._final_plate = _symbolPool[UnityEngine.Random.Range(0, _symbolPool.Count)]-1;
                        }
                        else
                        {
                            plate._final_plate = UnityEngine.Random.Range(0, _machineConfig.symbol_type_num);
                        }

                        plate.changeFinalEndPlate();
                        plate._final_plate = -1;
                    }
                }

                if (isPlayer())
                {
				    _riseCollect.gameObject.SetActive(true);
                }

				for (int i = 0; i < _slot_plate.Length; ++i)
				{
					_slot_plate[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				}

				// Strips take their cell's final frame and stencils stay off until a collection
				// respin starts.
				for (int i = 0; i < _risingTreasurePlates.Length; ++i)
				{
					_risingTreasurePlates[i]._final_plate = _slot_plate[i].GetComponent<Plate>()._final_plate;
					_spriteRenderers[i].enabled = false;
				}
				checkSmallGoldBallData(now_layoutmode);
				SwitchCollection(true);

                _firstSpin = false;
                // Other seats apply the collection data and return without spinning; the local
                // player goes on to runSlotAfter.
                if (isPlayer() == false)
                {
                    ApplyCollectionData();
                    scatter_mode = now_layoutmode;
                    return;
                }
            }

            // 特別的動畫場面
            if (_firstSpin && now_layoutmode == 3)
            {
                // Same first-spin rebuild for mode 3, with both big plates also set to the results
                // at their ids and their gold-ball pictures refreshed.
                _oldBonusServerSymbolsByIndex.Clear();
                for (int i = 0; i < incoming_slots_result_data.source_symbol_types.Length; ++i)
                {
                    if (_bonusSymbols.Contains(incoming_slots_result_data.source_symbol_types[i] - 1) && !_oldBonusServerSymbolsByIndex.ContainsKey(i))
                    {
                        _oldBonusServerSymbolsByIndex.Add(i, _maxPlate);
                    }
                }

                checkProcessShowType(incoming_slots_result_data, false);


                for (int i = 0; i < _slot_plate.Length; ++i)
                {
                    Plate plate = _slot_plate[i].GetComponent<Plate>();

                    if (plate.ID < _maxPlate)
                    {
                        plate._final_plate = incoming_slots_result_data.source_symbol_types[plate.ID] - 1;
                        plate.changeFinalEndPlate();
                    }
                    else
                    {
                        if (_symbolPool != null)
                        {
                            plate._final_plate = _symbolPool[UnityEngine.Random.Range(0, _symbolPool.Count)]-1;
                        }
                        else
                        {
                            plate._final_plate = UnityEngine.Random.Range(0, _machineConfig.symbol_type_num);
                        }

                        plate.changeFinalEndPlate();
                        plate._final_plate = -1;
                    }
                }
                //加入
                for (int i = 0; i < _slot_plate_big.Length; ++i)
                {
                    Plate plate = _slot_plate_big[i].GetComponent<Plate>();
                    plate._final_plate = incoming_slots_result_data.source_symbol_types[plate.ID] - 1;
                    plate.changeFinalEndPlate();
                }
                checkGoldBallData(now_layoutmode);

                
                SwitchTheme(true);
                if (isPlayer())
                {
				    _riseCollect.gameObject.SetActive(true);
                }

				for (int i = 0; i < _slot_plate.Length; ++i)
				{
					_slot_plate[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				}

				for (int i = 0; i < _risingTreasurePlates.Length; ++i)
				{
					_risingTreasurePlates[i]._final_plate = _slot_plate[i].GetComponent<Plate>()._final_plate;
					_spriteRenderers[i].enabled = false;
				}
				checkSmallGoldBallData(now_layoutmode);
				SwitchCollection(true);

                _firstSpin = false;
                if (isPlayer() == false)
                {
                    ApplyCollectionData();
                    scatter_mode = now_layoutmode;
                    return;
                }
            }


            // c1_combo keeps the largest number of held cells seen in the sequence, while c1_level
            // restarts every spin.
            if (_oldBonusServerSymbolsByIndex.Count > c1_combo)
            {
                c1_combo = _oldBonusServerSymbolsByIndex.Count;
            }
            c1_level = 0;
        }

        _firstSpin = false;
        scatter_mode = now_layoutmode;

        // Prize prototypes are looked up only on the first run, when the buffer is still empty.
        if (_prize_buffer_big.Count == 0)
        {
			GameObject prize_layer = GameObject.Find("prize_object") as GameObject;

            for (int i = 0; i < _maxPlate; ++i)
            {
                GameObject go;

                if (i == 3 || i == 8)
                {
                    go = prize_layer.transform.Find("prize" + 0).gameObject;
                }
                else
                {
                    go = prize_layer.transform.Find("prize" + i).gameObject;
                }
                _prize_buffer_big.Add(i, go);
            }
        }




        // Back on the normal layout: a paid spin hides overlays and big plates and leaves
        // collection view, and held cells and combo counters clear in either case.
        if (now_layoutmode == 0)
        {
            if (!free_spin)
            {
                if (_slot_plate_big[1].activeSelf)
                {
                    isTurnNormalTranform = true;
                }

                if (isPlayer())
                {
                    _objRows.SetActive(false);
                }
                else
                {
                    _objEffectRiseUp.SetActive(false);
                }


                for (int i = 0; i < _slot_plate_big.Length; ++i)
                {
                    _slot_plate_big[i].SetActive(false);
                }
                SwitchCollection(false);
            }

            _oldBonusServerSymbolsByIndex.Clear();
            c1_combo = 0;
            c1_level = 0;
        }

        // 當 Free 旋轉時
        if (incoming_slots_result_data.scatter && !free_spin)
        {
            // A scatter on a paid spin prepares strip tables from this result for the collection
            // spins that may follow, and hides the overlays.
            _plateReelData.Clear();
            for (int i = 0; i < _reelCount.Length; ++i)
            {
                _reelCount[i] = 0;
            }

            int count1 = 3;
            int count2 = 5;
            int imgsIndex = 0;
            for (int i = 0; i < count1 * count2; ++i)
            {
                if (incoming_slots_result_data.source_symbol_types[i] - 1 == _maxPlate)
                {
                    _plateReelData.Add(i, wheel_type_list_two.reelOne);
                }
                else
                {
                    imgsIndex++;
                    switch (imgsIndex)
                    {
                        case 1:
                            _plateReelData.Add(i, wheel_type_list_two.reelOne);
                            break;
                        case 2:
                            _plateReelData.Add(i, wheel_type_list_two.reelTwo);
                            break;
                        case 3:
                            _plateReelData.Add(i, wheel_type_list_two.reelThree);
                            break;
                        case 4:
                            _plateReelData.Add(i, wheel_type_list_two.reelFour);
                            break;
                        case 5:
                            _plateReelData.Add(i, wheel_type_list_two.reelFive);
                            break;
                        case 6:
                            _plateReelData.Add(i, wheel_type_list_two.reelSix);
                            break;
                        case 7:
                            _plateReelData.Add(i, wheel_type_list_two.reelSeven);
                            break;
                        case 8:
                            _plateReelData.Add(i, wheel_type_list_two.reelNight);
                            break;
                        case 9:
                            _plateReelData.Add(i, wheel_type_list_two.reelNine);
                            break;
                        default:
                            break;
                    }
                }
            }
            _plateReelData2.Clear(); // (index, reel_data)
            {
                _plateReelData2.Add(0, wheel_type_list_four.reelOne);
                _plateReelData2.Add(1, wheel_type_list_four.reelTwo);
                _plateReelData2.Add(2, wheel_type_list_four.reelThree);
                _plateReelData2.Add(12, wheel_type_list_four.reelFour);
                _plateReelData2.Add(13, wheel_type_list_four.reelFive);
                _plateReelData2.Add(14, wheel_type_list_four.reelSix);
            }




            if (isPlayer())
            {
                _objRows.SetActive(false);
            }
            else
            {
                _objEffectRiseUp.SetActive(false);
            }


            for (int i = 0; i < _slot_plate_big.Length; ++i)
            {
                _slot_plate_big[i].SetActive(false);
            }
        }


        // FreeSpin 特殊
        if (!free_spin)
        {
            // Ready-hand detection on paid spins: the scan stops at the second frame-1 symbol and
            // records its one-based column; a second hit at cell 7 gives 7 / 3 + 1 = 3.
            _twoPlates.Clear();
            _threePlates.Clear();
            _fourPlates.Clear();
            _finalPlates.Clear();
            _stopConutForReadyHand = 0;
            _isReadyHand = false;
            _readyHandStartPlateIndex = -1;
            int count = 0;
            for (int i = 0; i < incoming_slots_result_data.source_symbol_types.Length - 3; ++i)
            {
                int symbol = incoming_slots_result_data.source_symbol_types[i] - 1;

                if (symbol == 1)
                {
                    count += 1;
                }
                
                if (count == 2 && _readyHandStartPlateIndex == -1)
                {
                    int temp = (int)(i / 3);
                    int temp2 = temp + 1;
                    _readyHandStartPlateIndex = temp2;
                }

                if (count >= 2)
                {
                    _isReadyHand = true;
                    break;
                }
            }
        }


        // 更換盤面顯示
        if (_isChangeShowSlot && incoming_slots_result_data.vipAnim > 0 && incoming_slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            // Big plates take the results of cells 7 and 8; the VIP branch also copies the
            // first-pass result and the VIP mode.
            if (incoming_slots_result_data.source_symbol_types.Length > 0)
            {
                int[] index = new int[]{7, 8};
                for (int i = 0; i < index.Length; ++i)
                {
                    Plate plate = _slot_plate_big[i].GetComponentInChildren<Plate>();
                    plate._vipMode = _vipMode;
                    plate._final_plate = incoming_slots_result_data.source_symbol_types[index[i]] - 1;
                    plate._final_plate_first = incoming_slots_result_data.source_symbol_types_first[index[i]] - 1;
                }
            }
        }
        else
        {
            if (incoming_slots_result_data.source_symbol_types.Length > 0)
            {
                int[] index = new int[]{7, 8};
                for (int i = 0; i < index.Length; ++i)
                {
                    Plate plate = _slot_plate_big[i].GetComponentInChildren<Plate>();
                    plate._final_plate = incoming_slots_result_data.source_symbol_types[index[i]] - 1;
                }
            }
        }



        // 瑞獸曳尊模式
        if (scatter_mode == 2)
        {
            // Mode 2 resets plate colors and shows both big plates.
            for (int i = 0; i < _slot_plate.Length; ++i)
            {
                _slot_plate[i].gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);

                if (_slot_plate[i].GetComponent<cs_slot_plate>()._now_plate == _maxPlate)
                {
                    _normal_goldball_number[i].SetColor(new Color(1f, 1f, 1f));
                }
            }

            for (int i = 0; i < _slot_plate_big.Length; ++i)
            {
                _slot_plate_big[i].SetActive(true);
            }
        }

        // 一般普通模式
        if (scatter_mode == 0)
        {
            // Flags each column that holds a gold-ball, using cell index / 3; a gold-ball at cell
            // 7 flags column 2. Cells from 15 up are skipped.
            spin_level = 0;
            spin_level_count = 0;
            normal_gold_sound = null;
            normal_gold_sound = new int[5];

            for (int i = 0; i < incoming_slots_result_data.source_symbol_types.Length; ++i)
            {
                if (i >= _maxPlate)continue;

                int symbol = incoming_slots_result_data.source_symbol_types[i] - 1;
                if (i / 3 == 0)
                {
                    if (symbol == _maxPlate)
                    {
                        normal_gold_sound[0] = 1;
                    }
                }
                else if (i / 3 == 1)
                {
                    if (symbol == _maxPlate)
                    {
                        normal_gold_sound[1] = 1;
                    }
                }
                else if (i / 3 == 2)
                {
                    if (symbol == _maxPlate)
                    {
                        normal_gold_sound[2] = 1;
                    }
                }
                else if (i / 3 == 3)
                {
                    if (symbol == _maxPlate)
                    {
                        normal_gold_sound[3] = 1;
                    }
                }
                else if (i / 3 == 4)
                {
                    if (symbol == _maxPlate)
                    {
                        normal_gold_sound[4] = 1;
                    }
                }
            }
        }
        // Spinning starts only once the prize buffer is ready; otherwise this result does not
        // start a spin here.
        if (getCsSlotPrizeManager().IsPrizeBufferPrepare)
        {
            runSlotAfter(incoming_slots_result_data, free_spin);
        }
    }






    protected override IEnumerator spinPlatePlane() 
    {

        // Started by runSlotAfter. On a sequence's first free spin it first waits (3.6 s, or 4 s
        // in the local player's mode 2) and sets up views, then runs the spin coroutine for the
        // mode: collection, free-spin layout, mode-3 collection, or normal.
        if (_is_free_spin)
        {
            if (isPlayer())
            {
                if (scatter_mode == 1)
                {
                    if (free_spin_count == 1)
                    {
                        SwitchCollection(true);
                        yield return new WaitForSeconds(3.6f);
                    }
                }
                else if (scatter_mode == 2)
                {
                    if (free_spin_count == 1)
                    {
                        yield return new WaitForSeconds(4f);
                        checkGoldBallData();
                        SwitchTheme(true);
                    }
                }
                else if (scatter_mode == 3)
                {
                    if (free_spin_count == 1)
                    {
                        SwitchCollection(true);
                        yield return new WaitForSeconds(3.6f);
                    }
                }
            }
            else
            {
                if (scatter_mode == 1)
                {
                    if (free_spin_count == 1)
                    {
                        SwitchCollection(true);
                        yield return new WaitForSeconds(3.6f);
                    }
                }
                else if (scatter_mode == 2)
                {
                    if (free_spin_count == 1)
                    {
                        yield return new WaitForSeconds(3.6f);
                        checkGoldBallData();
                        SwitchTheme(true);
                    }
                }
                else if (scatter_mode == 3)
                {
                    if (free_spin_count == 1)
                    {
                        SwitchCollection(true);
                        yield return new WaitForSeconds(3.6f);
                    }
                }
            }
        }
        

        if (_is_free_spin)      // FreeSpin
        {
            if (scatter_mode == 1)
            {
                playSound(SoundType.Collection_Spin);
                yield return StartCoroutine(SpinBonusPlates());
            }
            else if (scatter_mode == 2)
            {
                yield return StartCoroutine(SpinFreeSpinPlates());
            }
            else if (scatter_mode == 3)
            {
                playSound(SoundType.Collection_Spin);
                yield return StartCoroutine(SpinBonus2Plates());
            }
        }
        else                    // Normal
        {
            yield return StartCoroutine(SpinNormalPlates());
        }
    }

	private IEnumerator SpinBonusPlates()
	{
		// Resets every strip and starts those of non-held cells in index order 0 to 14, 0.15 s
		// apart, counting them in _spinCount. With nine held cells, six strips start over about
		// 0.9 s.
		int[] final_plate = new int[_maxPlate];
		int height = 3;
		int width = 5;
        _spinCount = 0;
        _preStopCount = 0;
        for (int i = 0; i < _maxPlate; ++i)
        {
            _risingTreasurePlates[i].Reset();
        }

        bool fastSpin = _slots_result_data.fastspin;

        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; ++i)
        {
            int symbol = _slots_result_data.source_symbol_types[i] - 1;
            final_plate[i] = symbol;
        }


        for (int i = 0; i < height; ++i)
        {
            for (int j = i * width; j < width + i * width; ++j)
            {
                _risingTreasurePlates[j]._final_plate = final_plate[j];
                if (!_oldBonusServerSymbolsByIndex.ContainsKey(j))
                {
                    _risingTreasurePlates[j].Spin(true, false);
                    _spinCount++;
                    yield return new WaitForSeconds(0.15f);
                }
            }
        }
    }

	private IEnumerator SpinBonus2Plates()
	{
		// Mode-3 counterpart of SpinBonusPlates; the difference lies in SlotStep, which draws from
		// _plateReelData2 in this mode.
		int[] final_plate = new int[_maxPlate];
		int height = 3;
		int width = 5;
        _spinCount = 0;
        _preStopCount = 0;
        for (int i = 0; i < _maxPlate; ++i)
        {
            _risingTreasurePlates[i].Reset();
        }

        bool fastSpin = _slots_result_data.fastspin;

        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; ++i)
        {
            int symbol = _slots_result_data.source_symbol_types[i] - 1;
            final_plate[i] = symbol;
        }


        for (int i = 0; i < height; ++i)
        {
            for (int j = i * width; j < width + i * width; ++j)
            {
                _risingTreasurePlates[j]._final_plate = final_plate[j];
                if (!_oldBonusServerSymbolsByIndex.ContainsKey(j))
                {
                    _risingTreasurePlates[j].Spin(true, false);
                    _spinCount++;
                    yield return new WaitForSeconds(0.15f);
                }
            }
        }
    }

    private IEnumerator SpinFreeSpinPlates()
    {
        // Spins the free-spin layout in three groups 0.15 s apart: column 0 (15, 0, 1, 2), the big
        // plates (7 and 8, big indices 0 and 1), and column 4 (19, 12, 13, 14). Column 4 gets fast
        // cycle 5, plus 5 extra cycles on fast spins, which SlotStop removes after ten stops.
        bool fastSpin = _slots_result_data.fastspin;
        wheel_type = 3;
        List<int[]> move_data = new List<int[]>();
        int[] data1 = new int[] { _maxPlate, 0, 1, 2 };               // 15, 0, 1, 2
        int[] data2 = new int[] { 7, 8 };                       // 7, 8
        int[] data3 = new int[] { 19, 12, 13, 14 };             // 19, 12, 13, 14
        move_data.Add(data1);
        move_data.Add(data2);
        move_data.Add(data3);

        for (int i = 0; i < move_data.Count; ++i)
        {
            for (int j = 0; j < move_data[i].Length; ++j)
            {
                int plate_id = move_data[i][j];
                Plate plate = null;
                if (plate_id == 7 || plate_id == 8)
                {
                    plate = _slot_plate_big[plate_id - 7].GetComponentInChildren<Plate>();
                }
                else
                {
                    plate = _slot_plate[plate_id].GetComponentInChildren<Plate>();

                    if (plate_id == 19 || plate_id == 12 || plate_id == 13 || plate_id == 14)
                    {
                        if (fastSpin)
                        {
                            plate.addCycleNum(5);
                        }

                        cs_slot_plate slot_plate_cs = plate as cs_slot_plate;
                        slot_plate_cs.setFastCycle(5);
                    }
                }
                // VIP mode 2 spins the row named by the change-show data with its special flag
                // set.
                if (_isChangeShowSlot && _vipMode == 2)
                {
					cs_changeshow_data_xml data = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
					if (data != null)
					{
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

    private IEnumerator SpinNormalPlates()
    {
        // Paid spin. Without ready-hand, columns start 0.15 s apart. With ready-hand, later
        // columns are held back without a stagger, then started together with extra cycles so they
        // keep spinning while earlier columns stop.
        bool fastSpin = _slots_result_data.fastspin;
        wheel_type = 1;
        if (_isReadyHand)
        {
            bool _isDelaySpin = true;
            for(int i = 0 ; i < _width ; ++i)
            {
                for(int j = (i*_height) ; j < (_height + i*_height) ; ++j)
                {
                    Plate plate = _slot_plate[_plate_id[j]].GetComponentInChildren<Plate>();

                    GameObject dragon1 = _normal_goldball_number[_plate_id[j]]._icon_c1_dragon;
                    GameObject dragon2 = _normal_goldball_number[_plate_id[j]]._icon_c1;

                    dragon1.SetActive(false);                   setSkeletonAnimationState(dragon1, false);
                    dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);
                    _slot_plate[_plate_id[j]].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

                    if (_plate_id[j] < _maxPlate)
                    {
                        _risingTreasurePlates[_plate_id[j]].SetShowTypeInt(0, true);
                        _spriteRenderers[_plate_id[j]].enabled = false;
                    }

                    // Column 2 is held when the ready-hand starts in column 1 or 2, column 3 when
                    // it starts in 1 to 3, and column 4 when it starts in 1 to 4.
                    if (_plate_id[j] == 6 || _plate_id[j] == 7 || _plate_id[j] == 8 || _plate_id[j] == 17)
                    {
                        if (_readyHandStartPlateIndex == 1 || _readyHandStartPlateIndex == 2)
                        {
                            _isDelaySpin = false;
                            _threePlates.Add(plate);
                            continue;
                        }
                    }
                    else if (_plate_id[j] == 9 || _plate_id[j] == 10 || _plate_id[j] == 11 || _plate_id[j] == 18)
                    {
                        if (_readyHandStartPlateIndex == 1 || _readyHandStartPlateIndex == 2 || _readyHandStartPlateIndex == 3)
                        {
                            _isDelaySpin = false;
                            _fourPlates.Add(plate);
                            continue;
                        }
                    }

                    if (_plate_id[j] == 12 || _plate_id[j] == 13 || _plate_id[j] == 14 || _plate_id[j] == 19)
                    {
                        if (_readyHandStartPlateIndex == 1 || _readyHandStartPlateIndex == 2 || _readyHandStartPlateIndex == 3 || _readyHandStartPlateIndex == 4)
                        {
                            _isDelaySpin = false;
                            _finalPlates.Add(plate);
                            continue;
                        }
                    }

                    if (_isChangeShowSlot && _vipMode == 2)
                    {
						cs_changeshow_data_xml data = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
						if (data != null)
						{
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
                // Once any column is held the flag stays false, so no later column waits either.
                if (_isDelaySpin)
                {
                    yield return new WaitForSeconds(0.15f);
                    _isDelaySpin = true;
                }
            }

            // The first non-empty group sets boosts for itself and every later group. With the
            // start in column 2, column 2 gets +3 cycles and fast 6, column 3 +6 and fast 10,
            // column 4 +9 and fast 14.
            int addCycle = 0;
            start_count2 = 0;
            start_fast_count2 = 0;
            start_count3 = 0;
            start_fast_count3 = 0;
            start_count4 = 0;
            start_fast_count4 = 0;
            start_count5 = 0;
            start_fast_count5 = 0;

            if (_twoPlates.Count > 0)
            {

                Debug.Log("------->_twoPlates");
                start_count2 = 3;
                start_fast_count2 = 4 + addCycle;
                start_count3 = 6;
                start_fast_count3 = 8 + addCycle;
				start_count4 = 9;
				start_fast_count4 = 12 + addCycle;
				start_count5 = 12;
				start_fast_count5 = 16 + addCycle;
            }
            else if (_threePlates.Count > 0)
            {
                start_count3 = 3;
                start_fast_count3 = 6 + addCycle;
                start_count4 = 6;
                start_fast_count4 = 10 + addCycle;
                start_count5 = 9;
                start_fast_count5 = 14 + addCycle;
            }
            else if (_fourPlates.Count > 0)
            {
                start_count4 = 3;
                start_fast_count4 = 6 + addCycle;
                start_count5 = 6;
                start_fast_count5 = 10 + addCycle;
            }
            else if (_finalPlates.Count > 0)
            {
                start_count5 = 3;
                start_fast_count5 = 6 + addCycle;
            }

            for (int i = 0; i < _twoPlates.Count; ++i)
            {
				_twoPlates[i].addCycleNum(start_count2);
				cs_slot_plate slot_plate_cs = _twoPlates[i] as cs_slot_plate;
				slot_plate_cs.setFastCycle(start_fast_count2);

				_twoPlates[i].Spin(fastSpin, false);
            }

            for (int i = 0; i < _threePlates.Count; ++i)
            {
				_threePlates[i].addCycleNum(start_count3);
				cs_slot_plate slot_plate_cs = _threePlates[i] as cs_slot_plate;
				slot_plate_cs.setFastCycle(start_fast_count3);

				_threePlates[i].Spin(fastSpin, false);
            }

            for (int i = 0; i < _fourPlates.Count; ++i)
            {
				_fourPlates[i].addCycleNum(start_count4);
				cs_slot_plate slot_plate_cs = _fourPlates[i] as cs_slot_plate;
				slot_plate_cs.setFastCycle(start_fast_count4);

				_fourPlates[i].Spin(fastSpin, false);
            }

            for (int i = 0; i < _finalPlates.Count; ++i)
            {
                _finalPlates[i].addCycleNum(start_count5);
                cs_slot_plate slot_plate_cs = _finalPlates[i] as cs_slot_plate;
                slot_plate_cs.setFastCycle(start_fast_count5);

                _finalPlates[i].Spin(fastSpin, false);
            }
        }
        else
        {
			for (int i = 0; i < _width; ++i)
			{
				for (int j = (i * _height); j < (_height + i * _height); ++j)
                {
				    Plate plate = _slot_plate[_plate_id[j]].GetComponentInChildren<Plate>();

                    GameObject dragon1 = _normal_goldball_number[_plate_id[j]]._icon_c1_dragon;
                    GameObject dragon2 = _normal_goldball_number[_plate_id[j]]._icon_c1;

                    dragon1.SetActive(false);                   setSkeletonAnimationState(dragon1, false);
                    dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);
                    _slot_plate[_plate_id[j]].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

                    if (_plate_id[j] < _maxPlate)
                    {
                        _spriteRenderers[_plate_id[j]].enabled = false;
                    }

					if (_isChangeShowSlot && _vipMode == 2)
					{
						cs_changeshow_data_xml data = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
						if (data != null)
						{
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
                // When returning from the big plate layout all columns start together.
                if (!isTurnNormalTranform)
                {
                    yield return new WaitForSeconds(0.15f);
                }
			}

            if (isTurnNormalTranform)
            {
                isTurnNormalTranform = false;
            }
        }
    }

    protected override void OnPlateBounce(int plateIndex)
    {
        // When a whole column has stopped, plays a stop sound for each of its visible cells, local
        // player only.
        if (plateIndex == -1) { return; }

        int colIndex;
        if (isPlayer() && ColumnCompleted(plateIndex, ref _preStopFlag, out colIndex) && _earlyStopSoundEffect)
        {
            for (int i = 0; i < _affectiveHeight; ++i)
            {
                Plate sl_plate = _slot_plate[colIndex * _affectiveHeight + i].GetComponent<Plate>();
                playSound_reelStop(sl_plate._final_plate);
            }
        }
    }

    public void OnBonusPlateBounce(int index)
    {
        
    }

    public override void onChangePlate(int plate_id, IconSprite icon_sprite, cs_slot_plate cs)
    {
        // 一般冰盤轉動
        if (wheel_type == 1)
        {
            collect_type = 1;               // 普通機率在領彩金
            _normal_goldball_number[plate_id].SetShowTypePicture(0);
            GameObject dragon2 = _normal_goldball_number[plate_id]._icon_c1;
            dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);

            // Column 0 cells and extra plate 15 share one read position; the other columns follow
            // the same pattern with extra plates 16 to 19.
            if (plate_id == 0 || plate_id == 1 || plate_id == 2 || plate_id == _maxPlate)
            {
                if (icon_sprite != null)
                {
                    if (wheel_type1_1_index >= wheel_type_list_one.reelOne.Length)
                    {
                        wheel_type1_1_index = 0;
                    }

                    int temp = wheel_type_list_one.reelOne[wheel_type1_1_index];

                    if (temp == _maxPlate)
                    {
                        int showtype = icon_odds_data.randomOddsType(collect_type);
                        _normal_goldball_number[plate_id].SetShowTypePicture(showtype);
                    }

                    icon_sprite.SetFrame(temp);
                    wheel_type1_1_index += 1;
                }
            }
            else if (plate_id == 3 || plate_id == 4 || plate_id == 5 || plate_id == 16)
            {
                if (icon_sprite != null)
                {
                    if (wheel_type1_2_index >= wheel_type_list_one.reelTwo.Length)
                    {
                        wheel_type1_2_index = 0;
                    }

                    int temp = wheel_type_list_one.reelTwo[wheel_type1_2_index];

                    if (temp == _maxPlate)
                    {
                        int showtype = icon_odds_data.randomOddsType(collect_type);
                        _normal_goldball_number[plate_id].SetShowTypePicture(showtype);
                    }

                    icon_sprite.SetFrame(temp);
                    wheel_type1_2_index += 1;
                }
            }
            else if (plate_id == 6 || plate_id == 7 || plate_id == 8 || plate_id == 17)
            {
                if (icon_sprite != null)
                {
                    if (wheel_type1_3_index >= wheel_type_list_one.reelThree.Length)
                    {
                        wheel_type1_3_index = 0;
                    }

                    int temp = wheel_type_list_one.reelThree[wheel_type1_3_index];

                    if (temp == _maxPlate)
                    {
                        int showtype = icon_odds_data.randomOddsType(collect_type);
                        _normal_goldball_number[plate_id].SetShowTypePicture(showtype);
                    }

                    icon_sprite.SetFrame(temp);
                    wheel_type1_3_index += 1;
                }
            }
            else if (plate_id == 9 || plate_id == 10 || plate_id == 11 || plate_id == 18)
            {
                if (icon_sprite != null)
                {
                    if (wheel_type1_4_index >= wheel_type_list_one.reelFour.Length)
                    {
                        wheel_type1_4_index = 0;
                    }

                    int temp = wheel_type_list_one.reelFour[wheel_type1_4_index];

                    if (temp == _maxPlate)
                    {
                        int showtype = icon_odds_data.randomOddsType(collect_type);
                        _normal_goldball_number[plate_id].SetShowTypePicture(showtype);
                    }

                    icon_sprite.SetFrame(temp);
                    wheel_type1_4_index += 1;
                }
            }
            else if (plate_id == 12 || plate_id == 13 || plate_id == 14 || plate_id == 19)
            {
                if (icon_sprite != null)
                {
                    if (wheel_type1_5_index >= wheel_type_list_one.reelFive.Length)
                    {
                        wheel_type1_5_index = 0;
                    }

                    int temp = wheel_type_list_one.reelFive[wheel_type1_5_index];

                    if (temp == _maxPlate)
                    {
                        int showtype = icon_odds_data.randomOddsType(collect_type);
                        _normal_goldball_number[plate_id].SetShowTypePicture(showtype);
                    }

                    icon_sprite.SetFrame(temp);
                    wheel_type1_5_index += 1;
                }
            }
        }
        // 一般領獎界面
        else if (wheel_type == 2)
        {
            
        }
        // FREE冰盤轉動
        else if (wheel_type == 3)
        {
            // Free-spin layout: column 0 reads reelOne, big plates reelThree and column 4 reelFive
            // of table three.
            collect_type = 2;               // FREE機率在領彩金
            _normal_goldball_number[plate_id].SetShowTypePicture(0);

            if (plate_id == 0 || plate_id == 1 || plate_id == 2 || plate_id == _maxPlate)
            {
                GameObject dragon2 = _normal_goldball_number[plate_id]._icon_c1;
                dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);
                if (icon_sprite != null)
                {
                    if (wheel_type2_1_index >= wheel_type_list_three.reelOne.Length)
                    {
                        wheel_type2_1_index = 0;
                    }

                    int temp = wheel_type_list_three.reelOne[wheel_type2_1_index];

                    if (temp == _maxPlate)
                    {
                        int showtype = icon_odds_data.randomOddsType(collect_type);
                        _normal_goldball_number[plate_id].SetShowTypePicture(showtype);
                    }

                    icon_sprite.SetFrame(temp);
                    wheel_type2_1_index += 1;
                }
            }
            else if (plate_id == 6 || plate_id == 7 || plate_id == 8)
            {
                // Big plates (ids 7 and 8) reach this branch; the cast takes cs to be a big plate.
                cs_slot_platebig cs_platebig = cs as cs_slot_platebig;

                GameObject dragon2 = cs_platebig._icon_c1;
                dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);
                cs_platebig.SetShowTypePicture(0);

                if (wheel_type2_2_index >= wheel_type_list_three.reelThree.Length)
                {
                    wheel_type2_2_index = 0;
                }

                int temp = wheel_type_list_three.reelThree[wheel_type2_2_index];

                if (temp == _maxPlate)
                {
                    int showtype = icon_odds_data.randomOddsType(collect_type);
                    cs_platebig.SetShowTypePicture(showtype);
                }

                icon_sprite.SetFrame(temp);
                wheel_type2_2_index += 1;
            }
            else if (plate_id == 12 || plate_id == 13 || plate_id == 14 || plate_id == 19)
            {
                GameObject dragon2 = _normal_goldball_number[plate_id]._icon_c1;
                dragon2.SetActive(false);                   setSkeletonAnimationState(dragon2, false);
                if (icon_sprite != null)
                {
                    if (wheel_type2_3_index >= wheel_type_list_three.reelFive.Length)
                    {
                        wheel_type2_3_index = 0;
                    }

                    int temp = wheel_type_list_three.reelFive[wheel_type2_3_index];

                    if (temp == _maxPlate)
                    {
                        int showtype = icon_odds_data.randomOddsType(collect_type);
                        _normal_goldball_number[plate_id].SetShowTypePicture(showtype);
                    }

                    icon_sprite.SetFrame(temp);
                    wheel_type2_3_index += 1;
                }
            }
        }
    }

    public override void onCompletedPlate(int plate_id, int icon_id, IconSprite icon_sprite, int show_type, cs_slot_plate cs)
    {
        // 一般冰盤轉動
        if (wheel_type == 1)
        {
            _normal_goldball_number[plate_id].SetShowTypePicture(0);

            if (icon_id == _maxPlate)
            {
                switch (show_type)
                {
                    case 65535:
                        if (icon_sprite != null)
                        {
                            icon_sprite.SetFrame(16);
                        }
                        break;
                    case 65534:
                        if (icon_sprite != null)
                        {
                            icon_sprite.SetFrame(17);
                        }
                        break;
                    case 65533:
                        if (icon_sprite != null)
                        {
                            icon_sprite.SetFrame(18);
                        }
                        break;
                    default:
                        _normal_goldball_number[plate_id].SetShowTypePicture(show_type);
                        break;
                }
                if (isPlayer())
                {
                    GameObject dragon2 = _normal_goldball_number[plate_id]._icon_c1;
                    dragon2.SetActive(true);
                    setSkeletonAnimationState(dragon2, true);
                }
            }
        }
        // 一般領獎界面
        else if (wheel_type == 2)
        {
            
        }
        // FREE冰盤轉動
        else if (wheel_type == 3)
        {
            if (icon_id == _maxPlate)
            {
                int showtypeInfo = show_type;
                bool isPlateBig = false;
                cs_slot_platebig platebig = null;

                // Big plates take their show info from cell 3 and keep it, matching what
                // checkProcessShowType copies to them.
                if (plate_id == 7 || plate_id == 8)
                {
                    showtypeInfo = _slot_plate[3].gameObject.GetComponent<Plate>().ShowTypeInfo;
                    isPlateBig = true;
                    platebig = cs as cs_slot_platebig;
                    if (isPlayer())
                    {
                        GameObject dragon2 = platebig._icon_c1;
                        dragon2.SetActive(true);
                        setSkeletonAnimationState(dragon2, true);
                    }
                    if (platebig != null)
                    {
                        platebig.ShowTypeInfo = showtypeInfo;
                    }
                }
                else
                {
                    if (isPlayer())
                    {
                        GameObject dragon2 = _normal_goldball_number[plate_id]._icon_c1;
                        dragon2.SetActive(true);
                        setSkeletonAnimationState(dragon2, true);
                    }
                }

                switch (showtypeInfo)
                {
                    case 65535:
                        if (icon_sprite != null)
                        {
                            if (isPlateBig)
                            {
                                if (platebig != null)
                                {
                                    platebig.SetShowTypePicture(0);
                                }
                            }
                            else
                            {
                                _normal_goldball_number[plate_id].SetShowTypePicture(0);
                            }
                            icon_sprite.SetFrame(16);
                        }
                        break;
                    case 65534:
                        if (icon_sprite != null)
                        {
                            if (isPlateBig)
                            {
                                if (platebig != null)
                                {
                                    platebig.SetShowTypePicture(0);
                                }
                            }
                            else
                            {
                                _normal_goldball_number[plate_id].SetShowTypePicture(0);
                            }
                            icon_sprite.SetFrame(17);
                        }
                        break;
                    case 65533:
                        if (icon_sprite != null)
                        {
                            if (isPlateBig)
                            {
                                if (platebig != null)
                                {
                                    platebig.SetShowTypePicture(0);
                                }
                            }
                            else
                            {
                                _normal_goldball_number[plate_id].SetShowTypePicture(0);
                            }
                            icon_sprite.SetFrame(18);
                        }
                        break;
                    default:
                        if (isPlateBig)
                        {
                            if (platebig != null)
                            {
                                platebig.SetShowTypePicture(showtypeInfo);
                            }
                        }
                        else
                        {
                            _normal_goldball_number[plate_id].SetShowTypePicture(showtypeInfo);
                        }
                        break;
                }
            }
            else
            {
                // A non-gold result clears the multiplier picture, and for big plates also their
                // stored show info.
                if (plate_id == 7 || plate_id == 8)
                {
                    cs_slot_platebig cs_platebig = cs as cs_slot_platebig;
                    if (cs_platebig != null)
                    {
                        cs_platebig.SetShowTypePicture(0);
                        cs_platebig.ShowTypeInfo = 0;
                    }
                }
                else
                {
                    _normal_goldball_number[plate_id].SetShowTypePicture(0);
                }
            }
        }
    }

    public override void onPlateFinishEvent(int plate_id, int icon_id, IconSprite icon_sprite, int show_type, cs_slot_plate cs)
    {
        // Settled gold-balls get the same code-to-frame rule as in onCompletedPlate; other symbols
        // are left untouched.
        if (icon_id == _maxPlate)
        {
            switch (show_type)
            {
                case 65535:
                    if (icon_sprite != null)
                    {
                        _normal_goldball_number[plate_id].SetShowTypePicture(0);
                        icon_sprite.SetFrame(16);
                    }
                    break;
                case 65534:
                    if (icon_sprite != null)
                    {
                        _normal_goldball_number[plate_id].SetShowTypePicture(0);
                        icon_sprite.SetFrame(17);
                    }
                    break;
                case 65533:
                    if (icon_sprite != null)
                    {
                        _normal_goldball_number[plate_id].SetShowTypePicture(0);
                        icon_sprite.SetFrame(18);
                    }
                    break;
                default:
                    _normal_goldball_number[plate_id].SetShowTypePicture(show_type);
                    break;
            }
        }
    }






    public void SlotStep(int plateIndex, int plateCountIndex) 
    {
        // Strip step callback. In mode 1 or 3 it puts the next table entry into the stepping slot,
        // advancing and wrapping the cell's read position, and gives ordinary symbols tint 1 while
        // gold-balls get tint 0 and a random multiplier from table 1.
        if (_is_free_spin)
        {
            if (scatter_mode == 1)
            {
                int plate = 0;
                Material tempColor = _risingTreasurePlates[plateIndex].RSymbols[plateCountIndex].sharedMaterial;
                plate = _plateReelData[plateIndex][_reelCount[plateIndex]];
                _reelCount[plateIndex]++;
                if (_reelCount[plateIndex] >= _plateReelData[plateIndex].Length)
                {
                    _reelCount[plateIndex] = 0;
                }
                _goldballOfPlate[plateIndex][plateCountIndex].init();
                _risingTreasurePlates[plateIndex].ChangeRSymbol(plateCountIndex, plate);
                tempColor.SetFloat(_bonusTintLavelID[plateIndex], 1.0f);

                if (plate == _maxPlate)
                {
                    tempColor.SetFloat(_bonusTintLavelID[plateIndex], 0.0f);
                    if (plateCountIndex == 1)
                    {
                        // 普通機率在領彩金
                        int showtype = icon_odds_data.randomOddsType(1);
                        _goldballOfPlate[plateIndex][plateCountIndex].setNumber(showtype);
                    }
                    else
                    {
                        int showtype = icon_odds_data.randomOddsType(1);
                        _goldballOfPlate[plateIndex][plateCountIndex].setNumber(showtype);
                    }
                }
            }
            else if (scatter_mode == 3)
            {
                int plate = 0;
                Material tempColor = _risingTreasurePlates[plateIndex].RSymbols[plateCountIndex].sharedMaterial;
                plate = _plateReelData2[plateIndex][_reelCount2[plateIndex]];
                _reelCount2[plateIndex]++;
                if (_reelCount2[plateIndex] >= _plateReelData2[plateIndex].Length)
                {
                    _reelCount2[plateIndex] = 0;
                }
                _goldballOfPlate[plateIndex][plateCountIndex].init();
                _risingTreasurePlates[plateIndex].ChangeRSymbol(plateCountIndex, plate);
                tempColor.SetFloat(_bonusTintLavelID[plateIndex], 1.0f);

                if (plate == _maxPlate)
                {
                    tempColor.SetFloat(_bonusTintLavelID[plateIndex], 0.0f);
                    if (plateCountIndex == 1)
                    {
                        // 普通機率在領彩金
                        int showtype = icon_odds_data.randomOddsType(1);
                        _goldballOfPlate[plateIndex][plateCountIndex].setNumber(showtype);
                    }
                    else
                    {
                        int showtype = icon_odds_data.randomOddsType(1);
                        _goldballOfPlate[plateIndex][plateCountIndex].setNumber(showtype);
                    }
                }
            }
        }
    }
    
    public void SlotLastStep(int plateIndex)
    {
        // Last strip step: clears the middle display, then a gold-ball shows its show-type value
        // or swaps in frame 16, 17 or 18 for the JP codes; any other frame gets tint 1 and snaps
        // to the final symbol unless it is −1.
        _goldballOfPlate[plateIndex][1].init();
        if (_risingTreasurePlates[plateIndex]._final_plate == _maxPlate)
        {
            int final_plate_type_info = _slot_plate[plateIndex].GetComponent<Plate>().ShowTypeInfo;
            Material tempColor = _risingTreasurePlates[plateIndex].RSymbols[1].sharedMaterial;
            tempColor.SetFloat(_bonusTintLavelID[plateIndex], 0.0f);

            switch (final_plate_type_info)
            {
                case cs_slot_platebig.kShowTypeInfo_JP2:
                    _goldballOfPlate[plateIndex][1].setNumber(0);
                    _risingTreasurePlates[plateIndex].ChangeRSymbol(1, 16);
                    break;
                case cs_slot_platebig.kShowTypeInfo_JP3:
                    _goldballOfPlate[plateIndex][1].setNumber(0);
                    _risingTreasurePlates[plateIndex].ChangeRSymbol(1, 17);
                    break;
                case cs_slot_platebig.kShowTypeInfo_JP4:
                    _goldballOfPlate[plateIndex][1].setNumber(0);
                    _risingTreasurePlates[plateIndex].ChangeRSymbol(1, 18);
                    break;
                default:
                    _goldballOfPlate[plateIndex][1].setNumber(final_plate_type_info);
                    _risingTreasurePlates[plateIndex].ChangeRSymbol(1, _maxPlate);
                    break;
            }
        }
        else
        {
            Material tempColor = _risingTreasurePlates[plateIndex].RSymbols[1].sharedMaterial;
            tempColor.SetFloat(_bonusTintLavelID[plateIndex], 1.0f);
            if (_risingTreasurePlates[plateIndex]._final_plate > -1)
            {
                _risingTreasurePlates[plateIndex].changeFinalEndPlate();
            }
        }
    }
    
    public override void SlotStop(int plateIndex)
	{
        // Stop callback for plates and strips. It advances the ready-hand effect on paid spins,
        // counts stops to decide when afterStop runs in each free mode, and on paid spins counts
        // stops for gold-ball sounds before passing on to the base handler.
        if (_isReadyHand)
        {
            _stopConutForReadyHand += 1;
            if (_stopConutForReadyHand == 4)
            {
                // The products reduce to the start column: at 4 stops only start 1 shows the
                // effect at x −370, at 8 starts 1 or 2 move it to −158, at 12 and 16 it moves to
                // 56 and 262. The boundaries also remove the extra cycles of _twoPlates at 8,
                // _threePlates at 12, _fourPlates at 16 and _finalPlates at 20.
                if (_readyHandStartPlateIndex * 4 == 4)
                {
                    if (isPlayer())
                    {
                        playSound(SoundType.Ready_Hand);
                        _objReadyHandEffect.transform.localPosition = new Vector3(-370, _objReadyHandEffect.transform.localPosition.y, _objReadyHandEffect.transform.localPosition.z);
                        _objReadyHandEffect.SetActive(true);
                        _objReadyHandParticle1.SetActive(true);
                        _objReadyHandParticle2.SetActive(true);
                        _objReadyHandParticle3.SetActive(true);
                    }
                }
            }
            else if (_stopConutForReadyHand == 8)
            {
                if (_readyHandStartPlateIndex * 4 == 4 || _readyHandStartPlateIndex * 4 == 8)
                {
                    if (isPlayer())
                    {
                        playSound(SoundType.Ready_Hand);
                        _objReadyHandEffect.transform.localPosition = new Vector3(-158, _objReadyHandEffect.transform.localPosition.y, _objReadyHandEffect.transform.localPosition.z);
                        if (!_objReadyHandEffect.activeSelf)
                        {
                            _objReadyHandEffect.SetActive(true);
                            _objReadyHandParticle1.SetActive(true);
                            _objReadyHandParticle2.SetActive(true);
                            _objReadyHandParticle3.SetActive(true);
                        }
                    }

                    for (int i = 0; i < _twoPlates.Count; ++i)
                    {
				        _twoPlates[i].addCycleNum(-start_count2);
				        cs_slot_plate slot_plate_cs = _twoPlates[i] as cs_slot_plate;
				        slot_plate_cs.setFastCycle(2);
                    }
                }
            }
            else if (_stopConutForReadyHand == 12)
            {
                if (_readyHandStartPlateIndex * 4 == 4 || _readyHandStartPlateIndex * 4 == 8 || _readyHandStartPlateIndex * 4 == 12)
                {
                    if (isPlayer())
                    {
                        playSound(SoundType.Ready_Hand);
                        _objReadyHandEffect.transform.localPosition = new Vector3(56, _objReadyHandEffect.transform.localPosition.y, _objReadyHandEffect.transform.localPosition.z);
                        if (!_objReadyHandEffect.activeSelf)
                        {
                            _objReadyHandEffect.SetActive(true);
                            _objReadyHandParticle1.SetActive(true);
                            _objReadyHandParticle2.SetActive(true);
                            _objReadyHandParticle3.SetActive(true);
                        }
                    }
                    for (int i = 0; i < _threePlates.Count; ++i)
                    {
				        _threePlates[i].addCycleNum(-start_count3);
				        cs_slot_plate slot_plate_cs = _threePlates[i] as cs_slot_plate;
				        slot_plate_cs.setFastCycle(2);
                    }
                }
            }
            else if (_stopConutForReadyHand == 16)
            {
                if (_readyHandStartPlateIndex * 4 == 4 || _readyHandStartPlateIndex * 4 == 8 || _readyHandStartPlateIndex * 4 == 12 || _readyHandStartPlateIndex * 4 == 16)
                {
                    if (isPlayer())
                    {
                        playSound(SoundType.Ready_Hand);
                        _objReadyHandEffect.transform.localPosition = new Vector3(262, _objReadyHandEffect.transform.localPosition.y, _objReadyHandEffect.transform.localPosition.z);
                        if (!_objReadyHandEffect.activeSelf)
                        {
                            _objReadyHandEffect.SetActive(true);
                            _objReadyHandParticle1.SetActive(true);
                            _objReadyHandParticle2.SetActive(true);
                            _objReadyHandParticle3.SetActive(true);
                        }
                    }

                    for (int i = 0; i < _fourPlates.Count; ++i)
                    {
				        _fourPlates[i].addCycleNum(-start_count4);
				        cs_slot_plate slot_plate_cs = _fourPlates[i] as cs_slot_plate;
				        slot_plate_cs.setFastCycle(2);
                    }
                }
            }

            // After twenty stops the effect hides, the counter resets and the ready-hand state
            // ends.
            if (_stopConutForReadyHand >= 20)
            {
                if (isPlayer())
                {
                    _objReadyHandEffect.SetActive(false);
                    _objReadyHandParticle1.SetActive(false);
                    _objReadyHandParticle2.SetActive(false);
                    _objReadyHandParticle3.SetActive(false);
                }
                

                for (int i = 0; i < _finalPlates.Count; ++i)
                {
				    _finalPlates[i].addCycleNum(-start_count5);
				    cs_slot_plate slot_plate_cs = _finalPlates[i] as cs_slot_plate;
				    slot_plate_cs.setFastCycle(2);
                }
                
                _stopConutForReadyHand = 0;
                _isReadyHand = false;
            }
        }


        if (_is_free_spin)
        {
            // Collection mode 1: a stopping gold-ball strip shows its dragons and raises c1_level;
            // afterStop runs once every started strip has stopped.
            if (scatter_mode == 1)
            {
                if (plateIndex >= 0 && plateIndex < _risingTreasurePlates.Length && _risingTreasurePlates[plateIndex]._final_plate == _maxPlate)
                {
                    GameObject dragon2 = _normal_goldball_number[plateIndex]._icon_c1;
                    dragon2.SetActive(true);
                    setSkeletonAnimationState(dragon2, true);

                    if (isPlayer())
                    {
                        GameObject dragon1 = _normal_goldball_number[plateIndex]._icon_c1_dragon;
                        dragon1.SetActive(true);
                        setSkeletonAnimationState(dragon1, true);
                        c1_level += 1;
                        playC1LevelSound();
                    }
                }

                

                _preStopCount++;
                if (_preStopCount == _spinCount)
                {
                    afterStop();
                }
            }
            else if (scatter_mode == 2)
            {
                // Free-spin layout: ten stops (four, two and four plates) end the spin; column 4's
                // extra cycles come off and afterStop runs.
                _stop_conut++;
                if (_stop_conut == 10)
                {
                    bool fast_spin = _slots_result_data.fastspin;
                    int[] plate = new int[] { 19, 12, 13, 14 };
                    for (int i = 0; i < plate.Length; ++i)
                    {
				        Plate cs_plate = _slot_plate[plate[i]].GetComponentInChildren<Plate>();

                        if (fast_spin)
                        {
                            cs_plate.addCycleNum(-5);
                        }
				        cs_slot_plate slot_plate_cs = cs_plate as cs_slot_plate;
				        slot_plate_cs.setFastCycle(2);
                    }
                    afterStop();
                    _stop_conut = 0;
                }
            }
            else if (scatter_mode == 3)
            {
                // Mode 3 with free_spin_count 0 counts ten stops and takes 6 cycles off column 4;
                // otherwise it counts strip stops as mode 1 does, also clearing tint on gold-ball
                // strips.
                if (free_spin_count == 0)
                {
                    _stop_conut++;
                    if (_stop_conut == 10)
                    {
                        int[] plate = new int[] { 19, 12, 13, 14 };
                        for (int i = 0; i < plate.Length; ++i)
                        {
					        Plate cs_plate = _slot_plate[plate[i]].GetComponentInChildren<Plate>();

                            cs_plate.addCycleNum(-6);
					        cs_slot_plate slot_plate_cs = cs_plate as cs_slot_plate;
					        slot_plate_cs.setFastCycle(2);
                        }
                        afterStop();
                        _stop_conut = 0;
                    }
                }
                else
                {
                    _stop_conut = 0;
                    if (plateIndex >= 0 && plateIndex < _risingTreasurePlates.Length && _risingTreasurePlates[plateIndex]._final_plate == _maxPlate)
                    {
                        GameObject dragon2 = _normal_goldball_number[plateIndex]._icon_c1;
                        dragon2.SetActive(true);
                        setSkeletonAnimationState(dragon2, true);
                        setGoldBallColorShow(_risingTreasurePlates[plateIndex], _bonusTintLavelID[plateIndex], 0);

                        if (isPlayer())
                        {
                            GameObject dragon1 = _normal_goldball_number[plateIndex]._icon_c1_dragon;
                            dragon1.SetActive(true);
                            setSkeletonAnimationState(dragon1, true);
                            c1_level += 1;
                            playC1LevelSound();
                        }
                    }

                    _preStopCount++;
                    if (_preStopCount == _spinCount)
                    {
                        afterStop();
                    }
                }
            }
        }
        else
        {
            // Paid spins: at stop counts 2, 6, 10, 14 and 18 the flag of columns 0 to 4 is checked
            // and the next level sound plays; gold-balls in columns 0 and 3 give level sounds 1
            // and 2.
            spin_level_count++;
            if (spin_level_count == 2)
            {
                if (normal_gold_sound[0] == 1)
                {
                    spin_level++;
                    playC1SpinLevelSound();
                }
            }
            else if (spin_level_count == 6)
            {
                if (normal_gold_sound[1] == 1)
                {
                    spin_level++;
                    playC1SpinLevelSound();
                }
            }
            else if (spin_level_count == 10)
            {
                if (normal_gold_sound[2] == 1)
                {
                    spin_level++;
                    playC1SpinLevelSound();
                }
            }
            else if (spin_level_count == 14)
            {
                if (normal_gold_sound[3] == 1)
                {
                    spin_level++;
                    playC1SpinLevelSound();
                }
            }
            else if (spin_level_count == 18)
            {
                if (normal_gold_sound[4] == 1)
                {
                    spin_level++;
                    playC1SpinLevelSound();
                }
            }

            // Only paid spins reach the base stop handling.
            base.SlotStop(plateIndex);
        }
	}

    public void SlotStopBonus()
    {
        
    }

    IEnumerator TargetSymbolAnimation(int targetIndex, int targetSymbol, int fromSymbol, float pausePerShot)
    {
		// Yields one frame and ends.
		yield return 0;
    }

    private void SetFlySpriteDirection(int fromIndex, int toIndex)
    {
	}




	public override void closeEffect()
	{
        // Other seats close free-spin effects in every bonus mode.
        if(!isPlayer()){
            if (scatter_mode == 1) 
            {
                closeFreeSpinEffect();
            }
            else if (scatter_mode == 2)
            {
                closeFreeSpinEffect();
            }
            else if (scatter_mode == 3) 
            {
                closeFreeSpinEffect();
            }
        }
    }

    public void closeFreeSpinEffect()
    {
        // Ends a bonus sequence for the current mode: free_spin_count goes to 0 and held cells
        // clear; mode 2 also closes its layout, through a coroutine for the local player and
        // SwitchTheme for others.
        if (scatter_mode == 1)
        {
            free_spin_count = 0;
            _oldBonusServerSymbolsByIndex.Clear();
        }
        else if (scatter_mode == 2)
        {
            free_spin_count = 0;
            if (isPlayer())
            {
                StartCoroutine(SelfCloseEffect());
            }
            else
            {
                SwitchTheme(true);
            }
            _oldBonusServerSymbolsByIndex.Clear();
        }
        else if (scatter_mode == 3)     
        {
            free_spin_count = 0;
            _oldBonusServerSymbolsByIndex.Clear();
        }
    }

    private IEnumerator SelfCloseEffect()
    {
        // Polls every 0.3 s until the free-spin total message is current, then sends the win score
        // and title and area effect notifications.
        while (cs_main.getInstance.getCsMM.GetMsgType() != cs_ngui_message.FREE_SPIN_TOTAL)
        {
            yield return new WaitForSeconds(0.3f);
        }

        // 先讓免費玩了才關閉free spin背景
        AlterMessageSubject.Instance.SubjectNotify(AlterMessageKind.SHOW_AREAL_EFFECT, new System.Collections.ArrayList { false });
        GameStateSubject.Instance.SubjectNotify(NotifyKind.onSlot_doShowWinScore, new System.Collections.ArrayList { cs_player_self_data.getInstance.SeatID, _slots_result_data.win_line_value });
        AlterMessageSubject.Instance.SubjectNotify(AlterMessageKind.SHOW_TITLE_EFFECT, new System.Collections.ArrayList { false });
        if (_slots_result_data.special_event == 2)
        {
            AlterMessageSubject.Instance.SubjectNotify(AlterMessageKind.SHOW_AREAL_EFFECT, new System.Collections.ArrayList { true });
        }
        else
        {
            AlterMessageSubject.Instance.SubjectNotify(AlterMessageKind.SHOW_AREAL_EFFECT, new System.Collections.ArrayList { true });
        }
    }

    private IEnumerator CollectionSpinEnd(int spin_times, double income)
    {
        // Collection end, about 4.8 s of waits in total: every held cell's dragon flies to the
        // target, the income is shown and hidden, the sequence closes, and message 66 is queued
        // with 0 and the income.
        playSound(SoundType.Collection_End);
        _collectAniTargetBg.SetActive(true);
        cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(true, 0);
        yield return new WaitForSeconds(0.7f);
        playSound(SoundType.Collection_Dragon_Fly);
        yield return new WaitForSeconds(0.2f);
        foreach(KeyValuePair<int, int> kvp in _oldBonusServerSymbolsByIndex){
            int temp = kvp.Key;
            GameObject dragon1 = _normal_goldball_number[temp]._icon_c1_dragon;
            dragon1.SetActive(false);                   setSkeletonAnimationState(dragon1, false);

            GameObject fly = _normal_goldball_number[temp]._icon_c1_exploed;
            fly.SetActive(true);
            GameObject targetPath = _normal_goldball_number[temp]._icon_c1_dragon_1;

            DragonFly(fly, targetPath);
        }

        yield return new WaitForSeconds(0.8f);
        playSound(SoundType.Collection_Dragon_Fly_Board);
        yield return new WaitForSeconds(0.4f);
        cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(true, income);
        yield return new WaitForSeconds(2.7f);
        _collectAniTargetBg.SetActive(false);
        cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(false, income);
        cs_main.getInstance.getCsAudioM.playEffectSound("effect_free_spin_end", false);
        closeFreeSpinEffect();

        System.Collections.ArrayList args_fx = new System.Collections.ArrayList();
        args_fx.Add(0);
        args_fx.Add(income);
        cs_main.getInstance.getCsMM.addMessage(66, args_fx);
    }

    private IEnumerator CollectionSpin2End(int spin_times, double income)
    {
        playSound(SoundType.Collection_End);
        _collectAniTargetBg.SetActive(true);
        cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(true, 0);
        yield return new WaitForSeconds(0.7f);
        playSound(SoundType.Collection_Dragon_Fly);
        yield return new WaitForSeconds(0.2f);
        foreach (KeyValuePair<int, int> kvp in _oldBonusServerSymbolsByIndex)
        {
            int temp = kvp.Key;

            // Only held cells in columns 0 and 4 fly here; the middle columns are represented by
            // big plate 1's dragon below.
            switch (temp)
            {
                case 0:
                case 1:
                case 2:
                case 12:
                case 13:
                case 14:
                    break;
                default:
                    continue;
            }

            GameObject dragon1 = _normal_goldball_number[temp]._icon_c1_dragon;
            dragon1.SetActive(false);                   setSkeletonAnimationState(dragon1, false);

            GameObject fly = _normal_goldball_number[temp]._icon_c1_exploed;
            fly.SetActive(true);
            GameObject targetPath = _normal_goldball_number[temp]._icon_c1_dragon_1;

            DragonFly(fly, targetPath);
        }

        GameObject icon_c1_big_dragon = _slot_plate_big[1].GetComponent<cs_slot_platebig>()._icon_c1_dragon;
        icon_c1_big_dragon.SetActive(false);            setSkeletonAnimationState(icon_c1_big_dragon, false);

        GameObject tmp2 = _slot_plate_big[1].GetComponent<cs_slot_platebig>()._icon_c1_exploed;
        tmp2.SetActive(true);
        GameObject dragon12 = _slot_plate_big[1].GetComponent<cs_slot_platebig>()._icon_c1_dragon_1;

        DragonFly(tmp2, dragon12);

        yield return new WaitForSeconds(0.8f);
        playSound(SoundType.Collection_Dragon_Fly_Board);
        yield return new WaitForSeconds(0.4f);
        cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(true, income);
        yield return new WaitForSeconds(2.7f);
        _collectAniTargetBg.SetActive(false);
        cs_slot_main.getInstance.getNguiSlotMenu.showCollectionEnd(false, income);
        cs_main.getInstance.getCsAudioM.playEffectSound("effect_free_spin_end", false);
        closeFreeSpinEffect();

        yield return new WaitForSeconds(0.2f);
        // Returns to the free-spin layout: after the sequence closes, free_spin_count goes back to
        // 1 and board 3 reopens.
        free_spin_count = 1;
        cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinBoard(SlotGameId.LUCKY_BUDDAH, 3);

        System.Collections.ArrayList args_fx = new System.Collections.ArrayList();
        args_fx.Add(0);
        args_fx.Add(income);
        cs_main.getInstance.getCsMM.addMessage(66, args_fx);
    }

    private IEnumerator DelayFreeSpinSound()
    {
        // Plays the free-spin entry sound 0.4 s after being started.
        yield return new WaitForSeconds(0.4f);
        playSound(SoundType.In_Free_Spin);
    }

    private void otherPlayerCollectionSpin2End()
    {
        // Other seats' exit from mode 3: shows the overlay and big plates, leaves collection view,
        // and resets free_spin_count to 1.
        _objEffectRiseUp.SetActive(true);

        checkGoldBallData();
        SwitchTheme(true);
        SwitchCollection(false);
        free_spin_count = 1;
    }

    private void DragonFly(GameObject go, GameObject target_dragon)
    {
        // Tweens the path piece back to its local origin over 1.3 s; GoldBallFinish then hides the
        // flying root and resets both positions for the next flight.
        GameObject dragon = target_dragon;

        TweenParms _path2 = new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.Linear).OnComplete(GoldBallFinish, go, dragon);
        
        HOTween.To(dragon.transform, 1.3f, _path2);
    }

    private void GoldBallFinish(TweenEvent data)
    {
        GameObject go = (GameObject)((object[])data.parms)[0];
        GameObject dragon = (GameObject)((object[])data.parms)[1];

        go.SetActive(false);
        go.transform.localPosition = Vector3.zero;
        dragon.transform.localPosition = Vector3.zero;
    }

    private void checkGoldBallData(int now_layoutmode = 0)
    {
        // Refreshes big plates that show the gold-ball: JP codes swap to frames 16 to 18, codes 0
        // or below show picture 10, others their own value. Mode 2 hides the local player's
        // dragons and mode 3 shows them; other seats hide the small dragon in both.
        for (int i = 0; i < _slot_plate_big.Length; ++i)
        {
            cs_slot_platebig cs = _slot_plate_big[i].GetComponent<cs_slot_platebig>();

            if (cs._now_plate == _maxPlate)
            {
                int final_plate_type_info = _slot_plate_big[i].GetComponent<Plate>().ShowTypeInfo;

                if (final_plate_type_info == 65535 || final_plate_type_info == 65533 || final_plate_type_info == 65534)
                {
                    _slot_plate_big[i].GetComponent<cs_slot_platebig>().SetShowTypePicture(0);

                    if (final_plate_type_info == 65535)
                    {
                        _slot_plate_big[i].GetComponent<IconSprite>().SetFrame(16);
                    }
                    else if (final_plate_type_info == 65534)
                    {
                        _slot_plate_big[i].GetComponent<IconSprite>().SetFrame(17);
                    }
                    else if (final_plate_type_info == 65533)
                    {
                        _slot_plate_big[i].GetComponent<IconSprite>().SetFrame(18);
                    }
                }
                else if (final_plate_type_info <= 0)
                {
                    _slot_plate_big[i].GetComponent<cs_slot_platebig>().SetShowTypePicture(10);
                }
                else
                {
                    _slot_plate_big[i].GetComponent<cs_slot_platebig>().SetShowTypePicture(final_plate_type_info);
                }

                if (isPlayer())
                {
                    if (now_layoutmode == 2)
                    {
                        GameObject dragon_big_1 = cs._icon_c1;
                        GameObject dragon_big_2 = cs._icon_c1_dragon;

                        dragon_big_1.SetActive(false);      setSkeletonAnimationState(dragon_big_1, false);
                        dragon_big_2.SetActive(false);      setSkeletonAnimationState(dragon_big_2, false);
                    }
                    else if (now_layoutmode == 3)
                    {
                        GameObject dragon_big_1 = cs._icon_c1;
                        GameObject dragon_big_2 = cs._icon_c1_dragon;

                        dragon_big_1.SetActive(true);      setSkeletonAnimationState(dragon_big_1, true);
                        dragon_big_2.SetActive(true);      setSkeletonAnimationState(dragon_big_2, true);
                    }
                }
                else
                {
                    if (now_layoutmode == 2 || now_layoutmode == 3)
                    {
                        GameObject dragon_big_1 = cs._icon_c1;

                        dragon_big_1.SetActive(false);      setSkeletonAnimationState(dragon_big_1, false);
                    }
                }
            }
            else
            {
                _slot_plate_big[i].GetComponent<cs_slot_platebig>().SetShowTypePicture(0);

                GameObject temp = cs._icon_c1;
                temp.SetActive(false);                          setSkeletonAnimationState(temp, false);
            }
        }
    }

    private void checkSmallGoldBallData(int now_layoutmode = 0)
    {
        // 中間特別處理
        for (int i = 0; i < _risingTreasurePlates.Length; ++i)
        {
            _goldballOfPlate[i][1].init();
            if (_slot_plate[i].GetComponent<cs_slot_plate>()._final_plate == _maxPlate)
            {
                int final_plate_type_info = _slot_plate[i].GetComponent<Plate>().ShowTypeInfo;

                switch (final_plate_type_info)
                {
                    case cs_slot_platebig.kShowTypeInfo_JP2:
                        _goldballOfPlate[i][1].setNumber(0);
                        _risingTreasurePlates[i].ChangeRSymbol(1, 16);
                        break;
                    case cs_slot_platebig.kShowTypeInfo_JP3:
                        _goldballOfPlate[i][1].setNumber(0);
                        _risingTreasurePlates[i].ChangeRSymbol(1, 17);
                        break;
                    case cs_slot_platebig.kShowTypeInfo_JP4:
                        _goldballOfPlate[i][1].setNumber(0);
                        _risingTreasurePlates[i].ChangeRSymbol(1, 18);
                        break;
                    default:
                        _goldballOfPlate[i][1].setNumber(final_plate_type_info);
                        _risingTreasurePlates[i].ChangeRSymbol(1, _maxPlate);
                        break;
                }

                if (isPlayer())
                {
                    GameObject dragon2 = _normal_goldball_number[i]._icon_c1;
                    GameObject dragon1 = _normal_goldball_number[i]._icon_c1_dragon;

                    dragon2.SetActive(true);                        setSkeletonAnimationState(dragon2, true);

                    if (now_layoutmode == 1)
                    {
                        dragon1.SetActive(true);                    setSkeletonAnimationState(dragon1, true);
                    }
                    else if (now_layoutmode == 3)
                    {
                        // In mode 3 cell 3's dragon is shown on big plate 1, and only outer-column
                        // cells show their own.
                        if (i == 3)
                        {
                            GameObject dragon_big = _slot_plate_big[1].GetComponent<cs_slot_platebig>()._icon_c1_dragon;
                            dragon_big.SetActive(true);                 setSkeletonAnimationState(dragon_big, true);
                        }
                        else if (i == 0 || i == 1 || i == 2 || i == 12 || i == 13 || i == 14)
                        {
                            dragon1.SetActive(true);
                            setSkeletonAnimationState(dragon1, true);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < _risingTreasurePlates[i].RSymbols.Count; ++j)
                    {
                        if (_risingTreasurePlates[i].RSymbols[j].material.GetFloat(_bonusTintLavelID[i]) != 0.0f)
                        {
                            _risingTreasurePlates[i].RSymbols[j].material.SetFloat(_bonusTintLavelID[i], 0.0f);
                        }
                    }
                }
            }
            else if (_risingTreasurePlates[i]._final_plate != -1)
            {
				_risingTreasurePlates[i].changeFinalEndPlate();
			}
        }
    }

    private void checkSmallGoldBallDataNotAtAll(int now_layoutmode = 0)
    {
        // 中間特別處理
        for (int i = 0; i < _risingTreasurePlates.Length; ++i)
        {
            _goldballOfPlate[i][1].init();
            if (_slot_plate[i].GetComponent<cs_slot_plate>()._final_plate == _maxPlate)
            {
                int final_plate_type_info = _slot_plate[i].GetComponent<Plate>().ShowTypeInfo;

                switch (final_plate_type_info)
                {
                    case cs_slot_platebig.kShowTypeInfo_JP2:
                        _goldballOfPlate[i][1].setNumber(0);
                        _risingTreasurePlates[i].ChangeRSymbol(1, 16);
                        break;
                    case cs_slot_platebig.kShowTypeInfo_JP3:
                        _goldballOfPlate[i][1].setNumber(0);
                        _risingTreasurePlates[i].ChangeRSymbol(1, 17);
                        break;
                    case cs_slot_platebig.kShowTypeInfo_JP4:
                        _goldballOfPlate[i][1].setNumber(0);
                        _risingTreasurePlates[i].ChangeRSymbol(1, 18);
                        break;
                    default:
                        _goldballOfPlate[i][1].setNumber(final_plate_type_info);
                        _risingTreasurePlates[i].ChangeRSymbol(1, _maxPlate);
                        break;
                }

                {
                    for (int j = 0; j < _risingTreasurePlates[i].RSymbols.Count; ++j)
                    {
                        if (_risingTreasurePlates[i].RSymbols[j].material.GetFloat(_bonusTintLavelID[i]) != 0.0f)
                        {
                            _risingTreasurePlates[i].RSymbols[j].material.SetFloat(_bonusTintLavelID[i], 0.0f);
                        }
                    }
                }
            }
            else if (_risingTreasurePlates[i]._final_plate != -1)
            {
				_risingTreasurePlates[i].changeFinalEndPlate();
			}
        }
    }

    private void checkSmallGoldBallDragonData(int now_layoutmode = 0)
    {
        // Turns on gold-ball dragons that are off and leaves active ones alone, so running
        // animations are not restarted.
        for (int i = 0; i < _risingTreasurePlates.Length; ++i)
        {
            if (_slot_plate[i].GetComponent<cs_slot_plate>()._final_plate == _maxPlate)
            {
                GameObject dragon2 = _normal_goldball_number[i]._icon_c1;
                GameObject dragon1 = _normal_goldball_number[i]._icon_c1_dragon;

                if (!dragon2.activeSelf)
                {
                    dragon2.SetActive(true);                        setSkeletonAnimationState(dragon2, true);
                }

                if (now_layoutmode == 1)
                {
                    if (!dragon1.activeSelf)
                    {
                        dragon1.SetActive(true);                    setSkeletonAnimationState(dragon1, true);
                    }
                }
                else if (now_layoutmode == 3)
                {
                    if (i == 3)
                    {
                        GameObject dragon_big = _slot_plate_big[1].GetComponent<cs_slot_platebig>()._icon_c1_dragon;
                        if (!dragon_big.activeSelf)
                        {
                            dragon_big.SetActive(true);             setSkeletonAnimationState(dragon_big, true);
                        }
                    }
                    else if (i == 0 || i == 1 || i == 2 || i == 12 || i == 13 || i == 14)
                    {
                        if (!dragon1.activeSelf)
                        {
                            dragon1.SetActive(true);
                            setSkeletonAnimationState(dragon1, true);
                        }
                    }
                }
            }
        }
    }

    private void floorPathData3(Vector3[] pathList, GameObject go, GameObject dragon)
    {
        // 傳入物件為 Clone物件, 飛的物件  
        Sequence seq = new Sequence(new SequenceParms().AutoKill(true));

        Vector3[] tempPathList = new Vector3[3];
        tempPathList[0] = pathList[0];
        tempPathList[1] = pathList[1];
        tempPathList[2] = pathList[2];
        Tweener path1 = HOTween.To
        (
            dragon.transform,
            1f,
            new TweenParms()
            .Prop("localPosition", new PlugVector3Path(tempPathList, PathType.Curved))
            .Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f))
            .Ease(EaseType.EaseInOutCubic)
        );

        Vector3[] tempPathList2 = new Vector3[3];
        tempPathList2[0] = pathList[3];
        tempPathList2[1] = pathList[4];
        tempPathList2[2] = pathList[5];
        Tweener path2 = HOTween.To
        (
            dragon.transform,
            0.6f,
            new TweenParms()
            .Prop("localPosition", new PlugVector3Path(tempPathList2, PathType.Curved))
            .Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f))
            .Ease(EaseType.EaseInOutCubic)
        );

        Vector3[] tempPathList3 = new Vector3[3];
        tempPathList3[0] = pathList[6];
        tempPathList3[1] = pathList[7];
        tempPathList3[2] = pathList[8];
        Tweener path3 = HOTween.To
        (
            dragon.transform,
            0.4f,
            new TweenParms()
            .Prop("localPosition", new PlugVector3Path(tempPathList3, PathType.Curved))
            .Prop("localScale", new Vector3(1f, 1f, 1f))
            .Ease(EaseType.EaseInOutCubic)
            .OnComplete(GoldBallFinish, go, dragon)
        );

        seq.Append(path1);
        seq.Append(path2);
        seq.Append(path3);

        seq.Play();
    }

    public override void doBeforeEntering()
    {
        // Runs before prize display: clears held cells on a scatter that starts a bonus, places a
        // big-plate prize clone for frame 1 on free spins with a prize layer, refreshes strip
        // displays in modes 1 and 3, then adds this result's gold-ball cells to the held set.
        if (_slots_result_data.scatter && !_is_free_spin)
        {
            // FreeSpin 特殊
            _oldBonusServerSymbolsByIndex.Clear();
        }

        if (_slots_result_data.scatter && _is_free_spin)
        {
            int _tmp = _slot_plate_big[1].GetComponent<Plate>()._final_plate;

            if (_tmp == 1 && getCsSlotPrizeManager().isPrizeLayer())
            {
                //蓮花座
                int plateId = SYMBOL_TO_BIGPLATE_ANI[(int)_tmp];

                // Frame 1 maps to prototype key 1; the clone is scaled 3× and placed over big
                // plate 1.
                GameObject obj = GameObject.Instantiate(_prize_buffer_big[plateId]);
                obj.transform.parent = getCsSlotPrizeManager().getPrizeLayer[0].transform;
                obj.transform.localScale = new Vector3(3, 3, 1);
                obj.transform.localPosition = bigIconAniPos;
                obj.SetActive(true);
                setSkeletonAnimationState(obj, false);

                // Hides every prize-layer child except the last, which is the clone just added.
                int childCount = getCsSlotPrizeManager().getPrizeLayer[0].transform.childCount;
                for (int j = 0; j < childCount; ++j)
                {
                    if (j == childCount - 1) continue;
                    getCsSlotPrizeManager().getPrizeLayer[0].transform.GetChild(j).gameObject.SetActive(false);
                }
            }
        }

        if (!isPlayer()){
            if(scatter_mode == 1 || scatter_mode == 3)
            {
                checkSmallGoldBallData(scatter_mode);
            }
        }else{
            // The local player clears tint and turns on only missing dragons; other seats go
            // through checkSmallGoldBallData.
            if(scatter_mode == 1 || scatter_mode == 3)
            {
                checkSmallGoldBallDataNotAtAll(scatter_mode);
                checkSmallGoldBallDragonData(scatter_mode);
            }
        }
        
        
        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; ++i)
        {
            // Duplicates are skipped by the ContainsKey check.
            if (_bonusSymbols.Contains(_slots_result_data.source_symbol_types[i] - 1) && !_oldBonusServerSymbolsByIndex.ContainsKey(i))
            {
                _oldBonusServerSymbolsByIndex.Add(i, _maxPlate);
            }
        }
    }


	protected override IEnumerator playFreeSpinAnimationThenSend() 
    {
		// Scatter prize: flashes all win lines twice (0.45 s each), hides scatter cells except
		// protected symbols, dims plates, shows prize 0 for 1.7 s, restores everything, plays
		// free-spin animation 2 for the local player, waits, and sends PROCEED_TO_MULTIPLY.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) { win_line[i] = _slots_result_data.win_line_datas[i].win_line_id; }
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }
		if (win_line.Length > 0)
		{
			yield return new WaitForSeconds(0.1f);
			int count = 0;
			while (count < 2)
			{
				for (int i = 0; i < win_line.Length; i++)
				{
					showPrizelLine(win_line[i], _slots_result_data.win_line_datas[i]);
				}
				yield return new WaitForSeconds(0.25f);
				if (!getCsSlotLineLayer().IsWayGame())
				{
					for (int i = 0; i < win_line.Length; i++)
					{
						hidePrizelLine(win_line[i], _slots_result_data.win_line_datas[i]);
					}
				}
				yield return new WaitForSeconds(0.2f);
				count += 1;
			}
            hideAllLine();
            yield return new WaitForSeconds(0.2f);
		}
        
        //保留的圖示
        SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
        for (int i = 0; i < Scatter_data.loc.Length; i++)
        {
            if (!_dontHideOnPrize.Contains(_slots_result_data.source_symbol_types[Scatter_data.loc[i]]))
            {
                _slot_plate[Scatter_data.loc[i]].SetActive(false);
            }
        }

        for (int i = 0; i < _slot_plate.Length; ++i)
        {
            _slot_plate[i].gameObject.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);

            if (_slot_plate[i].GetComponent<cs_slot_plate>()._now_plate == _maxPlate)
            {
                GameObject dragon2 = _normal_goldball_number[i]._icon_c1;
                dragon2.SetActive(false);               setSkeletonAnimationState(dragon2, false);

                _normal_goldball_number[i].SetColor(new Color(0.5f, 0.5f, 0.5f));
            }
        }

        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            getCsSlotPrizeManager().showPrize(0, 0);
			yield return new WaitForSeconds(1.7f);
			getCsSlotPrizeManager().hidePrize(0);
        }

        //保留的圖示
        for (int i = 0; i < Scatter_data.loc.Length; i++)
        {
            if (!_dontHideOnPrize.Contains(_slots_result_data.source_symbol_types[Scatter_data.loc[i]]))
            {
                _slot_plate[Scatter_data.loc[i]].SetActive(true);
            }
        }

        for (int i = 0; i < _slot_plate.Length; ++i)
        {
            _slot_plate[i].gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);

            if (_slot_plate[i].GetComponent<cs_slot_plate>()._now_plate == _maxPlate)
            {
                GameObject dragon2 = _normal_goldball_number[i]._icon_c1;
                dragon2.SetActive(true);                    setSkeletonAnimationState(dragon2, true);

                _normal_goldball_number[i].SetColor(new Color(1f, 1f, 1f));
            }
        }

        if (isPlayer())
        {
            cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinAnimation(SlotGameId.LUCKY_BUDDAH, 2);
        }

        yield return new WaitForSeconds(_freespin_delay_send);
        if (GameConfig.DEBUG)
        {
            Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
        }

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
        }
			
	}

    protected virtual IEnumerator playGoldAnimationThenSend()
    {
		// Collection start prize: the same two line flashes, then animation 1 and the C1 add sound
		// for the local player, 0.5 s, and PROCEED_TO_MULTIPLY.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++)  { win_line[i] = _slots_result_data.win_line_datas[i].win_line_id; }
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(0.5f));
        }
		if (win_line.Length > 0)
		{
			yield return new WaitForSeconds(0.1f);
			int count = 0;
			while (count < 2)
			{
				for (int i = 0; i < win_line.Length; i++)
				{
					showPrizelLine(win_line[i], _slots_result_data.win_line_datas[i]);
				}
				yield return new WaitForSeconds(0.25f);
				if (!getCsSlotLineLayer().IsWayGame())
				{
					for (int i = 0; i < win_line.Length; i++)
					{
						hidePrizelLine(win_line[i], _slots_result_data.win_line_datas[i]);
					}
				}
				yield return new WaitForSeconds(0.2f);
				count += 1;
			}
			hideAllLine();
			yield return new WaitForSeconds(0.2f);
		}

        if (isPlayer())
        {
            cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinAnimation(SlotGameId.LUCKY_BUDDAH, 1);
            playSound(SoundType.Collection_C1_Add);
        }

        yield return new WaitForSeconds(0.5f);
        if (GameConfig.DEBUG)
        {
            Debug.Log("playGoldAnimationThenSend 結束準備進入下一個狀態");
        }

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
        }
    }

    protected override IEnumerator playFullPrizeAnimation()
    {
        // Full prize: flashes all lines twice, shows reel prizes for 1 s when that system is used,
        // then for each win line hides winning cells, dims the rest, shows that line's prize with
        // three 0.8 s flashes, restores, and waits 0.5 s. _run_prize_animation is set at the end.
        if (getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
        {
            StartCoroutine(hideReelEffect(_machineConfig.delayPlayPayoutTime));
        }
        int[] win_line = new int[_slots_result_data.win_line_number];
        for (int i = 0; i < win_line.Length; i++) { win_line[i] = _slots_result_data.win_line_datas[i].win_line_id; }
        yield return new WaitForSeconds(0.1f);
        
		{
			int count = 0;
			while (count < 2)
			{
				for (int i = 0; i < win_line.Length; i++)
				{
					showPrizelLine (win_line [i], _slots_result_data.win_line_datas [i]);
				}
				yield return new WaitForSeconds(0.25f);
                if (!getCsSlotLineLayer().IsWayGame())
                {
                    for (int i = 0; i < win_line.Length; i++)
                    {
                        hidePrizelLine (win_line [i], _slots_result_data.win_line_datas [i]);
                    }
                }
				yield return new WaitForSeconds(0.2f);
				count += 1;
			}
		}
        
        hideAllLine();
		yield return new WaitForSeconds (0.2f);
        
		if ( getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize ()) {
			getCsSlotPrizeManager ().showAllReelPrize ();
			yield return new WaitForSeconds (1f);
			getCsSlotPrizeManager ().hideAllReelPrize ();
		}
        
        for (int i = 0; i < win_line.Length; i++)
        {
            SlotsWinLineData line_data = _slots_result_data.win_line_datas[i];

            // The wild sound plays once, on the line recorded by checkWildWinLine.
            if (i == isWildSoundIndex && isWildSound)
            {
                playSound(SoundType.Wild_Win_Line);
                isWildSound = false;
                isWildSoundIndex = 0;
            }

            //保留的圖示
            for (int j = 0; j < line_data.win_symbol_number; ++j)
            {
                if (!_dontHideOnPrize.Contains(line_data.win_symbol))
                {
                    _slot_plate[line_data.win_locIDs[j]].SetActive(false);
                }
                
                //VIP
                if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0)
                {
                    _vipShow.onPlateShowByIndex(line_data.win_locIDs[j]);
                }
            }

            //大盤Reset
            if (_is_free_spin && line_data.win_symbol_number > 0)
            {
                _slot_plate_big[1].gameObject.SetActive(false);
            }

            for (int j = 0; j < _slot_plate.Length; ++j)
            {
                _slot_plate[j].gameObject.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);

                if (_slot_plate[j].GetComponent<cs_slot_plate>()._now_plate == _maxPlate)
                {
                    GameObject dragon2 = _normal_goldball_number[j]._icon_c1;
                    dragon2.SetActive(false);                       setSkeletonAnimationState(dragon2, false);

                    _normal_goldball_number[j].SetColor(new Color(0.5f, 0.5f, 0.5f));
                }
            }
            
            if (getCsSlotPrizeManager().isPrizeLayer())
            {
                // When the prize layer asks for a big icon, createBigPlatePrize adds one for this
                // line.
                bool isNeedCreateBigIcon = getCsSlotPrizeManager().creatSinglePrizeLayer(seatID, _slots_result_data, i);
                if (isNeedCreateBigIcon)
                {
                    createBigPlatePrize(i);
                }


				if (isPlayer()){
					getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
				}else{
					getCsSlotPrizeManager().showPrize(i, 0);
				}

				{
					int count = 0;
					while (count < 3)
					{
						showPrizelLine(win_line[i], _slots_result_data.win_line_datas[i]);
						yield return new WaitForSeconds(0.3f);
						if (!getCsSlotLineLayer().IsWayGame())
						{
							hidePrizelLine(win_line[i], _slots_result_data.win_line_datas[i]);
						}
						yield return new WaitForSeconds(0.5f);
						count += 1;
					}
				}
				hideAllLine();
                getCsSlotPrizeManager().hidePrize(i);
            }





            //保留的圖示
            for (int j = 0; j < line_data.win_symbol_number; ++j)
            {
                if (!_dontHideOnPrize.Contains(line_data.win_symbol))
                {
                    _slot_plate[line_data.win_locIDs[j]].SetActive(true);
                }
            }

            if (_is_free_spin)
            {
                _slot_plate_big[1].gameObject.SetActive(true);
            }

            for (int j = 0; j < _slot_plate.Length; ++j)
            {
                _slot_plate[j].gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);

                if (_slot_plate[j].GetComponent<cs_slot_plate>()._now_plate == _maxPlate)
                {
                    GameObject dragon2 = _normal_goldball_number[j]._icon_c1;
                    dragon2.SetActive(true);                        setSkeletonAnimationState(dragon2, true);

                    _normal_goldball_number[j].SetColor(new Color(1f, 1f, 1f));
                }
            }

            yield return new WaitForSeconds(0.5f);
        }

        _run_prize_animation = true;
    }

    protected override IEnumerator playLinePrizeAnimationThenSend()
	{
		// Plain line prize: two flashes of all lines, then PROCEED_TO_MULTIPLY for the local
		// player.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) { win_line[i] = _slots_result_data.win_line_datas[i].win_line_id; }
		yield return new WaitForSeconds(0.1f);
		{
			int count = 0;
			while (count < 2)
			{
				for (int i = 0; i < win_line.Length; i++)
				{
					showPrizelLine (win_line [i], _slots_result_data.win_line_datas [i]);
				}
				yield return new WaitForSeconds(0.25f);
				if (!getCsSlotLineLayer().IsWayGame())
				{
					for (int i = 0; i < win_line.Length; i++)
					{
						hidePrizelLine (win_line [i], _slots_result_data.win_line_datas [i]);
					}
				}
				yield return new WaitForSeconds(0.2f);
				count += 1;
			}
		}
		hideAllLine();
        yield return new WaitForSeconds(0.2f);
        if (GameConfig.DEBUG)
        {
            Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
        }

        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
        }
    }
	
	protected override IEnumerator playGrandCoin(bool isPlayer, float delay = 0.0f)
	{
        // Grand jackpot: after an optional delay, the local player takes the win whose pool id is
        // 1 (or the only win), queues the grand message, waits until it shows, plays coins for
        // 16.5 s and hides them; other seats show coins for the same time. A further 3 s wait
        // follows.
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        int coin_type = 4;
		float wait_time = 15f;

        System.Collections.ArrayList args = new System.Collections.ArrayList();
        cs_ngui_message_grand_win _cs_ngui_message_grand_win = null;

        if (isPlayer)
        {
            double jpWin = 0;
            // With two wins the amount is the one whose pool id is 1, with one win it is that win,
            // and with any other count it stays 0.
            if (JpWin.Length == 2)
            {
                if (JpPoolID[0] == 1)
                {
                    jpWin = JpWin[0];
                }
                else if (JpPoolID[1] == 1)
                {
                    jpWin = JpWin[1];
                }
            }
            else if (JpWin.Length == 1)
            {
                jpWin = JpWin[0];
            }
            JpPoolID = null;
            JpWin = null;

            if (GameConfig.DEBUG)
            {
                Debug.Log("playJackpotCoin : " + jpWin + " [win_line_value]");
            }
            args.Add(jpWin);
            cs_main.getInstance.getCsMM.addMessage(cs_ngui_message.LE_MANS25_JACKPOT_GRAND, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != cs_ngui_message.LE_MANS25_JACKPOT_GRAND)
            {
                yield return new WaitForSeconds(0.3f);
            }

            _cs_ngui_message_grand_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_grand_win;
            playSound_winBigWin(coin_type);
        }
        else
        {
            JpPoolID = null;
            JpWin = null;
            getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
            ShowOtherMachineJP();
		}
		yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_grand_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_grand_win.hideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winBigWin(coin_type);
        }

        yield return new WaitForSeconds(3f);
	}

    protected override IEnumerator playMajorCoin(bool isPlayer, float delay = 0.0f)
    {
        // Major jackpot: same flow as playGrandCoin with pool id 2 and its own message, plus a
        // notify of kind 1115 carrying this seat's id.
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        int coin_type = 4;
        float wait_time = 15f;

        System.Collections.ArrayList args = new System.Collections.ArrayList();
        cs_ngui_message_major_win _cs_ngui_message_major_win = null;

        if (isPlayer)
        {
            double jpWin = 0;
            if (JpWin.Length == 2)
            {
                if (JpPoolID[0] == 2)
                {
                    jpWin = JpWin[0];
                }
                else if (JpPoolID[1] == 2)
                {
                    jpWin = JpWin[1];
                }
            }
            else if (JpWin.Length == 1)
            {
                jpWin = JpWin[0];
            }
            JpPoolID = null;
            JpWin = null;
            args.Add(jpWin);
            cs_main.getInstance.getCsMM.addMessage(cs_ngui_message.LUCKY_BUDDAH_JACKPOT_MAJOR, args);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != cs_ngui_message.LUCKY_BUDDAH_JACKPOT_MAJOR)
            {
                yield return new WaitForSeconds(0.3f);
            }

            _cs_ngui_message_major_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_major_win;
            playSound_winBigWin(coin_type);
        }
        else
        {
            JpPoolID = null;
            JpWin = null;
            getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        System.Collections.ArrayList tempArgs = new System.Collections.ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(1115, tempArgs);
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_major_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_major_win.hideCoin();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winBigWin(coin_type);
        }

        yield return new WaitForSeconds(3f);
    }

    protected override void afterStop()
    {
        // Runs when all stops of a spin are counted. Updates held cells and strip displays, fires
        // the spin callback once, snaps every plate to its result, broadcasts the win score, then
        // chooses a prize animation or sends PROCEED_TO_MULTIPLY.
        doBeforeEntering();

        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            // Cleared after use so each spin fires its callback only once.
            _spinEndCallback = null;
        }

		if (isPlayer())
        {
            isWildSound = false;
            isWildSoundIndex = 0;
		}
		
		unifyAllKindPlate(_slots_result_data);

        System.Collections.ArrayList args_note = new System.Collections.ArrayList();
        args_note.Add(_seat_id);
        args_note.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify(NotifyKind.onSlot_doShowWinScore, args_note);

        // An amountPay1ShowNum of 0 turns the overlay animation branch off.
        if (_slots_result_data.AmounPayCount >= _machineConfig.amountPay1ShowNum && (_machineConfig.amountPay1ShowNum != 0))
        {
            StartCoroutine("playOverlayAnimationThenSend");
            _animation_name = "playFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();
            playSound_winOverall();
        }
        else if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0)
        {
            // Jackpot results are kept for the coin coroutines and showGrandOrMajor.
            if (_slots_result_data.JpPoolID != null)
            {
                JpPoolID = _slots_result_data.JpPoolID;
                JpWin = _slots_result_data.JpWin;
            }

            checkWildWinLine(_slots_result_data);

            if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0)
            {
                if (isPlayer())
                {
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                }

                if (_slots_result_data.bonus) 
                {
                    _animation_name = "playBonusAnimationThenSend";
                    playSound_winBonus();
                }
                else if (_slots_result_data.scatter) 
                {
                    // Scatter: fewer than six held cells, or frame 1 on big plate 1 in mode 2,
                    // picks the free-spin animation; six or more, or a gold-ball on big plate 1 in
                    // mode 2, picks the gold animation. The second check runs last, so when both
                    // match the gold animation wins.
                    if (_oldBonusServerSymbolsByIndex.Count < 6
                        || scatter_mode == 2 && _slot_plate_big[1].GetComponent<Plate>()._final_plate == 1)
                    {
                        _animation_name = "playFreeSpinAnimationThenSend";
                        
                        playSound(SoundType.In_Free_Spin);
                        if (free_spin_count > 1)
                        {
                            _isAddFreeSpinCount = false;
                        }
                        if (isPlayer())
                        {
                            playSlotAnimation(800);
                        }
                    }
                    if (_oldBonusServerSymbolsByIndex.Count >= 6
                        || scatter_mode == 2 && _slot_plate_big[1].GetComponent<Plate>()._final_plate == _maxPlate)
                    {
                        _animation_name = "playGoldAnimationThenSend";
                        _isAddFreeSpinCount = false;
                        playSound(SoundType.In_Collection_Spin);
                    }
                }
                else if (_slots_result_data.special_event == 1)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(3);
                    playSound_winJackpot();
                    if (isPlayer())
                    {
                        playSlotAnimation(1300);
                    }
                }
                else if (_slots_result_data.special_event == 2)
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(cs_slot_data_gold_gummy_bears.kMegaWin);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(1200);
                    }
                }
                else if (isBigWin())
                {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(cs_slot_data_gold_gummy_bears.kBigWin);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(1100);
                    }
                }
                else if (_is_free_spin)
                {
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                {
                    //Auto Update
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }
                else
                {
                    _animation_name = "playFullPrizeAnimation";
                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
                        playSound_winLine();
                        playSlotAnimation(600);
                    }
                }
                _run_prize_animation = true;
            }
			else if(checkGoldBallIsFull())
            {
                // A board full of gold-balls without line wins goes straight to the jackpot
                // choice.
                showGrandOrMajor();
            }
			else if(_slots_result_data.remain == 1){
				// On the last remaining spin a stored jackpot is shown; otherwise the local player
				// proceeds.
				if (JpPoolID != null)
				{
					showGrandOrMajor();
				}
				else
				{
					if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
                    }
				}
			}
            else
            {
                if (isPlayer())
                {
                    cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
                }
            }
        }
        else
        {
            if (isPlayer())
            {
                cs_net_sender_slots.getInstance.sendAction(Slot119Request.Game.Action.PROCEED_TO_MULTIPLY, 0, 0); // action == 9 PROCEED_TO_MULTIPLY
            }
        }

		// For the local player, a free-spin multiple above 1 with a win shows the multiplier
		// coins.
		if(isPlayer() && _slots_result_data.FreeSpinMultiple > 1  && _slots_result_data.win_line_value > 0)
		{
			showGetMultipleCoin();
		}

        // The stop counter is reset here so the next spin counts from 0.
        _stop_conut = 0;
        doBeforeLeaving();
    }

    public void checkProcessShowType(cs_slots_result_data org_slots_result_data, bool applyNow)
    {
        // Copies server show-type data into plates. Entry i covers cells i × 8 to i × 8 + 7: the
        // first four read 16-bit fields of ShowDataA and the next four of ShowDataB, shifted by 16
        // × (j mod 4). For j = 5 that is bits 16 to 31 of ShowDataB. Cell 3's value is also given
        // to both big plates.
        cs_slots_result_data slots_result_data = org_slots_result_data;
        if (slots_result_data.ShowTypeSize > 0)
        {
            for (int i = 0; i < slots_result_data.ShowTypeSize; ++i)
            {
                switch (slots_result_data.ShowType[i])
                {
                    case cs_slots_result_data.BUTTERFLY_FLOWER:
                    case cs_slots_result_data.RANDOM_SQUARE:
                    {
                        for (int j = 0; j < 8; ++j)
                        {
                            int _index = i * 8 + j;
                            Plate _plate = _slot_plate[_index].GetComponent<Plate>();
                            long result = (j < 4 ? slots_result_data.ShowDataA[i] : slots_result_data.ShowDataB[i]);

							int final_plate_type_info = (int)(result >> (16 * (j % 4)) & 0xffff);
                            if (_plate != null)
                            {
                                _plate.ShowTypeInfo = final_plate_type_info;

                                if (_index == 3)
                                {
                                    for (int k = 0; k < _slot_plate_big.Length; k++)
                                    {
                                        _slot_plate_big[k].GetComponent<Plate>().ShowTypeInfo = final_plate_type_info;
                                    }
                                }
                            }

                            if (applyNow)
                            {
								_plate.SetShowTypeInt(final_plate_type_info, true);
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    // 同類圖標統一
    private void unifyAllKindPlate(cs_slots_result_data slots_result_data)
    {
        // Snaps every plate to its result frame. Cell 3's show info, read into _7type, drives the
        // big plates on scatter results and fills gold-ball cells whose own info is 0; cells 0 to
        // 2 run before it is read and so see 0.
        int _7type = 0;

        for (int i = 0; i < slots_result_data.source_symbol_types.Length; ++i)
        {
            cs_slot_plate plate = _slot_plate[i].GetComponent<cs_slot_plate>();
            cs_slot_platebig[] cs_platebig = null;
            
            if (i == 3)
            {
                _7type = plate.ShowTypeInfo;

                if (slots_result_data.scatter)
                {
                    cs_platebig = new cs_slot_platebig[_slot_plate_big.Length];
                    for (int j = 0; j < _slot_plate_big.Length; j++)
                    {
                        cs_platebig[j] = _slot_plate_big[j].GetComponent<cs_slot_platebig>();
                        cs_platebig[j]._now_plate = slots_result_data.source_symbol_types[plate.ID] - 1;

                        if (cs_platebig[j]._now_plate == _maxPlate)
                        {
                            switch (_7type)
                            {
                                case 65535:
                                    cs_platebig[j].SetShowTypePicture(0);
                                    cs_platebig[j].GetComponent<IconSprite>().SetFrame(16);
                                    break;
                                case 65534:
                                    cs_platebig[j].SetShowTypePicture(0);
                                    cs_platebig[j].GetComponent<IconSprite>().SetFrame(17);
                                    break;
                                case 65533:
                                    cs_platebig[j].SetShowTypePicture(0);
                                    cs_platebig[j].GetComponent<IconSprite>().SetFrame(18);
                                    break;
                                default:
                                    cs_platebig[j].SetShowTypePicture(_7type);
                                    cs_platebig[j].GetComponent<IconSprite>().SetFrame(_maxPlate);
                                    break;
                            }
                        }
                        else
                        {
                            cs_platebig[j].GetComponent<IconSprite>().SetFrame(cs_platebig[j]._now_plate);
                        }
                    }
                }
            }

            if (plate.ID < _maxPlate)
            {
                plate._final_plate = slots_result_data.source_symbol_types[plate.ID] - 1;
                plate.GetComponent<IconSprite>().SetFrame(plate._final_plate);
                _normal_goldball_number[plate.ID].SetShowTypePicture(0);

                if (plate._final_plate == _maxPlate)
                {
                    switch (plate.ShowTypeInfo)
                    {
                        case 65535:
                            plate.GetComponent<IconSprite>().SetFrame(16);
                            break;
                        case 65534:
                            plate.GetComponent<IconSprite>().SetFrame(17);
                            break;
                        case 65533:
                            plate.GetComponent<IconSprite>().SetFrame(18);
                            break;
                        case 0:
                            if (_7type == 65535)
                            {
                                plate.GetComponent<IconSprite>().SetFrame(16);
                            }
                            else if (_7type == 65534)
                            {
                                plate.GetComponent<IconSprite>().SetFrame(17);
                            }
                            else if (_7type == 65533)
                            {
                                plate.GetComponent<IconSprite>().SetFrame(18);
                            }
                            else
                            {
                                plate.GetComponent<IconSprite>().SetFrame(_maxPlate);
                                _normal_goldball_number[plate.ID].SetShowTypePicture(_7type);
                            }
                            break;
                        default:
                            plate.GetComponent<IconSprite>().SetFrame(_maxPlate);
                            _normal_goldball_number[plate.ID].SetShowTypePicture(plate.ShowTypeInfo);
                            break;
                    }
                }
            }
        }
    }


    private void showFreeSpinBackGround(int kind)
    {
        // Layouts 0 and 2 fade in the first background (alpha 0.3 to 1 over 0.6 s) and hide the
        // second; layouts 1 and 3 swap at once. Nothing changes when the wanted set is already
        // active.
        if (kind == 0 || kind == 2)
        {
            if (!_free_spin1.activeSelf)
            {
                _free_spin2.SetActive(false);

                for (int i = 0; i < _sp_free_spin1.Length; ++i)
                {
                    _sp_free_spin1[i].color = new Color(1f, 1f, 1f, 0.3f);
                    HOTween.To(_sp_free_spin1[i], 0.6f, new TweenParms().Prop("color", new Color(1f,1f,1f,1f)));
                }
                
                _free_spin1.SetActive(true);
            }
        }
        else if (kind == 1 || kind == 3)
        {
            if (!_free_spin2.activeSelf)
            {
                _free_spin2.SetActive(true);
                _free_spin1.SetActive(false);
            }
        }
    }

    private bool checkGoldBallIsFull()
    {
        // True only when every result cell is a gold-ball; an empty result also counts as full.
        bool is_full = true;

        for (int i = 0; i < _slots_result_data.source_symbol_types.Length; ++i)
        {
            if (!_bonusSymbols.Contains(_slots_result_data.source_symbol_types[i] - 1))
            {
                return is_full = false;
            }
        }

        return is_full;
    }

    private void showGrandOrMajor()
    {
        // Picks grand or major from JpPoolID: with two pools the larger win decides, and a tie
        // goes to the second entry; pool id 1 means grand and 2 major.
        int len = JpPoolID.Length;
        if (len == 2)
        {
            if (JpWin[0] - JpWin[1] > 0)
            {
                if (JpPoolID[0] == 1)
                {
                    changeState(cs_slot_data_gold_gummy_bears.kGrand);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(6);
                    }
                }
                else if (JpPoolID[0] == 2)
                {
                    changeState(cs_slot_data_gold_gummy_bears.kMajor);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(7);
                    }
                }
            }
            else
            {
                if (JpPoolID[1] == 1)
                {
                    changeState(cs_slot_data_gold_gummy_bears.kGrand);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(6);
                    }
                }
                else if (JpPoolID[1] == 2)
                {
                    changeState(cs_slot_data_gold_gummy_bears.kMajor);
                    playSound_winLine();
                    if (isPlayer())
                    {
                        playSlotAnimation(7);
                    }
                }
            }
        }
        else
        {
            if (JpPoolID[0] == 1)
            {
                changeState(cs_slot_data_gold_gummy_bears.kGrand);
                playSound_winLine();
                if (isPlayer())
                {
                    playSlotAnimation(6);
                }
            }
            else if (JpPoolID[0] == 2)
            {
                changeState(cs_slot_data_gold_gummy_bears.kMajor);
                playSound_winLine();
                if (isPlayer())
                {
                    playSlotAnimation(7);
                }
            }
        }
	}

    private void checkWildWinLine(cs_slots_result_data org_slots_result_data)
    {
        // Scans win lines for frame 0 and records the first line index found; the scan ends
        // entirely at the first cell 12 it meets, even on a later line.
        for (int i = 0; i < org_slots_result_data.win_line_number; i++)
        {
            SlotsWinLineData item = org_slots_result_data.win_line_datas[i];

            for (int j = 0; j < item.win_locIDs.Length; j++)
            {
                int temp = item.win_locIDs[j];

                if (temp == 12)
                {
                    return;
                }
                else
                {
                    int symbol = org_slots_result_data.source_symbol_types[temp] - 1;
                    if (symbol == 0)
                    {
                        isWildSound = true;
                        isWildSoundIndex = i;
                        return;
                    }
                }
            }
        }
    }




    // power2




    //瑞獸寶座
    private void playSound(SoundType sound)
    {
        if (isPlayer())
        {
            // Plays "bonus_{n}" for the local player only.
            var number = (int)sound;
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", number), false);
        }
    }

    private void playC1LevelSound()
    {
        // Levels 1 to 4 each have their own sound; 0 and anything above 4 play the level 5 sound.
        if (c1_level == 1)
        {
            playSound(SoundType.C1_Level_1);
        }
        else if (c1_level == 2)
        {
            playSound(SoundType.C1_Level_2);
        }
        else if (c1_level == 3)
        {
            playSound(SoundType.C1_Level_3);
        }
        else if (c1_level == 4)
        {
            playSound(SoundType.C1_Level_4);
        }
        else
        {
            playSound(SoundType.C1_Level_5);
        }
    }

    private void playC1SpinLevelSound()
    {
        // Same mapping as playC1LevelSound, driven by spin_level.
        if (spin_level == 1)
        {
            playSound(SoundType.C1_Level_1);
        }
        else if (spin_level == 2)
        {
            playSound(SoundType.C1_Level_2);
        }
        else if (spin_level == 3)
        {
            playSound(SoundType.C1_Level_3);
        }
        else if (spin_level == 4)
        {
            playSound(SoundType.C1_Level_4);
        }
        else
        {
            playSound(SoundType.C1_Level_5);
        }
    }

    private void checkSpecialEvent(int scatter_mode, int freespintimes)
    {
        // The parameter shadows the scatter_mode field. Local player only: on a sequence's first
        // spin shows the free-spin board (type 1 for mode 2, 2 for modes 1 and 3) and held
        // dragons, then the side board for the mode.
        if (isPlayer())
        {
            int type = 0;
            if (scatter_mode == 1)
            {
                type = 2;
            }
            else if (scatter_mode == 2)
            {
                type = 1;
            }
            else if (scatter_mode == 3)
            {
                type = 2;
                cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinOtherBorad(SlotGameId.LUCKY_BUDDAH, false);
                _isAddFreeSpinCount = false;
            }

            if (free_spin_count == 1)
            {
                cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinBoard(SlotGameId.LUCKY_BUDDAH, type);
                if (scatter_mode == 1)
                {
                    for (int i = 0; i < _risingTreasurePlates.Length; ++i)
                    {
                        if (_oldBonusServerSymbolsByIndex.ContainsKey(i))
                        {
                            GameObject dragon2 = _normal_goldball_number[i]._icon_c1_dragon;
                            dragon2.SetActive(true);                    setSkeletonAnimationState(dragon2, true);
                        }
                    }
                }
                else if (scatter_mode == 3)
                {
                    GameObject dragon_big = _slot_plate_big[1].GetComponent<cs_slot_platebig>()._icon_c1_dragon;
                    dragon_big.SetActive(true);                     setSkeletonAnimationState(dragon_big, true);
                }
            }

            if (scatter_mode == 2)
            {
                cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinOtherBorad(SlotGameId.LUCKY_BUDDAH, true);
            }
            else if(scatter_mode == 1 || scatter_mode == 3)
            {
                cs_slot_main.getInstance.getNguiSlotMenu.showCollectionOtherBorad(SlotGameId.LUCKY_BUDDAH, true);
            }
        }
    }

    private void setFadeInFadeOut(GameObject obj_fadein, GameObject obj_fadeout, SpriteRenderer[] sp_fadein, SpriteRenderer[] sp_fadeout)
    {
        // Fades sprites to opaque or transparent over 7 s; each sprite's completion activates or
        // deactivates the given object, so it runs once per sprite.
        for (int i = 0; i < sp_fadein.Length; ++i)
        {
            HOTween.To
            (
                sp_fadein[i],
                7f,
                new TweenParms()
                    .Prop("color", new Color(1f, 1f, 1f, 1f))
                    .OnComplete(fadeInEnd, obj_fadein)
            );
        }

        for (int i = 0; i < sp_fadeout.Length; i++)
        {
            HOTween.To
            (
                sp_fadeout[i],
                7f,
                new TweenParms()
                    .Prop("color", new Color(1f, 1f, 1f, 0f))
                    .OnComplete(fadeOutEnd, obj_fadeout)
            );
        }
    }

    private void fadeInEnd(TweenEvent e)
    {
        GameObject temp = (GameObject)((object[])e.parms)[0];
        temp.SetActive(true);
    }
    private void fadeOutEnd(TweenEvent e)
    {
        GameObject temp = (GameObject)((object[])e.parms)[0];
        temp.SetActive(false);
    }

    private void setSkeletonAnimationState(GameObject obj, bool isShow)
    {
        // Searches direct children only; showing starts "idle" looping on track 0, hiding clears
        // the animation state.
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
            GameObject tempGO = obj.transform.GetChild(i).gameObject;
            SkeletonAnimation sa = tempGO.GetComponent("SkeletonAnimation") as SkeletonAnimation;
            if (sa != null)
            {
                if (isShow)
                {
                    sa.AnimationState.SetAnimation(0, "idle", true);
                }
                else
                {
                    sa.ClearState();
                }
            }
        }
    }

    private void createBigPlatePrize(int index)
    {
        // On free spins with line wins, clones the big plate's prize animation into that line's
        // prize layer, puts its renderers on the "Plate" layer at order 10, scales it (2.7 for key
        // 0, else 3), and hides children from the second up to the last one or two. With six
        // children it hides 1 to 3.
        if (_is_free_spin && _slots_result_data.win_line_number > 0 && getCsSlotPrizeManager().isPrizeLayer())
        {
            int _tmp = _slot_plate_big[1].GetComponentInChildren<Plate>()._final_plate;
            int plateId = SYMBOL_TO_BIGPLATE_ANI[(int)_tmp];

            GameObject obj = GameObject.Instantiate(_prize_buffer_big[plateId]);

            MeshRenderer[] mrRenders = obj.GetComponentsInChildren<MeshRenderer>();
            foreach( MeshRenderer render in mrRenders )
            {
                render.sortingLayerName = "Plate";
                render.sortingOrder = 10;
            }

            SpriteRenderer[] spRenders = obj.GetComponentsInChildren<SpriteRenderer>();
            foreach( SpriteRenderer render in spRenders )
            {
                render.sortingLayerName = "Plate";
                render.sortingOrder = 10;
            }

            ParticleSystemRenderer[] psRenders = obj.GetComponentsInChildren<ParticleSystemRenderer>();
            foreach( ParticleSystemRenderer render in psRenders )
            {
                render.sortingLayerName = "Plate";
                render.sortingOrder = 10;
            }

            obj.transform.parent = getCsSlotPrizeManager().getPrizeLayer[index].transform;
            
            obj.transform.localScale = new Vector3(3, 3, 1);
            if (plateId == 0)
            {
                obj.transform.localScale = new Vector3(2.7f, 2.7f, 1);
            }

            obj.transform.localPosition = bigIconAniPos;
            obj.SetActive(true);
            setSkeletonAnimationState(obj, false);

            int childCount = getCsSlotPrizeManager().getPrizeLayer[index].transform.childCount;

            int doCount = 1;
            if (childCount > 5)
            {
                doCount = 2;
            }

            for (int j = 0; j < childCount - doCount; ++j)
            {
                if (j == 0) continue;
                getCsSlotPrizeManager().getPrizeLayer[index].transform.GetChild(j).gameObject.SetActive(false);
            }
        }
    }

    private void runSlotAfter(cs_slots_result_data slots_result_data, bool free_spin)
    {

        // Starts a spin after runSlot: clears the stop flag, resets state, picks the end callback
        // by free spin and jackpot, registers prizes and VIP show, writes final frames, applies
        // show types, stores the result and starts spinPlatePlane.
        _preStopFlag = 0;
        // _slots_result_data is null until just before the spin coroutine starts, so calls in
        // between must not read it.
        _slots_result_data = null;
        _is_free_spin = free_spin;

        initSlotState();
        hideAllLine();

        if (!_is_free_spin)
        {
            _spinEndCallback = onSpinComplete;

            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = onJackpotSpinComplete;
            }
        }
        else
        {
            _spinEndCallback = onFreeSpinComplete;

            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = onJackpotFreeSpinComplete;
            }
        }



        MergeWayGamePayLine(slots_result_data);



        getCsSlotPrizeManager().registerSinglePrizeLayer(slots_result_data, seatID);
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer())
        {
            _vipShow.registerVipShow(slots_result_data);
        }

        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; ++i)
            {
                Plate vip_plate = _slot_plate[i].GetComponentInChildren<Plate>();
                vip_plate._vipMode = _vipMode;
                vip_plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
                vip_plate._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
            }
        }
        else
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; ++i)
            {
                Plate plate = _slot_plate[i].GetComponentInChildren<Plate>();
                plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }
        }



        ProcessShowType(slots_result_data, false);


        _slots_result_data = slots_result_data;
        StartCoroutine("spinPlatePlane");

        if (_isChangeShowSlot)
        {
            // isPlayer() 新增判斷式當為旁觀玩家時，不執行此 function
            StartCoroutine(playVipSubAnimation(isPlayer()));
        }
    }

    private void setGoldBallColorShow(RisingTreasureBonusPlate rising_plate, int tintLavel_id, int is_show)
    {
        // Writes is_show to each strip symbol's tint float only when it differs.
        for (int j = 0; j < rising_plate.RSymbols.Count; ++j)
        {
            if (rising_plate.RSymbols[j].material.GetFloat(tintLavel_id) != is_show)
            {
                rising_plate.RSymbols[j].material.SetFloat(tintLavel_id, is_show);
            }
        }
    }

    public override void doOtherPlayerLeave()
    {
        // Resets first-spin state and big plates when another player leaves this seat; does
        // nothing before InitBigPlate has run.
        if (_slot_plate_big == null)
        {
            return;
        }
        _firstSpin = true;

        for (int i = 0; i < _slot_plate_big.Length; ++i)
        {
            _slot_plate_big[i].GetComponent<cs_slot_platebig>().ResetPosition();

            GameObject dragon_big_1 = _slot_plate_big[i].GetComponent<cs_slot_platebig>()._icon_c1;
            dragon_big_1.SetActive(false);                  setSkeletonAnimationState(dragon_big_1, false);
        }
    }






    private class GoldBallNum
    {
        /// <summary>
        /// Multiplier display: an "x" sign and up to three digit sprites, shifted right when fewer
        /// digits are shown.
        /// </summary>
        private IconSprite _x;
        private IconSprite _hundreds;
        private IconSprite _tens;
        private IconSprite _digits;
        private SpriteRenderer _sr_hundreds;
        private SpriteRenderer _sr_tens;
        private SpriteRenderer _sr_digits;
        private SpriteRenderer _sr_x;
        private Transform _target;

        /// <summary>
        /// Frame offset: 10 for values of 5 and up, 0 below, so digits use frames 0 to 9 or 10 to
        /// 19 and the sign frame 0 or 1.
        /// </summary>
        private int isRed = 10;
        private int isRedX = 1;

        public GoldBallNum(GameObject target)
        {
            _target = target.transform;
            GameObject NumGo_0 = target.transform.Find("Num_0").gameObject;
            GameObject NumGo_1 = target.transform.Find("Num_1").gameObject;
            GameObject NumGo_2 = target.transform.Find("Num_2").gameObject;
            _x = target.transform.Find("Num_X").gameObject.GetComponent<IconSprite>();
            _tens = NumGo_1.GetComponent<IconSprite>();
            _digits = NumGo_2.GetComponent<IconSprite>();
            _hundreds = NumGo_0.GetComponent<IconSprite>();
            _sr_tens = NumGo_1.GetComponent<SpriteRenderer>();
            _sr_digits = _digits.GetComponent<SpriteRenderer>();
            _sr_hundreds = _hundreds.GetComponent<SpriteRenderer>();
            _sr_x = target.transform.Find("Num_X").gameObject.GetComponent<SpriteRenderer>();
        }

        public void init()
        {
            // Hides the sign and all three digits.
            _sr_hundreds.enabled = false;
            _sr_tens.enabled = false;
            _sr_digits.enabled = false;
            _sr_x.enabled = false;
        }

		public void initSharedMaterial(Material bonusMaterial)
		{
			_sr_hundreds.sharedMaterial = bonusMaterial;
			_sr_tens.sharedMaterial = bonusMaterial;
			_sr_digits.sharedMaterial = bonusMaterial;
			_sr_x.sharedMaterial = bonusMaterial;
		}

        public void setNumber(int number)
        {
            // 0 hides everything. Otherwise 125 shows three digits at position 0; 25 shows two in
            // the first two sprites, shifted 20; 3 shows one, shifted 40, with offset 0 since it
            // is below 5.
            if (number == 0)
            {
                _sr_hundreds.enabled = false;
                _sr_tens.enabled = false;
                _sr_digits.enabled = false;
                _sr_x.enabled = false;
                return;
            }

            if (number < 5)
            {
                isRed = 0;
                isRedX = 0;
            }
            else
            {
                isRed = 10;
                isRedX = 1;
            }

            int a = number / 100;
            int b = number % 100;
            int c = b / 10;
            int d = b % 10;

            if (a > 0)
            {
                _x.SetFrame(isRedX);
                _hundreds.SetFrame(a+ isRed);
                _tens.SetFrame(c+ isRed);
                _digits.SetFrame(d+ isRed);
                _sr_x.enabled = true;
                _sr_hundreds.enabled = true;
                _sr_tens.enabled = true;
                _sr_digits.enabled = true;
                _target.localPosition = Vector3.zero;
            }
            else if (c > 0)
            {
                _x.SetFrame(isRedX);
                _hundreds.SetFrame(c+ isRed);
                _tens.SetFrame(d+ isRed);
                _sr_x.enabled = true;
                _sr_hundreds.enabled = true;
                _sr_tens.enabled = true;
                _sr_digits.enabled = false;
                _target.localPosition = new Vector3(20f,0f,0f);
            }
            else if (c == 0)
            {
                _x.SetFrame(isRedX);
                _hundreds.SetFrame(d+ isRed);
                _sr_x.enabled = true;
                _sr_hundreds.enabled = true;
                _sr_tens.enabled = false;
                _sr_digits.enabled = false;
                _target.localPosition = new Vector3(40f,0f,0f);
            }
        }
    }
}
