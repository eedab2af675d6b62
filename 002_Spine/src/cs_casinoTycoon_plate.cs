/*
 * Spins a rotating plate on top of cs_nineSquare_plate. initSlotPlateIdem builds ITEM_COUNT face
 * items, each given the range from SetRange. specialspin plays a HOTween sequence of quarter turns
 * that refreshes faces after each step, then a slow half turn and a small wobble. A player stop
 * request is picked up in LateUpdate, which cuts the sequence short through stopByPlayer. Both
 * paths end by calling aniStop.
 */
using Holoville.HOTween.Core;
using UnityEngine;

using Holoville.HOTween;

public class cs_casinoTycoon_plate : cs_nineSquare_plate
{
    int _min;
    int _max;

    /// <summary>
    /// Must be called before the items are built, because initSlotPlateIdem copies _min and _max
    /// into each item at creation.
    /// </summary>
    public void SetRange(int min, int max)
    {
        _min = min;
        _max = max;
    }

    void Update()
    {
    }

    /// <summary>
    /// Acts once per stop. stopByPlayer runs only while the state is RUN_STATE_START, and the state
    /// then moves to RUN_STATE_STOPPING so later frames return early.
    /// </summary>
    void LateUpdate()
    {
        if (!_isStopPressed)
            return;

        if (_runState != RUN_STATE_START)
            return;

        stopByPlayer();
        _runState = RUN_STATE_STOPPING;

    }

    /// <summary>
    /// Items come from the children UnitGroup/UnitPlate0 up to UnitPlate(ITEM_COUNT-1). Item 1
    /// shows startFrame and the rest get random faces; SetPlateEndFrame later writes the final face
    /// to that same item 1.
    /// </summary>
    override protected void initSlotPlateIdem(int startFrame)
    {
        atc = new cs_superEight_plate_Idem[ITEM_COUNT];
 
        for (int i = 0; i < ITEM_COUNT; ++i)
        {
            GameObject plate_idem = transform.Find("UnitGroup/UnitPlate"+i.ToString()).gameObject ;
            cs_superEight_plate_Idem itemClass = new cs_superEight_plate_Idem();
            itemClass.setRange(_min,_max);
            itemClass.Create(plate_idem,i);

            atc[i] = itemClass;
            
            if (i == 1)
            {
                atc[i].setPlate(_slotType, startFrame);
            }
            else 
            {
                atc[i].setPlateRandom(_slotType, false);
            }


        }
    }

    /// <summary>
    /// Runs MAX_TURN relative 90° turns of RUN_TIME each, with updatePlate after every step. With
    /// ITEM_COUNT 4 and EXTRA_ANGLE 2, for instance, that is 6 turns or 540°. The slow 180° then
    /// takes LAST_TIME, which is 8*RUN_TIME.
    /// </summary>
    override public  void specialspin()
    {
        int allAngle = ITEM_COUNT - 1;
        MAX_TURN = allAngle * 2 + EXTRA_ANGLE - 2;
        LAST_TIME = RUN_TIME*8;
        _sequence = new Sequence(new SequenceParms());
        
        for (int i = 0; i < MAX_TURN; ++i)
        {
            _sequence.Append(HOTween.To(gameObject.transform, RUN_TIME, new TweenParms().Prop("localEulerAngles", new Vector3(0,90,0), true)
                                        .Ease(EaseType.Linear).OnStepComplete(updatePlate)));
        }
       
 
        
        // Zero-length tween that snaps scale back to 1 before the slow turn.
        _sequence.Append(HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localScale", new Vector3(1, 1, 1))));
 
        _sequence.Append(HOTween.To(gameObject.transform, LAST_TIME, new TweenParms().Prop("localEulerAngles", new Vector3(0, 180, 0), true)
                                    .Ease(EaseType.Linear)));
 
        // Wobble of -6, +8, -5 and +3 degrees over 0.3 s sums to 0, so the plate settles at the
        // angle the half turn reached.
        _sequence.Append(HOTween.To(gameObject.transform, 0.05f, new TweenParms().Prop("localEulerAngles", new Vector3(0, -6, 0), true)
                                   .Ease(EaseType.Linear)));
        _sequence.Append(HOTween.To(gameObject.transform, 0.1f, new TweenParms().Prop("localEulerAngles",    new Vector3(0, 8, 0), true)
                                   .Ease(EaseType.Linear)));
        _sequence.Append(HOTween.To(gameObject.transform, 0.1f, new TweenParms().Prop("localEulerAngles",    new Vector3(0, -5, 0), true)
                                   .Ease(EaseType.Linear)));
        _sequence.Append(HOTween.To(gameObject.transform, 0.05f, new TweenParms().Prop("localEulerAngles",   new Vector3(0, 3, 0), true)
                                    .Ease(EaseType.Linear).OnComplete(aniStop)));
		_sequence.Play();
    }


    /// <summary>
    /// Only acts while running. With _hasFuzzy, items at positions 0 and 1 are set to their current
    /// face again. Items at position 3 get the final face. The remaining turn is then tweened to
    /// stop 180° past _lastEulerAngle.
    /// </summary>
    override public void stopByPlayer()
    {
        if (_runState == RUN_STATE_START)
        {
            if (_sequence!= null)
                _sequence.Kill();

            for (int i = 0; i < ITEM_COUNT; ++i)
            {
                int shift_idx = atc[i].plate_position;
                if (_hasFuzzy)
                {
                    if (shift_idx == 0 || shift_idx == 1)
                    {
                        atc[i].setPlate(_slotType, atc[i].getCurIndex());
                        continue;                        
                    }
                }                
                if (shift_idx == 3)
                {
                    atc[i].isFaceSide = true;
                    atc[i].setPlate(_slotType, _final_plate);
                }
            }

            // With _lastEulerAngle 90 and a y of 150, diff is 60, offsetAngle 120 and offsetTime
            // 120/90*LAST_TIME-0.05. A negative diff wraps by adding 360.
            float currentY = Mathf.Round (transform.localEulerAngles.y) ;
            float diff = currentY - _lastEulerAngle;
            if( diff < 0 )
                diff += 360;
            float offsetAngle = 180 - diff;
            float offsetTime = offsetAngle / 90 * LAST_TIME - 0.05f;

            Sequence _mySequence = new Sequence(new SequenceParms());
            // reset
            _mySequence.Append(HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localScale", new Vector3(1, 1, 1))));
            
            // Runs for 0.8 of offsetTime. The sequence is held only in a local, so _sequence does
            // not refer to it.
            _mySequence.Append(HOTween.To(gameObject.transform, offsetTime * 0.8f, 
                                          new TweenParms().Prop("localEulerAngles",new Vector3(0,  offsetAngle, 0), true)
                                          .Ease(EaseType.Linear).OnComplete(aniStop)));
            _mySequence.Play();
        }
    }

    /// <summary>
    /// Forces item 1, the item initSlotPlateIdem gave startFrame, to show _final_plate.
    /// </summary>
    public void SetPlateEndFrame()
    {
        atc[1].setPlate(_slotType, _final_plate);
    }
}
