/*
 * Shows other players' seat panels at a pachislot table, each with a face button, level, gold and
 * four win-state badges. bindFromSeatID must register each seat first, building a menu_info from
 * child widgets named after a UI index and storing it in _info_buf. After that, notifications from
 * the three observer singletons subscribed in the constructor arrive through V_OnNguiBridge and
 * update the matching menu_info. Events for a key that was never bound log an error through
 * isContainsKey and are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 屬性面板
public class cs_ngui_pachiSlot_other_menu : cs_ngui_base
{	
	private GameObject _btn_auto;

	private UILabel _label_bet;
	/// <summary>
	/// Holds one menu_info per key passed to bindFromSeatID. Entries are only added, never removed,
	/// so a seat that is left is reset in place rather than deleted.
	/// </summary>
	private Dictionary<int, menu_info> _info_buf;

	/// <summary>
	/// Sets the prefab path and subscribes to the table, player-info and game-state observers, so
	/// their notifications reach V_OnNguiBridge.
	/// </summary>
	public cs_ngui_pachiSlot_other_menu() : base(false, false)
	{
		_prefabName 	= "inGamePachiSlot/panel_pachiSlot_other_menu";
		_pixelPerfect	= false;

		_info_buf = new Dictionary<int, menu_info>();

		attachObesrvCb(InGameTableObs.Instance);
		attachObesrvCb(PlayInfoObs.Instance);
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create() { setOrder(DefNguiOrder.BASE); }

	protected override void V_OnNguiBridge(Subject suject,
										   int 	   notify_kind,
										   ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
		{
			switch (notify_kind)
			{
				case (int)PlayerInfoObs.NotifyKind.LEVEL_UP_REFRESH:
				{
					uint net_id = (uint)args[0];
					// Updates about the local player are ignored, because this panel only shows
					// the other seats.
					if (net_id != cs_player_self_data.getInstance.net_id)
					{
						int seat_id = cs_main.getInstance.getCsPachiSlot.getSeatIdFromNetId(net_id);
						int ui_id 	= cs_main.getInstance.getCsPachiSlot.getUIIdFromSeatID(seat_id);
						// A seat_id of -1 means the net id is not seated, and the && short-circuit
						// then skips isContainsKey, so no error is logged. args[2] is the XP gain
						// that setLevel shows as a floating label.
						if (seat_id != -1 && isContainsKey(ui_id))	
						{
							cs_player_data player_data = cs_main.getInstance.getCsPachiSlot.getPlayerData(net_id);
							_info_buf[ui_id].setLevel(player_data.full_show_info.main_level, (int)args[2]);
						}
					}
				}
				break;

			case (int)PlayerInfoObs.NotifyKind.COIN_CHANGE:
				{
					uint net_id = (uint)args[0];
					if (net_id != cs_player_self_data.getInstance.net_id)
					{
						int seat_id = cs_main.getInstance.getCsPachiSlot.getSeatIdFromNetId(net_id);
						int ui_id 	= cs_main.getInstance.getCsPachiSlot.getUIIdFromSeatID(seat_id);
						if (seat_id != -1 && isContainsKey(ui_id))
						{
							// setGold replaces the gold label's text with this value instead of
							// adding to it.
							double add_num = (double)args[1];
							_info_buf[ui_id].setGold(add_num);
						}
					}
				}
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE)
		{
			switch (notify_kind)
			{
			case (int)InGameTableObs.NotifyKind.SEAT_INFO:	// 玩家入坐
				{
					uint net_id 	= (uint)args[0];
					int  seat_id	= (int)args[1];

					cs_player_data player_data = cs_main.getInstance.getCsPachiSlot.getPlayerData(net_id);
					if (player_data != null)
					{	
						int ui_id 	= cs_main.getInstance.getCsPachiSlot.getUIIdFromSeatID(seat_id);
						if (isContainsKey(ui_id))
						{	
							_info_buf[ui_id].setGold(player_data.full_show_info.money);
							// Passing 0 as the XP gain sets the level text without spawning the
							// floating "+ N XP" label.
							_info_buf[ui_id].setLevel(player_data.full_show_info.main_level, 0);
							_info_buf[ui_id].showFace(player_data.full_show_info);
						}
					}
				}
				break;

			case (int)InGameTableObs.NotifyKind.SEAT_LEAVE:	// 玩家退出
				{
					int seat_id 	= (int)args[0];
					int ui_id 		= cs_main.getInstance.getCsPachiSlot.getUIIdFromSeatID(seat_id);
					// init blanks the slot but keeps its entry, so the same widgets are reused
					// when someone takes the seat again.
					if (isContainsKey(ui_id))	_info_buf[ui_id].init();
				}
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			// These cases use args[0] directly as the _info_buf key without translating it to a UI
			// id, and seat 0 is skipped before the lookup. Each start event turns one badge on and
			// the other three off, and each end event turns all four off.
			switch (notify_kind)
			{
			case (int)GameStateObs.NotifyKind.BIG_WIN_END:
				{
					int seat_id = (int)args[0];
					if (seat_id != 0 && isContainsKey(seat_id))
					{
						_info_buf[seat_id].showBonusGame(false);
						_info_buf[seat_id].showBigWin(false);
						_info_buf[seat_id].showJackpot(false);
						_info_buf[seat_id].showMwgaWin(false);
					}
				}
				break;

			case (int)GameStateObs.NotifyKind.DO_WIN_CHIPS:
				{
					int seat_id = (int)args[0];
					// Only plays the floating gold popup; the gold label itself changes only on
					// COIN_CHANGE or SEAT_INFO.
					if (seat_id != 0)
					{
						double add_num = (double)args[1];
						if (isContainsKey(seat_id))
							_info_buf[seat_id].showAddGold(add_num);
					}
				}
				break;
			case (int)GameStateObs.NotifyKind.BIG_WIN_RESULT_END:
				{
					int seat_id = (int)args[0];
					if (seat_id != 0 && isContainsKey(seat_id))
					{
						_info_buf[seat_id].showBonusGame(false);
						_info_buf[seat_id].showBigWin(false);
						_info_buf[seat_id].showJackpot(false);
						_info_buf[seat_id].showMwgaWin(false);
					}
				}
				break;

			case (int)GameStateObs.NotifyKind.BONUS_GAME_START:
				{
					int seat_id = (int)args[0];
					if (seat_id != 0 && isContainsKey(seat_id))
					{
						_info_buf[seat_id].showBonusGame(true);
						_info_buf[seat_id].showJackpot(false);
						_info_buf[seat_id].showMwgaWin(false);
						_info_buf[seat_id].showBigWin(false);
					}
				}
				break;

			case (int)GameStateObs.NotifyKind.BIG_WIN_START_HOW_MANY_TIMES:
				{
					int seat_id = (int)args[0];
					if (seat_id != 0 && isContainsKey(seat_id))
					{
						_info_buf[seat_id].showBigWin(true);
						_info_buf[seat_id].showBonusGame(false);
						_info_buf[seat_id].showJackpot(false);
						_info_buf[seat_id].showMwgaWin(false);
					}
				}
				break;

			case (int)GameStateObs.NotifyKind.DO_MWGA:
				{
					int seat_id = (int)args[0];
					if (seat_id != 0 && isContainsKey(seat_id))
					{
						// DO_MWGA turns on the jackpot object, while DO_MWLA below turns on the
						// megawin object.
						_info_buf[seat_id].showJackpot(true);
						_info_buf[seat_id].showBonusGame(false);
						_info_buf[seat_id].showBigWin(false);
						_info_buf[seat_id].showMwgaWin(false);
					}
				}
				break;
			case (int)GameStateObs.NotifyKind.DO_MWLA:
				{
					int seat_id = (int)args[0];
					if (seat_id != 0 && isContainsKey(seat_id))
					{
						_info_buf[seat_id].showMwgaWin(true);
						_info_buf[seat_id].showBonusGame(false);
						_info_buf[seat_id].showBigWin(false);
						_info_buf[seat_id].showJackpot(false);
					}
				}
				break;
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
        _panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy() { }

	/// <summary>
	/// Builds widget paths from ui_index, so ui_index 2 binds "info_2/button_face",
	/// "info_2/label_level_num" and so on, and stores them under seat_id. Binding the same seat_id
	/// twice makes Dictionary.Add throw.
	/// </summary>
	public void bindFromSeatID(int seat_id, int ui_index)
	{
		_info_buf.Add(seat_id, new menu_info(bindGameObject(string.Format("info_{0}/button_face", ui_index)), 	// GO
											  bindLabel	   (string.Format("info_{0}/label_level_num", ui_index)),// L
											  bindLabel	   (string.Format("info_{0}/label_gold_num", ui_index)),	 // L
                                              bindGameObject(string.Format("info_{0}/anim_root", ui_index)),      // GO
											  bindGameObject(string.Format("info_{0}/bonus_obj", ui_index)),	  // GO
											  bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),	  // GO
											  bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),	  // GO
											  bindGameObject(string.Format("info_{0}/megawin_obj", ui_index))));  // GO
	}

	/// <summary>
	/// Returns false for an unbound key and logs it, which lets every notification handler skip the
	/// update instead of throwing KeyNotFoundException.
	/// </summary>
	private bool isContainsKey(int seat_id)
	{
		if (_info_buf.ContainsKey(seat_id))	return true;
		else 
		{
			Debug.LogError("_info_buf overflow : " + seat_id);
			return false;
		}
	}

	// 更換滿版或小版模式
	public void changeMode(bool isFull)
	{
		// Full mode moves the panel root to y = -1000 in local space, and small mode puts it back
		// at the origin.
		if (isFull)
		{
			_panelGameObj.transform.localPosition = new Vector3(0, -1000f, 0);
		}
		else
		{
			_panelGameObj.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Holds the widgets for one seat and turns seat events into widget changes.
	/// </summary>
	private class menu_info
	{
		public GameObject _btn_face;
		private ObjectFaceControl _face;

		public UILabel _label_level;
		public UILabel _label_gold;

		public GameObject _anim_obj;
		private GameObject _bonus_obj;
		private GameObject _bigwin_obj;
		private GameObject _jackpot_obj;
		private GameObject _megawin_obj;

		public menu_info(GameObject btn_face, UILabel label_level, UILabel label_gold, GameObject anim_obj, GameObject bonus_obj, 
						 GameObject bigwin_obj, GameObject jackpot_obj, GameObject megawin_obj)
		{
			_btn_face = btn_face;
			_face = new ObjectFaceControl(_btn_face, ObjectFaceControl.GotoType.GoToProfile);
			_face.Create();

			_label_level = label_level;
			_label_gold = label_gold;
			_anim_obj = anim_obj;

			_bonus_obj = bonus_obj;
			_bigwin_obj = bigwin_obj;
			_jackpot_obj = jackpot_obj;
			_megawin_obj = megawin_obj;

			// Calls init so a newly bound seat starts with level "0", gold "0", no face and no
			// badges.
			init();
		}

		public void init()
		{
			_label_level.text = "0";
			_label_gold.text = "0";
			_btn_face.SetActive(false);
			_face.Hide(false);

			_bonus_obj.SetActive(false);
			_bigwin_obj.SetActive(false);
			_jackpot_obj.SetActive(false);
			_megawin_obj.SetActive(false);
		}

		public void setGold(double num)
		{
			_label_gold.text = GMethod.conversionCash(num);
		}
		
		public  void setLevel(uint num, int add_num = 0)
		{
			// A level of 0 leaves the label unchanged, while 12 sets it to "12".
			if (num > 0)	_label_level.text = string.Empty + num;
			if (add_num != 0)
			{
				// Loads the jump_label prefab, puts a copy under _anim_obj and writes "+ 50 XP"
				// into its child "Label" when add_num is 50.
				string tar_path = "_prefab/jump_label";
				var obj = ResourcesBundleLoader.Load(tar_path, typeof(GameObject)) as GameObject;
				if (obj == null)
				{
					Debug.LogError(string.Format("missing prefab: {0}", tar_path));
				}

				var temp = GameObject.Instantiate(obj) as GameObject;
				// Assigning parent keeps the world transform, so the prefab's local scale,
				// position and rotation are copied afterwards to place the copy at the same spot
				// relative to _anim_obj.
				temp.transform.parent 			= _anim_obj.transform;          
				temp.transform.localScale 		= obj.transform.localScale;
				temp.transform.localPosition 	= obj.transform.localPosition;
				temp.transform.localRotation 	= obj.transform.localRotation;

				var label = temp.transform.Find("Label").GetComponent<UILabel>();
				label.text = "+ " + add_num + " XP";
			}
		}

		public  void showAddGold(double num)
		{
			// A zero amount spawns nothing, while 250 spawns a yellow "+ 250" popup built the same
			// way as the XP popup in setLevel.
			if (num != 0)
			{
				string tar_path = "_prefab/jump_label";
				var obj = ResourcesBundleLoader.Load(tar_path, typeof(GameObject)) as GameObject;
				if (obj == null)
				{
					Debug.LogError(string.Format("missing prefab: {0}", tar_path));
				}

				var temp = GameObject.Instantiate(obj) as GameObject;
				temp.transform.parent 			= _anim_obj.transform;          
				temp.transform.localScale 		= obj.transform.localScale;
				temp.transform.localPosition 	= obj.transform.localPosition;
				temp.transform.localRotation 	= obj.transform.localRotation;

				var label = temp.transform.Find("Label").GetComponent<UILabel>();
				label.color = Color.yellow;
				label.text = "+ " + num;
			}
		}
	
		public void showFace(cs_player_full_show_info fullInfo)
		{
			// Passes the player's data to the face control, then activates the button that init
			// hid.
			_face.Show();
			_face.SetData(fullInfo);
			_btn_face.SetActive(true);
		}

		public void showBonusGame(bool show)
		{
			_bonus_obj.SetActive(show);
		}

		public void showBigWin(bool show)
		{
			_bigwin_obj.SetActive(show);
		}

		public void showJackpot(bool show)
		{
			_jackpot_obj.SetActive(show);
		}

		public void showMwgaWin(bool show)
		{
			_megawin_obj.SetActive(show);
		}
	}
}
