/*
 * Runs the three-slot bet lobby for Fishhunter2. V_Create wraps each slot's objects in a
 * BetbuttonOption, and the panel stays hidden until the lobby-table subject sends kind 1033.
 * UpdateInfo then turns the lobby settings and bullet-bet XML data into per-slot bet ranges and
 * level limits, kept in parallel arrays. A click on an open slot goes through TryJoinGameArea,
 * which checks those stored limits and the player's money before asking cs_main to join. Back and
 * rule notifications tear the panel down and register it for creation again.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_select_table_fh2 : cs_ngui_base
{
	BetbuttonOption[] _betButton = new BetbuttonOption[3];
	/// <summary>
	/// These arrays run parallel to _betButton. Index i holds the first and last bet of slot i's
	/// group and the lowest level and VIP level in that group; UpdateInfo fills them and
	/// TryJoinGameArea reads them.
	/// </summary>
	int[] _betLowerLimit = new int[3];
	int[] _betUpperLinit = new int[3];
	int[] _lvLowerLimit = new int[3];
    int[] _vlvLowerLimit = new int[3];
	
	public cs_ngui_select_table_fh2():base(false, false)
	{
		_prefabName = "panel_fh2_lobby";
		_pixelPerfect = false;

		// Registered before creation so the creation subject can build this panel; TempDestroy
		// registers it again after teardown.
		attachObesrvCb(SelectTableCreationObs.Instance);
	}
	
	protected override void V_Create()
	{
		for (int i=0; i<_betButton.Length; ++i){
			// Slot i binds to lobby_opt1..lobby_opt3, so slot index 0 is bet ID 1.
			_betButton[i] = new BetbuttonOption( bindGameObject("bet_options/lobby_opt"+(i+1)) );
		}
		
		attachObesrvCb(LobbyTableObs.Instance);
		setOrder(DefNguiOrder.BASE);

		// Stays hidden until notify kind 1033 fills and shows it.
		_panelGameObj.SetActive(false);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick){

			// A slot reacts only when its lobby setting state is 1. Clicks on closed slots or
			// elsewhere are still consumed by returning true.
			if (e.fromGameObj.Equals(_betButton[0].main) && FH2Data.lobbySetting[0].GetState() == 1)
			{ TryJoinGameArea(1, true); }
			else if (e.fromGameObj.Equals(_betButton[1].main) && FH2Data.lobbySetting[1].GetState() == 1)
			{ TryJoinGameArea(2, true); }
			else if (e.fromGameObj.Equals(_betButton[2].main) && FH2Data.lobbySetting[2].GetState() == 1)
			{ TryJoinGameArea(3, true); }
			
			return true;
		}
		return false;
	}
	
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE){
			switch (notify_kind) {
				
			case 1033:
				
				_panelGameObj.SetActive(true);
				UpdateInfo();
				break;
				
			case cs_ngui_obs_subject.TABLE_BACK_LOBBY:
			case cs_ngui_obs_subject.POP_TABLE_RULE_BACK:
			case cs_ngui_obs_subject.POP_TABLE_RULE_MENU:
				TempDestroy();
				break;
			}
		}
	}
	
	protected override void V_Destroy() { }
	
	


	void UpdateInfo()
	{
		List<FH2XmlDataBulletBet> betData = cs_xml_data.getInstance.GetFH2BulletBetData();

		for (int i=0; i<FH2Data.lobbySetting.Length; ++i){
			if (FH2Data.lobbySetting[i].GetState() == 1){
				int[] groupID = FH2Data.lobbySetting[i].GetBetGroup();
				int[] bets = new int[groupID.Length];
				
				// Both start high so the loop keeps the smallest level and VIP level in the group.
				int lvLowerLimit = 999; // player's level
				int vlvLowerLimit = 999; // player's vip level
				
				// Each group entry is an index into betData. The group needs at least one entry,
				// or bets[0] below throws.
				for (int j=0; j<groupID.Length; ++j){
					bets[j] = betData[ groupID[j] ].GetBet();
					
					if (betData[ groupID[j] ].GetLv() < lvLowerLimit){
						lvLowerLimit = betData[ groupID[j] ].GetLv();
					}
					
					if (betData[ groupID[j] ].GetVipLv() < vlvLowerLimit){
						vlvLowerLimit = betData[ groupID[j] ].GetVipLv();
					}
				}
				
				// The range uses the first and last group entries in their given order. For
				// example, bets {100, 500, 1000} show as 100~1000 after conversionCash formatting.
				_betLowerLimit[i] = bets[0];
				_betUpperLinit[i] = bets[ bets.Length - 1 ];
				
				_lvLowerLimit[i] = lvLowerLimit;
				_vlvLowerLimit[i] = vlvLowerLimit;
				
				cs_player_self_data pInfo = cs_player_self_data.getInstance;
				// Locks only when both values are below their minimums. Level 5 against minimum 10
				// with VIP 0 against minimum 2 locks; VIP 3 leaves the slot open. Nothing here
				// clears the lock.
				if ( (uint)(ulong)pInfo.full_show_info.main_level < _lvLowerLimit[i] && pInfo.vip_level < _vlvLowerLimit[i] ){
					_betButton[i].SetLockState(true);
				}
								

				_betButton[i].label.text = GMethod.conversionCash(_betLowerLimit[i], 0) + "~" + GMethod.conversionCash(_betUpperLinit[i], 0);
			}
			else {
				// A slot whose state is not 1 shows the not-open cover, and its limits stay at the
				// array default of 0.
				_betButton[i].SetClose(true);
			}
		}
		
		
		// Each key maps to a slot as key minus one. The loop stops at the first key outside 1..3,
		// so any later keys are skipped.
		foreach (int idKey in FH2Data.BonusIcon.Keys)
		{
			int btnIdx = idKey - 1;
			if ( btnIdx<0 || btnIdx>=_betButton.Length ){ break; }
			
			_betButton[ btnIdx ].SetBonusIconState( FH2Data.BonusIcon[idKey] );
		}
	}




	void TryJoinGameArea(int BetID, bool checkMoney)
	{

		if (BetID<1 || BetID > 3){
			Debug.LogError("[Fishhunter2] TryJoinGameArea error. BetID = " + BetID);
			return;
		}
		
		
		// Uses the same test as the lock icon in UpdateInfo; a locked slot shows a tip instead of
		// joining.
		if((uint)(ulong)cs_player_self_data.getInstance.full_show_info.main_level < _lvLowerLimit[BetID - 1]
            && cs_player_self_data.getInstance.vip_level < _vlvLowerLimit[BetID - 1])
        {
			System.Collections.ArrayList args = new System.Collections.ArrayList();
			args.Add( 1 ); // => Kind的preference為ItemKind.NORMAL
			args.Add( 41 ); // => 道具圖示ngui_icon_item_lock FishHunter2
			args.Add( false ); // => 是否銷毀
			cs_main.getInstance.getCsMM.addMessage(cs_message_manager.TIP, args, MsgUniqueType.TOURNAMENT);
			
			return;
		}
		
		
		if (checkMoney == true)
		{
			List<FH2XmlDataBulletBet> betData = cs_xml_data.getInstance.GetFH2BulletBetData();
			
			// The chosen group's IDs and their bet values are stored in FH2Data before the money
			// check, so they are set even when the join is refused.
			FH2Data.betIDGroup = FH2Data.lobbySetting[BetID-1].GetBetGroup();
			
			int[] tempID = FH2Data.lobbySetting[BetID-1].GetBetGroup();
			FH2Data.betHallGroup = new int[tempID.Length];
			for (int i=0; i<FH2Data.betHallGroup.Length; ++i){
				FH2Data.betHallGroup[i] = betData[tempID[i]].GetBet();
			}

            double playerMoney = cs_player_self_data.getInstance.full_show_info.money;
            // Only the slot's lowest bet is compared. With a lower limit of 100 and 80 money, the
            // discount purchase trigger fires and no join happens.
            bool bCheckMoney = playerMoney < _betLowerLimit[BetID - 1]; ;

            if (bCheckMoney){

				DiscountPurchaseDatas.Trigger( DiscountPurchaseDatas.TriggerType.Trigger_8 );
				return;
			}
		}


		cs_main.getInstance.tryJoinGameArea(23, BetID, 0);		
	}
	
	
	
	void TempDestroy()
	{
		// Registers with the creation subject after destroy so the lobby can be built again.
		destroy();
		attachObesrvCb(SelectTableCreationObs.Instance);
	}

	/// <summary>
	/// Wraps one slot's objects. Only the spBoss child is registered as a bonus icon, under key 1.
	/// </summary>
	class BetbuttonOption
	{
		public GameObject main;
		public UILabel label;
		GameObject _lockIcon;
		GameObject _notOpen;
		
		Dictionary<int, GameObject> _bonusIcons = new Dictionary<int, GameObject>();
		
		public BetbuttonOption(GameObject mainObj)
		{
			main = mainObj;
			
			label = GMethod.bindGameObject(mainObj, "betLabel").GetComponent<UILabel>();
			_lockIcon = GMethod.bindGameObject(mainObj, "lock");
			_notOpen = GMethod.bindGameObject(mainObj, "notopen");
			
			GameObject bosses = GMethod.bindGameObject(mainObj, "bonusIcon");
			Transform boss = bosses.transform.Find("spBoss");
			if (boss != null){ _bonusIcons.Add(1, boss.gameObject); }
		}
		
		
		public void SetLockState(bool bState)
		{
			_lockIcon.SetActive(bState);
		}
		public void SetClose(bool bState)
		{
			_notOpen.SetActive(bState);
		}
		
		public void SetBonusIconState(int iconID)
		{
			// Shows the icon whose key equals iconID and hides every other one; an ID with no icon
			// hides them all.
			foreach (int key in _bonusIcons.Keys)
			{
				if (key == iconID){
					_bonusIcons[key].gameObject.SetActive(true);
				}
				else {
					_bonusIcons[key].gameObject.SetActive(false);
				}
			}
		}
	}
}
