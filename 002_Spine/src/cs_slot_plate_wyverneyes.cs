/*
 * Spins a plate vertically with HOTween, shows random symbols between passes and wild or final
 * symbols at the end, then adds a short drop-and-return bounce. Frames are set on whichever of the
 * packed or icon sprite components is present.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_wyverneyes : cs_slot_plate 
{
	#region private variable
	#endregion
	
	#region public static variable	
	#endregion
	
	#region public variable
	public bool iswild = false;
	#endregion
	
	#region public static function	
	#endregion	
	
	#region private function
	#endregion
	#region public function
	public cs_slot_plate_wyverneyes() : base()
	{
	}
	
	protected override void changePlate()
	{
		cs_player_self_data mPlayer = cs_player_self_data.getInstance;
		int modeTrunID = (int)mPlayer.table_Info.getBetID();
		int roundIDStart = cs_xml_data.getInstance.getSlotID(modeTrunID);
		int len = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		// Random index from 2 to len-1, so the first two symbolList entries never appear as
		// filler.
		int index = Random.Range(2,len);
		int plate = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[index] - 1;
		if(_cs_PackedSprite != null)
			_cs_PackedSprite.SetFrame("slot",plate);
		
		if(_cs_IconSprite != null)
			_cs_IconSprite.SetFrame(plate);
	}
	
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{		
		CYCLE = CYCLE_FASTSPIN;
		// Fast-spin pass count and a fixed speed, whatever isFastSpin is; with _oTof 1000 the
		// downward move takes 0.35 s.
		float speed = 0.00035f;
		
		Sequence mSequence = new Sequence(new SequenceParms());		
		Transform mTransform =  base.gameObject.transform;
		for(int i = 0 ; i < CYCLE ; i ++)
		{
	

			mSequence.Append(HOTween.To(mTransform,_oTof * speed,new TweenParms().Prop("localPosition",_final_position).Ease(EaseType.Linear)));//往下拉
			if(i == CYCLE - 1)
			{
				mSequence.Append(HOTween.To(mTransform,0,new TweenParms().Prop("localPosition",_ready_position).Ease(EaseType.Linear)
					.OnStepComplete(changeFirstEndPlate)));//換圖
			}
			else
			{
				if(specialIcon == true)
				{
					// Filler passes on a special-icon spin show frame 0 through changePlateWild.
					mSequence.Append(HOTween.To(mTransform,0,new TweenParms().Prop("localPosition",_ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWild)));//換圖
				}
				else
				{
					mSequence.Append(HOTween.To(mTransform,0,new TweenParms().Prop("localPosition",_ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));//換圖
				}
			}
			mSequence.Append(HOTween.To(mTransform,_rToo * speed,new TweenParms().Prop("localPosition",_original_position).Ease(EaseType.Linear)));//回來原位
		}

		// The x is read while the sequence is built, so the bounce uses the plate's x when Spin
		// was called. The plate drops 60 in y for 0.1 s and returns to the original in another 0.1
		// s.
		mSequence.Append(HOTween.To(mTransform,0.1f,new TweenParms().Prop("localPosition",new Vector3(mTransform.localPosition.x , _original_position.y - 60,0)).Ease(EaseType.Linear)));
		mSequence.Append(HOTween.To(mTransform,0.1f,new TweenParms().Prop("localPosition",_original_position).Ease(EaseType.Linear)));//回來原位

		mSequence.AppendCallback(spinFinish);
		mSequence.Play();		
	}//Spin

	public override void changeFinalEndPlate(){
		int plate;
		// Wild forces frame 0. Otherwise an unset _final_plate picks a random frame from 2 to
		// symbol_type_num-1, and any other value uses _final_plate. Only the icon sprite is
		// updated here.
		if (iswild) {
			plate=0;
		} else if(_final_plate == -1)
			plate = Random.Range(2,cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
		else
			plate = _final_plate;
		if(_cs_IconSprite != null)
			_cs_IconSprite.SetFrame(plate);
	}
	protected void changePlateWild(){
		if(_cs_IconSprite != null)
			_cs_IconSprite.SetFrame(0);
	}
	#endregion	
}
