/*
 * Picks the filler and final frames for a roulette plate.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_rouletteclassic : cs_slot_plate 
{
	#region private variable
	#endregion
	
	#region public static variable	
	#endregion
	
	#region public variable
	#endregion
	public int nowPlate = -1;
	#region public static function	
	#endregion	
	
	#region private function
	#endregion
	#region public function
	public cs_slot_plate_rouletteclassic() : base()
	{
	}
	
	protected override void changePlate()
	{
		cs_player_self_data mPlayer = cs_player_self_data.getInstance;
		int modeTrunID = (int)mPlayer.table_Info.getBetID();
		int roundIDStart = cs_xml_data.getInstance.getSlotID(modeTrunID);
		int len = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		int index = Random.Range(0,len);
		int plate = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[index] - 1;
		// The symbolList pick above is overwritten: after a final frame of 0, fillers are random
		// in 1 to 11, otherwise they are 0.
		if (nowPlate == 0) {
			plate = Random.Range(1, 12);
		} else {
			plate = 0;
		}
		
		_cs_PackedSprite.SetFrame("slot",plate);
	}

	public override void changeFirstEndPlate(){
		
		if(_final_plate_first == -1)
		{
			changeFinalEndPlate();
		}//尚未得知最後一張的Flag
		else
		{
			// In vip mode 2, a final frame whose number plus one equals 110 is replaced by
			// symbol_type_num; nowPlate records the shown frame for the next changePlate.
			if (_vipMode == 2 && (_final_plate_first + 1) == 110) {
				_final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
			}
			_cs_PackedSprite.SetFrame("slot",_final_plate_first);
			nowPlate = _final_plate_first;
		}//已得知Flag
	}
	#endregion	
}
