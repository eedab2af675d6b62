/*
 * Runs a tap-the-rat bonus round in which six rats pop out of holes at random intervals, and
 * releasing a touch on a rising rat asks the reward object whether that round is a catch. Update
 * spawns a rat in a random idle hole every 0.8 to 2 seconds while fewer than three misses have
 * happened. TouchAction forwards each valid hit to RatTouched, which scores the current round,
 * advances _roundNum and hands the result to the nested Rat state machine. Each miss plays an
 * animation on the next fish icon, and the third miss schedules End after 2.5 seconds. Reset
 * restores the rats, icons and counters so the same objects can run another round.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cs_BonusGameCatsParty : cs_AbstractBonusGameBase
{
    /// <summary>
    /// Drives one hole's sprite through a chain of clips. Each clip's completion callback (AniEnd)
    /// reads _aniIndex to pick the next clip and its x offset, using the outer class's ANI_RAT_IDLE
    /// (-1) and ANI_RAT_UP (0) as well as the constants declared here.
    /// </summary>
    private class Rat
    {
        private const int ANI_RAT_DOWN = 1;
        private const int ANI_RAT_DOWN_NULL_DISH = 2;
        private const int ANI_RAT_OPEN_FISH = 3;
        private const int ANI_RAT_OPEN_CATCH = 4;

        private string _name;
        private int _aniIndex = -1;
        private bool _isTouch;
        private bool _isCatched;
        private float _ratOriPosX;
        /// <summary>
        /// Local x that AniEnd computes for the next clip, because each clip is drawn at its own
        /// offset from _ratOriPosX.
        /// </summary>
        private float _ratCurPosX;

        private GameObject _rat;
        private GameObject _hole;
        private PackedSprite _ratScript;

        /// <summary>
        /// World position shifted by (165, 60, 0), where the outer class places this rat's score
        /// popup.
        /// </summary>
        public Vector3 _pos;
        private Vector3 _ratPos = new Vector3();

        public Rat()
        {
        }

        public string name
        {
            get { return _name; }
        }

        public int aniIndex
        {
            get { return _aniIndex; }
        }

        public bool isTouch
        {
            get { return _isTouch; }
        }

        // Set rat GameObject.
        public void Init(GameObject Go)
        {
            _rat = Go;
            _name = Go.name;
            _ratPos = _rat.transform.localPosition;
            _ratOriPosX = _rat.transform.localPosition.x;
            _ratScript = _rat.GetComponent<PackedSprite>();
            // Because of this callback the state machine only advances when a clip finishes, or
            // when RatTouched calls AniEnd directly.
            _ratScript.SetAnimCompleteDelegate(AniEnd);
            _pos = _rat.transform.position + new Vector3(165, 60, 0);
        }

        public void AniStart()
        {
            Reset();

            // State 0 (ANI_RAT_UP) is the only state in which TouchAction accepts a hit.
            _aniIndex = 0;
            // The up clip is drawn 13 units left of the resting x.
            _ratPos.x = _ratOriPosX - 13;
            _rat.transform.localPosition = _ratPos;
            _ratScript.PlayAnim(_aniIndex);
        }

        /// <summary>
        /// On a miss nothing changes yet: the running up clip ends normally and AniEnd then sends
        /// the rat to the fish clip. On a catch the up clip is stopped and AniEnd is called at once
        /// while _aniIndex is still ANI_RAT_UP, so the catch clip starts immediately.
        /// </summary>
        public void RatTouched(bool bCatch)
        {
            _isTouch = true;
            _isCatched = bCatch;

            if (_isCatched)
            {
                _ratScript.PlayAnim(3, 11);
                _ratScript.StopAnim();
                AniEnd(null);
            }
        }

        private void AniEnd(SpriteBase sb)
        {
            _ratCurPosX = _ratOriPosX;

            // Traced paths: untouched UP goes to DOWN at the resting x, then IDLE; a miss goes UP,
            // then OPEN_FISH at x-8, then DOWN_NULL_DISH at the resting x, then IDLE; a catch goes
            // UP, then OPEN_CATCH at x-53, then a fade, then IDLE.
            switch (_aniIndex)
            {
                case ANI_RAT_UP:
                    if (!_isTouch)
                        _aniIndex = ANI_RAT_DOWN;
                    else if (_isCatched)
                    {
                        _aniIndex = ANI_RAT_OPEN_CATCH;
                        _ratCurPosX -= 53;
                    }
                    else
                    {
                        _aniIndex = ANI_RAT_OPEN_FISH;
                        _ratCurPosX -= 8;
                    }
                    break;

                case ANI_RAT_DOWN:
                    _aniIndex = ANI_RAT_IDLE;
                    _ratCurPosX -= 13;
                    break;

                case ANI_RAT_DOWN_NULL_DISH:
                    _aniIndex = ANI_RAT_IDLE;
                    _ratCurPosX -= 13;
                    break;

                case ANI_RAT_OPEN_FISH:
                    _aniIndex = ANI_RAT_DOWN_NULL_DISH;
                    break;

                case ANI_RAT_OPEN_CATCH:
                    TweenParms ratFadeOutAni = new TweenParms();
                    ratFadeOutAni.Prop("Color", new Color(1, 1, 1, 0));
                    ratFadeOutAni.OnComplete(RatFadeOueEnd);
                    // Returning here plays nothing more. The rat only reads as idle after
                    // RatFadeOueEnd runs 0.5 s later, so Update cannot reuse the hole during the
                    // fade.
                    HOTween.To(_ratScript, 0.5f, ratFadeOutAni);
                    return;
            }

            // Reaching IDLE plays no clip, and the hole becomes available to the spawner in
            // Update.
            if (_aniIndex != ANI_RAT_IDLE)
            {
                _ratPos.x = _ratCurPosX;
                _rat.transform.localPosition = _ratPos;
                _ratScript.PlayAnim(_aniIndex);
            }
        }

        private void RatFadeOueEnd()
        {
            _aniIndex = ANI_RAT_IDLE;
        }

        /// <summary>
        /// AniStart calls this first, so every appearance starts from a static sprite at the
        /// resting position with both flags cleared.
        /// </summary>
        public void Reset()
        {
            _ratScript.StopAnim();
            _ratScript.RevertToStatic();

            _ratPos.x = _ratOriPosX;
            _rat.transform.localPosition = _ratPos;

            _aniIndex = ANI_RAT_IDLE;
            _isTouch = false;
            _isCatched = false;

            // A zero-length tween restores the full opacity that the catch fade took to zero.
            HOTween.To(_ratScript, 0, "Color", new Color(1, 1, 1, 1));
        }
    }

    cs_BonusRewardCatsParty _bonusRewardCatsParty;

    private Rat[] _allRat = new Rat[6];
    private GameObject[] _allFish = new GameObject[3];
    /// <summary>
    /// Sum of the non-zero round scores shown on the board.
    /// </summary>
    private int _totalScore;
    /// <summary>
    /// Index of the next reward round. It selects both the score and the success flag, and it only
    /// advances on an accepted hit.
    /// </summary>
    private int _roundNum;
    /// <summary>
    /// Count of misses. At 3, spawning stops and the game ends.
    /// </summary>
    private int _fishNum;
    private GameObject _boardScore;
    private Vector3[] _catPawsPos = new Vector3[6];
    private Vector3 _scorePos = Vector3.zero;
    private GameObject _catPaws;
    private float _tempTime;
    private float _intervalTime;

    private const int ANI_RAT_IDLE = -1;
    private const int ANI_RAT_UP = 0;

    void Start()
    {
        if (!_isCreate)
        {
            // Default level and reward parameters, used only when Start runs before anything else
            // has called Init.
            int[] args = { 600, 4, 3, 8 };
            Init(1, 7, args, 10);
        }
    }

    void Update()
    {
        if (!_isStart) return;

        // No new rats once three misses have happened.
        if (_fishNum >= 3) return;

        _tempTime += Time.deltaTime;
        if (_tempTime >= _intervalTime)
        {
            bool setOk = true;
            for (int i = 0; i < _allRat.Length; ++i)
                if (_allRat[i].aniIndex == ANI_RAT_IDLE) setOk = false;

            // Retries random holes until it finds an idle one. If all six rats are busy, the spawn
            // waits for a later frame.
            while (!setOk)
            {
                int ratIndex = Random.Range(0, 6);

                if (_allRat[ratIndex].aniIndex == ANI_RAT_IDLE)
                {
                    setOk = true;
                    _allRat[ratIndex].AniStart();
                    _tempTime = 0.0f;
                    _intervalTime = Random.Range(0.8f, 2.0f);
                }
            }
        }
    }

    /// <summary>
    /// Create runs only once, guarded by _isCreate. The reward object is rebuilt on every call, so
    /// each session reads fresh round data.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate)
            Create();

        if (GameConfig.DEBUG) Debug.Log("Play : " + gamePlay);

        _bonusRewardCatsParty = new cs_BonusRewardCatsParty(gameLevel, gamePlay, rewardParams, maxContainerNum);
        
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    public override void Create()
    {
        _isStart = false;
        _isCreate = true;
        _tempTime = Time.deltaTime;

        // 洞的個數
        for (int i = 0; i < _allRat.Length; ++i)
        {
            Rat ratObj = new Rat();
            ratObj.Init(_middle.transform.Find("Mouse" + i.ToString()).gameObject);
            _allRat[i] = ratObj;
        }

        // Fish icon.
        for (int i = 0; i < _allFish.Length; ++i)
        {
            _allFish[i] = _foreground.transform.Find("ScoreBoard/Fish" + i.ToString()).gameObject;
        }

        // 爪子位置
        int catPawsZ = -5;

        // One paw position per rat index, since TouchAction uses _catPawsPos[i] for rat i. The
        // columns are at x −360, −20 and 320, and the rows at y 150 and −90.
        _catPawsPos[0] = new Vector3(-360, 150, catPawsZ);
        _catPawsPos[1] = new Vector3(-20, 150, catPawsZ);
        _catPawsPos[2] = new Vector3(320, 150, catPawsZ);
        _catPawsPos[3] = new Vector3(-360, -90, catPawsZ);
        _catPawsPos[4] = new Vector3(-20, -90, catPawsZ);
        _catPawsPos[5] = new Vector3(320, -90, catPawsZ);

        _catPaws = _middle.transform.Find("CatPaws").gameObject;
        _catPaws.SetActive(false);

        GameObject ScoreBSp = _foreground.transform.Find("ScoreBoard/AnchorScore").gameObject;
        // The board number is a copy of the _score template parented under AnchorScore, and the
        // template itself is then hidden.
        _boardScore = (GameObject)Object.Instantiate(_score);
        _boardScore.transform.parent = ScoreBSp.transform;
        _boardScore.transform.localPosition = Vector3.zero;
        _boardScore.transform.localScale = Vector3.one;

        ShowScore(_boardScore, 0);
        HideScore(_score, 10);
    }

    public override void Play()
    {
        _isStart = true;
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if (!_isStart) return;

        GameObject GamePanelObject = Param._gameObject;

        switch (Param._mouseMode) // Mouse event.
        {
            case "Drag":
                break;
            case "Down":
                break;
            // Only a release counts as a hit. The rat must match by GameObject name, be in its up
            // clip and not have been hit already, so each appearance scores at most once.
            case "Up":
                {
                    for (int i = 0; i < _allRat.Length; ++i)
                    {
                        Rat itRat = _allRat[i];

                        if ((itRat.name == GamePanelObject.name) && (itRat.aniIndex == ANI_RAT_UP) && !itRat.isTouch)
                        {
                            _scorePos = itRat._pos;

                            RatTouched(i);
                            _catPaws.transform.localPosition = _catPawsPos[i];
                            _catPaws.SetActive(true);
                            // The paw starts at double size and shrinks to normal in 0.25 s, after
                            // which CatPawAniEnd hides it.
                            _catPaws.transform.localScale = new Vector3(2, 2, 2);

                            TweenParms tweenParms = new TweenParms();
                            tweenParms.Prop("localScale", Vector3.one);
                            tweenParms.OnComplete(CatPawAniEnd);
                            HOTween.To(_catPaws.transform, 0.25f, tweenParms);
                        }
                    }
                }
                break;
        }
    }

    void CatPawAniEnd()
    {
        _catPaws.SetActive(false);
    }

    private void RatTouched(int ratIndex)
    {
        // Hits after the last reward round are ignored: there is no score, and the rat follows its
        // untouched path.
        if (_roundNum < _bonusRewardCatsParty._totalRound)
        {
            bool bCatch = _bonusRewardCatsParty.IsSuccess(_roundNum);

            if (!bCatch)
            {
                _fishNum++;
                StartCoroutine("ChangeFishImage");
                if (_fishNum >= 3) StartCoroutine("GameOver");
            }

            // ScoreJump and GetScore read _roundNum before the increment below, so both use this
            // hit's round.
            ScoreJump();

            _bonusRewardCatsParty.AddPlayerGotScore(_bonusRewardCatsParty.GetScore(_roundNum));
            _allRat[ratIndex].RatTouched(bCatch);
            _roundNum++;
        }
    }

    IEnumerator ChangeFishImage()
    {
        yield return new WaitForSeconds(1.0f);
        // The index is read after the one-second wait. For example, after the first miss _fishNum
        // is 1, so Fish0 plays.
        _allFish[_fishNum - 1].GetComponent<PackedSprite>().PlayAnim("fishImage", 1);
    }

    private void ScoreJump()
    {
        int addScore = _bonusRewardCatsParty.GetScore(_roundNum);

        // A zero score creates no popup and only plays the bonus_1 sound.
        if (addScore != 0)
        {
            GameObject ScoreAp = _foreground.transform.Find("ScoreBoard/AnchorJumpScore").gameObject;
            GameObject Score = (GameObject)Object.Instantiate(_score);
            Score.transform.parent = ScoreAp.transform;
            Score.transform.localScale = Vector3.one;
            
            SetScoreColor(Score, 0);

            ShowScore(Score, addScore, "WestEffectPop");
            // The popup sits at the hit rat's _pos, with z set to −99.
            Score.transform.position = new Vector3(_scorePos.x, _scorePos.y, -99);

            _totalScore += addScore;
            ShowScore(_boardScore, _totalScore);

            // 分數音效
            cs_main.getInstance.getCsAudioM.playEffectSound(
                string.Format("bonus_{0}", 2), false);

            // 贏分音效
            cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
        }
        else
        {
            // 得分0音效
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
        }
    }

    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(2.5f);
        End();
    }

    /// <summary>
    /// Reports the accumulated score and line bet to the info panel, sends the collect request, and
    /// stops input before the skip-end check runs.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(_bonusRewardCatsParty.GetPlayerGotScore(), _bonusRewardCatsParty.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardCatsParty.GetPlayerNowTotalReward());

        _isStart = false;

        StartCoroutine("CheckSkipEnd");
    }

    public override void Close()
    {
        // Reset runs before _bonusRewardCatsParty is cleared, and the leave request still reads
        // its total reward.
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardCatsParty.GetPlayerNowTotalReward());
        _bonusRewardCatsParty = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Restores rats, fish icons, counters and the spawn timer so that a later Init and Play start
    /// from zero.
    /// </summary>
    public override void Reset()
    {
        for (int i = 0; i < _allRat.Length; i++)
        {
            _allRat[i].Reset();
        }

        for (int i = 0; i < _allFish.Length; ++i)
        {
            _allFish[i].GetComponent<PackedSprite>().RevertToStatic();
        }

        _totalScore = 0;
        _roundNum = 0;
        _fishNum = 0;
        _tempTime = 0;
        _intervalTime = 0;
        ShowScore(_boardScore, 0);

        _bonusGame_info.SetStartInfo();
    }

    public override void SetAutoEndScore()
    {
        _bonusRewardCatsParty.SetPlayerAutoScore();
    }

}
