/*
 * Builds the VIP lobby page of tables. The constructor sizes the page, and V_Create runs initTable
 * and then hides the panel. initTable relies on the base class to create the tables, then moves
 * them and adds level labels and jackpot displays. SortedBetId supplies the bet id order.
 * CreateMachineJP attaches a hidden jackpot container to each listed jackpot machine, and
 * AppendMachineJP shows it when the player's levels allow. V_OnNguiWndEvent and V_OnNguiBridge
 * handle clicks and LobbyTableObs notifications, including scrolling jackpot values.
 */
using UnityEngine;
using System.Collections;

public class cs_ngui_select_table_vip : cs_ngui_select_table_base
{
	
	public cs_ngui_select_table_vip()	{
		_prefabName = "lobby/panel_select_table_vip";
		_pixelPerfect = false;
		
		_numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES_VIP;
		_xmlCount = cs_xml_data.getInstance.XmlVipMachineList.Count;
		// _maxPage equals the integer quotient plus one, so it is at least 1.
		_maxCount = Mathf.FloorToInt(_xmlCount / _numInPage + 1) * _numInPage;
		_maxPage = _maxCount / _numInPage;
		
		_curTable = 2;
		attachObesrvCb( LobbyTableObs.Instance );
	}
	
	override protected void V_Create() {
		initOnePage();
		
		initTable(cs_xml_data.getInstance.XmlVipMachineList);
		
		_panelGameObj.SetActive(false);
	}
	
	override protected void initTable(System.Collections.Generic.List<int> xmlOpenList)
	{	
		base.initTable(xmlOpenList);
		
		// _btn_game is read directly, including UNKNOWN_NUMBER_PREFIX + i past the bet ids, so
		// base.initTable must have made each table. x cycles through three columns on one row: i =
		// 0, 1, 2 give -340, 0, 340, and i = 3 returns to -340.
		for(int i = 0; i < _maxCount; i++) {
			int roomBetID = DefSlotID.UNKNOWN_NUMBER_PREFIX + i;
			if(i < _all_bet_id.Count) {
				roomBetID = _all_bet_id[i];
			}
			
			cs_table_info table = _btn_game[roomBetID];
			
			//(step)移動vip機台
			table.root.transform.localPosition = new Vector3(-340 + 340 * (i % 3), -50f, 0f);
			
			//(step)貼上等級標籤
			int lvLimit = cs_xml_data.getInstance.getSlotsVipLevel(roomBetID);
			if(lvLimit > 0) table.setTopVipLabel(lvLimit);
		}

		// CreateMachineJP runs first because AppendMachineJP finds the container by the name it
		// assigns.
		CreateMachineJP();
		AppendMachineJP();
	}

	/// <summary>
	/// A locked table opens the VIP unlock dialog; no VIPROOM_SPACE is skipped here, and a click
	/// that matches nothing returns false.
	/// </summary>
	override protected bool V_OnNguiWndEvent(aNguiEvent e) {
		if(e.evnetType == NguiEventType.onClick) {
			for(int i=0;i<_all_bet_id.Count;i++)
			{
				if(e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtn)) {
					if(_btn_game[_all_bet_id[i]].isLock) {
						CommonSubject.Instance.SubjectNotify(LobbyTableObs.SHOW_DIALOG_VIP_UNLOCK, null);
					} else if(_btn_game[_all_bet_id[i]].isDownload) {
						if(GMethod.checkMoneyEnoughJoinGame()) {
							cs_ngui_top_bar.last_house = 3;
							GMethod.tryJoinGameArea(_all_bet_id[i]);
						}
					} else if(_btn_game[_all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) {
						downloadBundle(i, false);
					}
					
					return true;
				}
			}
			
			for(int i=0;i<_all_bet_id.Count;i++) {
				if(e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnDownload)) {
					downloadBundle(i,false);
					return true;
				}
			}
		}

		return false;
	}
	
	override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args){
		if(suject.getSubjectKind() == SubjectKind.LOBBY_TABLE) {
			switch(notify_kind) {
			case LobbyTableObs.SHOW_DOWNLOAD_PROGRESS:
				int betId1 = cs_xml_data.getInstance.getBetID((int)args[0]);
				if(!_btn_game.ContainsKey(betId1)) return;
					
				_btn_game[betId1].setProgress((int)args[1], (bool)args[2]);
				break;
			case LobbyTableObs.HIDE_DOWNLOAD:
				int betId2 = cs_xml_data.getInstance.getBetID((int)args[0]);
				if(!_btn_game.ContainsKey(betId2)) return;

				_btn_game[betId2].setDownloadState(false);
				break;
			case LobbyTableObs.RELOAD_UNLOCK_LEVEL:
				int betId = (int)args[0];
				if(!_btn_game.ContainsKey(betId)) return;

				// args[1] goes to setUnlockLevel, where the slot page always passes false.
				bool isUnlockOnly = (bool)args[1];
									
				_btn_game[betId].setUnlockLevel(isUnlockOnly);
				if(checkCacheData(betId, false)) {
					_btn_game[betId].setProgress(100, true);
				}

				break;
			case LobbyTableObs.SHOW_THEME_MAXWIN:
				setGameBtnVisible((int)args[0], true);
				break;
			case LobbyTableObs.HIDE_THEME_MAXWIN:
				setGameBtnVisible((int)args[0], true);
				break;
			// HideTopBar shows this panel rather than hiding it.
			case LobbyTableObs.HideTopBar:
				_panelGameObj.SetActive(true);
				break;
			case LobbyTableObs.HIDE_DEPOSIT:
				_panelGameObj.SetActive(false);
				break;
			case LobbyTableObs.SHOW_GAMEAREA_INTRODUCE:
				_panelGameObj.SetActive(false);
				break;
			case LobbyTableObs.MachineJPValueScroll:
				// args[0] is a slot id. Missing or non-VIP slot data returns early. Otherwise the
				// value plays on the GameJP_Slot that CreateMachineJP placed, when that path
				// exists.
				int machine_index = (int)args[0];
				int display_type = (int)args[1];
				int tm_priority = (int)args[2];
				double now_value = (double)args[3];
				if(cs_xml_data.getInstance.getSlotData(machine_index) == null)
					return;
				if(cs_xml_data.getInstance.getSlotData(machine_index).getIsVip == 0)
					return;
				// VIP machines with jackpot data but no table on this page are skipped.
				int macJP_Id = cs_xml_data.getInstance.getBetID(machine_index);
				if(!_btn_game.ContainsKey(macJP_Id)) return;
				Transform gameJPSlot = _btn_game[macJP_Id].getBtn.transform.Find("GameJPContainer/Content/GameJP_Slot");
				if(gameJPSlot != null)
					gameJPSlot.GetComponentInChildren<cs_scroll_value>().PlayScrollValue(now_value);
				break;
			}
		}
	}
	
	override protected void V_Destroy() {

	}

	/// <summary>
	/// Keeps slots whose isVipSlot value is positive, sorts those values ascending and maps each
	/// back to a bet id; a failed lookup logs and uses UNKNOWN_NUMBER_PREFIX plus the position.
	/// </summary>
	override protected void SortedBetId(System.Collections.Generic.List<int> xmlOpenList) {
		System.Collections.Generic.List<int> lsOrder = new System.Collections.Generic.List<int>(0);
		int tmp, xmlOpenCount = xmlOpenList.Count;
		for (tmp = 0; tmp < xmlOpenCount; tmp++)
		{
			int slot_id = xmlOpenList[tmp];
			int betOrder = cs_xml_data.getInstance.getBetID(slot_id);
			int orderVipId = cs_xml_data.getInstance.isVipSlot(cs_xml_data.getInstance.getSlotID(betOrder));
			if (0 < orderVipId)
			{
				lsOrder.Add(orderVipId);
			}
		}

		lsOrder.Sort();
		for (tmp = 0; tmp < lsOrder.Count; tmp++)
		{
			int recoveryBet = cs_xml_data.getInstance.getBetIDByIsVipSlot(lsOrder[tmp]);
			if (recoveryBet == -1)
			{
				Debug.LogError("找不到該BetID,搜尋DefVipSlotID.OPEN_MACHINE的位置是 " + tmp);
				recoveryBet = DefSlotID.UNKNOWN_NUMBER_PREFIX + tmp;
			}
			
			_all_bet_id.Add(recoveryBet);
		}
	}
	/// <summary>
	/// With event tags, the required level is a matching tag's dwLvLimit, or getLevel after any
	/// non-matching tag, or 0 for an empty array. Without tags, a VIP-list machine needs
	/// getVipLevel and no VIP level, and others need getLevel.
	/// </summary>
	protected void AppendMachineJP() {
		cs_player_self_data playerData = cs_player_self_data.getInstance;
		for(int i = 0; i<DefSlotID.VIP_MACHINE_JP.Length; i++) {
			int temId = cs_xml_data.getInstance.getBetID(DefSlotID.VIP_MACHINE_JP[i]);
			if(_btn_game.ContainsKey(temId))
			{
			cs_slots_event_data_lv_limit[] tableEventTags = cs_main.getInstance.SlotEventDataBuf;
				
			int vipLevel = cs_xml_data.getInstance.isVipSlot(DefSlotID.VIP_MACHINE_JP[i]);
			int bLockVal = 0;
				
			if( tableEventTags != null )
			{
				for(int tmp = tableEventTags.Length, idx = 0; idx < tmp; ++idx) {
					if( DefSlotID.VIP_MACHINE_JP[i] == cs_xml_data.getInstance.getSlotID(tableEventTags[idx].nBetID) ) {
						bLockVal = tableEventTags[idx].dwLvLimit;
						break;
					}
					bLockVal = cs_xml_data.getInstance.getSlotData(DefSlotID.VIP_MACHINE_JP[i]).getLevel;
				}
			}
			else if(cs_xml_data.getInstance.XmlVipMachineList.Contains(DefSlotID.VIP_MACHINE_JP[i])) {
				bLockVal = cs_xml_data.getInstance.getSlotData(DefSlotID.VIP_MACHINE_JP[i]).getVipLevel;
				vipLevel = 0;
			}
			else {
				bLockVal = cs_xml_data.getInstance.getSlotData(DefSlotID.VIP_MACHINE_JP[i]).getLevel;
			}
			
			cs_slots_data_xml key = null;
			key = cs_xml_data.getInstance.getSlotData(DefSlotID.VIP_MACHINE_JP[i]);
			
			int player_level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			int vip_level = cs_player_self_data.getInstance.vip_level;
			
			// A positive SlotLvLimitOff on either monthly card raises the player level when
			// higher: level 20 with 30 becomes 30 and passes a requirement of 25.
			cs_monthly_card_info tempCardInfo = null;
			if(playerData.MCardInfoDic.ContainsKey(cs_message_manager.MONTHLY_CARD_TYPE_1)) {
				tempCardInfo = playerData.MCardInfoDic[cs_message_manager.MONTHLY_CARD_TYPE_1];
				if(tempCardInfo.SlotLvLimitOff>0&&tempCardInfo.SlotLvLimitOff>player_level) {
					player_level = tempCardInfo.SlotLvLimitOff;
				}
			}
			if(playerData.MCardInfoDic.ContainsKey(cs_message_manager.MONTHLY_CARD_TYPE_0)) {
				tempCardInfo = playerData.MCardInfoDic[cs_message_manager.MONTHLY_CARD_TYPE_0];
				if(tempCardInfo.SlotLvLimitOff>0&&tempCardInfo.SlotLvLimitOff>player_level) {
					player_level = tempCardInfo.SlotLvLimitOff;
				}
			}
			
			cs_table_info table = _btn_game[temId];
			
			GameObject item_game = table.getBtn;
			GameObject gameJPContainer = item_game.transform.Find("GameJPContainer").gameObject;
			
			// Hiding first means the container stays hidden unless both level checks pass.
			if(gameJPContainer != null)
				gameJPContainer.SetActive(false);

			if(player_level >= bLockVal && vip_level >= vipLevel
			   && gameJPContainer != null)
				gameJPContainer.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Puts a container named GameJPContainer under the button of each listed jackpot machine that
	/// has a table, at (0, -100, 0). Its Content panel gets depth 3 and one GameJP_Slot child, and
	/// it stays inactive until AppendMachineJP decides.
	/// </summary>
	void CreateMachineJP(){
		for(int i = 0; i<DefSlotID.VIP_MACHINE_JP.Length; i++) {
			int temId = cs_xml_data.getInstance.getBetID(DefSlotID.VIP_MACHINE_JP[i]);
			if(_btn_game.ContainsKey(temId))
			{
			GameObject item_game = _btn_game[temId].getBtn;
			GameObject gameJPContainer = (GameObject)GameObject.Instantiate(ResourcesBundleLoader.Load("_prefab/ngui/lobby/GameJPContainer"));
			gameJPContainer.transform.parent = item_game.transform;
			gameJPContainer.transform.localScale = Vector3.one;
			gameJPContainer.transform.localPosition = new Vector3(0f, -100f, 0f);
			gameJPContainer.name = "GameJPContainer";
			
			Transform content = gameJPContainer.transform.Find("Content");
			content.GetComponent<UIPanel>().depth = 3;
			GameObject gameJPSlot = (GameObject)GameObject.Instantiate(ResourcesBundleLoader.Load("_prefab/ngui/lobby/GameJP_Slot"));
			gameJPSlot.transform.parent = content;
			gameJPSlot.transform.localScale = Vector3.one;
			gameJPSlot.transform.name = "GameJP_Slot";
			
			gameJPContainer.SetActive(false);
			}
		}
		
	}
}
