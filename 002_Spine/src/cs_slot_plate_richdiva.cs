/*
 * Spins a plate vertically through several HOTween passes, swapping its symbol at the top of each
 * pass and showing the final symbol on the last one. Spin chains each pass: a move to
 * _final_position, an instant jump to _ready_position, and a move back to _original_position.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_richdiva : cs_slot_plate 
{
	#region private variable
	#endregion
	
	#region public static variable	
	#endregion
	
	#region public variable
	#endregion
	
	#region public static function	
	#endregion	
	
	#region private function
	#endregion
	#region public function
	public cs_slot_plate_richdiva() : base()
	{
	}
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		CYCLE = isFastSpin == false ? CYCLE_NORMAL : CYCLE_FASTSPIN;
		float speed = isFastSpin == false ? TIMER : ath;
		
		Sequence mSequence = new Sequence(new SequenceParms());		
		Transform mTransform =  base.gameObject.transform;
		for(int i = 0 ; i < CYCLE ; i ++)
		{
			// Duration is distance times speed, so the plate moves at a constant rate whatever the
			// gap.
			mSequence.Append(HOTween.To(mTransform,_oTof * speed,new TweenParms().Prop("localPosition",_final_position).Ease(EaseType.Linear)));//往下拉
			// Example: with CYCLE 3, passes 0 and 1 swap to a random symbol and pass 2 shows the
			// result from changeFirstEndPlate.
			if(i == CYCLE - 1)
			{
				mSequence.Append(HOTween.To(mTransform,0,new TweenParms().Prop("localPosition",_ready_position).Ease(EaseType.Linear)
					.OnStepComplete(changeFirstEndPlate)));//換圖
			}
			else
			{
				if(specialIcon == true)
				{
					mSequence.Append(HOTween.To(mTransform,0,new TweenParms().Prop("localPosition",_ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon)));//換圖
				}
				else
				{
					mSequence.Append(HOTween.To(mTransform,0,new TweenParms().Prop("localPosition",_ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));//換圖
				}
			}
			mSequence.Append(HOTween.To(mTransform,_rToo * speed,new TweenParms().Prop("localPosition",_original_position).Ease(EaseType.Linear)));//回來原位
		}
		mSequence.AppendCallback(spinFinish);
		mSequence.Play();		
	}//Spin
	
	protected override void changePlate()
	{
		if(transform.childCount != 0)
		{
			for(int i = 0; i<transform.childCount ; i++)
			{
				// Destroy takes effect at the end of the frame, so childCount does not drop while
				// this loop runs.
				Destroy(transform.GetChild(i).gameObject);
			}
		}
		
		cs_player_self_data mPlayer = cs_player_self_data.getInstance;
		int modeTrunID = (int)mPlayer.table_Info.getBetID();
		int roundIDStart = cs_xml_data.getInstance.getSlotID(modeTrunID);
		int len = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		// The random index runs from 1 to len-1, so the first symbolList entry is never drawn; one
		// is then subtracted to get a zero-based frame.
		int index = Random.Range(1,len);
		int plate = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[index] - 1;
		_cs_IconSprite.SetFrame(plate);
	}
	
	#endregion	
}
