/*
 * Drives one reel cell of a slot machine by tweening its sprite down and back in repeated cycles
 * with HOTween, swapping the shown icon each time the cell wraps to the top. Start caches the
 * manager from the parent object and works out the positions and travel distances that Spin uses
 * to time each leg. Spin builds one Sequence whose wrap callbacks show random or special icons on
 * earlier cycles and the result icon on the last cycle, then bounces and calls spinFinish.
 * changeFinalEndPlate records the shown icon in _now_plate.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_slot_plate_cabaretgirl : cs_slot_plate
{
    public bool iswild;

    private void Start()
	{
		_slot_manager = transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
        _original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0f);
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0f);
		// These distances scale the tween durations in Spin, so speed stays the same per unit of
		// travel; for example 500 units at 0.00035 s per unit gives 0.175 s.
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
		_cs_PackedSprite = this.gameObject.GetComponent<PackedSprite>();
        _cs_IconSprite = this.gameObject.GetComponent<IconSprite>();
        // -1 means no result is set yet; while _final_plate stays -1, changeFinalEndPlate shows a
        // random icon.
        _final_plate = -1;
        _final_plate_first = -1;
        _vipMode = -1;
        _now_plate = -1;
	}

    protected override void changePlate()
    {
        cs_player_self_data _cs_player_self_data = cs_player_self_data.getInstance;
        int temp_bet_index = (int)_cs_player_self_data.table_Info.getBetID();
        int slot_id = cs_xml_data.getInstance.getSlotID(temp_bet_index);
        int total_num = 2; //for random from 2
        // Integer Random.Range excludes its upper bound, so rdm is 2 to 14 and symbolList needs at
        // least 15 entries; the stored symbol value is 1-based, hence the -1 for the frame index.
        int rdm = Random.Range(total_num, 15);
        int iconID = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[rdm] - 1;
        if (_cs_IconSprite != null)
            _cs_IconSprite.SetFrame(iconID);
    }

    public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		// The fast cycle count is used whatever isFastSpin says.
		CYCLE = CYCLE_FASTSPIN;
		float TIMER_OF_SPIN = 0.00035f;
		Sequence _mySequence = new Sequence(new SequenceParms());
		Transform p = gameObject.transform;
		for(int i = 0; i < CYCLE; i++)
		{
			_mySequence.Append(
				HOTween.To(p, _oTof * TIMER_OF_SPIN, new TweenParms()
				           .Prop("localPosition", _final_position)
				           .Ease(EaseType.Linear))
				);
			// The jump to the ready position takes 0 s, and its callback swaps the icon during
			// that jump; the last wrap loads the result, and earlier wraps load special or random
			// icons.
			if(i == CYCLE - 1)
			{
				_mySequence.Append(
					HOTween.To(p, 0f, new TweenParms()
				                .Prop("localPosition", _ready_position)
                                .Ease(EaseType.Linear)
				                .OnStepComplete(changeFirstEndPlate))
					);
			}
            else if (specialIcon)
            {
                _mySequence.Append(
                    HOTween.To(p, 0f, new TweenParms()
                                .Prop("localPosition", _ready_position)
                                .Ease(EaseType.Linear)
                                .OnStepComplete(changePlateWithSpecialIcon))
                    );
            }
			else
			{
				_mySequence.Append(
					HOTween.To(p, 0f, new TweenParms()
				                .Prop("localPosition", _ready_position)
				                .Ease(EaseType.Linear)
				                .OnStepComplete(changePlate))
					);
			}
			_mySequence.Append(
				HOTween.To(p, _rToo * TIMER_OF_SPIN, new TweenParms()
				           .Prop("localPosition", _original_position)
				           .Ease(EaseType.Linear))
				);
		}

        /*bounce back*/
        _mySequence.Append(
            HOTween.To(p, 0.1f, new TweenParms()
                       .Prop("localPosition", new Vector3(p.localPosition.x, (_original_position.y - 60f), 0f))
                       .Ease(EaseType.Linear))
            );
        // With the tween before it, this dips 60 units below rest over 0.1 s and returns over 0.1
        // s; the dip's x is read from p when the sequence is built.
        _mySequence.Append(
            HOTween.To(p, 0.1f, new TweenParms()
                       .Prop("localPosition", _original_position)
                       .Ease(EaseType.Linear))
            );

        _mySequence.AppendCallback(spinFinish);
        _mySequence.Play();
    }

    public override void changeFinalEndPlate()
	{
        int iconID;
        // While no result is assigned, a random frame from 2 up to symbol_type_num - 1 is shown.
        if (_final_plate == -1)
		{
            iconID = Random.Range(2, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
        }
        else
		{
            iconID = _final_plate;
        }
		
        if (_cs_IconSprite != null)
            _cs_IconSprite.SetFrame(iconID);
        _now_plate = iconID;
	}
	
}
