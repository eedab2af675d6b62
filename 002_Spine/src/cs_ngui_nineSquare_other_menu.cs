/*
 * Shows the other players seated at a slot table, one info block per seat, and keeps each block in
 * step with table, player and game-state events. The constructor subscribes the panel to three
 * observer subjects, and V_OnNguiBridge routes each notification to the menu_info held for that
 * seat in _info_buf. A bind method must fill _info_buf for a seat before events for that seat
 * arrive; until then isContainsKey logs an error and the event is dropped. Each menu_info wraps
 * the widgets found under "info_{n}" in the prefab and switches its overlays on and off.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using UnityEngine;
public class cs_ngui_nineSquare_other_menu : cs_ngui_base
{
	private GameObject _btn_auto;
	private UILabel _label_bet;
	/// <summary>
	/// Maps seat id to that seat's widgets. Keys are seat ids, while the widget paths use a
	/// separate UI index chosen by the caller of the bind methods.
	/// </summary>
	protected Dictionary<Int32 , menu_info >	_info_buf = new Dictionary<Int32 , menu_info>();
	/// <summary>
	/// Sets the prefab path and registers with the three observer singletons so their notifications
	/// reach V_OnNguiBridge.
	/// </summary>
	public cs_ngui_nineSquare_other_menu():base(false,false){
		_prefabName = "inGameNineSquare/panel_nineSquare_other_menu";
		_pixelPerfect = false;
		//table object
		this.attachObesrvCb( InGameTableObs.Instance );
		//player status object
		this.attachObesrvCb( PlayInfoObs.Instance );
		//game status object
		this.attachObesrvCb( GameStateObs.Instance );
	}

	/// <summary>
	/// Chooses the draw order when the panel is created: for machine IDs 103 and 110 it uses one
	/// step below NINESQUARE_MENU, otherwise BASE.
	/// </summary>
	override protected void V_Create(){
		// Machine_Lamp 게임 NGUI UI 오더변경
		if(103 == cs_main.getInstance.getCsNSc.MachineID || 110 == cs_main.getInstance.getCsNSc.MachineID)
		{
			setOrder( DefNguiOrder.NINESQUARE_MENU - 1 );
		}
		else
		{
			setOrder( DefNguiOrder.BASE );
		}
	}
	/// <summary>
	/// The shape of args depends on the subject. Player-info events carry a net id in args[0],
	/// which is turned into a seat id. Table and game-state events carry the seat id directly. The
	/// casts unbox, so each boxed value must have exactly the expected type (uint, int or double),
	/// or an InvalidCastException is thrown.
	/// </summary>
	override protected void V_OnNguiBridge( Subject suject, int notify_kind, ArrayList args ){
		//player info
		if( suject.getSubjectKind() == SubjectKind.PLAYER_INFO ){
			switch(notify_kind){
			//player level
			case PlayInfoNoty.SET_BET_NUM: {
					// args[1] is the new level and args[2] the XP gain. A non-zero gain also
					// spawns a floating label.
					uint user_net_id = (uint)args[0];
					// Events about the local player are ignored by this panel.
					if( user_net_id != cs_player_self_data.getInstance.net_id ){
						// getSeatIdFromNetId gives -1 when the net id has no seat, and that case
						// is skipped before the dictionary lookup.
						int seat_id = cs_main.getInstance.getCsNSc.getSeatIdFromNetId( user_net_id );
						if( seat_id != -1&&isContainsKey(seat_id) )
							_info_buf[seat_id].setLevel( (uint)args[1], (int)args[2] );
					}
					break;
				}
			//player gold
			case PlayInfoNoty.CHANGE_GOLD:{
					// args[1] holds the new gold amount as a boxed double.
					uint user_net_id = (uint)args[0];
					if( user_net_id != cs_player_self_data.getInstance.net_id ){
						int seat_id = cs_main.getInstance.getCsNSc.getSeatIdFromNetId( user_net_id );
						if( seat_id != -1&&isContainsKey(seat_id)  )
							_info_buf[seat_id].setGold( (double)args[1] );
					}
					break;
				}
			}
		}
		//table object
		else if( suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE ){
			switch(notify_kind){
			case InGameTableNoty.INIT_PLAYER_INFO:{
					// args[0] is the joining player's net id and args[1] the seat. If no player
					// data is found, the seat stays blank.
					uint user_net_id	= (uint)args[0];
					int  seat_id		= (int)args[1];    
					cs_player_data self_data = cs_main.getInstance.getCsNSc.getSlotsPlayerData( user_net_id );

					if( self_data != null&&isContainsKey(seat_id) ){
				   		_info_buf[seat_id].setGold( self_data.full_show_info.money );
				   		// An XP gain of 0 sets the level without spawning a "+ XP" popup.
				   		_info_buf[seat_id].setLevel( self_data.full_show_info.main_level, 0 );
						_info_buf[seat_id].showFace( self_data.full_show_info );
					}
					break;
				}
			case InGameTableNoty.REMOVE_PLAYER: {
					// init only blanks the widgets. It does not remove the key, so the seat stays
					// bound for the next player.
					int seat_id	= (int)args[0];
					if( isContainsKey(seat_id) )
						_info_buf[seat_id].init();
					break;
				}
			}
		}
		//game status object
		else if( suject.getSubjectKind() == SubjectKind.GAME_STATE ){
			switch(notify_kind){
			// Spin start events need no change on the other players' blocks.
			case GameStateNoty.FIRST_SPIN:
				break;
			case GameStateNoty.CONTINUE_SPIN:
				break;
			case GameStateNoty.SPIN_STOP: {
					// Clears every state overlay once that seat's spin ends.
					int seat_id	= (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id) )
						_info_buf[seat_id].HideAll();
					break;
				}
			case GameStateNoty.ADD_GOLD: {
					int seat_id	= (int)args[0];
					// The local-seat test comes before isContainsKey, so the local seat never
					// produces the missing-key error log.
					if( seat_id != cs_player_self_data.getInstance.SeatID ){
						double get_gold = (double)args[1];
						if(isContainsKey(seat_id))
						{
							// Spawns a floating "+ amount" label and drops the free-spin marker.
							// For example, 250 shows "+ 250".
							_info_buf[seat_id].showAddGold(get_gold);
							_info_buf[seat_id].showFreeSpin(false);
						}
					}
					break;
				}
			case GameStateNoty.START_FREE: {
					int seat_id	= (int)args[0];
					// Like most cases below, it hides every overlay first so that only the new
					// state's marker is shown.
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id) ){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showFreeSpin(true);
					}
					break;
				}
			case GameStateNoty.START_BONUS_GAME: {
					int seat_id	= (int)args[0];
					// Unlike the other cases, this one does not call HideAll, so the bonus overlay
					// appears on top of any marker already shown.
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id) ){
						_info_buf[seat_id].showBonusGame(true);
					}
					break;
				}
			case GameStateNoty.START_FULL: {
					int seat_id	= (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id) ){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showFull(true);
					}
					break;
				}
			case GameStateNoty.START_RESULT:{
					int seat_id = (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id)){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showBigWin(true);
					}
				}
				break;
			case GameStateNoty.JACKPOT_SHOW:{
					int seat_id = (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id)){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showJackpot(true);
					}
				}
				break;
			case GameStateNoty.MEGAWIN_SHOW:{
					int seat_id = (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id)){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showMwgaWin(true);
					}
				}
				break;
			case GameStateNoty.START_GRAND:{
					int seat_id = (int)args[0];
					// The grand, minor, major and mini overlays exist only for seats bound through
					// bindFromSeatIDCustomMachineJp. For other seats these calls only hide.
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id)){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showGrandWin(true);
					}
				}
				break;
			case GameStateNoty.START_MINOR:{
					int seat_id = (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id)){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showMinorWin(true);
					}
				}
				break;
			case GameStateNoty.START_MAJOR:{
					int seat_id = (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id)){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showMajorWin(true);
					}
				}
				break;
			case GameStateNoty.START_MINI:{
					int seat_id = (int)args[0];
					if( seat_id != cs_player_self_data.getInstance.SeatID&&isContainsKey(seat_id)){
						_info_buf[seat_id].HideAll();
						_info_buf[seat_id].showMiniWin(true);
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Showing or hiding the panel switches its whole root object on or off.
	/// </summary>
	override protected void V_postVisible(bool isVisible){
		_panelGameObj.SetActive(isVisible);
	}

	override protected void V_Destroy(){
	
	}

	/***
	 * setter
	 */
	virtual public void setFeverIconObj(int seat_id, UnityEngine.GameObject obj, int bellCount, int starCount)
	{
		_info_buf[seat_id].setFeverIcon(obj);
		_info_buf[seat_id].setFeverCount(bellCount, starCount);
	}

	public void setFeverCount(int seat_id, int bellCount, int starCount)
	{
		_info_buf[seat_id].setFeverCount(bellCount, starCount);
	}

	/// <summary>
	/// Only the x position is overridden, and only for machine 118. Other machines keep the
	/// prefab's position for "info_{index}".
	/// </summary>
	public void SetPos(int index)
	{
		GameObject uiRoot = bindGameObject(string.Format("info_{0}", index));
		Vector3 pos = uiRoot.transform.localPosition;
		int nMachineID = cs_main.getInstance.getCsNSc.MachineID;
		switch(nMachineID)
		{
		case 118:	// Riches of Ra
			pos.x = 435f;
			break;
		}
		uiRoot.transform.localPosition = pos;
	}

	/// <summary>
	/// Binds a seat to the widgets under "info_{ui_index}" using the standard layout. The fever
	/// overlays come from the "feverLabel/{slotID}" subtree for the current bet. The last six
	/// constructor arguments are null, so the round label, wager and the four jackpot-tier overlays
	/// are unused. Dictionary.Add throws if the seat is already bound, so each seat can be bound
	/// only once for the life of the panel.
	/// </summary>
	virtual public void bindFromSeatID( Int32 seat_id , int ui_index )
	{
		// The table's bet id picks the slot id, which selects which feverLabel child holds this
		// seat's overlays.
		int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betId);

		_info_buf.Add(seat_id,
		              new menu_info( bindGameObject(string.Format("info_{0}/button_face", ui_index)),
		                            bindLabel(string.Format("info_{0}/label_level_num", ui_index)),
		                            bindLabel(string.Format("info_{0}/label_gold_num", ui_index)),
		                            bindGameObject(string.Format("info_{0}/bell", ui_index)),
		                            bindGameObject(string.Format("info_{0}/star", ui_index)),
		                            bindLabel(string.Format("info_{0}/label_bell_num", ui_index)),
		                            bindLabel(string.Format("info_{0}/label_star_num", ui_index)),
		                            bindGameObject(string.Format("info_{0}/anim_root", ui_index)),
		                            bindGameObject(string.Format("info_{0}/feverLabel/{1}/bonus_obj", ui_index, slotID)),
		                            bindGameObject(string.Format("info_{0}/feverLabel/{1}/freespin_obj", ui_index, slotID)),
		                            bindGameObject(string.Format("info_{0}/feverLabel/{1}/full_obj", ui_index, slotID)),
		                            bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),
		                            bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),
		                            bindGameObject(string.Format("info_{0}/megawin_obj", ui_index)),
		                            bindGameObject(string.Format("info_{0}/mask_obj", ui_index)),
		                            null,
		                            null,
		                            null,
		                            null,
		                            null,
		                            null
		                            )
		              );
	}

	/// <summary>
	/// Variant binding for machines with tiered jackpots. It clones template objects already in the
	/// scene into this seat's slots. For example, ui_index 2 fills "info_2/grand_obj" with a copy
	/// of ".../other_object/grand_obj". The has* flags decide which fever overlays get cloned
	/// content; the overlay objects themselves are bound either way.
	/// </summary>
	public void bindFromSeatIDCustomMachineJp( Int32 seat_id , int ui_index, bool hasBonus, bool hasFreespin, bool hasFull )
	{
		int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betId);

		// The templates are looked up by absolute scene path. GameObject.Find returns only active
		// objects, so each template must exist and be active when binding runs; a missing template
		// simply gives no clone.
		string objectPath = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_object/";
		// The order grand, minor, major, mini must match the last four menu_info constructor
		// parameters, where objBind is passed by index.
		string[] objectName = new string[]{"grand_obj", "minor_obj", "major_obj", "mini_obj"};
		GameObject[] objBind = new GameObject[4];
		GameObject[] objOri = new GameObject[4];

		for(int i = 0; i < objBind.Length; ++i)
		{
			objBind[i] = bindGameObject(string.Format("info_{0}/" + objectName[i], ui_index));

			// For slot ids 103 and 110 each tier slot is moved to a fixed local position before it
			// receives its clone.
			if(slotID == 103 || slotID == 110)
			{
				GameObject refObj = objBind[i];
				
				if(refObj != null)
					refObj.transform.localPosition = new Vector3(241f, 55f, 0f);
			}
					
			objOri [i] = GameObject.Find (objectPath + objectName [i]);
			
			CopyObject(objOri[i], objBind[i].transform);
		}

		// These are bound whatever the flags are. Only the cloned content depends on hasBonus,
		// hasFreespin and hasFull.
		GameObject bonusObject = bindGameObject(string.Format("info_{0}/feverLabel/{1}/bonus_obj", ui_index, slotID));
		GameObject freespinObject = bindGameObject(string.Format("info_{0}/feverLabel/{1}/freespin_obj", ui_index, slotID));
		GameObject fullObject = bindGameObject(string.Format("info_{0}/feverLabel/{1}/full_obj", ui_index, slotID));

		if(hasBonus == true)
		{
			objectPath = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_object/";
			GameObject objOriBonus = GameObject.Find (objectPath + "bonus_obj");
			CopyObject(objOriBonus, bonusObject.transform);
		}

		if(hasFreespin == true)
		{
			objectPath = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_object/";
			GameObject objOriFreespin = GameObject.Find (objectPath + "freespin_obj");
			CopyObject(objOriFreespin, freespinObject.transform);
		}
		
		if(hasFull == true)
		{
			objectPath = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_object/";
			GameObject objOriFull = GameObject.Find (objectPath + "full_obj");
			CopyObject(objOriFull, fullObject.transform);
		}

		UILabel labelGold = bindLabel(string.Format("info_{0}/label_gold_num", ui_index));
		// For slot ids 103 and 110 the gold label gets an outline effect.
		if(slotID == 103 || slotID == 110)
		{
			labelGold.effectStyle = UILabel.Effect.Outline;
		}


		// The prebuilt objects are passed in rather than bound again, so menu_info toggles the
		// same objects that now hold the clones.
		_info_buf.Add(seat_id,
		              new menu_info( bindGameObject(string.Format("info_{0}/button_face", ui_index)),
		              bindLabel(string.Format("info_{0}/label_level_num", ui_index)),
		              labelGold,
		              bindGameObject(string.Format("info_{0}/bell", ui_index)),
		              bindGameObject(string.Format("info_{0}/star", ui_index)),
		              bindLabel(string.Format("info_{0}/label_bell_num", ui_index)),
		              bindLabel(string.Format("info_{0}/label_star_num", ui_index)),
		              bindGameObject(string.Format("info_{0}/anim_root", ui_index)),
		              bonusObject,
		              freespinObject,
		              fullObject,
		              bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),
		              bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),
		              bindGameObject(string.Format("info_{0}/megawin_obj", ui_index)),
		              bindGameObject(string.Format("info_{0}/mask_obj", ui_index)),
		              null,
		              null,
		              objBind[0],
		              objBind[1],
		              objBind[2],
		              objBind[3]
		                  )
		              );
	}

	/// <summary>
	/// Clones the template under the parent, then resets local scale to one and local position to
	/// zero so the copy sits at the parent's origin. The clone is activated on creation; a null
	/// template is skipped.
	/// </summary>
	private void CopyObject(GameObject oriObj, Transform parent)
	{
		if(oriObj == null)
			return;

		GameObject obj = GameObject.Instantiate(oriObj) as GameObject;
		obj.transform.parent = parent;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.SetActive (true);
	}
	
	/// <summary>
	/// Guard used by every event handler. It logs the unknown seat id as an error, and a false
	/// result makes the caller drop the event.
	/// </summary>
	protected bool isContainsKey(Int32 seat_id)
	{
		if(_info_buf.ContainsKey(seat_id))
		{
			return true;
		}
		else
		{
			Debug.LogError("_info_buf overflow : " + seat_id);
		}
		return false;
	}

	/// <summary>
	/// Full mode moves the panel root 1000 units down, and otherwise returns it to the origin.
	/// Nothing is deactivated, so the widgets keep their current states.
	/// </summary>
	public void changeMode(bool isFull)
	{
		if(isFull)
		{
			this._panelGameObj.transform.localPosition = new Vector3(0f, -1000f, 0f);
		}
		else
		{
			this._panelGameObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}
	///////////////////////////////////////////
	protected class menu_info{

		public menu_info( GameObject btn_face,
		                 UILabel label_level, 
		                 UILabel label_gold,
		                 GameObject icon_bell,
		                 GameObject icon_star,
		                 UILabel label_bell,
		                 UILabel label_star,
		                 GameObject anim_obj,
		                 GameObject bonus_obj,
		                  GameObject freespin_obj,
		                  GameObject full_obj,
		                 GameObject bigwin_obj,
		                 GameObject jackpot_obj,
		                 GameObject megawin_obj,
		                 GameObject mask_obj,
		                 UILabel label_round,
		                 GameObject wager_obj,
		                 GameObject grand_obj,
		                 GameObject minor_obj,
		                 GameObject major_obj,
		                 GameObject mini_obj)
		{
			_btn_face = btn_face;

			// The face control is built on the face button. The constructor ends with init, so a
			// new entry starts out as an empty seat.
			_face = new ObjectFaceControl(_btn_face, ObjectFaceControl.GotoType.GoToProfile);
			_face.Create();

			_label_level = label_level;
			_label_gold = label_gold;
			_icon_bell = icon_bell;
			_icon_star = icon_star;
			_label_bell = label_bell;
			_label_star = label_star;
			_anim_obj = anim_obj;
			_bonus_obj = bonus_obj;
			_freespin_obj = freespin_obj;
			_full_obj = full_obj;
			_bigwin_obj = bigwin_obj;
			_jackpot_obj = jackpot_obj;
			_megawin_obj = megawin_obj;
			_label_round = label_round;
			_wager_obj = wager_obj;
			_mask_obj = mask_obj;
			_grand_obj = grand_obj;
			_minor_obj = minor_obj;
			_major_obj = major_obj;
			_mini_obj = mini_obj;
			init();
		}

		/// <summary>
		/// Returns the block to the empty-seat state: zeroed labels, face hidden and every overlay
		/// off.
		/// </summary>
		public void init()
		{
			_label_level.text = "0";
			_label_gold.text = "0";
			_btn_face.SetActive( false );
			_face.Hide( false, null );
			if( null != _bonus_obj )
				_bonus_obj.SetActive( false );
			if( null != _freespin_obj )
				_freespin_obj.SetActive( false );
			if( null != _full_obj )
				_full_obj.SetActive( false );
			_bigwin_obj.SetActive( false );
			_jackpot_obj.SetActive( false );
			_megawin_obj.SetActive( false );
			if( null != _wager_obj )
				_wager_obj.SetActive( false );

			// For these machine IDs the bell and star count labels are switched off. No method of
			// this class switches them back on.
			if( cs_main.getInstance.getCsNSc.MachineID == 85 || cs_main.getInstance.getCsNSc.MachineID == 87 ||
			   cs_main.getInstance.getCsNSc.MachineID == 95 || cs_main.getInstance.getCsNSc.MachineID == 103||
			   cs_main.getInstance.getCsNSc.MachineID == 110 || cs_main.getInstance.getCsNSc.MachineID == 113)
			{
				_label_bell.enabled = false;
				_label_star.enabled = false;
			}

			if( _grand_obj != null )
				_grand_obj.SetActive(false);

			if(_minor_obj != null)
				_minor_obj.SetActive(false);

			if(_major_obj != null)
				_major_obj.SetActive(false);

			if(_mini_obj != null)
				_mini_obj.SetActive(false);
		}

		public void setGold( double num ){
			// The amount is formatted by GMethod.conversionCash with 0 as its second argument.
			_label_gold.text = GMethod.conversionCash(num, 0);
		}
		/// <summary>
		/// The level is shown as a plain number. A non-zero add_num, such as 15, spawns a "+ 15 XP"
		/// jump label.
		/// </summary>
		public void setLevel( uint num, int add_num ){
			_label_level.text = string.Empty + num;

			if( add_num != 0 ){
				string path = "_prefab/jump_label";
				GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
				if(prefab == null)
					Debug.LogError(string.Format("missing prefab: {0}", path));
				GameObject obj	= GameObject.Instantiate(prefab) as GameObject;
				// Re-parenting keeps the world position, so the prefab's local scale, position and
				// rotation are copied afterwards to place the label relative to _anim_obj.
				obj.transform.parent	= _anim_obj.transform;
				obj.transform.localScale		= prefab.transform.localScale;
				obj.transform.localPosition	= prefab.transform.localPosition;
				obj.transform.localRotation	= prefab.transform.localRotation;

				UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
				label.text = "+ " + add_num + " XP";
			}
		}

		public void showAddGold( double num ){
			// A zero amount spawns nothing. Otherwise the same jump-label prefab is used, tinted
			// yellow and without the XP suffix.
			if( num != 0 ){
				string path = "_prefab/jump_label";
				GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
				if(prefab == null)
					Debug.LogError(string.Format("missing prefab: {0}", path));
				GameObject obj  = GameObject.Instantiate(prefab) as GameObject;
				obj.transform.parent   = _anim_obj.transform;
				obj.transform.localScale       = prefab.transform.localScale;
				obj.transform.localPosition = prefab.transform.localPosition;
				obj.transform.localRotation = prefab.transform.localRotation;
			
                UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
                label.color = Color.yellow;
                label.text = "+ " + num;
			}
		}
		public void setFeverCount( int bellCount, int starCount ) {
			// Both labels are checked for null, so a missing label just keeps its text unset.
			if (null != _label_bell )
				_label_bell.text = bellCount.ToString();
			if (null != _label_star )
				_label_star.text = starCount.ToString();
		}
		/// <summary>
		/// plate_obj must contain "RotationBase/UnitGroup/UnitPlate1", which is the source of the
		/// icon graphics. Each call adds new components or clones under the bell and star objects,
		/// so it is meant to run once per seat.
		/// </summary>
		public void setFeverIcon( GameObject plate_obj )
		{
			switch(cs_main.getInstance.getCsNSc.MachineID)
			{
			case 85:
			case 87:
			case 110:	
			case 113:	
			case 95:
			case 103:
				// NX_Mermaid_Grand , Lamp , Shangrila, washington_slot
				// fever icon 출력하지 않음.
				break;

			case 118:	// Riches of Ra
			{
				// For machine 118 the icons become SpriteRenderers added to the bell and star
				// objects. They take entries 3 and 2 of the board's iconList and are scaled to
				// 0.2.
				string bonusBoardPath = "RotationBase/UnitGroup/UnitPlate1";
				IconSprite boardIconSprite = plate_obj.transform.Find(bonusBoardPath).GetComponent<IconSprite>();

				float frame_scale = 0.2f;

				// bell icon
				SpriteRenderer bellIconSpriteRenderer = _icon_bell.AddComponent<SpriteRenderer>();
				bellIconSpriteRenderer.sprite = boardIconSprite.iconList[3];
				bellIconSpriteRenderer.transform.localScale = new Vector3(frame_scale, frame_scale, frame_scale);
				
				// star icon
				SpriteRenderer starIconSpriteRenderer = _icon_star.AddComponent<SpriteRenderer>();
				starIconSpriteRenderer.sprite = boardIconSprite.iconList[2];
				starIconSpriteRenderer.transform.localScale = new Vector3(frame_scale, frame_scale, frame_scale);	
			}
			break;

			default:
			{
				string bonusBoardPath = "RotationBase/UnitGroup/UnitPlate1";
				GameObject bonusBoard = plate_obj.transform.Find(bonusBoardPath).gameObject;
				
				// bell icon
				GameObject bonusBoardClone_1 = GameObject.Instantiate(bonusBoard) as GameObject;
				bonusBoardClone_1.transform.parent = _icon_bell.transform;
				bonusBoardClone_1.transform.localScale = new Vector3(0.185f, 0.2f, 0.2f);
				bonusBoardClone_1.transform.localPosition = new Vector3(0f, 0f, 0f);
				PackedSprite sprite = bonusBoardClone_1.GetComponent<PackedSprite>();
				sprite.SetFrame("other_fever_icon", 1);
				bonusBoardClone_1.layer = 30;
				
				// star icon
				GameObject bonusBoardClone_2 = GameObject.Instantiate(bonusBoard) as GameObject;
				bonusBoardClone_2.transform.parent = _icon_star.transform;
				bonusBoardClone_2.transform.localScale = new Vector3(0.185f, 0.2f, 0.2f);
				bonusBoardClone_2.transform.localPosition = new Vector3(0f, 0f, 0f);
				sprite = bonusBoardClone_2.GetComponent<PackedSprite>();
				sprite.SetFrame("other_fever_icon", 0);
				bonusBoardClone_2.layer = 30;
			}
			break;
			}
		}
		/// <summary>
		/// Shows the face control with the player's data and activates the face button that init
		/// hid.
		/// </summary>
		public void showFace( cs_player_full_show_info fullInfo ){
			_face.Show(null);
			_face.SetData(fullInfo);
			_btn_face.SetActive( true );
		}

		//////////////////////////////////////////////
		public void showFreeSpin( bool show ){
			if(null == _freespin_obj)
				return;
			
			_freespin_obj.SetActive( show );
			// Free spin time appearance processing
			if(cs_main.getInstance.getCsNSc.MachineID==85|| cs_main.getInstance.getCsNSc.MachineID == 95||
			   cs_main.getInstance.getCsNSc.MachineID == 103 || cs_main.getInstance.getCsNSc.MachineID == 110 ||
			   cs_main.getInstance.getCsNSc.MachineID == 118)
			{
				return;
			}

			if(show == true)
			{
				UISprite sprite = _freespin_obj.GetComponent<UISprite>();
				sprite.color = Color.white;
				HOTween.To(sprite,2f,new TweenParms().Prop ("color", new Color(1f,1f,1f,0f)).Ease(EaseType.EaseInCirc));
			}
		}

		/// <summary>
		/// Uses the same machine list and fade as showFreeSpin, applied to the bonus overlay.
		/// </summary>
		public void showBonusGame( bool show ){
			if(null == _bonus_obj)
				return;
			
			_bonus_obj.SetActive( show );
			// Bonus game appearance processing
			if(cs_main.getInstance.getCsNSc.MachineID == 85 || cs_main.getInstance.getCsNSc.MachineID == 95||
			   cs_main.getInstance.getCsNSc.MachineID == 103 || cs_main.getInstance.getCsNSc.MachineID == 110 ||
			   cs_main.getInstance.getCsNSc.MachineID == 118)
			{
				return;
			}
			
			if(show == true)
			{
				UISprite sprite = _bonus_obj.GetComponent<UISprite>();
				sprite.color = Color.white;
				HOTween.To(sprite,2f,new TweenParms().Prop ("color", new Color(1f,1f,1f,0f)).Ease(EaseType.EaseInCirc));
			}
		}

		public void showFull( bool show){
			if(null == _full_obj)
				return;

			_full_obj.SetActive( show );
		}
		/// <summary>
		/// These three overlays have no null check. Both bind methods supply them through
		/// bindGameObject.
		/// </summary>
		public void showBigWin( bool show ){
			_bigwin_obj.SetActive( show );
		}
		public void showJackpot( bool show ){
			_jackpot_obj.SetActive( show );
		}
		public void showMwgaWin( bool show ){
			_megawin_obj.SetActive( show );
		}

		public void showGrandWin( bool show ){
			if(_grand_obj != null)
				_grand_obj.SetActive(show);
		}

		public void showMinorWin( bool show ){
			if(_minor_obj != null)
				_minor_obj.SetActive(show);
		}

		public void showMajorWin( bool show ){
			if(_major_obj != null)
				_major_obj.SetActive(show);
		}

		public void showMiniWin( bool show ){
			if(_mini_obj != null)
				_mini_obj.SetActive(show);
		}

		public void showWager(bool show)
		{
			if(_wager_obj != null)
			   _wager_obj.SetActive(show);
		}

		/// <summary>
		/// Turns every overlay off. Passing false to showFreeSpin and showBonusGame does not start
		/// their fade tweens.
		/// </summary>
		public void HideAll()
		{
			showFreeSpin(false);
			showBonusGame(false);
			showFull(false);
			showBigWin(false);
			showJackpot(false);
			showMwgaWin(false);
			showGrandWin(false);
			showMinorWin(false);
			showMajorWin(false);
			showMiniWin(false);
			showWager(false);
		}

		/// <summary>
		/// A value of -1 clears the label, and any other value is shown with an "R" prefix; for
		/// example 3 shows "R3".
		/// </summary>
		public void showRound(int round)
		{
			if(round == -1)
			{
				_label_round.text = string.Empty;
			}
			else
			{
				_label_round.text = "R" + round.ToString();
			}
		}

		public GameObject _btn_face;
		private ObjectFaceControl _face;
		public UILabel _label_level;
		public UILabel _label_gold;
		public GameObject _icon_bell;
		public GameObject _icon_star;
		public UILabel _label_bell;
		public UILabel _label_star;
		public GameObject _anim_obj;

		private GameObject _bonus_obj;
		private GameObject _freespin_obj;
		private GameObject _full_obj;
		private GameObject _bigwin_obj;
		private GameObject _jackpot_obj;
		private GameObject _megawin_obj;
		private UILabel _label_round;
		private GameObject _wager_obj;
		private GameObject _mask_obj;

		private GameObject _grand_obj;
		private GameObject _minor_obj;
		private GameObject _major_obj;
		private GameObject _mini_obj;
	};
}
