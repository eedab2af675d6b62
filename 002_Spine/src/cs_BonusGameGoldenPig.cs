/*
 * Runs a pick-one-coin bonus round on eight coins. Init fixes the winning score and seven distinct
 * decoy scores. A touch, or the auto-spin timer in CheckSkipStart, picks a coin. PlayCoinAnim
 * flips the picked coin with the winning score, then flips the others with the decoys, and calls
 * End. The proc field limits input to the choice state. Reset brings the coins and score board
 * back for the next round.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class cs_BonusGameGoldenPig : cs_AbstractBonusGameBase
{
	enum proc
	{
		start = 0,
		choice = 1,
		result = 2,
		end = 3
	}
	/// <summary>
	/// When Init has not been called by Unity's Start, the round starts itself with a random result
	/// from 1 to 20, a bet of 1000 and a prize of result × bet.
	/// </summary>
	void Start()
	{
		if (! _isCreate) {
			int result = UnityEngine.Random.Range(1,21);
			int playBet = 1000;
			Init (result, playBet, result * playBet, null);
		}
	}
	const int NUM_MAX_COIN = 8;
	UnityEngine.GameObject _scoreBoard;
	UnityEngine.GameObject[] _coinAry = new UnityEngine.GameObject[NUM_MAX_COIN];
	UnityEngine.GameObject[] _goCoinAniAry = new UnityEngine.GameObject[NUM_MAX_COIN];
	UnityEngine.Animator[] _coinAniAry = new UnityEngine.Animator[NUM_MAX_COIN];
	UnityEngine.GameObject[] _goCoinEffectAry = new UnityEngine.GameObject[NUM_MAX_COIN];

	int _getScore = 0;
	int _curBet = 0;
	double _totalReward = 0;

	List<int> _scoreContainer = new List<int>();
	int _chooseIndex = -1;
	proc _state;

	public override void Create ()
	{
		_isStart = false;
		_isCreate = true;
		for(int i = 0; i < NUM_MAX_COIN; i++)
		{
			// Each slot "CoinN" holds a face-down coin, a turning animation and an effect, and
			// only the coin starts visible.
			_coinAry[i] = _middle.transform.Find("Coin" +i+ "/Coin").gameObject;
			_goCoinAniAry[i] = _middle.transform.Find("Coin" +i+ "/Ani").gameObject;
			_coinAniAry[i] = _goCoinAniAry[i].gameObject.GetComponent<UnityEngine.Animator> ();
			_goCoinEffectAry[i] = _middle.transform.Find("Coin" +i+ "/Effect").gameObject;
			_goCoinAniAry[i].SetActive (false);
			_goCoinEffectAry[i].SetActive (false);
		}

		_scoreBoard = _foreground.transform.Find ("ShowGetScore").gameObject;
	}

	public override void Init (int result, int playBet, double prize, int[] rewardParams)
	{
		if (! _isCreate) {
			Create ();
		}
		_state = proc.choice;
		// Scores are multiples of 50; result 7 gives 350, and results 1 to 20 span 50 to 1000.
		_getScore = result*50;
		_curBet = playBet;
		_totalReward = prize;
		if (GameConfig.DEBUG) {
			UnityEngine.Debug.Log ("Play pet: "+playBet+"x result: "+_getScore+"= prize: "+prize);
		}

		_scoreContainer.Clear();
		// Seven decoys are redrawn until each differs from the winning score and from the others.
		// Twenty possible values leave enough room for eight distinct scores.
		for (int i = 0; i < NUM_MAX_COIN-1; i++) {
			int niceNum = UnityEngine.Random.Range(1,21);
			int niceScore = niceNum*50;
			while (niceScore == _getScore || _scoreContainer.Contains(niceScore)) {
				niceNum = UnityEngine.Random.Range(1,21);
				niceScore = niceNum*50;
			}
			_scoreContainer.Add (niceScore);
			if (GameConfig.DEBUG) {
				UnityEngine.Debug.LogWarning ("score = "+niceScore);
			}
		}
		// Unless the winning score is 1000, one decoy is turned into 1000, so 1000 always shows
		// somewhere. This keeps the values distinct because neither the win nor any decoy held
		// 1000.
		if (_getScore != 1000) {
			if (!_scoreContainer.Contains(1000)) {
				int index = UnityEngine.Random.Range(0,_scoreContainer.Count);
				_scoreContainer[index] = 1000;
				if (GameConfig.DEBUG) {
					UnityEngine.Debug.LogWarning ("index: "+index+" 改成1000");
				}
			}
		}

		skipBonusStart ();
		cs_main.getInstance.getCsAudioM.playBGMusic (6);

		StartCoroutine ("CheckSkipStart");
	}

	public override void Play ()
	{
		_isStart = true;
	}

	public override void End ()
	{
		_bonusGame_info.SetEndInfo (_getScore, _curBet);
		_bonusGame_info.visible = true;
		_isStart = false;
		StartCoroutine ("CheckSkipEnd");
	}

	public override void Close ()
	{
		Reset ();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame (_totalReward);

		cs_nineSquare_main.getInstance.ShowMainGame ();
	}

	public override void Reset ()
	{
		_chooseIndex = -1;
		_state = proc.start;
		for (int i = 0; i < NUM_MAX_COIN; i++) {
			_coinAry[i].gameObject.SetActive (true);
			_goCoinAniAry[i].SetActive (false);
			_goCoinEffectAry[i].SetActive (false);
		}

		for (int i = 0; i < _scoreBoard.transform.childCount; i++) {
			UnityEngine.GameObject.Destroy (_scoreBoard.transform.GetChild (i).gameObject);
		}
	}

	public override void SetAutoEndScore ()
	{

	}

	public override void TouchAction(cs_TouchBoxParam Param)
	{
		if (_isStart)
		{
			// Only the first pick counts: TouchCoint leaves the choice state at once.
			if (_state != proc.choice)
				return;
			UnityEngine.GameObject _tempGO = Param._gameObject;
			switch (Param._mouseMode)
			{
			case "Drag":
				break;
			case "Down":
				// The coin number is the last character of the touched object's name (0–7).
				_chooseIndex = int.Parse(Param._gameObject.name.Substring (Param._gameObject.name.Length - 1, 1));
				TouchCoint (_chooseIndex);

				StopCoroutine ("CheckSkipStart");
				break;
			case "Up":
				break;
			}
		}
	}

	void TouchCoint(int index) {
		if (GameConfig.DEBUG) {
			UnityEngine.Debug.Log ("TouchCoint index = "+index);
		}
		_state = proc.result;
		// Inserting the win at the picked index brings the list to eight entries in coin order.
		// With a pick of 3, decoys 0–2 keep their coins and decoys 3–6 move to coins 4–7.
		_scoreContainer.Insert(index, _getScore);
		StartCoroutine("PlayCoinAnim", index);
	}

	IEnumerator PlayCoinAnim(int index) {
		// Stops a second run, since the first run sets the end state right away.
		if (_state == proc.end) {
			yield break;
		}
		_state = proc.end;

		_coinAry[index].gameObject.SetActive (false);
		_goCoinAniAry[index].SetActive (true);
		_coinAniAry[index].Play ("coinTurn");
		cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
		yield return new UnityEngine.WaitForSeconds (0.35f);
		_goCoinEffectAry[index].SetActive (true);
		yield return new UnityEngine.WaitForSeconds (0.2f);
		// The picked coin's score appears in green after the turn and effect delays, and the
		// collect message follows at once.
		ScoreJump (_getScore, _coinAry[index].transform.parent.gameObject, new UnityEngine.Color32(19,255,75,255));

		cs_net_sender_slots.getInstance.sendCollectBonusGame (_totalReward);

		if (GameConfig.DEBUG) {
			UnityEngine.Debug.Log ("sendCollectBonusGame, coin = "+_totalReward);
		}
		yield return new UnityEngine.WaitForSeconds (0.5f);
		for (int i = 0; i < NUM_MAX_COIN; i++) {//翻其它硬幣
			if (i != index) {
				_coinAry[i].gameObject.SetActive (false);
				_goCoinAniAry[i].SetActive (true);
				_coinAniAry[i].Play ("coinTurn");
				cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
			}
		}
		yield return new UnityEngine.WaitForSeconds (0.5f);
		for (int i = 0; i < NUM_MAX_COIN; i++) {//跳分數
			if (i != index) {
				// The other coins show their decoy scores in white after their turn animation.
				ScoreJump (_scoreContainer[i], _coinAry[i].transform.parent.gameObject, UnityEngine.Color.white);
			}
		}

		yield return new UnityEngine.WaitForSeconds (2.0f);
		End ();
	}

	void ScoreJump(int score, UnityEngine.GameObject anchor, UnityEngine.Color32 color) {
		// Zero scores make no popup. The clone sits under the score board, 50 units below the
		// coin's slot, and Reset destroys it later.
		if(score != 0) {
			UnityEngine.GameObject _tarBoard = _foreground.transform.Find ("ShowGetScore").gameObject;
			UnityEngine.GameObject tempScore = (UnityEngine.GameObject) UnityEngine.GameObject.Instantiate (_score);
			tempScore.transform.parent = _tarBoard.transform;
			tempScore.transform.localScale = UnityEngine.Vector3.one;
			UnityEngine.Vector3 tempPos = anchor.transform.localPosition;
			tempScore.transform.localPosition = (new UnityEngine.Vector3(tempPos.x, tempPos.y - 50, tempPos.z));
			ShowScoreSP (tempScore, score, "PopIn", color);
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 2), false);
			cs_main.getInstance.getCsAudioM.playEffectSound ("bonus_get_monay", false);
		}
	}

	protected override System.Collections.IEnumerator CheckSkipStart ()
	{
		// Picks coin 0 automatically after the start skip time when auto-spin and its skip
		// settings are on and no coin has been picked yet; a real touch stops this coroutine.
		if (cs_main.getInstance.getCsNSc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg &&
			cs_main.getInstance.getCsGc.isAutoSpinSkip [6] && cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0.0F) {
			yield return new UnityEngine.WaitForSeconds (cs_main.getInstance.getCsGc.BonusGameStartSkipTime);

			if (_chooseIndex == -1) {
				TouchCoint (0);
			}
		}
		
		yield break;
	}

	public override System.Collections.IEnumerator CheckSkipEnd ()
	{
		if (cs_main.getInstance.getCsNSc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.isAutoSpinSkip [6] && 
			cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0.0F) {
			yield return new UnityEngine.WaitForSeconds (cs_main.getInstance.getCsGc.BonusGameEndSkipTime);
			// After the end skip delay, clears the end panel that End opened.
			_bonusGame_info.clearBonusGameInfo ();
		}
		
		yield break;
	}
}
