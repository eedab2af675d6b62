/*
 * Runs a pick-a-bowl bonus round on a 4×4 grid of 16 buttons. Init tweens the grid into view,
 * splits the total reward into a winning prize and four decoy values, and fills _bonus_prize_order
 * so that the n-th bowl the player opens shows entry n, whichever button was pressed. The winning
 * prize fills three of the first eleven entries. The pick at _result_index, the last of those
 * three, sends the collect request, reveals every remaining bowl and then calls End.
 * CheckSkipStart can pick automatically when auto-spin skipping is on, and Close tweens the grid
 * back before PokeGameFinish resets state.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Holoville.HOTween;

public class cs_BonusGameChilli : cs_AbstractBonusGameBase
{
	private const int NUM_MAX_COIN = 16;		//碗數量
	private const int PRIZE_BET = 10;			//中獎倍率
	private enum proc {
		start,
		choice,
		result,
		auto,
	}

	private GameObject _scoreBoard;					//底圖分數
	private int _curBet;							//當次贏分倍率(非得分)
	private int _bonus_result;						//要開的獎項分數
	private int _bonus_count;						//目前第幾項
	/// <summary>
	/// Zero-based pick number of the third winning entry. Reaching it ends the choosing phase.
	/// </summary>
	private int _result_index;						//開最後一個獎項的index
	private long _totalReward;						//此次可獲得獎勵
	private proc _state;							//狀態類型
	private GameObject [] _coinAry = new GameObject[NUM_MAX_COIN];		// 所有錢幣物件陣列
	private Animator [] _coinAniAry = new Animator[NUM_MAX_COIN];		// 所有錢幣動畫陣列
	private GameObject _poke_root;				// 遊戲開始執游標碗群
	private Vector3 _poke_original_pos;			// 遊戲開始碗群下移執底下線條位置
	private GameObject _line_obj;				// 底下線條物件
	private char[] _split_char = new char[1]{':'};		//字串分割字元
	private List<int> _result_rnd_value = new List<int>();				//隨機結果數值列表
	private int[] _bonus_prize_order = new int[NUM_MAX_COIN];			//錢幣獎項陣列
	/// <summary>
	/// Init seeds the winning value at 2, so CheckCanOpenPrize never accepts it as a decoy.
	/// </summary>
	private Dictionary<int,int> _bonus_prize_count = new Dictionary<int, int>();	//錢幣重複獎項計數字典
	private List<int> _chosen_index = new List<int> ();		//已選擇物件索引
	private GameObject _score_mark;				//獲勝碗標記物件
	private List<GameObject> _prize_marks = new List<GameObject>();		//獲勝碗標記物件列表
	/// <summary>
	/// Builds the info panel, wires its callbacks to this game's methods, and publishes this
	/// instance through GameStateSubject.
	/// </summary>
	void Awake(){
		_scoreBuffer = new List<int> ();
		_bonusGame_info = new cs_ngui_bonusGame_info_chilli();
		_bonusGame_info.create (DefNguiNameID.BONUSGAME_INFO, true);
		_bonusGame_info.delegatePlay = Play;
		_bonusGame_info.delegateClose = Close;
		_bonusGame_info.delegateCostom = Custom;
		_bonusGame_info.delegateStopSkipPlay = StopSkipPlay ;
		_bonusGame_info.delegateStopSkipEnd = StopSkipEnd;
		Transform infoTransform = transform.Find ("NGUI_Info");
		_bonusGame_info.SetInfoStyle (infoTransform, null, null, null, null);
		_bonusGame_info.SetStartInfo ();

		var objectList = new System.Collections.ArrayList();
		objectList.Add(this);
		GameStateSubject.Instance.SubjectNotify(1128 , objectList);
	}

	//尋找 poke UI 物件
	public void InitPokeUI(GameObject pokeRoot, GameObject lineObj){
		// Init and Reset use the objects found here, so this has to run before them.
		_line_obj = lineObj;
		_poke_root = pokeRoot;
		_poke_original_pos = _poke_root.transform.localPosition;
		_middle = _poke_root.transform.Find("middle").gameObject;
		GameObject _mPokePrizebtn = _middle.transform.Find("prize_btn").gameObject;
		for(int i =0; i < NUM_MAX_COIN; i++){
			GameObject _mPokeItem = (GameObject)Instantiate(_mPokePrizebtn,_middle.transform);
			_mPokeItem.SetActive(true);
			// The name becomes "prize_btn:i", which PrizeBtnClick splits on ':' to recover i.
			_mPokeItem.transform.name= string.Format("prize_btn{0}{1}",_split_char[0],i);
			// The clones form 4 columns by 4 rows. For example, i = 6 is column 2, row 1, so it
			// sits at x + 238 and y − 95.
			float _xPos = _mPokePrizebtn.transform.localPosition.x + i%4*119;
			int ws = i / 4;
			float _yPos = _mPokePrizebtn.transform.localPosition.y - ws*95;
			_mPokeItem.transform.localPosition = new Vector3(_xPos,_yPos,0);
			UISprite prize_icon = _mPokeItem.transform.Find("icon").GetComponent<UISprite>();
			// Raising the depth per row draws lower rows above the rows higher up.
			prize_icon.depth += ws;
			_coinAry[i] = prize_icon.gameObject;
			_coinAniAry[i] = _mPokeItem.GetComponent<Animator>();
		}
		_scoreBoard = _poke_root.transform.Find ("ShowGetScore").gameObject;
		_score = _poke_root.transform.Find ("Score").gameObject;
		_score_mark = _poke_root.transform.Find ("mark_icon").gameObject;
	}

	public override void Create ()
	{
		_isStart = false;
		_isCreate = true;
	}

	/// <summary>
	/// 計算獲取結果
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="story_id">Story_id.</param>
	/// <param name="rewardParams">0:本局獎勵金額,1:下注,2:倍率亂數最大下限,3:倍率亂數最小下限.</param>
	/// <param name="maxContainerNum">Max container number.</param>
	public override void Init(int level, int story_id, long[] rewardParams, int maxContainerNum)
	{
		// The grid drops to y −50 in 0.6 s, then settles at y −3 in 0.15 s. StartPoke enables
		// picking only when the second step completes.
		if (!_isCreate) Create();

		_poke_root.SetActive (true);
		
        // 游標碗群動畫
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		seq.Append(HOTween.To(_poke_root.transform,0.6f
			,new TweenParms().Prop("localPosition",new Vector3(0,-50,0)).Ease(EaseType.Linear)));
		seq.Append(HOTween.To(_poke_root.transform,0.15f
		                      ,new TweenParms().Prop("localPosition",new Vector3(0,-3,0)).Ease(EaseType.Linear).OnStepComplete(StartPoke)));
		seq.Play();

		//參數設定
		_curBet = (int)rewardParams [1];
		_totalReward = rewardParams [0];
		int conRewardMax = (int)rewardParams [2];
		int conRewardMin = (int)rewardParams [3];
		
        // 贏分
		long _winScore = _totalReward/_curBet/PRIZE_BET;
		_bonus_result = (int)_winScore*PRIZE_BET;
		_totalReward = (long)_bonus_result*_curBet;

		//依贏分區間挑選隨機亂數區間獎項
		_result_rnd_value.Clear ();
		
        // 當贏分小於100時直接加入贏分
		if (_bonus_result < 100) {
			_result_rnd_value.Add ((int)_winScore);
		} else {
			_result_rnd_value.Add (UnityEngine.Random.Range (8,PRIZE_BET));
		}
		// 修正亂數上下限值
		if (conRewardMin < 100) {
			conRewardMin = 100;
		}
		int _rndMin = conRewardMin / PRIZE_BET;		//亂數下限
		int _rndMax = conRewardMax / PRIZE_BET;		//亂數上限
		int _rndLoop=4;								//亂數分區個數
		int _rndStep = (_rndMax - _rndMin) / _rndLoop;		//亂數分區步長
		int _rndIndex = _rndMin;							//亂數分區下限
		int _rndIndexMax = 0;								//亂數分區上限
		// Four buckets each add one value. With max 2000 and min 200, the bounds are 20 and 200
		// with a step of 45, giving [20,65), [65,110), [110,155) and [155,201). A quotient of 50
		// is added by the first bucket and the others add random values.
		for (int i = 0; i < _rndLoop; i++) {
			if (i == _rndLoop-1) {
				_rndIndexMax = _rndMax + 1;
			} else {
				_rndIndexMax = _rndIndex + _rndStep;
			}
			if (_winScore >= _rndIndex && _winScore < _rndIndexMax && !_result_rnd_value.Contains((int)_winScore)) {
				_result_rnd_value.Add ((int)_winScore);
			} else {
				_result_rnd_value.Add (UnityEngine.Random.Range (_rndIndex,_rndIndexMax));
			}
			_rndIndex = _rndIndexMax;
		}
		// This guarantees that the list holds the winning quotient by overwriting the first entry.
		if (!_result_rnd_value.Contains ((int)_winScore)){
			_result_rnd_value [0] = (int)_winScore;
		}
		// Every list entry is scaled back by PRIZE_BET, so the entries compare directly with
		// _bonus_result.
		for (int i = 0; i < _result_rnd_value.Count; i++) {
			_result_rnd_value [i] *= PRIZE_BET;;
		}
		
        // 決定中獎碗位置
		int _prize_Idx = _result_rnd_value.Count * 2 + 1;
		if (_prize_Idx >= NUM_MAX_COIN) _prize_Idx = NUM_MAX_COIN - 1;
		
        // 配置獎項
        _bonus_count = 0;
        _chosen_index.Clear();
        _prize_marks.Clear();
        _bonus_prize_count.Clear();
		_bonus_prize_count.Add (_bonus_result,2);
		Array.Clear (_bonus_prize_order, 0, _bonus_prize_order.Length);
		// Three distinct positions below 11 receive the win. _result_index is the largest of them,
		// so the game ends on the third win shown.
		List<int> _rndIdAry = GetNotRepeatRandomNums (_prize_Idx, 3);
		_result_index = 0;
		for (int i = 0; i < _rndIdAry.Count; i++) {
			if(_rndIdAry[i] > _result_index) _result_index = _rndIdAry[i];
		}
		// 16 − 11 = 5, capped at the list size of 5.
		int _iRepeat = NUM_MAX_COIN - _prize_Idx;
		if (_iRepeat < 0) _iRepeat = 0;
		if (_iRepeat > _result_rnd_value.Count) _iRepeat = _result_rnd_value.Count;
		List<int> _iRepeatAry = GetNotRepeatRandomNums (_result_rnd_value.Count, _iRepeat);

		//決定非中獎碗
		for (int i = 0; i < _bonus_prize_order.Length; i++) {
			if(i < _prize_Idx){
				if(_rndIdAry.Contains(i)){
					_bonus_prize_order[i] = _bonus_result;
				}else{
					// Starts at a random value and walks forward cyclically until it finds one
					// placed fewer than two times. After a full cycle it falls back to entry 0.
					int j = UnityEngine.Random.Range(0,_result_rnd_value.Count);
					int countCircle = 0;
					while(!CheckCanOpenPrize(j)){
						countCircle++;
						if(countCircle >= _result_rnd_value.Count)
						{
							j = 0;
							break;
						}
						j++;
						if(j >= _result_rnd_value.Count) j = 0;
					}
					_bonus_prize_order[i] = _result_rnd_value[j];
				}
			}else{
				int k = i - _prize_Idx;
				if(k < 0) break;
				int m = 0;
				if(k < _iRepeatAry.Count)
				{
					int _iRepeatIndex = _iRepeatAry[k];
					m = _result_rnd_value[_iRepeatIndex];
				}
				// A leftover slot takes a value from the shuffled list, re-rolled once at random
				// if it is zero or equals the prize.
				if(m == 0 || m == _bonus_result){
					m = _result_rnd_value[UnityEngine.Random.Range(0,_result_rnd_value.Count)];
				}
				_bonus_prize_order[i] = m;
			}
		}
		skipBonusStart();
		cs_main.getInstance.getCsAudioM.playBGMusic(4);
	}

	/// <summary>
	/// 選擇判斷狀態執行動畫
	/// </summary>
	private void StartPoke(){
		// Picking is allowed only from this state onward, after the grid has landed.
		_state = proc.choice;
		_line_obj.SetActive (false);
		// 跳過動畫
		StartCoroutine ("CheckSkipStart");
	}

	public override void Play ()
	{
		_isStart = true;
	}

	public override void End ()
	{
		_bonusGame_info.SetEndInfo (_bonus_result, _curBet);
		_bonusGame_info.visible = true;
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}

	/// <summary>
	/// 離開此遊戲
	/// </summary>
	public override void Close ()
	{
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		// The grid tweens back to the position saved in InitPokeUI, and PokeGameFinish runs when
		// that tween completes.
		seq.Append(HOTween.To(_poke_root.transform,0.5f
		                      ,new TweenParms().Prop("localPosition",_poke_original_pos)
		                      .OnStepComplete(PokeGameFinish)));
		seq.Play();
	}

	/// <summary>
	/// 完成變回遊戲初始狀態，復原底線物件状态及返回主遊戲畫面 
	/// </summary>
	private void PokeGameFinish(){
		// The line object is hidden only while a round is running, so a repeated completion call
		// does nothing.
		if (_line_obj.activeSelf)
						return;
		_line_obj.SetActive (true);
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_totalReward);

	}

	/// <summary>
	/// 關閉主遊戲畫面時遊戲復原到初始狀態
	/// </summary>
	public override void Reset ()
	{
		// Re-enables every bowl and destroys all popups and marks under _scoreBoard, then restores
		// the main background music.
		_chosen_index.Clear ();
		_state = proc.start;
		_poke_root.SetActive (false);
		for(int i = 0 ; i < _coinAry.Length; i++)
		{
			_coinAniAry[i].gameObject.SetActive(true);
		}
		for (int i = 0; i < _scoreBoard.transform.childCount; i++) {
			Destroy(_scoreBoard.transform.GetChild(i).gameObject);
		}
		cs_main.getInstance.getCsAudioM.playBGMusic (3);
		cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
	}

	public override void SetAutoEndScore ()
	{
		// Chilli不需要處理自動開場
	}

	/// <summary>
	/// 按下碗碟的Action事件,插入函式至UIEventTrigger onClick(+1)
	/// </summary>
	/// <param name="prizeObj">Prize object.</param>
	public void PrizeBtnClick(GameObject prizeObj){
		// Only the choice state accepts clicks, and a button already opened is ignored. The score
		// comes from the pick count _bonus_count rather than the button. The state switches to
		// result on the final pick so that later clicks do nothing, and the click cancels any
		// pending auto-pick.
		if (_isStart && _state == proc.choice) {
			string[] nameAry = prizeObj.name.Split(_split_char);
			int index = int.Parse(nameAry[1]);
			if(_chosen_index.Contains(index))return;
			if (_bonus_count == _result_index) {
				_state = proc.result;
			}
			_chosen_index.Add (index);
			StartCoroutine(PlayCoinAnim(index, _bonus_count));
			StopCoroutine("CheckSkipStart");
			_bonus_count ++;
		}
	}

	/// <summary>
	/// 開始播放遊戲並轉分數跳應表現動畫
	/// </summary>
	/// <returns>The coin animation.</returns>
	/// <param name="index">Index.</param>
	/// <param name="scoreCount">Score count.</param>
	private IEnumerator PlayCoinAnim(int index, int scoreCount){
		_coinAniAry [index].Play("PokeAni");

		// 遊戲音效
		cs_main.getInstance.getCsAudioM.playEffectSound(
			string.Format("bonus_{0}",1),false);

		// The bowl hides after its 0.25 s open animation, and its score appears at the button's
		// position.
		yield return new WaitForSeconds(0.25f);
		_coinAniAry [index].gameObject.SetActive (false);
		ScoreJump (_coinAry [index].transform.parent.gameObject,scoreCount);
		yield return new WaitForSeconds(0.20f);

		//開出最後一個中獎碗時結算並開啟剩餘碗
		if (scoreCount == _result_index) {
			cs_net_sender_slots.getInstance.sendCollectBonusGame(_totalReward);
			if (GameConfig.DEBUG) Debug.Log("sendCollectBonusGame, coin = " + _totalReward);

			//將剩餘碗開啟起來
			for(int i=0 ; i< _coinAry.Length ;i++){
				if(_chosen_index.Contains(i)){
					continue;
				}
				_coinAniAry [i].Play("PokeAni");
			}
			yield return new WaitForSeconds(0.25f);
			//播放將未開碗開啟後表現動畫
			for(int i=0 ; i< _coinAry.Length ;i++){
				if(_chosen_index.Contains(i)){
					continue;
				}
				_coinAniAry [i].gameObject.SetActive (false);
				// Remaining bowls take the entries after _result_index in button order. For
				// example, if _result_index is 7, eight bowls remain and they show entries 8
				// through 15.
				scoreCount ++;
				ScoreJump (_coinAry [i].transform.parent.gameObject,scoreCount);
			}
			yield return new WaitForSeconds(2.00f);
			End();
		}
	}

	private void ScoreJump(GameObject anchor, int scoreIdx){
		// Guards against score indices past the 16 entries.
		if (scoreIdx >= _bonus_prize_order.Length)
			return;

		// 贏分
		int addScore = _bonus_prize_order[scoreIdx];
		if (addScore != 0) {
			GameObject score = (GameObject)Instantiate(_score,_scoreBoard.transform);
			score.transform.localScale = Vector3.one;
			score.transform.localPosition = anchor.transform.localPosition;
			score.SetActive(true);
			ShowScoreSP(score,addScore, string.Empty, Color.white);
		}

		// Each winning entry up to the final pick gets a hidden mark, and all the marks appear
		// together once the final pick is shown.
		if (scoreIdx <= _result_index) {
			if(addScore == _bonus_result){
				GameObject score_mark = (GameObject)Instantiate(_score_mark,_scoreBoard.transform);
				score_mark.transform.localScale = Vector3.one;
				score_mark.transform.localPosition = anchor.transform.localPosition;
				score_mark.SetActive(false);
				_prize_marks.Add(score_mark);
			}
			if(scoreIdx == _result_index){
				for(int i=0; i < _prize_marks.Count; i++){
					_prize_marks[i].SetActive(true);
				}
			}
		}
	}

	protected override void ShowScoreSP(GameObject scoreGObj, int score, string UnityAnimName, Color winColor)
	{
		// Each part is checked for null: the animation plays when present, and the number label
		// shows the score in the given color.
		Animation anims = scoreGObj.transform.Find("Anchor").GetComponent<Animation>();
		if (anims != null) anims.Play(UnityAnimName);
		
		UILabel sprite = scoreGObj.transform.Find("Anchor/Number").GetComponent<UILabel>();
		if (sprite != null) {
			sprite.gameObject.SetActive(true);
			sprite.text = score.ToString();
			sprite.color = winColor;
		}
	}

	//bonus遊戲跳過自動啟動檢查
	protected override IEnumerator CheckSkipStart(){
		// When auto-spin skipping is on, after the configured delay this opens buttons 0 through
		// _result_index in order, waiting for each animation. Setting state to auto blocks manual
		// clicks meanwhile.
		if( cs_main.getInstance.getCsGc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.isAutoSpinSkip[6] && cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0){
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
			_state = proc.auto;
			for (int i = 0; i <= _result_index; i++) {
				_chosen_index.Add(i);
				yield return StartCoroutine(PlayCoinAnim(i, i));
			}
		}
	}

	//bonus遊戲跳過自動結束檢查
	public override IEnumerator CheckSkipEnd() {
		// Under the same conditions as the start check, this clears the info panel after the end
		// skip delay.
		if( cs_main.getInstance.getCsGc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.isAutoSpinSkip[6] && cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0){
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameEndSkipTime);
			_bonusGame_info.clearBonusGameInfo();
		}
	}

	//檢查重複中獎碗
	private bool CheckCanOpenPrize(int prizeIndex){
		// Accepts a value while it has been placed fewer than two times and counts it. A value
		// that is not yet in the dictionary starts at 1.
		int _prizeValue = _result_rnd_value [prizeIndex];
		if (_bonus_prize_count.ContainsKey (_prizeValue)) {
			if (_bonus_prize_count[_prizeValue] >= 2) {
				return false;
			}else{
				_bonus_prize_count[_prizeValue] ++ ;
				return true;
			}
		}else{
			_bonus_prize_count.Add(_prizeValue,1);
			return true;
		}
	}

	//取得幾個最大不重複數
	private List<int> GetNotRepeatRandomNums(int maxNum, int count)
	{
		// Capping count at maxNum lets the rejection loop below finish, because it needs count
		// distinct values from [0, maxNum).
		if (count > maxNum) count = maxNum;
		
		List<int> ints = new List<int>();
		while (ints.Count < count)
		{
			int a = UnityEngine.Random.Range(0, maxNum);
			if (!ints.Contains(a))
			{
				ints.Add(a);
			}
		}
		return ints;
	}
}
