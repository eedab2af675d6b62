/*
 * Runs a board of 36 plates and a bank of spinning wheels through a round. runSlot takes a result
 * and starts Spin, and stop flips the drawn plate as each of wheels 0-9 lands; after ten stops it
 * starts either the second spin or ShowReward. State is kept in curStatus and in the line tables
 * built by initReadyHandShow and SetReadyHandShow, which are read both while the wheels stop and
 * while rewards are shown. ShowReward plays each win kind in turn, then loops the highlights with
 * LoopReward and either runs the big-win coin message or asks the main object for the next state.
 * Shuffling flips the plates and reveals them in diagonal waves. CreatPlate, CreatWheel and
 * CreatTxt must have run before a round starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class cs_mjbingo_manager : MonoBehaviour {

    /// <summary>
    /// Round phases. Update acts only on Idle, runSlot needs waitSpin and Shuffle needs
    /// waitShuffle, and stop moves FirstSpin to SecondSpin and then to ShowReward. Nothing in this
    /// class sets waitSpin or waitShuffle itself.
    /// </summary>
    public enum GameStatus {
        Idle = 0,
        waitSpin,
        FirstSpin,
        SecondSpin,
        ShowReward,
        Shuffle,
        waitShuffle
    }
    /// <summary>
    /// GameinPlate parents the plates, GameinWheelMove parents the wheels and carries the
    /// TweenPosition, and GameinWheel holds the wheel backgrounds that bindWheelLight searches.
    /// </summary>
    public Transform GameinPlate = null;
    public Transform GameinWheel = null;
    public Transform GameinWheelMove = null;
    public GameStatus curStatus = GameStatus.Idle;

    /// <summary>
    /// Result of the current round, set by runSlot. plate_Data holds plate indices in draw order:
    /// entries 0-9 for the first spin and 10-19 for the second.
    /// </summary>
    protected cs_mjbingo_result_data _Result_Data = null;
	/// <summary>
	/// Big-win kind for the round: the result's special_Event when non-zero, otherwise isBigWin's
	/// value. Values 1 to 4 match the constants below and pick the coin message and sound.
	/// </summary>
	public int _coinshow = 0;
    protected uint _bet = 0;

    //盤面
    public float plate_OP_X = -1;
    public float plate_OP_Y = -1;
    public float plate_OFF_X = -1;
    public float plate_OFF_Y = -1;
    protected int MAX_PLATE;
    public int plate_width;
    public int plate_height;
    /// <summary>
    /// Face arguments passed to the plate and wheel icon setters.
    /// </summary>
    public const int FrontSide = 1;
    public const int BackSide = 2;
    public const int Blurred = 3;
    /// <summary>
    /// Instance made by CreatTxt; getCsSlotPrizeManager reads its reward component.
    /// </summary>
    private GameObject _prize_manager;
    /// <summary>
    /// Ten glow objects behind the wheels, where slot k is wheelbg(k + 1); filled by
    /// bindWheelLight.
    /// </summary>
    private GameObject[] _wheellight;
    protected cs_mjbingo_showreward _cs_slot_prize_manager = null;

    //骰子位置座標
    public float wheel_OP_X = -1;
    public float wheel_OP_Y = -1;
    public float wheel_OFF_X = -1;
    public float wheel_OFF_Y = -1;
    public int wheel_width = -1;
    public int wheel_height = -1;
	/// <summary>
	/// Set by initWheel: READY_Y is the wheel origin and FINAL_Y lies wheel_height offsets past it.
	/// </summary>
	[HideInInspector]
    public float FINAL_Y = -1;
	[HideInInspector]
    public float READY_Y = -1;
    /// <summary>
    /// _slot_wheel is indexed by wheel id rather than grid position, and _wheel_id maps grid
    /// position to id (see CreatWheel).
    /// </summary>
    protected GameObject[] _slot_plate;
    protected GameObject[] _slot_wheel;
    protected int[] _wheel_id;

    //排序對應
    private Dictionary<int, List<int>> DicShuffleSort;
    /// <summary>
    /// DicReadyForCount holds the 14 board lines and loses cells as draws come in. DicReadyForShow
    /// maps a draw index to the cells that are the lone missing cell of some line right after that
    /// draw.
    /// </summary>
    private Dictionary<int, List<int>> DicReadyForCount;
    private Dictionary<int, List<int>> DicReadyForShow;

    #region 判斷大獎
    public const int JP = 1;
    public const int MEGA_WIN = 2;
    public const int BIG_WIN_COOPER = 3;
    public const int BIG_WIN_SILVER = 4;
    #endregion

    public bool isOK;
    /// <summary>
    /// Number of wheels 0-9 stopped so far in the current spin; stop uses it as the draw offset and
    /// resets it at 10.
    /// </summary>
    private int count;
    private int shuffleCount;
    /// <summary>
    /// Marks plates whose ready glow has already played its sound this round, so stop plays that
    /// sound once per plate; ResetAll clears it.
    /// </summary>
    private bool[] Showed = new bool[36];

    /// <summary>
    /// Looks up the reward component once and caches it; CreatTxt must have run first, otherwise
    /// _prize_manager is null.
    /// </summary>
    protected cs_mjbingo_showreward getCsSlotPrizeManager() {
        if (_cs_slot_prize_manager == null) {
            _cs_slot_prize_manager = _prize_manager.GetComponent<cs_mjbingo_showreward>();
        }
        return _cs_slot_prize_manager;
    }
    /// <summary>
    /// Groups the 36 plate indices by anti-diagonal. With index = x * 6 + y, as CreatPlate numbers
    /// a 6-by-6 board, group k holds every index whose x plus y is k, giving groups 0 to 10. For
    /// example 7 (x 1, y 1) sits in group 2 with 2 and 12.
    /// </summary>
    private void initShuffleSort() {
        DicShuffleSort = new Dictionary<int, List<int>>();
        List<int> list = new List<int>();
        list.Add(0);
        DicShuffleSort.Add(0, list);
        list = new List<int>();
        list.Add(1);
        list.Add(6);
        DicShuffleSort.Add(1, list);
        list = new List<int>();
        list.Add(2);
        list.Add(7);
        list.Add(12);
        DicShuffleSort.Add(2, list);
        list = new List<int>();
        list.Add(3);
        list.Add(8);
        list.Add(13);
        list.Add(18);
        DicShuffleSort.Add(3, list);
        list = new List<int>();
        list.Add(4);
        list.Add(9);
        list.Add(14);
        list.Add(19);
        list.Add(24);
        DicShuffleSort.Add(4, list);
        list = new List<int>();
        list.Add(5);
        list.Add(10);
        list.Add(15);
        list.Add(20);
        list.Add(25);
        list.Add(30);
        DicShuffleSort.Add(5, list);
        list = new List<int>();
        list.Add(11);
        list.Add(16);
        list.Add(21);
        list.Add(26);
        list.Add(31);
        DicShuffleSort.Add(6, list);
        list = new List<int>();
        list.Add(17);
        list.Add(22);
        list.Add(27);
        list.Add(32);
        DicShuffleSort.Add(7, list);
        list = new List<int>();
        list.Add(23);
        list.Add(28);
        list.Add(33);
        DicShuffleSort.Add(8, list);
        list = new List<int>();
        list.Add(29);
        list.Add(34);
        DicShuffleSort.Add(9, list);
        list = new List<int>();
        list.Add(35);
        DicShuffleSort.Add(10, list);
    }

    /// <summary>
    /// Rebuilds both line tables from scratch. runSlot calls it every round because
    /// SetReadyHandShow removes cells from DicReadyForCount and adds keys to DicReadyForShow, and
    /// Add would throw on a key left over from the previous round.
    /// </summary>
    protected void initReadyHandShow() {
        DicReadyForShow = new Dictionary<int, List<int>>();
        DicReadyForCount = new Dictionary<int, List<int>>();

        List<int> list;
        int j = 0;
        // First six lines are the indices that share a remainder mod 6; for example i = 2 gives 2,
        // 8, 14, 20, 26, 32.
        for (int i = 0; i < 6; i++) {
            list = new List<int>();
            for (int k = 0; k < 6; k++) {
                list.Add(i + k * 6);
            }
            DicReadyForCount.Add(j++, list);
        }
        // Next six lines are blocks of six consecutive indices; for example i = 1 gives 6 to 11.
        for (int i = 0; i < 6; i++) {
            list = new List<int>();
            for (int k = i * 6; k < 6 + i * 6; k++) {
                list.Add(k);
            }
            DicReadyForCount.Add(j++, list);
        }
        //左到右_斜線 初始化
        list = new List<int>();
        list.Add(0);
        list.Add(7);
        list.Add(14);
        list.Add(21);
        list.Add(28);
        list.Add(35);
        DicReadyForCount.Add(j++, list);
        //右到左_斜線 初始化
        list = new List<int>();
        list.Add(5);
        list.Add(10);
        list.Add(15);
        list.Add(20);
        list.Add(25);
        list.Add(30);
        DicReadyForCount.Add(j++, list);
    }

	/// <summary>
	/// Sets each plate face down with the symbol at the same index of the main object's
	/// _plate_symbol.
	/// </summary>
	public void initPlate(){
		for(int i=0;i<_slot_plate.Length;i++){
			cs_mjbingo_plate  script = (cs_mjbingo_plate)_slot_plate[i].GetComponent (typeof(cs_mjbingo_plate));
			script.SetIconSprite(cs_mjbingo_main.getInstance._plate_symbol[i], BackSide);
		}
	}
    /// <summary>
    /// Lays the plates out from plate_OP and plate_OFF. The index is i * plate_height + j, so with
    /// plate_height 6 the plate at i = 2, j = 3 is index 15 and is named plate_15. Every plate
    /// starts face down with icon 0.
    /// </summary>
    public void CreatPlate(GameObject obj) {
        int max_size = plate_width * plate_height;
        _slot_plate = new GameObject[max_size];
        for (int i = 0; i < plate_width; ++i) {
            for (int j = 0; j < plate_height; ++j) {
                float pos_x = plate_OP_X + (plate_OFF_X) * i;
                float pos_y = plate_OP_Y + (plate_OFF_Y) * j;
                Vector3 a = new Vector3(pos_x, pos_y, 0.0f);

                GameObject go = GameObject.Instantiate(obj) as GameObject;
                go.AddComponent(typeof(cs_mjbingo_plate));
                cs_mjbingo_plate script = (cs_mjbingo_plate)go.GetComponent(typeof(cs_mjbingo_plate));
                script.SetPlate(this.GetComponent<cs_mjbingo_manager>());
                go.transform.parent = GameinPlate;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = a;
                go.transform.name = "plate_" + (i * plate_height + j);
                script.SetIconSprite(0, BackSide);
                _slot_plate[i * plate_height + j] = go;
            }
        }
    }
    /// <summary>
    /// FINAL_Y is wheel_height offsets past the origin; for example wheel_OP_Y 0, wheel_OFF_Y -100
    /// and wheel_height 2 give -200. It also binds the wheel lights, so GameinWheel must already be
    /// set.
    /// </summary>
    public void initWheel(){
		FINAL_Y = wheel_OP_Y + (wheel_OFF_Y * wheel_height);
		READY_Y = wheel_OP_Y;
        bindWheelLight();
	}
    public void CreatWheel(GameObject obj) {
		initWheel();
        int max_size = wheel_width * wheel_height;
        _slot_wheel = new GameObject[max_size];
 
        // Maps grid position to wheel id. With wheel_height 2, column i holds id 10 + i at j = 0
        // and id i at j = 1, so wheels 0-9 and 10-19 pair up column by column. The table has 20
        // entries, so wheel_width * wheel_height cannot exceed 20.
        int[] mapping = new int[] {
			10,0,
			11,1,
			12,2,
			13,3,
			14,4,
			15,5,
			16,6,
			17,7,
			18,8,
			19,9
		};
        _wheel_id = mapping;
        for (int i = 0; i < wheel_width; ++i) {
            for (int j = 0; j < wheel_height; ++j) {
                // Spin Object setting 
                float pos_x = wheel_OP_X + (wheel_OFF_X) * i;
                float pos_y = wheel_OP_Y + (wheel_OFF_Y) * j;
                Vector3 a = new Vector3(pos_x, pos_y, 0.0f);

                GameObject go = GameObject.Instantiate(obj) as GameObject;
                go.transform.parent = GameinWheelMove;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = a;
                go.transform.name = "wheel_" + (_wheel_id[i * wheel_height + j]);

                go.AddComponent(typeof(cs_mjbingo_wheel));
                cs_mjbingo_wheel script = (cs_mjbingo_wheel)go.GetComponent(typeof(cs_mjbingo_wheel));
                script.SetWheel(this.GetComponent<cs_mjbingo_manager>());

                // Range with int bounds excludes the top value, so the starting icon is 1 to 36.
                int rand = UnityEngine.Random.Range(1, 37);
                script.SetIconSprite(rand, FrontSide);

                int wheel_id = _wheel_id[i * wheel_height + j];
                // Stored by id, so _slot_wheel[k] is wheel k whatever its grid position.
                _slot_wheel[wheel_id] = go;
                script.self_id = wheel_id;
            }
        }
    }
    /// <summary>
    /// Shows spt_bg_tw for the Chinese and Simplified languages and spt_bg_us for every other
    /// language.
    /// </summary>
    public void CreatBG(GameObject obj) {
		if (Localization.language == "Chinese" || Localization.language == "Simplified") {
			obj.transform.Find ("spt_bg_tw").gameObject.SetActive (true);
			obj.transform.Find ("spt_bg_us").gameObject.SetActive (false); 
		} else {
			obj.transform.Find ("spt_bg_tw").gameObject.SetActive (false);
			obj.transform.Find ("spt_bg_us").gameObject.SetActive (true); 
		}
    }
    /// <summary>
    /// Creates the reward display under the text layer anchor found by path; getCsSlotPrizeManager
    /// depends on it.
    /// </summary>
    public void CreatTxt(GameObject prize_manager) {
        _prize_manager = GameObject.Instantiate(prize_manager) as GameObject;
        _prize_manager.transform.parent = GameObject.Find("TxtLayer_Root/TxtLayer_Camera/TxtLayer_Anchor").transform;
        _prize_manager.transform.localScale = Vector3.one;
        _prize_manager.transform.localPosition = Vector3.one;
    }
    // Use this for initialization
    void Start() {
        // Builds the line and shuffle tables before any round; runSlot rebuilds the line tables
        // again each round.
        initReadyHandShow();
        initShuffleSort();
        curStatus = GameStatus.Idle;
    }
    // Update is called once per frame
    void Update() {
        // While Idle and isOK is set, keeps the wheel holder's position tween enabled every frame;
        // Spin disables it when a round starts.
        switch (curStatus) {
            case GameStatus.Idle:
                if (isOK) {
                    GameinWheelMove.gameObject.GetComponent<TweenPosition>().enabled = true;
                }
                break;
        }
    }

    public void SetReadyHandShow() {
        for (int i = 0; i < _Result_Data.plate_Data.Length; i++) {
            List<int> list = new List<int>();
            foreach (KeyValuePair<int, List<int>> kvp in DicReadyForCount) {
                kvp.Value.Remove(_Result_Data.plate_Data[i]);
                if (kvp.Value.Count == 1) {
                    list.Add(kvp.Value[0]);
                }
            }
            if (list.Count >= 1) {
                DicReadyForShow.Add(i, list);
            }
        }
    }

    /// <summary>
    /// Starts a round only from waitSpin. The line tables are rebuilt and filled before Spin reads
    /// DicReadyForShow. ResetAll runs before Spin because it stops every coroutine, including a
    /// LoopReward left from the previous round.
    /// </summary>
    public void runSlot(cs_mjbingo_result_data result_Data, uint bet) {
        if (curStatus == GameStatus.waitSpin) {
            _bet = bet;
            this._Result_Data = result_Data;
            initReadyHandShow();
            SetReadyHandShow();
            ResetAll();

			((Subject)GameStateSubject.Instance).SubjectNotify(1120,null);
            // Spin runs up to its first yield inside this call, while curStatus is still waitSpin.
            // Its switch therefore takes the default branch, and StartIndex stays 0, the same as
            // for the first spin.
            StartCoroutine("Spin");
            curStatus = GameStatus.FirstSpin;
			if (_Result_Data.special_Event != 0) {
				_coinshow = _Result_Data.special_Event;
			} else {
				_coinshow = isBigWin ();
			}
        } else {
            if (GameConfig.DEBUG) {
                Debug.LogWarning("=== Not Idle ===");
            }
        }
    }

    /// <summary>
    /// Sets each wheel's cycle count and target symbol column by column, one frame apart, and
    /// starts it. Column i spins i + 3 cycles, plus 10 for each column so far whose preceding draw
    /// (key StartIndex - 1) has ready cells. Example: in the first spin, if only draw 2 has ready
    /// cells, columns 0-2 add nothing and columns 3-9 add 10 each. Column 0 of the first spin
    /// checks key -1, which is never present.
    /// </summary>
    protected virtual IEnumerator Spin() {
        if (GameConfig.DEBUG) {
            Debug.Log("=== Spin ===");
        }
        //是要把黨面要轉的動畫加進來
        GameinWheelMove.gameObject.GetComponent<TweenPosition>().PlayForward();
        GameinWheelMove.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        GameinWheelMove.gameObject.GetComponent<TweenPosition>().enabled = false;

        int StartIndex = 0;
        switch (curStatus) {
            case GameStatus.FirstSpin:
                StartIndex = 0;
                break;
            case GameStatus.SecondSpin:
                StartIndex = 10;
                break;
            default:
                if (GameConfig.DEBUG) {
                    Debug.Log("=== Not Curret State ===");
                }
                break;
        }
        int mipeinum = 0;
        for (int i = 0; i < wheel_width; i++) {
            bool addedcycle = false;
            // j walks the grid positions of column i, and _wheel_id[j] gives the wheel id at that
            // position.
            for (int j = i * wheel_height; j < wheel_height + i * wheel_height; j++) {
                cs_mjbingo_wheel script =
                (cs_mjbingo_wheel)_slot_wheel[_wheel_id[j]].GetComponent(typeof(cs_mjbingo_wheel));
                script.SetCycleNum(i + 3);
                if (!addedcycle && DicReadyForShow.ContainsKey(StartIndex-1)) {
                    mipeinum++;
                    addedcycle = true;
                }
                script.AddCycleNum(mipeinum * 10);
                // Wheels 0-9 take the current draw and advance StartIndex. Wheels 10 and up take
                // the draw ten back, which exists only in the second spin. There, with
                // wheel_height 2, wheel 10 + i is visited with StartIndex 10 + i and gets
                // plate_Data[i], while wheel i gets plate_Data[10 + i]. In the first spin those
                // wheels keep their previous target.
                if (_wheel_id[j] < 10) {
                    script._final_wheel = cs_mjbingo_main.getInstance._plate_symbol[_Result_Data.plate_Data[StartIndex]];
                    StartIndex++;
                } else if (_wheel_id[j] >= 10 && StartIndex >= 10) {
                    script._final_wheel = cs_mjbingo_main.getInstance._plate_symbol[_Result_Data.plate_Data[StartIndex - 10]];
                }
                script.Spin();
            }
            // Moves on to the next column one frame later.
            yield return new WaitForSeconds(0);
        }
    }

    /// <summary>
    /// Receives a wheel id; only wheels 0-9 do work here. The n-th such call in a spin turns up the
    /// plate of that spin's n-th draw, counted by count rather than object_id. object_id + index is
    /// the wheel's draw index and picks which ready cells glow.
    /// </summary>
    public virtual void stop(int object_id) {
        if (object_id < 10) {
            cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("slot_stop"), false);
            int index = 0;
            // FirstSpin flips plate_Data[count] and SecondSpin flips plate_Data[count + 10]; index
            // becomes 10 so that object_id + index lands in the second spin's draws.
            switch (curStatus) {
                case GameStatus.FirstSpin:
                    ((cs_mjbingo_plate)_slot_plate[_Result_Data.plate_Data[count]].GetComponent(typeof(cs_mjbingo_plate))).SetIconFrontorBack(FrontSide);
                    break;
                case GameStatus.SecondSpin:
                    index = 10;
                    ((cs_mjbingo_plate)_slot_plate[_Result_Data.plate_Data[count + 10]].GetComponent(typeof(cs_mjbingo_plate))).SetIconFrontorBack(FrontSide);
                    break;
                default:
                    Debug.Log("GameStatus Error");
                    break;
            }

            count++;
            // Ready cells exist after this draw, so all wheel lights are cleared and the next
            // wheel's background is lit. After wheel 9 in the first spin, the next draw belongs to
            // wheel 0 of the second spin; after wheel 9 in the second spin no wheel is lit.
            if (DicReadyForShow.ContainsKey(object_id + index)) {
                for (int i = 0; i < 10; i++) {
                    //牌面有效果 背板有效果也要出現
                    _wheellight[i].GetComponent<UISprite>().enabled = false;
                    _wheellight[i].GetComponent<TweenAlpha>().enabled = false;
                }
                if (object_id < 9) {
                    cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("freespin_bonus_{0}", 1), false);
                    //牌面有效果 背板有效果也要出現
                    _wheellight[object_id + 1].GetComponent<UISprite>().enabled = true;
                    _wheellight[object_id + 1].GetComponent<TweenAlpha>().enabled = true;
                } else if (object_id == 9 && curStatus == GameStatus.FirstSpin) {
                    cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("freespin_bonus_{0}", 1), false);
                    //牌面有效果 背板有效果也要出現
                    _wheellight[0].GetComponent<UISprite>().enabled = true;
                    _wheellight[0].GetComponent<TweenAlpha>().enabled = true;
                }
                List<int> l = new List<int>();
                for (int i = 0; i < DicReadyForShow[object_id + index].Count; i++) {
                    l.Add(DicReadyForShow[object_id + index][i]);
                }

                // Turns every plate's ready glow off, then back on only for the listed cells. The
                // sound plays the first time a cell glows this round.
                for (int i = 0; i < 36; i++) {
                    _slot_plate[i].GetComponent<cs_mjbingo_plate>().LightOpen2(false, 0); //關閉全部找
                    for (int j = 0; j < l.Count; j++) {
                        if (i == l[j]) {
                            if (!Showed[i]) {
                                Showed[i] = true;
                                cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("freespin_bonus_{0}", 2), false);
                            }
                            _slot_plate[i].GetComponent<cs_mjbingo_plate>().LightOpen2(true, 4);
                        }
                    }
                }
            } else {
                // No ready cells after this draw, so every wheel light and plate glow is cleared.
                for (int i = 0; i < 10; i++) {
                    _wheellight[i].GetComponent<UISprite>().enabled = false;
                    _wheellight[i].GetComponent<TweenAlpha>().enabled = false;
                }
                ResetAllLight();
            }
        }
        // Ten stops end the spin: count resets, then either the second spin or the reward sequence
        // starts. Calls from wheels 10 and up never add to count.
        if (count >= 10) {
            count = 0;

            switch (curStatus) {
                case GameStatus.FirstSpin:
                    curStatus = GameStatus.SecondSpin;
                    StartCoroutine("Spin");
                    break;
                case GameStatus.SecondSpin:
                    curStatus = GameStatus.ShowReward;
                    StartCoroutine("ShowReward");
                    break;
                default:
                    Debug.Log("GameStatus Error");
                    break;
            }
        }
    }
    /// <summary>
    /// Plays each win kind in a fixed order: pattern, tile hand, full lines, ready lines. Each gets
    /// a highlight, a sound, a 2.2 s display and a 1118 notice. The notice's arguments are the kind
    /// (1, 2, 0, 3), the id or count, and a running order number. Afterwards it starts LoopReward
    /// when money was won, then either the coin message or the main object's next state.
    /// </summary>
    protected virtual IEnumerator ShowReward() {
        if (_Result_Data.win_Money > 0) {
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        }
    
        cs_mjbingo_main.getInstance.onFinishSpin();
        ResetAllLight();

        ArrayList args = new ArrayList();
        args.Add(_Result_Data.win_Money);
        GameStateSubject.Instance.SubjectNotify(1117, args);
        // 獎勵文字以及動畫
        int number = 0;
        if (curStatus == GameStatus.ShowReward) {
            if (_Result_Data.win_Graphic) {
                yield return new WaitForSeconds(0.5f);
                if (GameConfig.DEBUG) {
                    Debug.Log("中圖形獎編號 : " + _Result_Data.win_Graphic_ID.ToString());
                }
                // Pattern id 1 gets no highlight or display, but its notice is still sent.
                if (_Result_Data.win_Graphic_ID != 1) {
                    for (int i = 0; i < _Result_Data.win_Graphic_Amount; i++) {
                        _slot_plate[_Result_Data.win_Graphic_Index[i]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 1);
                    }
                    yield return new WaitForSeconds(0.5f);
                    cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("slot_anim_{0}", 1), false);
                    getCsSlotPrizeManager().Show(1, _Result_Data.win_Graphic_ID);
                    yield return new WaitForSeconds(2.2f);
                }
                args = new ArrayList();
                args.Add(1);
                args.Add(_Result_Data.win_Graphic_ID);
                args.Add(number++);
                GameStateSubject.Instance.SubjectNotify(1118, args);
                ResetAllLight();
                getCsSlotPrizeManager().DisShow();
            }
            if (_Result_Data.win_MJ) {
                yield return new WaitForSeconds(0.5f);
                if (GameConfig.DEBUG) {
                    Debug.Log("中牌型獎編號 : " + _Result_Data.win_MJ_ID.ToString());
                }
                for (int i = 0; i < _Result_Data.win_MJ_Amount; i++) {
                    _slot_plate[_Result_Data.win_MJ_Index[i]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 3);
                }
                yield return new WaitForSeconds(0.5f);
                cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("slot_anim_{0}", 2), false);
                getCsSlotPrizeManager().Show(2, _Result_Data.win_MJ_ID);
                yield return new WaitForSeconds(2.2f);
                args = new ArrayList();
                args.Add(2);
                args.Add(_Result_Data.win_MJ_ID);
                args.Add(number++);
                GameStateSubject.Instance.SubjectNotify(1118, args);
                ResetAllLight();
                getCsSlotPrizeManager().DisShow();
            }
            if (_Result_Data.win_Line) {
                bool BeLine = false;
                bool BeReady = false;
                int WinLineNumber = 0;
                int WinReadyNumber = 0;
                // Lines with six winning cells count as full lines, and lines with five count as
                // ready lines.
                for (int i = 0; i < _Result_Data.win_Line_Size; i++) {
                    if (_Result_Data.win_Line_Data[i].win_Line_Amount == 6) {
                        BeLine = true;
                        WinLineNumber++;
                    } else if (_Result_Data.win_Line_Data[i].win_Line_Amount == 5) {
                        BeReady = true;
                        WinReadyNumber++;
                    }
                }
                if (BeLine) {
                    yield return new WaitForSeconds(0.5f);
                    for (int i = 0; i < _Result_Data.win_Line_Size; i++) {
                        if (GameConfig.DEBUG) {
                            Debug.Log("中線編號 : " + _Result_Data.win_Line_Data[i].win_Line_ID.ToString());
                        }
                        if (_Result_Data.win_Line_Data[i].win_Line_Amount == 6) {
                            for (int j = 0; j < _Result_Data.win_Line_Data[i].win_Line_Amount; j++) {
                                _slot_plate[_Result_Data.win_Line_Data[i].win_Line_Index[j]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 2);
                            }
                        }
                    }
                    yield return new WaitForSeconds(0.5f);
                    cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("slot_anim_{0}", 3), false);

                    getCsSlotPrizeManager().Show(0, WinLineNumber);
                    yield return new WaitForSeconds(2.2f);
                    args = new ArrayList();
                    args.Add(0);
                    args.Add(WinLineNumber);
                    args.Add(number++);
                    GameStateSubject.Instance.SubjectNotify(1118, args);
                    ResetAllLight();
                    getCsSlotPrizeManager().DisShow();
                }
                if (BeReady) {
                    yield return new WaitForSeconds(0.5f);
                    // Ready cells come from DicReadyForCount, which SetReadyHandShow left holding
                    // each line's undrawn cells; a line reduced to one cell marks that cell.
                    foreach (KeyValuePair<int, List<int>> kvp in DicReadyForCount) {
                        if (kvp.Value.Count == 1) {
                            _slot_plate[kvp.Value[0]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 4);
                            if(GameConfig.DEBUG){
                                Debug.Log("聽牌INDEX : "+kvp.Value[0].ToString());
                            }
                        }
                    }

                    yield return new WaitForSeconds(0.5f);
                    cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("slot_anim_{0}", 4), false);
                    getCsSlotPrizeManager().Show(0, 0);
                    yield return new WaitForSeconds(2.2f);
                    args = new ArrayList();
                    args.Add(3);
                    args.Add(WinReadyNumber);
                    args.Add(number++);
                    GameStateSubject.Instance.SubjectNotify(1118, args);
                    ResetAllLight();
                    getCsSlotPrizeManager().DisShow();
                }
            }
        } 
        yield return new WaitForSeconds(0.5f);

        // LoopReward and playPrizeCoin can run at the same time. Here AskForNextState is called
        // only when _coinshow is not 1 to 4.
        if(_Result_Data.win_Money>0){
            StartCoroutine("LoopReward");
        }
		switch (_coinshow) {
		case JP:
		case MEGA_WIN:
		case BIG_WIN_COOPER:
		case BIG_WIN_SILVER:
			StartCoroutine("playPrizeCoin");
			break;
		default:
			cs_mjbingo_main.getInstance.AskForNextState();
			break;
		}
    }
    /// <summary>
    /// Stops every coroutine on this object, including LoopReward, Spin, ShowReward and
    /// playPrizeCoin. It also clears the ready-sound marks and turns every plate face down with its
    /// glow off.
    /// </summary>
    protected virtual void ResetAll() {
        StopAllCoroutines();
        Showed = new bool[36];
        for(int i=0;i<_slot_plate.Length;i++){
            cs_mjbingo_plate  script = (cs_mjbingo_plate)_slot_plate[i].GetComponent (typeof(cs_mjbingo_plate));
			script.SetIconFrontorBack(BackSide);
            script.LightOpen(false, 0);
        }
    }

    /// <summary>
    /// Runs only from waitShuffle. The plates are reset before Shuffling so that no face or glow
    /// from the previous round remains.
    /// </summary>
    public void Shuffle() {
		if (curStatus == GameStatus.waitShuffle) {
            cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("bonus_{0}", 1), false);
            ResetAll();
			curStatus = GameStatus.Shuffle;
            StartCoroutine("Shuffling");
		} else {
			if (GameConfig.DEBUG) {
				Debug.LogWarning ("=== Not Idle ===");
			}
		}
    }
    /// <summary>
    /// Starts every plate's shuffle and gives plate i the symbol _plate_symbol[i] as its final
    /// face. After 0.25 s it finishes the plates one anti-diagonal group at a time, 0.02 s apart,
    /// so the reveal sweeps from index 0 across to index 35.
    /// </summary>
    protected virtual IEnumerator Shuffling() {
        cs_mjbingo_plate script;
        for (int i = 0; i < _slot_plate.Length; i++) {
            script = (cs_mjbingo_plate)_slot_plate[i].GetComponent(typeof(cs_mjbingo_plate));
            script.Shuffle();
        }
        int j = 0;
        for (int i = 0; i < _slot_plate.Length; i++) {
            script = (cs_mjbingo_plate)_slot_plate[i].GetComponent(typeof(cs_mjbingo_plate));
            script._final_plate = cs_mjbingo_main.getInstance._plate_symbol[j++];
        }
        yield return new WaitForSeconds(0.25f);
        foreach (KeyValuePair<int, List<int>> entry in DicShuffleSort) {
            for (int i = 0; i < entry.Value.Count; i++) {
                script = (cs_mjbingo_plate)_slot_plate[entry.Value[i]].GetComponent(typeof(cs_mjbingo_plate));
                script.AfterShuffle();
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// Repeats the win highlights without displays or sounds, waiting 0.5 s before and 2 s during
    /// each kind. It restarts itself at the end, so it keeps running until ResetAll's
    /// StopAllCoroutines ends it.
    /// </summary>
    protected virtual IEnumerator LoopReward() {
        // 獎勵文字以及動畫
        if (_Result_Data.win_Graphic) {
            yield return new WaitForSeconds(0.5f) ;
            for (int i = 0; i < _Result_Data.win_Graphic_Amount; i++) {
                _slot_plate[_Result_Data.win_Graphic_Index[i]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 1);
            }
            yield return new WaitForSeconds(2.0f);
            ResetAllLight();
        }
        if (_Result_Data.win_MJ) {
            yield return new WaitForSeconds(0.5f);   
            for (int i = 0; i < _Result_Data.win_MJ_Amount; i++) {
                _slot_plate[_Result_Data.win_MJ_Index[i]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 3);
            }
            yield return new WaitForSeconds(2.0f);
            ResetAllLight();
        }
        if (_Result_Data.win_Line) {
            bool BeLine = false;
            bool BeReady = false;
            for (int i = 0; i < _Result_Data.win_Line_Size; i++) {
                if (_Result_Data.win_Line_Data[i].win_Line_Amount == 6) {
                    BeLine = true;
                } else if (_Result_Data.win_Line_Data[i].win_Line_Amount == 5) {
                    BeReady = true;
                }
            }
            if (BeLine) {
                yield return new WaitForSeconds(0.5f) ;
                for (int i = 0; i < _Result_Data.win_Line_Size; i++) {
                    if (_Result_Data.win_Line_Data[i].win_Line_Amount == 6) {
                        for (int j = 0; j < _Result_Data.win_Line_Data[i].win_Line_Amount; j++) {
                            _slot_plate[_Result_Data.win_Line_Data[i].win_Line_Index[j]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 2);
                        }
                    }
                }
                yield return new WaitForSeconds(2.0f);
                ResetAllLight();
            }
            if (BeReady) {
                yield return new WaitForSeconds(0.5f);
                foreach (KeyValuePair<int, List<int>> kvp in DicReadyForCount) {
                    if (kvp.Value.Count == 1) {
                        _slot_plate[kvp.Value[0]].GetComponent<cs_mjbingo_plate>().LightOpen(true, 4);
                    }
                }
                yield return new WaitForSeconds(2.0f);
                ResetAllLight();
            }
        }
        yield return new WaitForSeconds(0.0f);
        // Each pass starts the next pass and then ends.
        StartCoroutine("LoopReward");
    }

    /// <summary>
    /// Turns off the win glow set by LightOpen on every plate.
    /// </summary>
    protected void ResetAllLight() {
        for (int i = 0; i < _slot_plate.Length; i++) {
            _slot_plate[i].GetComponent<cs_mjbingo_plate>().LightOpen(false,0);
        }
    }
    /// <summary>
    /// Returns to Idle and sends notice 1119; the background music call is skipped while auto spin
    /// is on.
    /// </summary>
    public void SpinFinish() {
        curStatus = GameStatus.Idle;
        if (!cs_mjbingo_main.getInstance.Control.AutoSpinSwitch) {
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        }
		((Subject)GameStateSubject.Instance).SubjectNotify(1119,null);
    }

    /// <summary>
    /// Compares the win with the bet times the silver multiplier first, then the copper one, and
    /// returns 4, 3 or 0. It never returns JP or MEGA_WIN, which reach _coinshow only through
    /// special_Event in runSlot. Example: with bet 100 and multipliers 20 and 10, a win of 1500
    /// returns 3.
    /// </summary>
    public virtual int isBigWin() {
        cs_mjbingo_data_xml xml = cs_xml_data.getInstance.getMJBingoData(1);
        if (_Result_Data.win_Money >= (_bet * xml.getBigWinSilver)) {
            return BIG_WIN_SILVER;
        }
        if (_Result_Data.win_Money >= (_bet * xml.getBigWinCopper)) {
            return BIG_WIN_COOPER;
        }
        return 0;
    }
    /// <summary>
    /// Finds wheelbg1 to wheelbg10 under GameinWheel and starts each light hidden.
    /// </summary>
    public void bindWheelLight() {
        _wheellight = new GameObject[10];
        for (int i = 0; i < 10; i++) {
            _wheellight[i] = GameinWheel.Find("WheelBackground/wheelbg" + (i + 1) + "/light").gameObject;
            _wheellight[i].GetComponent<UISprite>().enabled = false;
            _wheellight[i].GetComponent<TweenAlpha>().enabled = false;
        }
    }

    /// <summary>
    /// Queues reward message 120 with the win and _coinshow, then polls every 0.3 s until that
    /// message is current. It plays the win sound for wait_time * 1.1 seconds (16.5 s for JP, 11 s
    /// for MEGA_WIN, 5.5 s otherwise), then hides the coins and stops the sound. It does not call
    /// AskForNextState.
    /// </summary>
    private IEnumerator playPrizeCoin() {
        float wait_time = 5;
        switch (_coinshow) {
			case JP:
				wait_time = 15;
                break;
			case MEGA_WIN:
                wait_time = 10;
                break;
			case BIG_WIN_COOPER:
                wait_time = 5;
                break;
			case BIG_WIN_SILVER:
                wait_time = 5;
                break;
            default:
                Debug.LogError("big win effect error");
                break;
        }
		ArrayList args = new ArrayList();
		cs_ngui_message_mjbingo_reward _cs_ngui_message_mjbingo_reward = null;
		if(GameConfig.DEBUG){
			Debug.LogWarning("playPrizeCoin");
		}
        args.Add(_Result_Data.win_Money);
		args.Add ((Int32)_coinshow);
		cs_main.getInstance.getCsMM.addMessage (120, args, MsgUniqueType.NORMAL);
		GMethod.askRateUs ();
		while (cs_main.getInstance.getCsMM.GetMsgType() != 120) {
			yield return new WaitForSeconds (0.3f);
		}
		_cs_ngui_message_mjbingo_reward = (cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_mjbingo_reward);
		playPrizeSound (true);
		yield return new WaitForSeconds (wait_time * 1.1f);
		if (_cs_ngui_message_mjbingo_reward != null) {
			if (GameConfig.DEBUG) {
				Debug.Log ("停止 big win : (hideCoin now !!)");
			}
			// hideCoin gets true for an ordinary big win and false when the result carried a
			// special event.
			if(_Result_Data.special_Event == 0){
				_cs_ngui_message_mjbingo_reward.hideCoin (true);
			}else{
				_cs_ngui_message_mjbingo_reward.hideCoin (false);
			}
			
		} else {
			Debug.LogError ("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType ());
		}
		playPrizeSound (false);
		yield return new WaitForSeconds (1);
    }
    /// <summary>
    /// Outside Idle it only queues a message. In Idle it clears the table's game id, loads the
    /// lobby through loadScene and sends the exit.
    /// </summary>
    public void LeaveGame() {
        if (curStatus != GameStatus.Idle) {
            ArrayList args = new ArrayList();
            args.Add(0);
            args.Add(45209);
            args.Add(false);
            cs_main.getInstance.getCsMM.addMessage(0, args, MsgUniqueType.NORMAL);
        } else {
            cs_player_self_data.getInstance.table_Info.game_id = 0;
            cs_main.getInstance.getPM.next_scene = "_Lobby";
            cs_main.getInstance.getPM.runScene("loadScene");
            cs_player_self_data.getInstance.LastGameIndex = 90001;
            cs_net_sender_mjbingo.getInstance.sendExit(3);
        }
    }

	/// <summary>
	/// Starts or stops the sound for _coinshow. Cases 1 to 4 are JP, MEGA_WIN, BIG_WIN_COOPER and
	/// BIG_WIN_SILVER, and any other value does nothing.
	/// </summary>
	public void playPrizeSound(bool start){
		if (start) {
			switch (_coinshow) {
			case 1:
				cs_main.getInstance.getCsAudioM.playEffectSound ("slot_jp_win", false);
				break;
			case 2:
                    cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
                    break;
			case 3:
				cs_main.getInstance.getCsAudioM.playEffectSound ("slot_big_win_copper", false);
				break;
			case 4:
				cs_main.getInstance.getCsAudioM.playEffectSound ("slot_big_win_silver", false);
				break;
			default:
                break;
			}
		} else {
			switch (_coinshow) {
			case 1:
				cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_jp_win");
				break;
			case 2:
				cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_mega_win");
				break;
			case 3:
				cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_big_win_copper");
				break;
			case 4:
				cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_big_win_silver");
				break;
			default:
                break;
			}
		}
	}
}
