/*
 * Runs a pick-one-of-eight coin bonus round. Init turns the result into a score, fills seven
 * distinct decoy scores and starts the auto-skip timer. A touch, or the auto-skip, picks a coin,
 * which slots the real score into that coin's index. PlayCoinAnim then flips the chosen coin,
 * reports the reward, reveals the other coins and calls End. Close resets the board and returns to
 * the main game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_BonusGameMoonRabbit : cs_AbstractBonusGameBase
{	
	private enum proc{
		start,
		choice,
		result,
		end

	}


	private const int NUM_MAX_COIN = 8;
	/// <summary>
	/// These three arrays are filled in Create by index, so slot i always refers to the coin under
	/// the child named "Coin"+i.
	/// </summary>
	private GameObject[] _coinAry = new GameObject[NUM_MAX_COIN];
	private GameObject[] _goCoinAniAry = new GameObject[NUM_MAX_COIN];
	private Animator[] _coinAniAry = new Animator[NUM_MAX_COIN];
	private GameObject _scoreBoard;
	/// <summary>
	/// Holds seven decoys until a coin is picked; TouchCoint then inserts the real score, giving
	/// one score per coin index.
	/// </summary>
	private List<int> _scoreContainer = new List<int>();
	private int _getScore;
	private int _curBet;
	/// <summary>
	/// -1 means no coin has been picked yet; CheckSkipStart reads this before auto-picking.
	/// </summary>
	private int _chooseIndex = -1;
	private double _totalReward;
	
	private proc _state;
	#region Interface
	
	// Use this for initialization
	void Start ()
	{
		// Runs only when the object was not set up by outside code, and plays a test round with a
		// random result and a bet of 1000.
		if(_isCreate == false)
		{
			_getScore = Random.Range(1,21);
			_curBet = 1000;
			Init(_getScore, _curBet, _getScore* _curBet);
		}
	}
	
	public override void Create()
	{
		
		_isStart = false;
		_isCreate = true;	

		for (int i = 0; i < NUM_MAX_COIN; i++)
		{
			// Each coin root must have both a "Coin" and an "Ani" child, or Find returns null and
			// gameObject throws.
			_coinAry[i] = _middle.transform.Find("Coin"+i+"/Coin").gameObject;
			_goCoinAniAry[i] = _middle.transform.Find("Coin"+i+"/Ani").gameObject;
			_coinAniAry[i] = _goCoinAniAry[i].gameObject.GetComponent<Animator>();
			_goCoinAniAry[i].SetActive(false);
		}
		_scoreBoard = _foreground.transform.Find("ShowGetScore").gameObject;

	}

	public override void Init(int result, int playBet, double prize, int [] rewardParams = null)
	{
		if(_isCreate == false)
			Create();

		_state = proc.choice;

		// 1, 分數是倍率 * 50, 因此除出後表示倍率
		_getScore = result*50;
		_curBet = playBet;
		_totalReward = prize;

		if(GameConfig.DEBUG)
			Debug.Log("Play pet: "+ playBet + "x result: "+ _getScore + "= prize: " + prize);

		_scoreContainer.Clear();
		// Draws seven distinct values from the twenty multiples of 50 from 50 to 1000, excluding
		// the real score. That always leaves at least nineteen choices, so the retry loop ends.
		for (int i = 0; i < NUM_MAX_COIN - 1 ; i++) // 7次迴圈
		{			
			int scoreRandomValue = Random.Range(1,21);
			int score = scoreRandomValue*50;// 1~20

			while(score == _getScore || _scoreContainer.Contains(score))
			{
				scoreRandomValue = Random.Range(1,21);
				score = scoreRandomValue*50;
			}

			_scoreContainer.Add(score);

			if(GameConfig.DEBUG)
				Debug.LogWarning("score = " + score);
		}

		// 特例處理
		// 其他結果不為 1000, 2次選到1000的機率不高, 但誰知道 XD
		// 故如果這局不為1000，結果7個中沒有 1000, 就強制隨機一個改為 1000 吧
		if(_getScore != 1000 && !_scoreContainer.Contains(1000))
		{
			// This overwrites one decoy instead of adding one, so the list keeps exactly seven
			// entries.
			int indexOfList =  Random.Range(0, _scoreContainer.Count);
			_scoreContainer[indexOfList] = 1000;

			if(GameConfig.DEBUG)
				Debug.LogWarning("index: "+indexOfList + " 改成1000");
		}

		skipBonusStart();
		
		cs_main.getInstance.getCsAudioM.playBGMusic(6);

		// Started by name so that TouchAction can stop it by the same name.
		StartCoroutine("CheckSkipStart"); 
	}
	
	public override void Play()
	{
		_isStart = true;
	}
	
	public override void End()
	{		
		_bonusGame_info.SetEndInfo(_getScore ,_curBet);
		_bonusGame_info.visible = true;
		
		_isStart = false;

		StartCoroutine("CheckSkipEnd"); 
	}
	
	public override void Close()
	{
		Reset();
		// Reset runs first, so the coins and score pop-ups are restored before the main game is
		// shown again.
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_totalReward);
		cs_nineSquare_main.getInstance.ShowMainGame();
	}
	
	public override void Reset()
	{
		_chooseIndex = -1;
		_state = proc.start;
		for (int i = 0; i < NUM_MAX_COIN ; i++)
		{
			_coinAry[i].gameObject.SetActive(true);
			_goCoinAniAry[i].SetActive(false);
		}		
		for(int i=0;i<_scoreBoard.transform.childCount;i++)
		{
			// Destroy takes effect at the end of the frame, so childCount stays the same and every
			// child is reached.
			Destroy(_scoreBoard.transform.GetChild(i).gameObject);
		}
	}
	public override void SetAutoEndScore()
	{
	}
	
	public override void TouchAction(cs_TouchBoxParam Param){
		
		if(!_isStart)
			return;
		if (_state != proc.choice)
			return;
		
		switch(Param._mouseMode)
		{
		case "Drag":
			break;
		case "Down":
			// The coin index comes from the last character of the touched object's name, so coin
			// names must end in a single digit from 0 to 7.
			_chooseIndex = int.Parse(Param._gameObject.name.Substring(Param._gameObject.name.Length-1, 1));
			TouchCoint(_chooseIndex);         
			StopCoroutine("CheckSkipStart");       
			break;
		case "Up":
			break;
			
		}
	}
	#endregion
	#region Method
	private void TouchCoint(int index)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log("TouchCoint index = "+index);
		}
		
		_state = proc.result;
		// For example, picking coin 3 puts the real score at index 3 and moves decoys 3 to 6 up
		// one place, giving eight entries.
		_scoreContainer.Insert(index, _getScore);
		StartCoroutine("PlayCoinAnim",index);
	}
	
	IEnumerator PlayCoinAnim(int index)
	{
		// Entering proc.end at once makes a second start of this coroutine end immediately.
		if(_state==proc.end) yield break;
		_state = proc.end;
		_coinAry[index].gameObject.SetActive(false);
		_goCoinAniAry[index].SetActive(true);
		_coinAniAry[index].Play("MoonCakeTurn");
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",1), false);
		yield return new WaitForSeconds(1);

		// The pop-up is anchored to the coin's parent, because the coin object itself was just
		// hidden.
		ScoreJump(_getScore, _coinAry[index].transform.parent.gameObject, new Color32(19,255,75,255));
		
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_totalReward);
		if(GameConfig.DEBUG) Debug.Log("sendCollectBonusGame, coin = " + _totalReward);


		yield return new WaitForSeconds(0.5f);
		
		// 翻開其餘硬幣
		for (int i = 0; i < NUM_MAX_COIN ; i++)
		{
			if(i!=index)
			{
				_coinAry[i].gameObject.SetActive(false);
				_goCoinAniAry[i].SetActive(true);
				_coinAniAry[i].Play("MoonCakeTurn");
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",1), false);
			}
		}
		yield return new WaitForSeconds(1f);

		// 顯示其餘硬幣中所開出的結果
		for (int i = 0; i < NUM_MAX_COIN ; i++)
		{	
			if(i!=index)
			{
				ScoreJump(_scoreContainer[i], _coinAry[i].transform.parent.gameObject, Color.white);
			}
		}

		yield return new WaitForSeconds(2f);

		End();
	}

	private void ScoreJump(int score, GameObject anchor, Color32 color)
	{
		// A score of 0 shows no pop-up and plays no sound.
		if(score == 0)
			return;

		GameObject scoreBoard = _foreground.transform.Find("ShowGetScore").gameObject;

		GameObject obj = Instantiate(_score) as GameObject;
		obj.transform.parent = scoreBoard.transform;
		obj.transform.localScale = Vector3.one;
		
		Vector3 pos = anchor.transform.localPosition;			
		// Places the pop-up 50 units below the anchor in local space.
		obj.transform.localPosition = new Vector3(pos.x, pos.y-50,pos.z);
		ShowScoreSP(obj, score, "PopIn", color);
		
		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
	}
	#endregion
	
		protected override IEnumerator CheckSkipStart() {
		// AutoSpin 跳過
		if(cs_main.getInstance.getCsNSc.AutoSpinSwitch == true
		   && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == true
		   && cs_main.getInstance.getCsGc.isAutoSpinSkip[6] == true
		   && cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0.0f) 
		{
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
			// If no coin has been picked after the delay, coin 0 is chosen automatically.
			if (_chooseIndex == -1)
				TouchCoint(0);


		}
	}
	
	public override IEnumerator CheckSkipEnd() {
		// AutoSpin 跳過
		if(cs_main.getInstance.getCsNSc.AutoSpinSwitch == true
		   && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == true
		   && cs_main.getInstance.getCsGc.isAutoSpinSkip[6] == true
		   && cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0.0f) 
		{
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameEndSkipTime);
			
			// Clears the end info only on the auto-spin path. Otherwise it stays visible.
			_bonusGame_info.clearBonusGameInfo();

		}
	}
}
