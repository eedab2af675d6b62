/*
 * Animates one reel plate of a stacked-symbol machine and adds sword_bg overlay children copied
 * from cs_slot_main's feverObject. The plate number comes from the second underscore-separated
 * part of the GameObject name. Numbers 0–14 form five columns of three rows (column = number / 3,
 * row = number % 3), and numbers above 14 are one extra plate per column (column = number - 15).
 * Spin loops CYCLE passes and swaps the frame at each wrap. The manager's shared stack_icon and
 * stack_line arrays decide which overlay pieces appear.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_kingarthur : cs_slot_plate {

	private const int _SWORD_MAX_COUNT 	  = 3;

	private int _plate_num;

	void Start() {
		_slot_manager = this.gameObject.transform.parent.gameObject;
		_cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
		_original_position = this.gameObject.transform.localPosition;		
		_final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 
		                              this.transform.localPosition.z);		
		_ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 
		                              this.transform.localPosition.z);
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
		_cs_IconSprite = this.gameObject.GetComponent<IconSprite>();
		_final_plate = -1;
		_final_plate_first = -1;
		_vipMode = -1;

		string[] splits = this.gameObject.name.Split('_');
		// A name without an underscore throws here, and a non-numeric part leaves _plate_num at 0.
		int.TryParse(splits[1], out _plate_num);
	}

	public override void Spin(bool isFastSpin, bool specialIcon=false) {
		CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
		float timerate = isFastSpin ? ath : TIMER;

		// Extra plates show the column's stored last_spin_icon, if any, from the very start of the
		// spin.
		if (_plate_num > 14) {
			getRandomIconID(GetPlateColumn());
		}

		Sequence _sequence = new Sequence(new SequenceParms().AutoKill(true));
		
		Transform tempTransform = this.gameObject.transform;
		for (int i=0; i<CYCLE; i++) {
			_sequence.Append(HOTween.To(tempTransform, _oTof*timerate, new TweenParms().Prop("localPosition", _final_position).
			                            Ease(EaseType.Linear) ) );
			
			// Only the first wrap runs the stack logic; later wraps show the first end plate.
			if (i == 0) {
				_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _ready_position).
				                            Ease(EaseType.Linear).OnStepComplete(changeLastPlateForStack)));
			}
			else {
				_sequence.Append(HOTween.To(tempTransform, 0.0f, new TweenParms().Prop("localPosition", _ready_position).
				                          Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			}
			_sequence.Append(HOTween.To(tempTransform, _rToo*timerate, new TweenParms().Prop("localPosition", _original_position).
			                            Ease(EaseType.Linear)));
		}

		_sequence.Append(HOTween.To(tempTransform, 0.1f, new TweenParms().Prop("localPosition", _original_position).
		                            Ease(EaseType.Linear)));
		_sequence.AppendCallback(spinFinish);

		_sequence.Play();
	}
	
	protected virtual void changeLastPlateForStack()
	{
		// Only the first child is removed here, so an overlay from a previous spin goes before new
		// ones are made.
		if (this.gameObject.transform.childCount > 0) {
			Destroy(this.gameObject.transform.GetChild(0).gameObject);

		}

		// Checks the row-2 entry (column * 3 + 2) of stack_icon for this plate's column; for
		// column 3 that is index 11.
		switch (GetPlateColumn()) {
		case 0:
			if(_cs_slot_manager.stack_icon[2] == 1) {
				checkNeedCreateFake(2);
			}
			break;
		case 1:
			if(_cs_slot_manager.stack_icon[5] == 1) {
				checkNeedCreateFake(5);
			}
			break;
		case 2:
			if(_cs_slot_manager.stack_icon[8] == 1){
				checkNeedCreateFake(8);
			}
			break;
		case 3:
			if(_cs_slot_manager.stack_icon[11] == 1) {
				checkNeedCreateFake(11); 
			}
			break;
		case 4:
			if(_cs_slot_manager.stack_icon[14] == 1){
				checkNeedCreateFake(14);
			}
			break;
		}

		changePlateToStockIcon();

	}

	private void checkNeedCreateFake(int idx)
	{
		// Goes on only for extra plates and row-0 grid plates, given an idx of at least 2.
		if (idx < 2 || (_plate_num <= 14 && _plate_num % 3 != 0)) {
			return;
		}

		// If the row-1 entry (idx - 1) is 0, an extra plate gets piece 1 and a row-0 plate gets
		// piece 2. Otherwise an extra plate gets piece 2 when the row-0 entry is 0. Example: plate
		// 3 with stack_icon[4] = 0 creates sword_bg2.
		if (idx-1 < _cs_slot_manager.stack_icon.Length 
		    && _cs_slot_manager.stack_icon[idx-1] == 0) 
		{
			if ( _plate_num>14 ) {
				CreateFakeSwordObj( 1 );
			}
			else if(_plate_num%3 == 0) {
				CreateFakeSwordObj(2);
			}
		}else if (_cs_slot_manager.stack_icon[idx-2] == 0 && _plate_num>14) {
			CreateFakeSwordObj(2);
		}
	}

	protected virtual void changePlateToStockIcon()
	{

		// Row-2 grid plates show the column's stored last_spin_icon once, then clear it; other
		// plates get a random symbol.
		if ( _plate_num <= 14 && _plate_num%3 == 2) {
			int iconIdx = GetPlateColumn();
			getRandomIconID(iconIdx);

			_cs_slot_manager.last_spin_icon[iconIdx] = 0;
		}
		else {
			int icon_index = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
			int newInd = UnityEngine.Random.Range(0, icon_index);
			// symbolList entries are one more than the frame index they show.
			_cs_IconSprite.SetFrame(cs_main.getInstance.getCsGc.getMachineConfig.symbolList[newInd]-1);
		}

		GenerateFakeSwordObj();
	}


	protected virtual void getRandomIconID(int iconIndex) {

		// A non-zero entry is a stored symbol id, shown as frame id - 1. A value of 0 means none
		// is stored, so a random symbol is drawn.
		if (_cs_slot_manager.last_spin_icon[iconIndex] != 0) {
			_cs_IconSprite.SetFrame( _cs_slot_manager.last_spin_icon[iconIndex]-1 );
			return;
		}

		int icon_index = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
		int newInd = UnityEngine.Random.Range(0, icon_index);
		_cs_IconSprite.SetFrame(cs_main.getInstance.getCsGc.getMachineConfig.symbolList[newInd]-1);
	}

	public override void changeFirstEndPlate() {
		// -1 means no first end plate was set, so the final result is shown and extra plates drop
		// their overlays.
		if (_final_plate_first == -1) {
			changeFinalEndPlate();
			
			if ( _plate_num>14 ) {
				for(int i=0;i<this.gameObject.transform.childCount;i++) {
					// Destroy takes effect at the end of the frame, so childCount stays fixed
					// while this loop runs.
					Destroy(this.gameObject.transform.GetChild(i).gameObject);
				}
			}
		}
		else
		{
			if(_vipMode == 2)
			{
				// In VIP mode 2, a first plate whose frame + 1 equals 110 is replaced by
				// symbol_type_num.
				if(_final_plate_first + 1 == 110)
				{
					_final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
				}
			}
			_cs_IconSprite.SetFrame(_final_plate_first);
		}
	}

	public override void changeFinalEndPlate() {
		int index;
		if (_final_plate == -1) {
			index = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
		}
		else {
			index = _final_plate;
			_cs_IconSprite.SetFrame(index);

			if (this.gameObject.transform.childCount > 0) {
				for(int i=0;i<this.gameObject.transform.childCount;i++) {
					Destroy(this.gameObject.transform.GetChild(i).gameObject);
				}
			}

			// stock_icon requests one real overlay piece, chosen from nearby stack_icon entries
			// and cleared once made.
			if (stock_icon) {

				int addindex = 0;
				// Row 0 picks piece 2, 1 or 0 depending on whether the next or the second-next
				// entry is 0. Row 1 picks 0, 2 or 1 from the entries before and after it. Row 2
				// picks 0, 1 or 2 from the entries one and two before it. Example: plate 6 with
				// stack_icon[7] = 1 and stack_icon[8] = 0 gets piece 1.
				switch (_plate_num%3)
				{
				case 0:
					if(_cs_slot_manager.stack_icon[_plate_num+1] == 0) {
						addindex = 2;
					}
					else if(_cs_slot_manager.stack_icon[_plate_num+2] == 0) {
						addindex = 1;
					}
					else
						addindex = 0;
					break;
				case 1:
					if(_cs_slot_manager.stack_icon[_plate_num-1] == 0) {
						addindex = 0;
					}
					else if(_cs_slot_manager.stack_icon[_plate_num+1] == 0) {
						addindex = 2;
					} 
					else
						addindex = 1;
					break;
				case 2:
					if(_cs_slot_manager.stack_icon[_plate_num-1] == 0) {
						addindex = 0;
					}
					else if(_cs_slot_manager.stack_icon[_plate_num-2] == 0) {
						addindex = 1;
					}
					else
						addindex = 2;
					break;
				}
				if ( addindex >=_SWORD_MAX_COUNT) {
					return;
				}

				cs_g_assetbundle_manager gm = cs_main.getInstance.getCsAM;
				GameObject objTemp = (GameObject)Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("sword_bg"+addindex.ToString()).gameObject);									
				objTemp.transform.name = "sword_bg:"+addindex.ToString();
				objTemp.transform.parent = this.transform;
				objTemp.transform.localPosition = new Vector3(0,0,-2);
				objTemp.transform.localScale = new Vector3(1,1,1);
				stock_icon = false;
			}
		}
	}
	
	protected override void spinFinish() {
		_vipMode = -1;
		_final_plate_first = -1;
		this.gameObject.transform.localPosition = _original_position;
		cs_slot_manager csSlotManager = _slot_manager.GetComponent<cs_slot_manager>();
		csSlotManager.SlotStop(-1);

		if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			csSlotManager.ForceShowPrize(this.gameObject);
		}
	}

	private void CreateFakeSwordObj()
	{	
		// Uses the plate's row as the piece index.
		CreateFakeSwordObj(_plate_num % 3);
	}
	private void CreateFakeSwordObj(int objNameIdx)
	{
		if (objNameIdx >= _SWORD_MAX_COUNT) {
			return;
		}

		GameObject parentObj = this.gameObject;
		cs_g_assetbundle_manager gm = cs_main.getInstance.getCsAM;
		GameObject objTemp = (GameObject)Instantiate( cs_slot_main.getInstance.feverObject.transform.Find("sword_bg"+objNameIdx.ToString()).gameObject);									
		objTemp.transform.name = "sword_bg(fake)";
		objTemp.transform.parent = parentObj.transform;
		objTemp.transform.localPosition = new Vector3(0,0,0);
		objTemp.transform.localScale = new Vector3(1,1,1);
	}

	public void GenerateFakeSwordObj()
	{
		if (_plate_num > 14) {
			return;
		}

		int plateColumn = GetPlateColumn();

		// Grid plates only, and the method returns early when the column's row-1 entry is 0 and
		// its row-2 entry is 1.
		switch(plateColumn)
		{
		case 0:
			if(_cs_slot_manager.stack_icon[1] == 0 && _cs_slot_manager.stack_icon[2] == 1) return;
			break;
		case 1:
			if(_cs_slot_manager.stack_icon[4] == 0 && _cs_slot_manager.stack_icon[5] == 1) return;
			break;
		case 2:
			if(_cs_slot_manager.stack_icon[7] == 0 && _cs_slot_manager.stack_icon[8] == 1) return;
			break;
		case 3:
			if(_cs_slot_manager.stack_icon[10] == 0 && _cs_slot_manager.stack_icon[11] == 1) return;
			break;
		case 4:
			if(_cs_slot_manager.stack_icon[13] == 0 && _cs_slot_manager.stack_icon[14] == 1) return;
			break;
		}

		// Range with ints excludes the top, so random is 0–9, and a value above 7 sets stack_line
		// to 1 two times in ten. Only row-2 plates roll; rows 0 and 1 reuse whatever that column's
		// stack_line already holds, so call order matters.
		int random = UnityEngine.Random.Range(0,10);
		if (_cs_slot_manager.stack_icon != null && _plate_num % 3 ==2) {
			if ( random > 7 ) {
				_cs_slot_manager.stack_line[plateColumn] = 1;
			}else {
				_cs_slot_manager.stack_line[plateColumn] = 0;
			}
		}

		if (_cs_slot_manager.stack_line[plateColumn] == 1) {
			CreateFakeSwordObj();
		}
	}

	private int GetPlateColumn()
	{
		int plateColumn = 0;
		// Example: plate 7 is column 2, and plate 17 is also column 2.
		if( _plate_num < 15 )
		{
			plateColumn = _plate_num / 3;
		}
		else
		{
			plateColumn = _plate_num - 15;
		}
		return plateColumn;
	}
}
