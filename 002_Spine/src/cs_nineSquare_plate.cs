/*
 * Runs one spinning symbol plate of a nine-square slot board. A HOTween sequence turns the plate
 * object about its Y axis in quarter-turn steps. After each step, updatePlate shifts the four face
 * items one position and gives a new symbol to the face that moves into position 3. initSlot must
 * run before any spin, because it builds the atc array that every other method reads. Spin starts
 * a run, and LateUpdate can cut it short through stopByPlayer. Both paths end in the same small
 * wobble, then aniStop resets the plate and calls the manager's stop.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_nineSquare_plate : Plate{	
    // Plate layouts of _slotType: normal symbols, star symbols, bell symbols.
    public const int TYPE0 = 0;
    public const int TYPE1 = 1;
    public const int TYPE2 = 2;
    // Run states of the turning plates.
    protected const int RUN_STATE_INIT = 0;
    protected const int RUN_STATE_START = 1;
    protected const int RUN_STATE_STOPPING = 2;
    protected const int RUN_STATE_STOP = 3;
    // Turning plates: four plates, each step a quarter turn.
    protected const int PLATE_COUNT = 4;
    protected const int ITEM_COUNT = 4;
    protected const float ANGLE_90 = 90f;

	protected cs_nineSquare_plate_Idem[] atc;
	
	private cs_nineSquare_plate_Idem _tempPlate;
	public int _slotType;   
    protected int CYCLE ;    
    protected float RUN_TIME=0.06f;         
    protected int EXTRA_ANGLE ;

    protected int MAX_TURN;
    protected float LAST_TIME;
    protected int _curTrun;

    protected bool _hasFuzzy;

	public int _runState = 0;//0:最初啟動 1:開始斜切盤面 2:最終狀態
	public bool _isStopPressed=false;

	protected Sequence _sequence;

	/// <summary>
	/// Reads and writes the inherited _final_plate, the symbol shown on face 1 when the spin ends.
	/// </summary>
	public int _endFrame{
		get{return _final_plate;}
		set{_final_plate=value;}
	}	
	protected float _lastEulerAngle;

	private bool _isRabbitSpin = false;
	public bool setRabbitSpin
	{
        get{return _isRabbitSpin;}
        set{_isRabbitSpin = value;}
    }	
    /// <summary>
    /// 改使用getUniversalManager
    /// </summary>
	protected UniversalSlotManager _cs_universal_manager; 

    /// <summary>
    /// Looks up the manager on the grandparent object and caches it. The lookup throws if the
    /// object has no parent or grandparent.
    /// </summary>
    public virtual UniversalSlotManager getUniversalManager
	{
		get
		{	
			if (_cs_universal_manager == null) 
			{				
				_cs_universal_manager = this.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UniversalSlotManager> () as UniversalSlotManager;
			}
			return _cs_universal_manager;
		}
	}
    void Start()
    {
		if (_cs_universal_manager == null) 
		{
			_cs_universal_manager=getUniversalManager;				
		}
    }
    /// <summary>
    /// Index 1 to 9 sets CYCLE to index + 4, so cell 1 gets 5 and cell 9 gets 13, and every cell
    /// gets EXTRA_ANGLE 0. For any other index, CYCLE keeps its old value, which is 0 unless it was
    /// set earlier.
    /// </summary>
    public virtual void initSlot(int startFrame,int index,bool hasFuzzy=false)
    {
        
		HOTween.Init(true, true, true);

        switch (index)
        {
            case 1:
                setInitValue(5, 0);
                break;
            case 2:
                setInitValue(6, 0);
                break;
            case 3:
                setInitValue(7, 0);
                break;
            case 4:
                setInitValue(8, 0);
                break;
            case 5:
                setInitValue(9, 0);
                break;
            case 6:
                setInitValue(10, 0);
                break;
            case 7:
                setInitValue(11, 0);
                break;
            case 8:
                setInitValue(12, 0);
                break;
            case 9:
                setInitValue(13, 0);
                break;
            default:
                break;
        }
        _hasFuzzy = hasFuzzy;
        initSlotPlateIdem(startFrame);
    }
    /// <summary>
    /// Expects child objects UnitGroup/UnitPlate0 to UnitPlate3. Face 1 starts on startFrame and
    /// the other faces get random symbols.
    /// </summary>
    protected virtual void initSlotPlateIdem(int startFrame)
	{
		atc = new cs_nineSquare_plate_Idem[4];				
		for (int i = 0; i < 4; i++) 
		{
            GameObject item = this.transform.Find("UnitGroup/UnitPlate" + i.ToString()).gameObject;
            
            cs_nineSquare_plate_Idem plateIdem = new cs_nineSquare_plate_Idem();
		   
            plateIdem.Create(item, i);
            atc[i] = plateIdem;
			
			if(i == 1)
			{
				atc[i].setPlate(_slotType,startFrame);				
			}
			else
			{
				atc[i].setPlateRandom (_slotType,_hasFuzzy);              
            }
          
        }
	}   

    /// <summary>
    /// Writes the same sortingOrder to each face. A face with no SpriteRenderer is skipped.
    /// </summary>
    public void setSortingOrder(int layer)
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject item = this.transform.Find("UnitGroup/UnitPlate" + i.ToString()).gameObject;
            SpriteRenderer sp = item.GetComponent<SpriteRenderer>() as SpriteRenderer;
        
            if (sp)
            {
                sp.sortingOrder = layer;
            }
            
        }
        
    }
    protected void setInitValue(int cycle, int side)
    {
        CYCLE = cycle;
        EXTRA_ANGLE = side;
    }
	/// <summary>
	/// Acts only while the turning steps are running (state 1), so a stop pressed before the first
	/// step waits for it. Setting state 2 afterwards makes later updatePlate calls return early.
	/// </summary>
	private void LateUpdate()
	{
		if(_isStopPressed==false) 		return;
        if (_runState != 1) return;
        stopByPlayer();
        _runState=2; 
	}
    /// <summary>
    /// With CYCLE 5, MAX_TURN = 5*4 + 0 - 2 = 18 quarter turns of 0.06 s each, which is 1.08 s. A
    /// rabbit spin uses 3, giving 10 turns. When CYCLE is 0, MAX_TURN is -2, so the loop adds no
    /// steps and updatePlate never runs.
    /// </summary>
    public virtual void spin()
    {        
        int isRabbit = this.setRabbitSpin == true ? 3 : (int)CYCLE;
        MAX_TURN = isRabbit * 4 + EXTRA_ANGLE - 2;
        LAST_TIME = (float)(RUN_TIME * 8);

        // Each of the MAX_TURN quarter-turn tweens calls updatePlate when it finishes. The face
        // positions therefore move in step with the rotation.
        _sequence = new Sequence(new SequenceParms());

        for (int i = 0; i < MAX_TURN; i++)
        {
            _sequence.Append(
                  HOTween
                    .To(base.gameObject.transform, RUN_TIME, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 90f, 0f), true)
                         .Ease(EaseType.Linear).OnStepComplete(updatePlate))
            );
        }

        // This zero-length tween sets the scale to 1. It is followed by a 180 degree turn over
        // LAST_TIME (0.48 s).
        _sequence.Append(
             HOTween.To(base.gameObject.transform, 0, new TweenParms()
             .Prop("localScale", new Vector3(1f, 1f, 1f))
         ));

        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, LAST_TIME, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 180f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        // The settle adds -6, +8, -5 and +3 degrees, which sum to 0. So the settle finishes at the
        // angle where the 180 degree turn ended.
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.05f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, -6f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.10f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 8f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.10f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, -5f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.05f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 3f, 0f), true)
                         .Ease(EaseType.Linear).OnComplete(OnSpinComplete,ID))
        );
        _sequence.Play();
    }
    /// <summary>
    /// Matches spin except that the cycle count is doubled instead of multiplied by four. With
    /// CYCLE 5, that gives 5*2 - 2 = 8 quarter turns.
    /// </summary>
    public virtual void specialspin()
    {
        int isRabbit = this.setRabbitSpin == true ? 3 : (int)CYCLE;
        MAX_TURN = isRabbit * 2 + EXTRA_ANGLE - 2;
        LAST_TIME = (float)(RUN_TIME * 8);

        _sequence = new Sequence(new SequenceParms());

        for (int i = 0; i < MAX_TURN; i++)
        {
            _sequence.Append(
                  HOTween
                    .To(base.gameObject.transform, RUN_TIME, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 90f, 0f), true)
                         .Ease(EaseType.Linear).OnStepComplete(updatePlate))
            );
        }

        _sequence.Append(
             HOTween.To(base.gameObject.transform, 0, new TweenParms()
             .Prop("localScale", new Vector3(1f, 1f, 1f))
         ));

        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, LAST_TIME, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 180f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.05f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, -6f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.10f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 8f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.10f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, -5f, 0f), true)
                         .Ease(EaseType.Linear))
            );
        _sequence.Append(
                HOTween
                    .To(base.gameObject.transform, 0.05f, new TweenParms()
                         .Prop("localEulerAngles", new Vector3(0f, 3f, 0f), true)
                         .Ease(EaseType.Linear).OnComplete(OnSpinComplete,ID))
        );
        _sequence.Play();
    }

    /// <summary>
    /// Called after each quarter turn. The first call moves the state from 0 to 1, and once the
    /// state is 2 the remaining steps change nothing.
    /// </summary>
    protected virtual void updatePlate()
    {
        if (_runState == 0)
        {
            _runState = 1;
        }
        else if (_runState == 2)
        {
            return;
        }

        _curTrun++;
        // Each face moves one position forward, wrapping from 3 back to 0, so position 3 is where
        // a face takes a new symbol.
        for (int i = 0; i < 4; i++)
        {
            int index = atc[i].plate_position;
            index++;
            if (index >= 4)
                index = 0;
            
            // Before the last turn, every new position is stored and faces reaching 3 get a random
            // symbol.
            if (_curTrun < MAX_TURN)
            {
                atc[i].plate_position = index;
                if(index==3)
                    atc[i].setPlateRandom(_slotType,_hasFuzzy);
            }
            else
            {
                if (_hasFuzzy == true && (index == 0 || index == 1))
                {
                    atc[i].setPlate(_slotType, atc[i].getCurIndex());
                }
                else if (index == 3)
                {
					atc[i].plate_position = index;
                    atc[i].isFaceSide = true;

                    atc[i].setPlate(_slotType, _final_plate);
                    _runState = 2;
                }
            }
            // Stores the rounded Y angle at the end of the step. stopByPlayer uses it to work out
            // how far the current quarter turn has gone.
            _lastEulerAngle = Mathf.Round(base.transform.localEulerAngles.y);
        }
    }
    /// <summary>
    /// Faces other than 1 are redrawn only when the type changes away from 0. Any other change just
    /// stores the new type.
    /// </summary>
    public virtual void setPlateType(int type)
    {       

        if (this._slotType == 0 && this._slotType != type)
        {
            this._slotType = type;
            for (int i = 0; i < 4; i++)
            {
                if (i != 1)
                    atc[i].setPlateRandom(_slotType, _hasFuzzy);
            }
        }
        else
            this._slotType = type;
        
    }
    /// <summary>
    /// Does nothing unless the turning steps are running. It kills the main sequence so that no
    /// more updatePlate calls arrive, then places the final symbol on the face already at position
    /// 3.
    /// </summary>
    public virtual void stopByPlayer()
    {

        if (_runState == 1)
        {
            if (_sequence != null)
                _sequence.Kill();

            for (int i = 0; i < 4; i++)
            {
                int index = atc[i].plate_position;

                if (_hasFuzzy == true && (index == 0 || index == 1))
                {
                    atc[i].setPlate(_slotType, atc[i].getCurIndex());
                    continue;
                }

                if (index == 3)
                {
                    atc[i].isFaceSide = true;
                    atc[i].setPlate(_slotType, _final_plate);
                }
            }

            // The difference wraps past 360. For example, last 350 and current 10 give -340 + 360
            // = 20.
            float _curAngle = Mathf.Round(base.transform.localEulerAngles.y);
            float _diff = _curAngle - _lastEulerAngle;
            if (_diff < 0)
                _diff += 360;
            // Turns the plate whatever is left to reach 180 degrees past the last step. For
            // example, last 90 and current 135 give a difference of 45 and a remaining angle of
            // 135. That makes _lasttime 135/90*0.48 - 0.05 = 0.67 s, and the tween runs for
            // 0.67*0.8 = 0.536 s.
            float _angle = 180 - _diff;

            float _lasttime = (_angle / 90) * LAST_TIME - 0.05f;


            Sequence _stopSequence = new Sequence(new SequenceParms());

            _stopSequence.Append(
               HOTween.To(base.gameObject.transform, 0, new TweenParms()
               .Prop("localScale", new Vector3(1f, 1f, 1f))
           ));

            _stopSequence.Append(
                    HOTween
                        .To(base.gameObject.transform, _lasttime * 0.8f, new TweenParms()
                             .Prop("localEulerAngles", new Vector3(0f, _angle, 0f), true)
                             .Ease(EaseType.Linear))
                );
            // Uses the same wobble as spin, so both stop paths end the same way and reach
            // OnSpinComplete.
            _stopSequence.Append(
                    HOTween
                        .To(base.gameObject.transform, 0.05f, new TweenParms()
                             .Prop("localEulerAngles", new Vector3(0f, -6f, 0f), true)
                             .Ease(EaseType.Linear))
                );
            _stopSequence.Append(
                    HOTween
                        .To(base.gameObject.transform, 0.10f, new TweenParms()
                             .Prop("localEulerAngles", new Vector3(0f, 8f, 0f), true)
                             .Ease(EaseType.Linear))
                );
            _stopSequence.Append(
                    HOTween
                        .To(base.gameObject.transform, 0.10f, new TweenParms()
                             .Prop("localEulerAngles", new Vector3(0f, -5f, 0f), true)
                             .Ease(EaseType.Linear))
                );
            _stopSequence.Append(
                    HOTween
                        .To(base.gameObject.transform, 0.05f, new TweenParms()
                             .Prop("localEulerAngles", new Vector3(0f, 3f, 0f), true)
                             .Ease(EaseType.Linear).OnComplete(OnSpinComplete, ID))
            );
            _stopSequence.Play();
        }

    }
    protected virtual void OnSpinComplete(TweenEvent e)
    {
        //下注開表
        aniStop();
    }
    /// <summary>
    /// Snaps the rotation to (0, 0, -90) and shows the final symbol on face 1. It then restores
    /// each face to position equal to its array index, and finally calls stop on the manager cached
    /// in Start.
    /// </summary>
    protected virtual void aniStop()
	{		
		//動畫要重置
		HOTween.To(base.gameObject.transform, 0f, new TweenParms().Prop("localEulerAngles", new Vector3(0f, 0f, -90f)));

		atc[1].setPlate(_slotType,_final_plate);
		for (int i = 0; i < 4; i++) 
		{
			atc[i].plate_position=i;
		}

		_cs_universal_manager.stop ();
    }
    /// <summary>
    /// Clears the run state, turn counter, rabbit flag and stop flag, so the next spin starts from
    /// state 0. It also resets each face and restores the same rotation and positions that aniStop
    /// sets.
    /// </summary>
    public virtual void resetSpin()
    {   

        _runState = 0;
        _curTrun = 0;
        setRabbitSpin = false;
        _isStopPressed = false;

        for (int i = 0; i < 4; i++)
        {
            atc[i].resetPlate();
        }

        HOTween.To(base.gameObject.transform, 0f, new TweenParms().Prop("localEulerAngles", new Vector3(0f, 0f, -90f)));
		for (int i = 0; i < 4; i++) 
        {
			atc[i].plate_position=i;
		}
    }

	/// <summary>
	/// specialIcon is ignored here. A fast spin goes to FastSpin, and any other spin goes to spin.
	/// </summary>
	public override void Spin (bool isFastSpin, bool specialIcon = false)
	{
		if (isFastSpin) 
		{
			FastSpin ();
		}
		else 
		{
			spin ();
		}
	}

	/// <summary>
	/// Here it only logs an error and does not start a spin.
	/// </summary>
	protected virtual void FastSpin ()
	{
		Debug.LogError ("[cs_nineSquare_plate] FastSpin need implement.");
	}
}
