/*
 * Runs an egg-picking bonus round. Init turns the result into the player's score (result*50),
 * gives every other egg a different decoy score with one 1000 among them unless the player already
 * has 1000, and opens the choice state. Touching an egg, or the auto-spin skip picking egg 0,
 * starts PlayCoinAnim: it cracks the picked egg, sends the collect message, cracks the rest with
 * their scores and then calls End. Close resets the eggs, sends the leave message and shows the
 * main game. _state moves start, choice, result, end, and _chooseIndex stays -1 until a pick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_BonusGameCrazyFarm : cs_AbstractBonusGameBase
{
	private enum proc
	{
		start,
		choice,
		result,
		end,
	}


	private GameObject _scoreBoard;

	//背景物件
	private GameObject[] _coinAry;
	private GameObject[] _goCoinAniAry;
	private Animator[] _coinAniAry;
	private List<int> _scoreContainer = new List<int>();
    int _chooseIndex = -1;

	//遊戲結果
	private GameObject _scoreWinObj;
	
	
	//數值記錄
	private int _getScore;
	private int _curBet;
	private double _totalReward;
	
	private proc _state;
	
	
	/// <summary>
	/// When Init was not driven from outside, plays a local round with a random result of 1 to 20
	/// and a bet of 1000.
	/// </summary>
	void Start()
	{
		if(!_isCreate)
		{
			_getScore = UnityEngine.Random.Range(1, 21);
			_curBet = 1000;
			Init(_getScore, _curBet, _getScore*_curBet);
		}
	}
	
	public override void Create()
	{
		_isStart = false;
		_isCreate = true;
		
		int count = _middle.transform.childCount;
		_coinAry = new GameObject[count];
		_goCoinAniAry = new GameObject[count];
		_coinAniAry = new Animator[count];
		for(int i = 0; i < count; i++)
		{
			// Each child of _middle must be named Egg0, Egg1, and so on, with an "Egg" and an
			// "Ani" child; the animation objects start hidden.
			_coinAry[i] = _middle.transform.Find("Egg" + i + "/Egg").gameObject;
			_goCoinAniAry[i] = _middle.transform.Find("Egg" + i + "/Ani").gameObject;
			_coinAniAry[i] = _goCoinAniAry[i].GetComponent<Animator>();
			_goCoinAniAry[i].SetActive(false);
		}
		
		_scoreBoard = _foreground.transform.Find("ShowGetScore").gameObject;
		_scoreWinObj = transform.Find("ScoreWin").gameObject;
	}
	
	public override void Init(int result, int playBet, double prize, int[] rewardParams = null)
	{
		if(!_isCreate)
			Create();
		
		_state = proc.choice;
		
		// Scores are multiples of 50 from 50 to 1000; a result of 20 gives 1000, the winning
		// value.
		_getScore = result*50;
		_curBet = playBet;
		_totalReward = prize;
		
		if(GameConfig.DEBUG)
			UnityEngine.Debug.Log("Play pet: " + playBet + "x result: " + _getScore + "= prize: " + prize);
		
		//亂數顆蛋內容物
		_scoreContainer.Clear();
		// Fills one egg fewer than the total; TouchCoint later inserts the player's score at the
		// picked index.
		for(int i = 0; i < _middle.transform.childCount - 1; i++)
		{
			int random = UnityEngine.Random.Range(1, 21);
			int getScore = random*50;
			// Redraws until the value differs from the player's and from every earlier decoy. Only
			// 20 values exist, so this ends only while there are at most 20 eggs.
			while(getScore == _getScore || _scoreContainer.Contains(getScore))
			{
				random = UnityEngine.Random.Range(1, 21);
				getScore = random*50;
			}
			
			_scoreContainer.Add(getScore);
			if(GameConfig.DEBUG)
				Debug.LogWarning("score = " + getScore);
		}
		// If the player did not get 1000, one random decoy becomes 1000 so another egg shows the
		// win. No decoy held 1000 before, so they stay distinct.
		if(_getScore != 1000 && !_scoreContainer.Contains(1000))
		{
			int random = UnityEngine.Random.Range(0, _scoreContainer.Count);
			_scoreContainer[random] = 1000;
			if(GameConfig.DEBUG)
				Debug.LogWarning("index: " + random + " 改成1000");
		}
		
		
		skipBonusStart();
		
		cs_main.getInstance.getCsAudioM.playBGMusic(6);
		StartCoroutine("CheckSkipStart");
	}
	
	public override void Play()
	{
		_isStart = true;
	}
	
	/// <summary>
	/// Shows the end panel with the score and bet; CheckSkipEnd may clear it under auto-spin.
	/// </summary>
	public override void End()
	{
		_bonusGame_info.SetEndInfo(_getScore, _curBet);
		_bonusGame_info.visible = true;
		
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}
	
	/// <summary>
	/// Reset runs before the leave message carrying the total reward is sent.
	/// </summary>
	public override void Close()
	{
		Reset();
		
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_totalReward);
		cs_nineSquare_main.getInstance.ShowMainGame();
	}
	
	/// <summary>
	/// Shows every egg again, hides the crack animations and removes the score popups that
	/// ScoreJump created.
	/// </summary>
	public override void Reset()
	{
		_chooseIndex = -1;
		_state = proc.start;
		for(int i = 0; i < _middle.transform.childCount; i++)
		{
			_coinAry[i].gameObject.SetActive(true);
			_goCoinAniAry[i].SetActive(false);
		}
		
		//移除分數
		for(int i = 0; i < _scoreBoard.transform.childCount; i++)
		{
			// Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
			// while this loop runs.
			Destroy(_scoreBoard.transform.GetChild(i).gameObject);
		}
	}
	
	public override void SetAutoEndScore()
	{
	}
	
	/// <summary>
	/// Touches count only after Play and while the round is in the choice state.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		if(_isStart && _state == proc.choice)
		{
			GameObject touch = Param._gameObject; 
			switch (Param._mouseMode)
			{
			case "Drag":
				break;
			case "Down":
				// The egg index is the last character of the touched object's name, so names must
				// end in a single digit from 0 to 9.
				_chooseIndex = int.Parse(Param._gameObject.name.Substring(Param._gameObject.name.Length -1, 1));
                TouchCoint(_chooseIndex);

                StopCoroutine("CheckSkipStart");
				break;
			case "Up":
				break;
			}
		}
	}
		
	/// <summary>
	/// Leaves the choice state at once, so later touches are ignored.
	/// </summary>
	private void TouchCoint(int index)
	{
		if(GameConfig.DEBUG)
            Debug.Log("TouchCoint index = " + index);
		
		_state = proc.result;
		// Inserting puts the player's score at the picked index: decoys [a, b, c] with egg 1
		// picked become [a, P, b, c].
		_scoreContainer.Insert(index, _getScore);
		StartCoroutine("PlayCoinAnim", index);
	}
	
	IEnumerator PlayCoinAnim(int index)
	{
		// Runs once: a second start, such as the skip coroutine firing after a touch, finds the
		// end state and returns.
		if(_state == proc.end)
			yield break;
		_state = proc.end;
		
		_coinAry[index].gameObject.SetActive(false);
		_goCoinAniAry[index].SetActive(true);
		if(_getScore != 1000)
			_coinAniAry[index].Play("EggNull");
		else
			_coinAniAry[index].Play("EggWin");
		
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",(int)EnumSounds.ItemSound.BonusGameAniSound1),false);
		
		yield return new WaitForSeconds(1.0f);
		
		ScoreJump(_getScore, _coinAry[index].transform.parent.gameObject, Color.white, _scoreWinObj);
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_totalReward);
		if(GameConfig.DEBUG)
			Debug.Log("sendCollectBonusGame, coin = " + _totalReward);
		
		yield return new WaitForSeconds(0.5f);
		
		// Reveals the other eggs, playing EggWin only for the one holding 1000.
		for(int i = 0; i < _middle.transform.childCount; i++)
		{
			if(i != index)
			{
				_coinAry[i].gameObject.SetActive(false);
				_goCoinAniAry[i].SetActive(true);
				if(_scoreContainer[i] != 1000)
					_coinAniAry[i].Play("EggNull");
				else
					_coinAniAry[i].Play("EggWin");
				
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",(int)EnumSounds.ItemSound.BonusGameAniSound1),false);
			}
		}
		
		
		yield return new WaitForSeconds(1.0f);
		
		for(int i = 0; i < _middle.transform.childCount; i++)
		{
			if(i != index)
			{
				ScoreJump(_scoreContainer[i], _coinAry[i].transform.parent.gameObject, Color.white, _score);
			}
		}
		
		yield return new WaitForSeconds(2.0f);
		
		End();
		
		yield break;
	}
	
	/// <summary>
	/// A score of 0 shows nothing. Otherwise a copy of scoreObj is placed on the score board 25
	/// right of and 50 below the egg, then animated with PopIn.
	/// </summary>
	private void ScoreJump(int score, GameObject anchor, Color32 color, GameObject scoreObj)
	{
		if(score != 0)
		{
			GameObject scoreGObj = Instantiate(scoreObj, _scoreBoard.transform) as GameObject;
			scoreGObj.transform.localScale = Vector3.one;
			Vector3 pos = anchor.transform.localPosition;
			scoreGObj.transform.localPosition = new Vector3(pos.x + 25f, pos.y - 50f, pos.z);
			scoreGObj.SetActive(true);
			ShowScoreSP(scoreGObj, score, "PopIn", color);
			cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay",false);
		}
	}
	
	public override void SetScoreObjOnCenter(GameObject scoreGObj, int scoreLength)
	{
		// Adds 12.5 per digit beyond the first to x; a four-digit score moves 37.5.
		float offset = (scoreLength - 1) / 2f * 25f + scoreGObj.transform.localPosition.x;
		scoreGObj.transform.localPosition 
			= new Vector3(offset, scoreGObj.transform.localPosition.y, scoreGObj.transform.localPosition.z);
	}
	
	//檢查是否開始中跳過動作
	protected override IEnumerator CheckSkipStart()
	{
		// Only under auto-spin with skipping turned on for this game and a start skip time above
		// zero.
		if(cs_main.getInstance.getCsNSc.AutoSpinSwitch
		   &&cs_main.getInstance.getCsGc.isAutoSpinSkipMsg
		   &&cs_main.getInstance.getCsGc.isAutoSpinSkip[(int)EnumBonusGameType.BONUSGAME_Crazy_Farm]
		   &&cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0.0f)
		{
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
			
			// Picks egg 0 if no egg was touched during the wait; a touch also stops this
			// coroutine.
			if(_chooseIndex == -1)
			    TouchCoint(0);
		}
		yield break;
	}
	
	//檢查是否結束中跳過動作
	public override IEnumerator CheckSkipEnd()
	{
		if(cs_main.getInstance.getCsNSc.AutoSpinSwitch
		   &&cs_main.getInstance.getCsGc.isAutoSpinSkipMsg
		   &&cs_main.getInstance.getCsGc.isAutoSpinSkip[(int)EnumBonusGameType.BONUSGAME_Crazy_Farm]
		   &&cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0.0f)
		{
			// Waits the end skip time, then clears the end panel without a touch.
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameEndSkipTime);
			_bonusGame_info.clearBonusGameInfo();
		}
		yield break;
	}
}
