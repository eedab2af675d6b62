/*
 * Drives the prize visuals of a nine-cell board: each cell has a frame object, a lock overlay and
 * a RewardAni helper, all found and hidden in Awake. computePlate sorts a result's winning cells
 * into groups by reparenting frames under the generated prizeGroup containers. showIconEffect then
 * lights a frame and plays its animations, and hiddenAllPrize_frame moves frames and icons back
 * under this transform. showOverall builds the overall banner from the fever template and tweens
 * its icon in. The public methods index the arrays Awake fills, so they assume it has run.
 */
using UnityEngine;

using Holoville.HOTween.Core;
using Holoville.HOTween;
using System.Collections.Generic;

public class cs_crazyFarm_prize_manager : cs_nineSquare_prize_manager {
  public const int NUM_FRAME = 9;

  public GameObject[] _lockFrame;
  public RewardAni[] _rewardAniContainer;

  /// <summary>
  /// Cells gathered into one group for a special-event result; the values must stay within 0 to
  /// NUM_FRAME-1.
  /// </summary>
  private int[] prizeJPindex = { 0, 2, 4, 6, 8 };
  public GameObject[] prizeGroup;
  /// <summary>
  /// Maps a merged symbol key to the distinct cells it won on; it is cleared on every computePlate
  /// call.
  /// </summary>
  private Dictionary<int, List<int>> _prizeGroupDic = new Dictionary<int, List<int>>();

  private GameObject _objFullPigRate;
  private IconSprite _scFullPigRateNum;
  private IconSprite _scFullPigWord;

  /// <summary>
  /// Whatever the inspector put in prizeGroup is replaced by new empty objects named prize0, prize1
  /// and so on under this transform. Only the array length is kept, and it caps how many groups
  /// computePlate can fill.
  /// </summary>
  private void Awake() {
    //init prize group
    for (int i = 0; i < prizeGroup.Length; i++) {
      var prizegroup = new GameObject();
      prizegroup.name = "prize" + i;
      prizegroup.transform.parent = this.transform;
      prizeGroup[i] = prizegroup;
    }


    _lockFrame = new GameObject[NUM_FRAME];
    _rewardAniContainer = new RewardAni[NUM_FRAME];

    _prize_buffer = new GameObject[NUM_FRAME];
    for (int i = 0; i < NUM_FRAME; i++) {
      // Needs children named frame0 to frame8 and LockFrame/frame0 to frame8; if one is missing,
      // Find returns null and reading gameObject throws.
      _prize_buffer[i] = this.transform.Find("frame" + i).gameObject;
      _prize_buffer[i].SetActive(false);

      _lockFrame[i] = this.transform.Find("LockFrame/frame" + i).gameObject;
      _lockFrame[i].SetActive(false);

      // The helper wraps the same frame object, so its child objects must already exist under that
      // frame.
      RewardAni ra = new RewardAni();
      ra.init(this.transform.Find("frame" + i).gameObject);

      _rewardAniContainer[i] = ra;
    }
  }

  protected override void Start() {
    // Stores the fever object as the overall template and loads the coin effect prefab; the
    // prize_object lookup below only logs when it is absent.
    _obj_overall_org = cs_nineSquare_main.getInstance.feverObject;

    string path = "_prefab/sm2/inGame/other_game_big_win";
    _effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

    GameObject prize_group = GameObject.Find("prize_object");
    if (prize_group == null) {
      Debug.LogError("ninesquare prize_object = null");
      return;
    }
  }

  #region LOCK_FRAME
  /// <summary>
  /// posAry holds cell indices from 0 to 8. With isBegin the lock shows sprite frame 0 and shrinks
  /// from scale 2 to 1 over 0.8 seconds using EaseInBack; otherwise it shows frame 1 at its current
  /// scale.
  /// </summary>
  public void ShowLockFrame(int[] posAry, int lockType, bool isBegin = true) {
    TweenParms parms = new TweenParms();
    parms.Prop("localScale", Vector3.one);
    parms.Ease(EaseType.EaseInBack);

    for (int i = 0; i < posAry.Length; i++) {
      _lockFrame[posAry[i]].SetActive(true);

      IconSprite frame = _lockFrame[posAry[i]].GetComponent<IconSprite>();
      frame.SetFrame(1);

      if (isBegin) {
        frame.SetFrame(0);
        _lockFrame[posAry[i]].transform.localScale = new Vector3(2, 2, 2);
        HOTween.To(_lockFrame[posAry[i]].transform, 0.8f, parms);
      }
    }
  }

  public void HideLockFrame() {
    for (int i = 0; i < _lockFrame.Length; i++) {
      _lockFrame[i].SetActive(false);
    }
  }
  #endregion

  #region PRIZE_FRAME
  /// <summary>
  /// Cases are checked in a fixed order: special event, then overall, then bonus, then line wins.
  /// Each of the first three puts its cells into group 0 and returns. The overall case applies only
  /// when there are no win lines and overallType is from 7 to 16.
  /// </summary>
  public void computePlate(cs_slots_result_data resul_data) {
    _prizeGroupDic.Clear();
    if (resul_data.special_event == 1) {
      jpPrizateSet();
      return;
    }

    if ( resul_data.win_line_number == 0 && (resul_data.overallType >= 7 && resul_data.overallType <= 16)) {
      overallSet();
      return;
    }

    if (resul_data.bonus) {
      bonusSet(resul_data);
      return;
    }

    SlotsWinLineData[] win_data = resul_data.win_line_datas;

    for (int i = 0; i < win_data.Length; i++) {

      // win_symbol is shifted down by one, then several values are merged into one key. For
      // example, win_symbol 7 gives 6 and becomes key 8, win_symbol 5 gives 4 and stays key 4, and
      // win_symbol 3 gives 2 and stays 2.
      int symbol_type = win_data[i].win_symbol - 1;
      if (symbol_type == 6 || symbol_type == 7 || symbol_type == 8 || symbol_type == 201) { //羊
        symbol_type = 8;
      }
      if (symbol_type == 4 || symbol_type == 3 || symbol_type == 1 || symbol_type == 100) {//牛
        symbol_type = 4;
      }

      if (!_prizeGroupDic.ContainsKey(symbol_type)) {

        int[] loc_ary = win_data[i].win_locIDs;
        List<int> glist = new List<int>();
        for (int j = 0; j < loc_ary.Length; j++) { //init group ary
          int loc = loc_ary[j];

          glist.Add(loc);
        }
        _prizeGroupDic.Add(symbol_type, glist);
      } else {
        List<int> gGlist = _prizeGroupDic[symbol_type];

        foreach (var loc in win_data[i].win_locIDs) {
          if (!gGlist.Contains(loc)) {
            gGlist.Add(loc);
          }
        }

      }
    }

    // Each key takes the next prizeGroup slot in dictionary enumeration order. More distinct keys
    // than prizeGroup.Length, or a cell outside 0 to 8, throws an index exception.
    int groupCount = 0;
    foreach (var pair in _prizeGroupDic) {
      List<int> plist = pair.Value;
      for (int i = 0; i < plist.Count; i++) {
        int index = plist[i];

        _prize_buffer[index].transform.parent = prizeGroup[groupCount].transform;
      }
      groupCount++;
    }
  }

  private void jpPrizateSet() {
    int len = prizeJPindex.Length;
    for(int i=0;i < len;i++){
      _prize_buffer[prizeJPindex[i]].transform.parent = prizeGroup[0].transform;
    }
  }

  private void overallSet() {
    for (int i = 0; i < 9; i++) {
      _prize_buffer[i].transform.parent = prizeGroup[0].transform;
    }
  }

  private void bonusSet(cs_slots_result_data resul_data) {
    SlotsWinBonusData bonus_data = resul_data.win_bonus_data;

    for (int i = 0; i < bonus_data.loc.Length; i++) {
      _prize_buffer[bonus_data.loc[i]].transform.parent = prizeGroup[0].transform;
    }

  }

  /// <summary>
  /// The icon is parented under the frame's ani object, so hiddenAllPrize_frame can later find it
  /// as that object's first child. The named symbols play an Animator state. Every other symbol
  /// plays the legacy prize7_ani clip instead.
  /// </summary>
  public void showIconEffect(int index, GameObject plateIcon, int starNo, int symbol) {
    RewardAni reward = _rewardAniContainer[index];

    GameObject prize_buffer = _prize_buffer[index];

    prize_buffer.SetActive(true);

    plateIcon.transform.parent = reward.getGoNormalAni.transform;
    switch (symbol) {
      case (int)cs_nineSquare_main.SYMBOL_TYPE.GOLDENCOW:
        reward.ShowAni(false, "goldenCow");
        break;
      case (int)cs_nineSquare_main.SYMBOL_TYPE.PINKCOW:
        reward.ShowAni(false, "pinkCow");
        break;
      case (int)cs_nineSquare_main.SYMBOL_TYPE.NORMALCOW:
        reward.ShowAni(false, "normalCow");
        break;
      case (int)cs_nineSquare_main.SYMBOL_TYPE.BONUS:
        reward.ShowAni(false, "bonusAni");
        break;
      case (int)cs_nineSquare_main.SYMBOL_TYPE.MJP:
        reward.ShowAni(false, "mjpIcon");
        break;
      case (int)cs_nineSquare_main.SYMBOL_TYPE.JP:
        reward.ShowAni(false, "jpAni");
        break;
      default:
        reward.ShowAni(true, "prize7_ani");
        break;
    }
    // starNo selects the state name: starNo 2 plays star2 on all four fire animators.
    reward.ShowFireAni(starNo);
  }

  public override void showPrize(int index, GameObject plateIcon) { }

  public override void hiddenPrize(int index) {

  }

  /// <summary>
  /// Undoes the grouping from computePlate by reparenting every frame back to this transform, then
  /// hides the animations and pulls each icon back out. The frames themselves stay active.
  /// </summary>
  public override void hiddenAllPrize_frame() {
    for (int i = 0; i < _prize_buffer.Length; i++) {
      _prize_buffer[i].transform.parent = this.gameObject.transform;

      RewardAni reward = _rewardAniContainer[i];
      reward.HideAni();
      parentSetPrizeMesg(reward.getGoNormalAni);
    }
  }
  /// <summary>
  /// Resets the ani object's scale and moves only its first child, so at most one icon per frame is
  /// recovered per call.
  /// </summary>
  private void parentSetPrizeMesg(GameObject obj) {
    if (obj.transform.childCount > 0) {
      obj.transform.localScale = Vector3.one;
      Transform prizeIcon = obj.transform.GetChild(0);
      prizeIcon.parent = this.gameObject.transform;
    }
  }
  #endregion

  public override void destroyCoin() {
    if (GMethod.CheckChildInParent("other_game_big_win(Clone)", this.transform)) {

      // Destroy removes objects at the end of the frame, so childCount does not shrink during this
      // loop and every matching clone is reached.
      for (int i = 0; i < this.transform.childCount; i++) {
        GameObject obj = this.transform.GetChild(i).gameObject;
        if (obj.name == "other_game_big_win(Clone)") {
          Destroy(obj);
        }
      }

      _effect_coin = null;
    }

    if (_effect_firework != null) {
      _effect_firework.SetActive(false);
    }
  }

  /// <summary>
  /// Returns early when the type is outside the range from FULL_PIG up to, but not including, ALL,
  /// or when no template exists. Each call instantiates a new banner and assigns it to
  /// _obj_overall.
  /// </summary>
  public override void showOverall(int overall_type, GameObject obj) {
    if (GameConfig.DEBUG) Debug.Log("showOvarall : " + overall_type + " (Type)");

    if (overall_type < (int)cs_nineSquare_main.OVERALL_TYPE.FULL_PIG || overall_type >= (int)cs_nineSquare_main.OVERALL_TYPE.ALL) { return; }

    if (_obj_overall_org == null) { return; }

    _obj_overall = Instantiate(_obj_overall_org) as GameObject;
    _obj_overall.transform.name = ("overall_obj_" + _seat_id);
    _obj_overall.transform.parent = this.gameObject.transform;
    if (GameConfig.DEBUG) Debug.Log(_obj_overall.transform.parent);
    _obj_overall.transform.localPosition = new Vector3(-30f, 20f, 0);
    _obj_overall.transform.localEulerAngles = Vector3.zero;
    _obj_overall.transform.localScale = Vector3.one;

    _obj_img = _obj_overall.transform.Find("scale/sprite_image").gameObject;

    _objFullPigRate = _obj_overall.transform.Find("scale/ObjPigWord").gameObject;
    _objFullPigRate.SetActive(false);
    _scFullPigRateNum = _obj_overall.transform.Find("scale/ObjPigWord/RateNum").gameObject.GetComponent<IconSprite>();
    // Layer 31 is set on the rate number, the word and both background lights.
    _scFullPigRateNum.gameObject.layer = 31;
    _scFullPigWord = _obj_overall.transform.Find("scale/ObjPigWord/Word").gameObject.GetComponent<IconSprite>();
    _scFullPigWord.gameObject.layer = 31;

    GameObject _obj_bg_pig = _obj_overall.transform.Find("scale/sprite_bg_light_pig").gameObject;
    _obj_bg_pig.gameObject.layer = 31;
    GameObject _obj_bg_normal = _obj_overall.transform.Find("scale/sprite_bg_light_normal").gameObject;
    _obj_bg_normal.gameObject.layer = 31;

    GameObject overallAni = null;

      // obj must have a child named normal. Its copy becomes the banner icon, and overall_type
      // picks its sprite frame.
      overallAni = obj.transform.Find("normal").gameObject;

    GameObject obj_img_buffer = Instantiate(overallAni) as GameObject;
    IconSprite overallSprite = obj_img_buffer.GetComponent<IconSprite>();

    // Types 1 to 6 show the rate panel with the number frame equal to the type and the pig
    // background. The word frame is 1 for Chinese and 0 otherwise. All other types show the normal
    // background.
    if (overall_type >= 1 && overall_type <= 6) {
      _objFullPigRate.SetActive(true);
      _obj_bg_pig.SetActive(true);
      _obj_bg_normal.SetActive(false);
      _scFullPigRateNum.SetFrame(overall_type);

      if (GMethod.IsLangChinese()) { _scFullPigWord.SetFrame(1); }
      else { _scFullPigWord.SetFrame(0); }
    } else {

      _obj_bg_pig.SetActive(false);
      _obj_bg_normal.SetActive(true);
    }

    overallSprite.SetFrame(overall_type);

    
    obj_img_buffer.transform.parent = _obj_img.transform;
    obj_img_buffer.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
    obj_img_buffer.transform.localPosition = new Vector3(0, 15, 0);

    // The icon grows from scale 0.1 to 1.2 over 0.25 seconds, then settles back to 1 over 0.1
    // seconds.
    TweenParms parms = new TweenParms();
    parms.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(EaseType.EaseOutCubic);

    TweenParms parms2 = new TweenParms();
    parms2.Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack);

    Sequence mySequence = new Sequence(new SequenceParms());
    mySequence.Append(HOTween.To(obj_img_buffer.gameObject.transform, 0.25f, parms));
    mySequence.Append(HOTween.To(obj_img_buffer.gameObject.transform, 0.1f, parms2));
    mySequence.Play();
  }

  /// <summary>
  /// Wraps one frame's three children: ani with a legacy Animation, rewardAni with an Animator, and
  /// group holding fire animators f1 to f4.
  /// </summary>
  public class RewardAni {
    private GameObject _goFrame;
    private GameObject _goNormalAni;
    private GameObject _goRewardAni;
    private GameObject _goFireGroup;

    private Animation _normalAni;
    private Animator _rewardAni;
    private Animator[] _fireAni;

    public GameObject getGoNormalAni {
      get { return this._goNormalAni; }
    }

    public void init(GameObject frame) {
      _goFrame = frame;

      _goNormalAni = frame.transform.Find("ani").gameObject;
      _goRewardAni = frame.transform.Find("rewardAni").gameObject;
      _goFireGroup = frame.transform.Find("group").gameObject;

      _normalAni = _goNormalAni.GetComponent<Animation>();
      _rewardAni = _goRewardAni.GetComponent<Animator>();

      int groupNum = 4;
      _fireAni = new Animator[groupNum];

      for (int i = 1; i <= groupNum; i++) {
        _fireAni[i - 1] = _goFireGroup.transform.Find("f"+i).gameObject.GetComponent<Animator>();
      }
    }

    /// <summary>
    /// The legacy branch stops the clip and rewinds its time to 0, so a repeat call restarts it
    /// from the beginning. That branch leaves rewardAni's active state unchanged, while the
    /// Animator branch hides ani.
    /// </summary>
    public void ShowAni(bool isNormalAni, string aniName) {
      if (isNormalAni) {
        _goNormalAni.SetActive(true);

        _normalAni.Stop();
        _normalAni[aniName].time = 0;
        _normalAni.Play(aniName);
      } else {
        _goNormalAni.SetActive(false);
        _goRewardAni.SetActive(true);
        _rewardAni.Play(aniName);
      }
    }

    public void ShowFireAni(int starNo) {
      _goFireGroup.SetActive(true);
      for (int i = 0; i < _fireAni.Length; i++) {
        _fireAni[i].Play("star" + starNo);
      }
    }

    /// <summary>
    /// Deactivates all three children; the next ShowAni or ShowFireAni call reactivates only what
    /// it uses.
    /// </summary>
    public void HideAni() {
      _goNormalAni.SetActive(false);
      _goRewardAni.SetActive(false);
      _goFireGroup.SetActive(false);
    }
  }
} // end class
