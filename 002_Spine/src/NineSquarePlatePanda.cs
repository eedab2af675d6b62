/*
 * Drives one spinning column of a slot reel that is built from several plate sprites, using
 * HOTween to turn the column about its Y axis. initSlot finds the plate children and draws their
 * first faces. spin or specialspin then queues quarter turns, and each finished turn calls
 * updatePlate, which moves every plate one position on and redraws it. Once the set number of
 * turns has run, the plate that reaches the last position gets _endFrame and the run state becomes
 * STOP. A stop press ends the column early through stopByPlayer. aniStop and resetSpin return the
 * column to its start angle and plate order before the next spin.
 */
using UnityEngine;
using Holoville.HOTween;

public class NineSquarePlatePanda : cs_nineSquare_plate
{
	/// <summary>
	/// One wrapper per child sprite, indexed by its child number; initSlot fills it, and every
	/// later method expects it to be filled.
	/// </summary>
	private panda_Plate[] _plate;
	private panda_Plate _tempPlate;

    void Start()
    {
    
	}

    /// <summary>
    /// Index 1 to 12 calls setInitValue with the index plus 4 (index 3 gives 7), and any other
    /// index skips that call; every child "UnitGroup/UnitPlate0" up to PLATE_COUNT-1 must exist, or
    /// Find returns null and the .gameObject access throws.
    /// </summary>
    public override void initSlot(int startFrame, int index, bool hasFuzzy = false)
    {
        HOTween.Init(true, true, true);
        switch (index)
        {
            case 1: setInitValue(5, 0); break;
            case 2: setInitValue(6, 0); break;
            case 3: setInitValue(7, 0); break;
            case 4: setInitValue(8, 0); break;
            case 5: setInitValue(9, 0); break;
            case 6: setInitValue(10, 0); break;
            case 7: setInitValue(11, 0); break;
            case 8: setInitValue(12, 0); break;
            case 9: setInitValue(13, 0); break;
            case 10: setInitValue(14, 0); break;
            case 11: setInitValue(15, 0); break;
            case 12: setInitValue(16, 0); break;
        }
        _hasFuzzy = hasFuzzy;
		_plate = new panda_Plate[PLATE_COUNT];	

		for(int i = 0; i < PLATE_COUNT; i++)
		{
			GameObject plate = transform.Find("UnitGroup/UnitPlate" + i.ToString()).gameObject ;
			panda_Plate tmpPlate = new panda_Plate();
			tmpPlate.Create(plate, i);

			_plate[i] = tmpPlate;

            // A parent local X of exactly 362 makes the random faces come from the 15 to 18 frame
            // range instead of 1 to 13.
            bool isRightScene = (transform.parent.transform.localPosition.x == 362);
            if (i == 1)//顯示中獎面的盤子
            {
                _plate[i].setPlate(_slotType, startFrame);
            }
            else
            {
                _plate[i].setPlateRandom(_slotType, _hasFuzzy, isRightScene);
            }
        }
    }

    void Update()
    {
	
	}

	/// <summary>
	/// Runs once per stop press while the state is START; setting STOP afterwards keeps it from
	/// calling stopByPlayer again on later frames.
	/// </summary>
	void LateUpdate()
	{
        if (!_isStopPressed)
            return;

        if (_runState != RUN_STATE_START)
            return;

        stopByPlayer();
        _runState = RUN_STATE_STOP;
    }
    

    /// <summary>
    /// Each queued step turns the column ANGLE_90 further over RUN_TIME and calls updatePlate, so
    /// MAX_TURN is both the tween count and the limit that updatePlate compares _curTrun against.
    /// </summary>
    public override void spin()
    {
		int COUNT = (setRabbitSpin) ? 3 : CYCLE ;
		MAX_TURN = COUNT* PLATE_COUNT  + EXTRA_ANGLE - PLATE_COUNT/2;
		LAST_TIME = RUN_TIME * 8;
											
		_sequence = new Sequence(new SequenceParms());

		for(int i = 0; i < MAX_TURN; i++)
		{
			_sequence.Append(HOTween.To(gameObject.transform, RUN_TIME, 
				new TweenParms().Prop("localEulerAngles", new Vector3(0, ANGLE_90, 0), true).Ease(EaseType.Linear).OnStepComplete(updatePlate)));
		}
	
		// After the turns come a 180 degree glide over eight RUN_TIMEs and a wobble of -6, +8, -5
		// and +3 degrees, which adds up to 0, so the wobble leaves the column at the angle the
		// glide reached before aniStop runs.
		_sequence.Append(HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localScale", new Vector3(1, 1, 1))));
		_sequence.Append(HOTween.To(gameObject.transform, LAST_TIME, 
			new TweenParms().Prop("localEulerAngles", new Vector3(0, 180, 0), true).Ease(EaseType.Linear) ));
		_sequence.Append(HOTween.To(gameObject.transform, 0.05f, 
		    new TweenParms().Prop("localEulerAngles", new Vector3(0, -6, 0), true).Ease(EaseType.Linear) ));
		_sequence.Append(HOTween.To(gameObject.transform, 0.1f, 
		    new TweenParms().Prop("localEulerAngles", new Vector3(0,  8, 0), true).Ease(EaseType.Linear) ));
		_sequence.Append(HOTween.To(gameObject.transform, 0.1f, 
		    new TweenParms().Prop("localEulerAngles", new Vector3(0, -5, 0), true).Ease(EaseType.Linear) ));
		_sequence.Append(HOTween.To(gameObject.transform, 0.05f, 
		    new TweenParms().Prop("localEulerAngles", new Vector3(0,  3, 0), true).Ease(EaseType.Linear).OnComplete(aniStop) ));

		_sequence.Play();		 	
       
	}

    /// <summary>
    /// Same sequence as spin, but the turn count uses a fixed 3 times 2 instead of CYCLE or 3 times
    /// PLATE_COUNT, so the column stops after fewer quarter turns.
    /// </summary>
    public override void specialspin()
    {
        int COUNT = 3;
        MAX_TURN = COUNT * 2 + EXTRA_ANGLE - PLATE_COUNT / 2;
        LAST_TIME = RUN_TIME * 8;

        _sequence = new Sequence(new SequenceParms());

        for (int i = 0; i < MAX_TURN; i++)
        {
            _sequence.Append(HOTween.To(gameObject.transform, RUN_TIME,
                new TweenParms().Prop("localEulerAngles", new Vector3(0, ANGLE_90, 0), true).Ease(EaseType.Linear).OnStepComplete(updatePlate)));
        }

        _sequence.Append(HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localScale", new Vector3(1, 1, 1))));
        _sequence.Append(HOTween.To(gameObject.transform, LAST_TIME,
            new TweenParms().Prop("localEulerAngles", new Vector3(0, 180, 0), true).Ease(EaseType.Linear)));
        _sequence.Append(HOTween.To(gameObject.transform, 0.05f,
            new TweenParms().Prop("localEulerAngles", new Vector3(0, -6, 0), true).Ease(EaseType.Linear)));
        _sequence.Append(HOTween.To(gameObject.transform, 0.1f,
            new TweenParms().Prop("localEulerAngles", new Vector3(0, 8, 0), true).Ease(EaseType.Linear)));
        _sequence.Append(HOTween.To(gameObject.transform, 0.1f,
            new TweenParms().Prop("localEulerAngles", new Vector3(0, -5, 0), true).Ease(EaseType.Linear)));
        _sequence.Append(HOTween.To(gameObject.transform, 0.05f,
            new TweenParms().Prop("localEulerAngles", new Vector3(0, 3, 0), true).Ease(EaseType.Linear).OnComplete(aniStop)));

        _sequence.Play();
    }    

	//更新盤子資訊
	protected override void updatePlate()
	{
		// The first step moves INIT to START, which is the state LateUpdate and stopByPlayer wait
		// for; once STOP is set, all later steps do nothing.
		if(_runState == RUN_STATE_INIT)
            _runState = RUN_STATE_START;
		else if(_runState == RUN_STATE_STOP)//停止拉霸中
			return;

		_curTrun++;

		for(int i = 0; i < PLATE_COUNT; i++)
		{
			// Positions wrap: with a PLATE_COUNT of 4, a plate at 3 moves to 0.
			int plate_pos = _plate[i].plate_position;
			plate_pos++;
			if(plate_pos >= PLATE_COUNT)
				plate_pos = 0;			
			
			// Before the last turn, a plate that reaches the last position gets a fresh random
			// face, so faces keep changing while they are out of view.
			if(_curTrun < MAX_TURN)
			{	
				_plate[i].plate_position = plate_pos;

                if (plate_pos == PLATE_COUNT - 1)//轉至尾端
                {
                    if (transform.parent.transform.localPosition.x == 362)
                    {
                        _plate[i].setPlateRandom(_slotType, _hasFuzzy, true);
                    }
                    else
                    {
                        _plate[i].setPlateRandom(_slotType, _hasFuzzy, false);
                    }
                }
            }
			else
			{
                // After the turn limit, new positions are no longer stored; in fuzzy mode a plate
                // landing on 0 or 1 is redrawn with its random frame under the slot type's own
                // clip, replacing the fuzzy clip.
                if (_hasFuzzy && (plate_pos == 0 || plate_pos == 1))
                {
                    _plate[i].setPlate(_slotType, _plate[i].getCurIndex());
                }
                //最後一轉
                else if (plate_pos == PLATE_COUNT - 1)
				{
					// Only the plate that reaches the end slot is given the result frame, and that
					// ends the run.
					_plate[i].plate_position = plate_pos;
					_plate[i].isFaceSide = true;
					_plate[i].setPlate(_slotType, _endFrame);

					_runState = RUN_STATE_STOP;//終止轉動
				}
			}

			// Keeps the rounded angle at the end of each step, so stopByPlayer can measure how far
			// the current quarter turn has gone.
			_lastEulerAngle = Mathf.Round(transform.localEulerAngles.y);
		}
	}

    public override void setPlateType(int type)
    {

		// While the type is TYPE0 and a different type is requested, the new type is stored and
		// the non-winning plates are redrawn with it.
		if(_slotType == (int)TYPE0 && _slotType != type)
		{
			_slotType = type;
			for(int i = 0; i < PLATE_COUNT; i++)
			{
				// Plate 1 holds the result face, so it keeps its frame.
				if(i != 1)
				{
                    bool isRightScene = (transform.parent.transform.localPosition.x == 362);
                    _plate[i].setPlateRandom(_slotType, _hasFuzzy, isRightScene);
                }
			}
		}
		else
		{
			_slotType = type;
		}
    }

    public override void stopByPlayer()
    {
		if(_runState == RUN_STATE_START)
		{
			// Killing the queued spin stops any further updatePlate calls; the plates are then set
			// directly to their final faces, as updatePlate would do on its last turn.
			if(_sequence != null)
			{
				_sequence.Pause();
				_sequence.Kill();
			}

			for(int i = 0; i < PLATE_COUNT; i++)
			{
				int plate_pos = _plate[i].plate_position;
                if (_hasFuzzy)
                {
                    if (plate_pos == 0 || plate_pos == 1)
                    {
                        _plate[i].setPlate(_slotType, _plate[i].getCurIndex());
                        continue;
                    }
                }
				if(plate_pos == PLATE_COUNT - 1)
				{
					_plate[i].isFaceSide = true;
					_plate[i].setPlate(_slotType, _endFrame);
				}
            }			
			
			float last_angle = Mathf.Round(transform.localEulerAngles.y);
			// The angle turned since the last step, wrapped into 0 to 359: from 350 to 10 gives
			// -340, which becomes 20.
			float turn = last_angle - _lastEulerAngle;
			if(turn < 0)
				turn += 360;

			// The rest of two quarter turns, so the short finishing glide lands on the same angle
			// a full run would reach.
			turn = ANGLE_90*2 - turn;

			float delayTime = 0.5f;
			Sequence sequence = new Sequence(new SequenceParms());
			sequence.Append(HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localScale", new Vector3(1, 1, 1))));
			sequence.Append(HOTween.To(gameObject.transform, delayTime, new TweenParms().Prop("localEulerAngles", new Vector3(0, turn, 0), true).Ease(EaseType.Linear)));
			sequence.Append(HOTween.To(gameObject.transform, 0.05f, new TweenParms().Prop("localEulerAngles", new Vector3(0, -6, 0), true).Ease(EaseType.Linear)));
			sequence.Append(HOTween.To(gameObject.transform, 0.1f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 8, 0), true).Ease(EaseType.Linear)));
			sequence.Append(HOTween.To(gameObject.transform, 0.1f, new TweenParms().Prop("localEulerAngles", new Vector3(0, -5, 0), true).Ease(EaseType.Linear)));
			sequence.Append(HOTween.To(gameObject.transform, 0.05f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 3, 0), true).Ease(EaseType.Linear).OnComplete(aniStop)));

			sequence.Play();
		}
	}

	/// <summary>
	/// Snaps the column to its start angle, shows the result on plate 1 and puts every plate back
	/// at the position equal to its index, then tells the universal manager that this column has
	/// stopped.
	/// </summary>
	protected override void aniStop()
    {
		HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -90)));

		_plate[1].setPlate(_slotType, _endFrame);
		for(int i = 0; i < PLATE_COUNT; i++)
		{
			_plate[i].plate_position = i;
        }
        
        getUniversalManager.stop();
	}

    //還原至原始狀態
    public override void resetSpin()
    {
		// State goes back to INIT, so the next spin's first updatePlate moves it to START again.
		_runState = RUN_STATE_INIT;
		_curTrun = 0;
		setRabbitSpin = false;
		_isStopPressed = false;
		for(int i = 0; i < PLATE_COUNT; i++)
		{
			_plate[i].resetPlate();
		}
		HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -90)));
		for(int i = 0; i < PLATE_COUNT; i++)
		{
			_plate[i].plate_position = i;
        }
    }

    /// <summary>
    /// Wraps one plate child: its current slot position, the last random frame it drew, and whether
    /// it now shows the result face.
    /// </summary>
    class panda_Plate
    {	
	    private GameObject _GObj;
	    private int _position;
		private int _curIndex;
        private bool _isFaceSide;

        public int plate_position
        {
            get { return _position; }
            set { _position = value; }
        }
        
        public bool isFaceSide
        {
            get { return _isFaceSide; }
            set { _isFaceSide = value; }
        }

        public void Create( GameObject plate, int pos)
        {
            _GObj = plate;
			_position = pos;
        }

		public int getCurIndex()
        {
			return _curIndex;
        }

        /// <summary>
        /// Chooses the animation clip by slot type and plays frame index; any type other than
        /// TYPE0, TYPE1 or TYPE2 leaves the sprite unchanged.
        /// </summary>
        public void setPlate( int slotType ,int index)
        {           
			int idx = index;
		    PackedSprite tempCre = _GObj.GetComponent<PackedSprite>();
            switch(slotType)
            {
                case (int)TYPE0:
					tempCre.PlayAnim("slot", idx);
					break;
				case (int)TYPE1:
					tempCre.PlayAnim("starSlot", idx);
					break;
				case (int)TYPE2:
                    tempCre.PlayAnim("bellSlot", idx);
                    break;
            }
        }

        public void setPlateRandom(int slotType, bool isFuzzy, bool isSpecail = false)
        {
            PackedSprite renderer = _GObj.GetComponent<PackedSprite>();
            if (isSpecail)
            {
                // Random.Range with int limits leaves out the upper one, so this gives 15 to 18
                // and the branch below gives 1 to 13; the value is kept for getCurIndex.
                _curIndex = UnityEngine.Random.Range(15, 19);
            }
            else
            {
                _curIndex = UnityEngine.Random.Range(1, 14);
            }            

            if (isFuzzy)
            {
                renderer.PlayAnim("fuzzy", _curIndex);
            }
            else
            {
                renderer.PlayAnim("slot", _curIndex);
            }
        }
          

        /// <summary>
        /// TYPE0 symbols pass through; TYPE1 maps 6, 7 and 8 to 1, 2 and 3, and TYPE2 maps 3 to 1,
        /// with 0 staying 0 in both; any other symbol or type is logged and returned unchanged.
        /// </summary>
        private int mappingSymbol(int type, int symbol)
        {
            int temp = symbol;
            if (type == (int)TYPE0)
                return temp;
            else if (type == (int)TYPE1)
            {
                switch (symbol)
                {
                    case 0: temp = 0; break;
                    case 6: temp = 1; break;
                    case 7: temp = 2; break;
                    case 8: temp = 3; break;
                    default: Debug.Log("symbol error...type = " + type + ",  symbol = " + symbol); break;
                }
            }
            else if (type == (int)TYPE2)
            {
                switch (symbol)
                {
                    case 0: temp = 0; break;
                    case 3: temp = 1; break;
                    default: Debug.Log("symbol error...type = " + type + ",  symbol = " + symbol); break;
                }
            }
            else
                Debug.Log("type error...type = " + type);
            return temp;
        }

        /// <summary>
        /// Clears only the result flag; positions are reset separately by resetSpin.
        /// </summary>
        public void resetPlate()
        {
            _isFaceSide = false;
		}

    }
}
