/*
 * Manages the nine-cell prize board for this slot game. Awake builds the group roots and, for each
 * of the nine cells, caches the cell frame, its lock frame and a RewardAni wrapper, all keyed by
 * cell index 0 to 8. computePlate sorts the winning cells of a result into those group roots by
 * reparenting the cell frames; jackpot, overall and bonus results put their cells in group 0.
 * showIconEffect then hangs a symbol icon on a cell and plays a Spine or legacy animation plus
 * four star animators, and hiddenAllPrize_frame undoes the reparenting and hides everything.
 * showOverall instantiates the fever overlay and tweens a rate sprite onto it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Spine.Unity;

/// <summary>
/// 中秋拜月 特獎
/// </summary>
public class cs_moonRabbit_prize_manager : cs_nineSquare_prize_manager {
    
	/// <summary>
	/// 獎圖框數量
	/// </summary>
	public const int NUM_FRAME = 9;

    /// <summary>
    /// 所有中獎盤面組根結點
    /// </summary>
    public GameObject[] prizeGroup;

    /// <summary>
    /// 鎖定盤面框框陣列
    /// </summary>
    public GameObject[] _lockFrame;

	/// <summary>
	/// 該盤面中獎時的特效儲存
	/// </summary>
	public RewardAni[] _rewardAniContainer;

	#region 全盤面表演
	/// <summary>
	/// 全倍率
	/// </summary>
	GameObject _objFullPigRate;
	/// <summary>
	/// 全倍率數字
	/// </summary>
	IconSprite _scFullPigRateNum;

	/// <summary>
	/// 全倍率數字文字
	/// </summary>
	IconSprite _scFullPigWord;
	#endregion

	/// <summary>
	/// jp表演盤面索引
	/// </summary>
	private int[] prizeJPindex = new int[] { 0, 2, 4, 6, 8 };

	/// <summary>
	/// 開獎表演盤面字典
	/// </summary>
	private Dictionary<int, List<int>> _prizeGroupDic = new Dictionary<int, List<int>>();

    /// <summary>
    /// Every inspector entry in prizeGroup is replaced by a new empty child named prize plus its
    /// index, so only the array length set in the inspector matters. computePlate needs at least as
    /// many groups as distinct symbol keys in one result, or its indexing throws.
    /// </summary>
    void Awake() {
        //中獎特效盤格子與獎圖buffer
        for (int i = 0; i < prizeGroup.Length; i++) {
            GameObject go = new GameObject();
            go.name = "prize" + i;
            go.transform.parent = transform;
            prizeGroup[i] = go;
        }

        #region 初始化盤面框資訊
        // The nine-entry arrays are rebuilt here whatever the inspector held. Children frame0 to
        // frame8 and LockFrame/frame0 to LockFrame/frame8 must exist, or Find returns null and the
        // gameObject access throws.
        _lockFrame = new GameObject[NUM_FRAME];//盤面上的特別框框
		_rewardAniContainer = new RewardAni[NUM_FRAME];//該盤面中獎時的特效儲存

        _prize_buffer = new GameObject[NUM_FRAME];//該盤面中獎時的特效儲存

        for (int i = 0; i < NUM_FRAME; ++i) {
            _prize_buffer[i] = transform.Find("frame" + i).gameObject;
            // Cells start hidden; showIconEffect activates them one at a time.
            _prize_buffer[i].SetActive(false);

            //盤面上的特別框框
            _lockFrame[i] = transform.Find("LockFrame/frame" + i).gameObject;
            _lockFrame[i].SetActive(false);

            /// 初始化獎圖的燈泡
            RewardAni aniInfo = new RewardAni();//該盤面中獎時的特效儲存
			// init looks up the ani, group and spineParent nodes and the f1 to f4 animators under
			// this same frame.
			aniInfo.init(transform.Find("frame" + i).gameObject);//以4個燈泡為單位
			_rewardAniContainer[i] = aniInfo;//中獎盤面的動畫內容

        }
        #endregion
    }

    /// <summary>
    /// 繼承至cs_nineSquare_prize_manager
    /// </summary>
    protected override void Start()
    {
        // base.Start is not called; the overlay template and the coin effect prefab are set
        // directly. The prize_object lookup only logs an error and returns, and nothing after it
        // uses the result.
        _obj_overall_org = cs_nineSquare_main.getInstance.feverObject;
        //最後結局集氣動畫
        string check_resource_path = "_prefab/ngui/inGame/other_game_big_win_for_goldenpig";
        _effect_coin_org = (GameObject)ResourcesBundleLoader.Load(check_resource_path, typeof(GameObject));

        _effect_coin_posY = 150;
        _effect_coin_posZ = 0;

        GameObject _game_item = GameObject.Find("prize_object");

        if (_game_item == null)
        {
            Debug.LogError("ninesquare prize_object = null");
            return;
        }
    }

    /// <summary>
	/// 顯示鎖定中獎框狀態
	/// </summary>
	/// <param name="posAry"></param>
	public void ShowLockFrame(int[] posAry, int lockType, bool isBegin = true) {
        // A single TweenParms is shared by every tween started in the loop. Each tween scales a
        // frame from 2 down to 1 with EaseInBack over 0.8 s.
        TweenParms parms = new TweenParms();
        parms.Prop("localScale", Vector3.one);
        parms.Ease(EaseType.EaseInBack);

        for (int i = 0; i < posAry.Length; i++) {
			_lockFrame[posAry[i]].SetActive(true);

            IconSprite iconSprite = _lockFrame[posAry[i]].GetComponent<IconSprite>();
            // Frame 1 is set on every call. When isBegin is true it is overwritten with frame 0
            // and the scale-in runs, so a call with isBegin false only shows frame 1 at the
            // current scale. lockType is not read.
            iconSprite.SetFrame(1);

            if (isBegin) {
                iconSprite.SetFrame(0);
                _lockFrame[posAry[i]].transform.localScale = new Vector3(2, 2, 2);
                HOTween.To(_lockFrame[posAry[i]].transform, 0.8f, parms);
            }            
		}
	}

	/// <summary>
	/// 隱藏所有鎖定中獎框狀態
	/// </summary>
	public void HideLockFrame() {
		for (int i = 0; i < _lockFrame.Length; i++) {
			_lockFrame[i].SetActive(false);
		}
	}

	/// <summary>
	/// 依中獎符號歸類中獎盤面格子
	/// </summary>
	public void computePlate(cs_slots_result_data resul_data) {
		//清除上次中獎紀錄
		_prizeGroupDic.Clear();

		//J-P
		if (resul_data.special_event == 1) {
			// Checks run in priority order: special_event 1, then an overall win with no win lines
			// and overallType 7 to 16, then bonus. Each case returns early, so win lines are
			// grouped only when none of them applies.
			jpPrizateSet();
			return;
		}
		//全倍率
		else if (resul_data.win_line_number == 0 && resul_data.overallType >= 7 && resul_data.overallType <= 16) {
			overallSet();
			return;
		}
		//Bonus
		else if (resul_data.bonus) {
			bonusSet(resul_data);
			return;
		}

		//一般中獎路線盤面整理
		SlotsWinLineData[] plateGroup = resul_data.win_line_datas;
		for (int i = 0; i < plateGroup.Length; ++i) {
			//獎圖符號
			int symbol = plateGroup[i].win_symbol - 1;

			#region 中獎特效統一
			// Keys are win_symbol minus 1, and some are merged so they share one group. For
			// example, win_symbol 7 gives 6 and then 8, and win_symbol 2 gives 1 and then 4.
			if (symbol == 6 || symbol == 7 || symbol == 8 || symbol == 201) {
				symbol = 8;//第3級
			}
			if (symbol == 4 || symbol == 3 || symbol == 1 || symbol == 100) {
				symbol = 4;//第1級
			}
			#endregion

			// The first line for a key copies its locIDs as they are. Later lines with the same
			// key add only locations not already in the list.
			if (!_prizeGroupDic.ContainsKey(symbol)) {
				int[] loc = plateGroup[i].win_locIDs;

				//清除上次記錄
				List<int> idList = new List<int>();

				//輪軸索引位置陣列內容整理
				for (int j = 0; j < loc.Length; ++j) {
					int locInfo = loc[j];
					idList.Add(locInfo);
				}

				// Groups are assigned one per key, in the order the dictionary enumerates its
				// keys. A cell listed under two keys is reparented twice and ends under the later
				// group.
				_prizeGroupDic.Add(symbol, idList);//依符號歸類中獎盤面格子索引

			} else {
				List<int> idList = _prizeGroupDic[symbol];//依據currentSymbolID找出盤面上應顯示的動畫

				foreach (int loc in plateGroup[i].win_locIDs) {
					if (!idList.Contains(loc)) {
						idList.Add(loc);
					}
				}
			}
		}

		//中獎路線盤面整理
		//先找到該獎項所在的所有常規盤面id
		//再者盤面上找到中獎盤面，並歸類到三個不同的中繼盤面上
		int plateIndex = 0;//當前整理盤面的索引

		//依符號歸類中獎盤面格子索引
		foreach (KeyValuePair<int, List<int>> elem in _prizeGroupDic) {

			//當前盤面索引
			List<int> idList = elem.Value;

			//獎圖整理至中繼盤面
			for (int j = 0; j < idList.Count; ++j) {

				//當前獎圖的索引位置
				int id = idList[j];

				//將獎圖buffer丟至被歸類的盤面
				_prize_buffer[id].transform.parent = prizeGroup[plateIndex].transform;
			}

			//下一個要被整理的盤面
			plateIndex++;
		}
    }

	/// <summary>
	/// jp中獎盤面整理
	/// </summary>
	private void jpPrizateSet() {
		// The jackpot layout moves only the cells listed in prizeJPindex into group 0.
		for (int i = 0, ary = prizeJPindex.Length; i < ary; i++) {
			_prize_buffer[prizeJPindex[i]].transform.parent = prizeGroup[0].transform;
		}
	}

	/// <summary>
	/// 全倍率獎盤面整理
	/// </summary>
	private void overallSet() {
		// All nine cells go into group 0.
		for (int i = 0; i < 9; i++) {
			_prize_buffer[i].transform.parent = prizeGroup[0].transform;
		}
	}

	/// <summary>
	/// 特殊獎(1隻野豬1號、1隻野豬2號、1隻烤乳豬 ) 盤面整理
	/// </summary>
	private void bonusSet(cs_slots_result_data resul_data) {
		SlotsWinBonusData bonusdata = resul_data.win_bonus_data;
		for (int i = 0; i < bonusdata.loc.Length; i++) {
			// Every bonus loc value is used as a cell index, so each must be within 0 to 8.
			_prize_buffer[bonusdata.loc[i]].transform.parent = prizeGroup[0].transform;
		}
	}

	/// <summary>
	/// 根據不同符號開啟動畫表演
	/// </summary>
	public void showIconEffect(int index, GameObject plateIcon, int starNo, int symbol) {
		// plateIcon is reparented under the cell's ani node so that hiddenAllPrize_frame can later
		// move it back. Here symbol is the caller's raw value. Symbols 1, 3 and 4 use Spine list
		// entry 0 with different skins. Symbols 2, 11 and 0 use entries 1, 2 and 3 with their
		// default animation. Any other symbol plays prize7_ani on the legacy Animation.
		RewardAni aniInfo = _rewardAniContainer[index];
		GameObject plate = _prize_buffer[index];
		plate.SetActive(true);

		plateIcon.transform.parent = aniInfo.getGoNormalAni.transform;//獎圖掛到動畫上

		#region 動畫表演(依照符號)
		//4級符號
		if (symbol == 1) {//一號符號先撥 骨架動畫
			aniInfo.ShowAni(false, "rabbit_g", 0);
		} else if (symbol == 3) {
			aniInfo.ShowAni(false, "rabbit_pk", 0);
		} else if (symbol == 4) {
			aniInfo.ShowAni(false, "rabbit_w", 0);
		}
		//J
		else if (symbol == 2) {
			aniInfo.ShowAni(false, string.Empty, 1);
		}
		//40
		else if (symbol == 11) {
			aniInfo.ShowAni(false, string.Empty, 2);
		}
		//50
		else if (symbol == 0) {
			aniInfo.ShowAni(false, string.Empty, 3);
		}
		//其餘符號 使用一般動畫
		else {
			aniInfo.ShowAni(true, "prize7_ani", 0);
		}
		#endregion

		// starNo selects the state star plus starNo on all four animators; for example, starNo 3
		// plays star3.
		aniInfo.ShowFireAni(starNo);
	}

    /// <summary>
    /// 平常獎圖表演(照舊)
    /// </summary>
    public override void showPrize(int index, GameObject plateIcon)
    {
    }

    /// <summary>
    /// 平常獎圖停止表演(照舊)
    /// </summary>
    public override void hiddenPrize(int index)
    {
    }

    /// <summary>
    /// 隱藏全部獎圖
    /// </summary>
    public override void hiddenAllPrize_frame()
    {
        // Each cell returns to this object and its animations are hidden. The first child of its
        // ani node is also moved back to this object. Only child 0 moves, so each cell is expected
        // to hold one icon.
        for (int i = 0; i < _prize_buffer.Length; ++i)
        {
			_prize_buffer[i].transform.parent = this.gameObject.transform;
			
			RewardAni aniInfo = _rewardAniContainer[i];
			aniInfo.HideAni();

			parentSetPrizeMesg(aniInfo.getGoNormalAni);
		}
    }

	/// <summary>
	/// 將掛在動畫上的獎圖移回本物件
	/// </summary>
	void parentSetPrizeMesg(GameObject obj) {
		//獎圖控制當父
		if (obj.transform.childCount > 0) {
			Transform tran = obj.transform.GetChild(0);
			tran.parent = this.gameObject.transform;
		}
	}

	/// <summary>
	/// 清除集氣金幣特效並關閉煙火
	/// </summary>
	public override void destroyCoin()
    {
        // All direct children carrying the coin effect clone name are destroyed. Destroy is
        // deferred to the end of the frame, so childCount and indices stay stable during the loop.
        // Clearing _effect_coin makes the effect load again next time.
        if (GMethod.CheckChildInParent("other_game_big_win_for_goldenpig(Clone)", this.transform))
        {

            for (int i = 0; i < transform.childCount; ++i)
            {
                GameObject link_object = transform.GetChild(i).gameObject;
                if(link_object.name ==  "other_game_big_win_for_goldenpig(Clone)")
                {
                    Destroy(link_object);
                }
            }
            _effect_coin = null;//要再讀取一次
        }

        // The firework is only deactivated, not destroyed.
        if (_effect_firework != null)
        {
            _effect_firework.SetActive(false);
        }
    }

    /// <summary>
    /// 全倍率獎圖表演
    /// </summary>
    /// <param name="overall_type"></param>
    /// <param name="obj"></param>
    public override void showOverall(int overall_type, GameObject obj)
    {
        if (GameConfig.DEBUG) Debug.Log("showOvarall : " + overall_type + " (Type)");

        // Only types 1 to 16 are shown, matching the range that computePlate accepts.
        if (overall_type < 1 || overall_type > 16)
            return;

        // With no overlay template set, nothing is shown.
        if (_obj_overall_org == null)
            return;

        // Each call creates a new overlay under this object, named after the seat.
        _obj_overall = UnityEngine.Object.Instantiate(_obj_overall_org) as GameObject;
        _obj_overall.transform.name = "overall_obj_" + _seat_id;
        _obj_overall.transform.parent = this.gameObject.transform;

		if (GameConfig.DEBUG) Debug.Log(_obj_overall.transform.parent);

		//CutScene
		_obj_overall.transform.localPosition = new Vector3(-30, 20, 0);

		_obj_overall.transform.localEulerAngles = Vector3.zero;
        _obj_overall.transform.localScale = Vector3.one;

		//大獎圖的部份
		_obj_img = _obj_overall.transform.Find("scale/sprite_image").gameObject;

		#region 全倍率
		_objFullPigRate = _obj_overall.transform.Find("scale/ObjPigWord").gameObject;
		_objFullPigRate.SetActive(false);

		_scFullPigRateNum = _obj_overall.transform.Find("scale/ObjPigWord/RateNum").gameObject.GetComponent<IconSprite>();
		// Layer 31 is applied to the rate number, the word and both background sprites.
		_scFullPigRateNum.gameObject.layer = 31;

		_scFullPigWord = _obj_overall.transform.Find("scale/ObjPigWord/Word").gameObject.GetComponent<IconSprite>();
		_scFullPigWord.gameObject.layer = 31;
		#endregion

		GameObject objPigBg = _obj_overall.transform.Find("scale/sprite_bg_light_pig").gameObject;
		objPigBg.gameObject.layer = 31;

		GameObject objNormalBg = _obj_overall.transform.Find("scale/sprite_bg_light_normal").gameObject;
		objNormalBg.gameObject.layer = 31;

		GameObject get_obj = null;

        //倍率字眼倍率文字
        get_obj = obj.transform.Find("normal").gameObject;

        // obj must have a child named normal with an IconSprite. The clone shows frame
        // overall_type.
        GameObject up_object = UnityEngine.Object.Instantiate(get_obj) as GameObject;
        IconSprite iconSprite = up_object.GetComponent<IconSprite>();

		//倍率字樣(全猪倍率)
		if (overall_type >= 1 && overall_type <= 6) {
			_objFullPigRate.SetActive(true);

			objPigBg.SetActive(true);
			objNormalBg.SetActive(false);
			
			//倍率
			_scFullPigRateNum.SetFrame(overall_type);

			//文字
			if (GMethod.IsLangChinese()) {
				_scFullPigWord.SetFrame(1);
			} else {
				_scFullPigWord.SetFrame(0);
			}
		} else {
			objPigBg.SetActive(false);
			objNormalBg.SetActive(true);
		}

		iconSprite.SetFrame(overall_type);

        up_object.transform.parent = _obj_img.transform;
        up_object.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        up_object.transform.localPosition = new Vector3(0, 15, 0);

        // The sprite scales from 0.1 to 1.2 in 0.25 s, then settles to 1 in 0.1 s, for 0.35 s in
        // total.
        Sequence seq_overall = new Sequence(new SequenceParms());
        seq_overall.Append(HOTween.To(up_object.gameObject.transform, 0.25f, new TweenParms()
            .Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f))
            .Ease(EaseType.EaseOutCubic)));
        seq_overall.Append(HOTween.To(up_object.gameObject.transform, 0.1f, new TweenParms()
            .Prop("localScale", Vector3.one)
            .Ease(EaseType.EaseOutBack)));
        seq_overall.Play();
    }

	#region 自行定義的結構
	/// <summary>
	/// 一般中獎盤面Icon的階層關係
	/// </summary>
	public class RewardAni {

		/// <summary>
		/// RewardAni wraps one cell's nodes: the icon anchor and legacy Animation, the Spine
		/// skeletons and the four star animators.
		/// </summary>
		GameObject _goFrame;//盤面本體

		/// <summary>
		/// 獎圖控制
		/// </summary>
		GameObject _goNormalAni;
		public GameObject getGoNormalAni {
			get {
				return _goNormalAni;
			}
		}

		/// <summary>
		/// 動畫控制
		/// </summary>
		GameObject _goFireGroup;

		/// <summary>
		/// 獎圖播放的動畫
		/// </summary>
		Animation _normalAni;//播放的動畫

		/// <summary>
		/// 裡面包含四顆小燈動畫
		/// </summary>
		Animator[] _fireAni;//4顆小燈

		/// <summary>
		/// spineAni
		/// </summary>
		List<SkeletonAnimation> _spineAni = new List<SkeletonAnimation>();

		/// <summary>
		/// 初始化
		/// </summary>
		public void init(GameObject frame) {
			_goFrame = frame;

			//團控或個別控制
			_goNormalAni = frame.transform.Find("ani").gameObject;
			_goFireGroup = frame.transform.Find("group").gameObject;

			//正常動畫
			_normalAni = _goNormalAni.GetComponent<Animation>();

			//spine動畫(骨架動畫)
			GameObject spineParentNode = frame.transform.Find("spineParent").gameObject;

			// Children are looked up by the names spine0 up to one below the child count. Missing
			// ones, or ones without a SkeletonAnimation, are skipped, which shifts later list
			// positions. ShowAni's spineNum indexes this list, not the names: if spine1 is
			// missing, spine2 becomes entry 1.
			for (int i = 0; i < spineParentNode.transform.childCount; i++) {
				Transform tran = spineParentNode.transform.Find($"spine{i}");

				if (tran == null) {
					continue;
				}

				SkeletonAnimation animation = tran.GetComponent<SkeletonAnimation>();
				if (animation == null) {
					continue;
				}

				animation.Initialize(false);

				_spineAni.Add(animation);
			}

			//四顆獎燈火動畫
			int maxFire = 4;
			_fireAni = new Animator[maxFire];
			// f1 to f4 fill array slots 0 to 3.
			for (int i = 1; i <= maxFire; i++) {
				_fireAni[i - 1] = _goFireGroup.transform.Find("f" + i).gameObject.GetComponent<Animator>();
			}
		}

		/// <summary>
		/// When isNormalAni is true, aniName is restarted from time 0 on the legacy Animation.
		/// Otherwise spineNum picks a skeleton. A non-empty aniName is applied as a skin and
		/// rabbit_ani loops on track 0, while an empty one loops animation.
		/// </summary>
		public void ShowAni(bool isNormalAni, string aniName, int spineNum = 0) {
			if (isNormalAni) {
				_goNormalAni.SetActive(true);
				_normalAni.Stop();
				_normalAni[aniName].time = 0;
				_normalAni.Play(aniName);
			}
			//spine骨架動畫效果
			else {
				SkeletonAnimation _spineA = _spineAni[spineNum];

                if (aniName != string.Empty) {
                    _spineA.Skeleton.SetSkin(aniName);
                    _spineA.state.SetAnimation(0, "rabbit_ani", true);
                } else {
                    _spineA.state.SetAnimation(0, "animation", true);
                }

                _spineA.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 獎燈火動畫
		/// </summary>
		public void ShowFireAni(int starNo) {
			_goFireGroup.SetActive(true);
			for (int i = 0; i < _fireAni.Length; i++) {
				_fireAni[i].Play("star" + starNo);
			}
		}

		/// <summary>
		/// 結束盤面表演
		/// </summary>
		public void HideAni() {
			// Hiding deactivates the nodes only. The Spine track set by ShowAni is left in place
			// and is replaced on the next ShowAni call.
			_goNormalAni.SetActive(false);
			_goFireGroup.SetActive(false);

			for (int i = 0; i <_spineAni.Count; i++) {
				_spineAni[i].gameObject.SetActive(false);
			}
		}

	}
	#endregion
}
