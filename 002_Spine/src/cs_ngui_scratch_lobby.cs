/*
 * Builds and drives a paged lobby of scratch-card tiles. The constructor sizes the pages from the
 * number of open scratch entries. V_Create binds the arrow buttons and builds the pages, then
 * initTable orders the IDs, creates one card per slot, applies level locks and marks bundles
 * already cached. Clicks and drags switch pages, join a downloaded game or start a bundle
 * download. LOBBY_TABLE notifications then report progress, failure and unlocks through
 * V_OnNguiBridge. The shared state is _btn_game, keyed by scratch ID, and _all_bet_id, whose order
 * matches tile order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class cs_ngui_scratch_lobby : cs_ngui_select_table_base {

	/// <summary>
	/// Badge codes passed to scratch_info.setStateTitle, where 1, 2 and 3 select the new, event and
	/// tournament sprites.
	/// </summary>
	private const int TITLE_NEW = 1;
	private const int TITLE_ACTIVITY = 2;
	private const int TITLE_TOURNAMENT = 3;

	#region -- Override method - private --

	/// <summary>
	/// 建構子
	/// </summary>
	public cs_ngui_scratch_lobby()
	{
		this._prefabName = "inGameScratch/panel_scratch_lobby";
		this._pixelPerfect = false;

		this._numInPage = (int)DefBetID.PLAYAREA_NUM_OF_PAGES_SCRATCH;
		this._xmlCount = cs_xml_data.getInstance.scratchOpenCount();
		// Integer division drops the remainder, and the +1 adds a page. With 3 per page, 7 entries
		// give (2 + 1) * 3 = 9 slots. 6 entries also give 9, so an exactly full last page still
		// gets one extra page of slots.
		this._maxCount = Mathf.FloorToInt(this._xmlCount / this._numInPage + 1) * this._numInPage;
		// Page count. _maxCount is always a multiple of _numInPage, so this division is exact.
		this._maxPage = this._maxCount / this._numInPage;
		this._initPageID = 0;
		this._curTable = 4;

		// Registers for LobbyTableObs notifications, which arrive in V_OnNguiBridge.
		this.attachObesrvCb (LobbyTableObs.Instance);
	}

	/// <summary>
	/// Vs the create.
	/// </summary>
	protected override void V_Create()
	{
		this._btn_right = this.bindGameObject("button_right");
		this._btn_left = this.bindGameObject("button_left");

		// initPage must run before initTable. setScratchCard parents each card under _page_data
		// and returns null for any page not yet created.
		this.initPage();
		this.initTable(cs_xml_data.getInstance.XmlScratchIDList);
	}

	protected override void initTable(List<int> xmlOpenList)
	{
        // Appends the sorted IDs to _all_bet_id. Their order decides which slot, page and column
        // each card gets below.
        this.SortedBetId(xmlOpenList);

        cs_slots_event_data_lv_limit[] lvLimitArr = cs_main.getInstance.SlotEventDataBuf;
        this.InsertEventLimit(lvLimitArr, true);

		for (int i=0; i<this._maxCount; ++i)
		{
			// Fills pages in order. With 3 per page, slot 4 lands on page 1 (plus _initPageID).
			int pageIndex 	= (int)(i/this._numInPage) + this._initPageID;
			// Slots past the sorted IDs get the placeholder UNKNOWN_NUMBER_PREFIX + i. When the
			// XML has no data for that ID, the tile shows the coming-soon icon.
			int scratchId = DefSlotID.UNKNOWN_NUMBER_PREFIX + i;
            if (i < this._all_bet_id.Count)
            {
                scratchId = this._all_bet_id[i];
            }

			// i % 3 is the column (0, 1 or 2), which setScratchCard turns into x positions -370, 0
			// and 370.
			cs_ngui_scratch_lobby.scratch_info game_scratch = this.setScratchCard(pageIndex, scratchId, i%3, 0);

            if (null == game_scratch)
            {
                // A card whose page does not exist is skipped and never enters _btn_game.
                continue;
            }

            this._btn_game.Add(scratchId, game_scratch);
            //判斷鎖牌
            this.checkUnLock(scratchId);

            //判斷是否已載入bundle
            if (scratchId < DefSlotID.UNKNOWN_NUMBER_PREFIX && this.checkCacheData(scratchId, true)) {
                // Placeholder IDs skip the cache check. For real IDs with a cached bundle,
                // setProgress(100, true) hides the download button and enables the tile at once.
                game_scratch.setProgress(100, true);
            }
		}

        //設為on的盤面，更新bethistory
        this.initFreshTable();

        //資源下載容許switch rms
        this.checkReadyWebDownload();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Click order: page arrows first, then a card body, then a card's download button. The
		// first match returns true.
		if (e.evnetType == NguiEventType.onClick) {
			// switch last page
			if (e.fromGameObj.Equals (this._btn_right)) {
				return this.SwitchPages ("right", "onClick");
			}

			// switch next page
			if (e.fromGameObj.Equals (this._btn_left)) {
				return this.SwitchPages ("left", "onClick");
			}

			// click card -> join game
			for (int i = 0; i < this._all_bet_id.Count; ++i)
			{
				// Only real IDs in _all_bet_id are searched, so clicks on placeholder tiles fall
				// through to false.
				if (e.fromGameObj.Equals (this._btn_game [this._all_bet_id [i]].getBtn))
				{
					// isDownload becomes true only when setProgress gets finish = true.
					if (_btn_game [this._all_bet_id [i]].isDownload)
					{
                        int localeTempo = cs_player_self_data.getInstance.GetLocaleTempo();
                        // The join request is sent before the bundle load starts.
                        cs_net_sender.getInstance.sendJoinScratch(this._all_bet_id[i], localeTempo);

                        if (GameConfig.DEBUG) {
                            Debug.LogWarning ("load & 進入卡片");
                        }
						cs_scratch_main.getInstance.loadBundle (this._all_bet_id [i]);
					} else {
                        // setProgress zeroes the download collider while a download runs, and
                        // setDownloadState(false) restores it. A zero size therefore means a
                        // download is already in progress, and clicking the card does not start a
                        // second one.
                        if (this._btn_game[this._all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) {
                            this.downloadBundle (i);
                        }
					}

					return true;
				}
			}

			// A direct click on the download button starts the download without the collider check
			// above.
			for (int i = 0; i < this._all_bet_id.Count; ++i)
			{
				if (e.fromGameObj.Equals (this._btn_game [this._all_bet_id [i]].getBtnDownload))
				{
                    this.downloadBundle (i);
					return true;
				}
			}
		} else if (e.evnetType == NguiEventType.onDrag) {
			// The drag delta. Drags shorter than 5 units are ignored.
			Vector2 offset = (Vector2)e.value;

			if( offset.magnitude >= 5) {
				// Subtracting the unit vector's x leaves a value beyond ±1 mainly for horizontal
				// drags. For example, (-10, 0) gives -10 - (-1) = -9, which turns right. (0.5, -8)
				// gives about 0.44, so no page switch happens.
				float _evalue = offset.x - offset.normalized.x;
				if(_evalue < -1f) {
					// With ROLL_MODE on, drags never switch pages and the handler falls through to
					// false.
					if( ! GameConfig.ROLL_MODE ) //新模式：翻本機才能速滑
					{
						if(GameConfig.SPEED_DRAG_MODE) {
							// Larger drags jump several pages. A magnitude of 12 gives floor(1 +
							// 7/5) = 2, so the target is two pages ahead. A magnitude of 5 gives
							// exactly one.
							this._target_pageID = _cur_pageID + Mathf.FloorToInt(1f + (offset.magnitude-5) / 5); //如果滑動距離 > 5, 直接跳多個page
							Debug.Log("_target_pageID : " + this._target_pageID);
						}

						return this.SwitchPages ("right", "onDrag"); 
					}
				} else if(_evalue > 1f) {
					if( ! GameConfig.ROLL_MODE ) //新模式：翻本機才能速滑
					{
						if(GameConfig.SPEED_DRAG_MODE) {
							this._target_pageID = _cur_pageID - Mathf.FloorToInt(1f + (offset.magnitude-5) / 5); //如果滑動距離 > 5, 直接跳多個page
							Debug.Log("_target_pageID : " + this._target_pageID);
						}

						return this.SwitchPages ("left", "onDrag"); 
					}
				}
			}
		}

		// Returns false for events no branch handled.
		return false;
	}

	/// <summary>
	/// Vs the ngui message handler.
	/// </summary>
	/// <param name="suject">Suject.</param>
	/// <param name="notify_kind">Notify_kind.</param>
	/// <param name="args">Arguments.</param>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
        // Only LOBBY_TABLE notifications are handled. Other subjects are ignored.
        if (suject.getSubjectKind () == SubjectKind.LOBBY_TABLE) {
			switch (notify_kind) {
            case 1000:// 設定下載進度
                // args[0] carries 70000 + card ID, matching the key downloadBundle passes to
                // addDownloadFromWeb. Subtracting the offset gives the _btn_game key. args[1] is
                // the percent and args[2] the finish flag.
                int download_id = (int)args[0] - 70000;
                if (GameConfig.DEBUG) {
                    Debug.LogWarning("設定下載進度, id = " + download_id);
                }

                if (!this._btn_game.ContainsKey(download_id))
                {
                    break;
                }
                this._btn_game[download_id].setProgress((int)args[1], (bool)args[2]);
                break;
            case 1001:
                // A failed download restores the card's buttons and collider through
                // setDownloadState(false).
                int clear_id = (int)args[0] - 70000;
                Debug.LogWarning("下載失敗, id = " + clear_id);

                if (!this._btn_game.ContainsKey(clear_id))
                {
                    break;
                }
                this._btn_game[clear_id].setDownloadState(false);
                break;
            case 1004: //show/hide table
                // args[0] is passed to setGameBtnVisible as is, with visibility true.
                this.setGameBtnVisible ((int)args [0], true);
                break;
            case 1002:
                int unlock_id = (int)args[0] - 70000;
                if (GameConfig.DEBUG) {
                    Debug.LogWarning("設定盤面解鎖, id = " + unlock_id);
                }

                if (!this._btn_game.ContainsKey(unlock_id))
                {
                    break;
                }
                bool is_unlock_flag = (bool)args[1];
                // The lock state is recomputed from the player and theme levels inside
                // checkUnLock.
                this.checkUnLock(unlock_id);

                //檢查bundle是否已下載
                if(this.checkCacheData(unlock_id, true))
                {
                    // A cached bundle is marked finished right away. Otherwise an unlocked card
                    // gets its download button.
                    this._btn_game[unlock_id].setProgress(100, true);
                }
                else if (!this._btn_game[unlock_id].isLock)
                {
                    // Without a cached bundle, turn on the download button once the card is
                    // unlocked.
                    this._btn_game[unlock_id].checkDownloadAndUnlocked();
                }
                break;
			}
		}
	}

	/// <summary>
	/// Post the visible.
	/// </summary>
	/// <param name="isVisible">If set to <c>true</c> is visible.</param>
	protected override void V_postVisible(bool isVisible)
	{
		// Shows or hides the whole lobby panel, the same effect as showLobby.
		this._panelGameObj.SetActive (isVisible);
	}

	/// <summary>
	/// Vs the destroy.
	/// </summary>
	protected override void V_Destroy()
	{
	}
	#endregion
    #region -- Private method--
    public void setCardInfo(scratchLobbyData lobbyData)
    {
        // The server arrays are parallel and indexed by i. IDs without a tile are logged and
        // skipped, and the rest get prize, owned count and price text.
        for (int i =0; i < lobbyData.lobbyTotalNum; i++){
            int scrtachID = lobbyData.lobbyAllScratchID[i];

            if (this._btn_game.ContainsKey(scrtachID))
            {
                scratch_info info = (scratch_info)this._btn_game[scrtachID];
                info.setMaxPrize(lobbyData.lobbyAllScratchMaxprize[i]);
                info.setOwn(lobbyData.lobbyAllScratchOwn[i]);
                info.setSalePrice(lobbyData.lobbyAllSalePrice[i]);
            }
            else
            {
                Debug.LogError("[刮刮樂] 刮刮大廳賦值(from server)，but外調沒有 ID: " + scrtachID);
            }
            
        }
    }
    /// <summary>
    /// 設定鎖牌
    /// </summary>
    /// <param name="scratchID"></param>
    public void checkUnLock(int scratchID)
    {
        // IDs without a tile are ignored. If the XML has no data for the ID, nothing changes.
        if (!_btn_game.ContainsKey(scratchID))
        {
            return;
        }
        scratch_info info = (scratch_info)this._btn_game[scratchID];

        cs_scratch_data_xml xmlInfo = cs_xml_data.getInstance.getScratchData(scratchID);
        if (xmlInfo != null) {
            int mainLevel = (int)cs_player_self_data.getInstance.full_show_info.main_level;
            int monthCardLevel = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
            // The effective level is the higher of the main level and the month-card unlock level.
            // Main 12 with month card 20 counts as 20.
            mainLevel = (mainLevel > monthCardLevel) ? mainLevel : monthCardLevel;
            int themeLevel = xmlInfo.getLevel;

            //----------取得活動限定刮刮樂(Scratch)的解鎖等級----------
            cs_slots_event_data_lv_limit[] lvLimitArr = cs_main.getInstance.SlotEventDataBuf;
            if (lvLimitArr != null)
            {
                for (int i = 0, length = lvLimitArr.Length; i < length; ++i)
                {
                    // An event entry with cGameID 15 and this theme ID replaces the XML unlock
                    // level. The first match wins.
                    if (lvLimitArr[i].cGameID == 15
                        && scratchID == lvLimitArr[i].dwThemeID)
                    {
                        themeLevel = lvLimitArr[i].dwLvLimit;
                        break;
                    }
                }
            }
            // With effective level 20, a theme level of 18 unlocks the card and enables
            // downloading. An event limit of 25 keeps it locked and draws 25 onto
            // info.sprite_unlock_info.
            if (mainLevel >= themeLevel)
            {
                info.setUnlockLevel(false);
                info.checkDownloadAndUnlocked();
            }
            else
            {
                info.setUnlockLevel(true);
                this.createNumber("share_no_num", themeLevel, -1, info.sprite_unlock_info, 11, 0);
            }
        }
    }
    /// <summary>
    /// 取Sort排序過的列表
    /// </summary>
    /// <param name="xmlOpenList"></param>
    override protected void SortedBetId(List<int> xmlOpenList)
    {
        // Keeps only entries whose getAction is 1, sorts their getOrder values ascending, and maps
        // each order back to an ID. Orders 5, 2 and 9 therefore list their IDs as 2, 5, 9.
        List<int> OrderList = new List<int>();
        int i = 0, xmlOpenLen = xmlOpenList.Count;
        for (; i < xmlOpenLen; ++i)
        {
            int scratchID = xmlOpenList[i];
            cs_scratch_data_xml xmlScratchData = cs_xml_data.getInstance.getScratchData(scratchID);
            if (xmlScratchData.getAction == 1)
            {
                OrderList.Add(xmlScratchData.getOrder);
            }
        }

		OrderList.Sort();

		int j = 0, OrderLen = OrderList.Count;
        for(; j < OrderLen; ++j)
        {
            int num = OrderList[j];
            int scratchID = cs_xml_data.getInstance.getScratchIDByOrder(num);
            // An order with no matching ID is logged and replaced by the placeholder
            // UNKNOWN_NUMBER_PREFIX + j, so the slot count stays the same.
            if (scratchID == -1) {
                Debug.LogError(string.Format("找不到scratch_id {0}", j));
                scratchID = DefSlotID.UNKNOWN_NUMBER_PREFIX + j;
            }
			this._all_bet_id.Add (scratchID);
		}
    }

    private cs_ngui_scratch_lobby.scratch_info setScratchCard(int page, int scratchId, int x, int y, string iconName="")
    {
        // page indexes _page_data, so a page at or beyond its count cannot host a card and null is
        // returned.
        if (page >= _page_data.Count) {
            Debug.LogError ("不存在page: " + page);
            return null;
        }

        // Each card loads and instantiates its own copy of the prefab.
        Object obj = ResourcesBundleLoader.Load ("_prefab/ngui/lobby/game_scratch_", typeof(GameObject));
        GameObject prefab = obj as GameObject;
        GameObject clone = Object.Instantiate (prefab);

        clone.transform.parent = _page_data [page].transform;
        // Columns are 370 units apart, centred on the page. y is used directly as the vertical
        // offset.
        clone.transform.localPosition = new Vector3 (-370 + 370 * x, y, 0);
        clone.transform.localScale = Vector3.one;
        // The clone name must be set before the bindings below, since every path goes through
        // panel_page_{page}/{name}. A non-empty iconName replaces the ID in that name.
        clone.name = "game_scratch_" + scratchId.ToString ();//prefab name
        if (iconName != string.Empty) {
            clone.name = "game_scratch_" + iconName;
        }

        GameObject btn = this.bindGameObject (string.Format ("panel_page_{0}/{1}/button_table", page, clone.name));  
        GameObject btn_download = this.bindGameObject (string.Format ("panel_page_{0}/{1}/button_download", page, clone.name));
        UILabel progress = this.bindLabel (string.Format ("panel_page_{0}/{1}/button_download/Label", page, clone.name));   
        GameObject obj_lock = this.bindGameObject (string.Format ("panel_page_{0}/{1}/Sprite_lock", page, clone.name));   
        GameObject unlockObj = this.bindGameObject (string.Format ("panel_page_{0}/{1}/unlock_obj", page, clone.name));   
        GameObject stateTitle = this.bindGameObject (string.Format ("panel_page_{0}/{1}/Sprite_state", page, clone.name));   
        GameObject betArea = this.bindGameObject (string.Format ("panel_page_{0}/{1}/info/betArea", page, clone.name));   
        UILabel prize = this.bindLabel (string.Format ("panel_page_{0}/{1}/info/label_prize", page, clone.name));   
        UILabel price = this.bindLabel (string.Format ("panel_page_{0}/{1}/info/label_sellPrice", page, clone.name));   
        UILabel own = this.bindLabel (string.Format ("panel_page_{0}/{1}/info/label_own", page, clone.name));   
        UILabel max = this.bindLabel (string.Format ("panel_page_{0}/{1}/info/label_max", page, clone.name));   

        // This stays the default when the XML has no data for the ID. init then flags the card as
        // coming soon, which keeps its buttons disabled.
        string winPng = "icon_comming_soon";
        cs_scratch_data_xml xmlInfo = cs_xml_data.getInstance.getScratchData(scratchId);
        if (xmlInfo != null) {
            string name = xmlInfo.getThemeName;
            // The sprite name combines the theme name with the current language suffix.
            winPng = string.Format("icon_{0}_{1}", name, GMethod.getLanguageFileNameWithSpecialCase());
            if (GameConfig.DEBUG) {
                Debug.LogWarning("card_" + scratchId + ",  name = " + winPng);
            }
        }

        scratch_info game_info = new scratch_info ();
        game_info.init (scratchId, winPng, clone, btn, btn_download, progress, obj_lock, unlockObj, stateTitle, betArea, prize, price, own, max);

        if (xmlInfo != null) {
            // The XML badge state is used unless an event entry with cGameID 15 lists this ID,
            // which forces the event badge.
            int state = xmlInfo.getSpState;
            cs_slots_event_data_lv_limit[] lvLimitArr = cs_main.getInstance.SlotEventDataBuf;
            if (lvLimitArr != null)
            {
                for (int i = 0, length = lvLimitArr.Length; i < length; ++i)
                {
                    if (lvLimitArr[i].cGameID == 15
                        && scratchId == lvLimitArr[i].dwThemeID)
                    {
                        state = TITLE_ACTIVITY;
                        break;
                    }
                }
            }
            game_info.setStateTitle(state);
        }

        return game_info;
    }

	/// <summary>
	/// 刮刮樂bundle下載
	/// </summary>
	/// <param name="index">Index.</param>
	public override void downloadBundle(int index, bool scratch = false)
	{
        // index is a position in _all_bet_id, not a scratch ID. Marking the download as started
        // disables the buttons and shows 0% before the request is queued.
        this._btn_game [this._all_bet_id [index]].setDownloadState (true);
        int cardID = this._all_bet_id[index];
        if (GameConfig.DEBUG) {
            Debug.Log("刮刮樂 下載Bundle id = " + cardID + ", index = " + index);
        }

        // The 70000 offset is removed again in V_OnNguiBridge when progress or failure comes back.
        cs_main.getInstance.getCsAM.addDownloadFromWeb(70000 + cardID, null);
	}
    public void showLobby(bool isShow)
    {
        this._panelGameObj.SetActive(isShow);
    }
	#endregion
    #region -- Private class--
    /// <summary>
    /// Holds one tile's UI objects and its lock, download and coming-soon flags. The base
    /// cs_table_info provides the shared fields.
    /// </summary>
    private class scratch_info : cs_table_info
	{
		private GameObject _background;
		private GameObject _stateTitle;
		private UILabel _lab_prize;
		private UILabel _lab_price;
		private UILabel _lab_own;
		private UILabel _lab_max;
		private GameObject _bet_area;
		private int _cardId;
		/// <summary>
		/// Saved at init so setDownloadState(false) can restore the collider after setProgress has
		/// zeroed it.
		/// </summary>
		private Vector3 _download_collider_size;

		public scratch_info() {
		}

		/// <summary>
		/// Every tile starts hidden or disabled: badge, lock, unlock info, bet area, max label and
		/// both buttons. Only checkDownloadAndUnlocked or a finished setProgress enables them.
		/// </summary>
		public void init(int cardId, string name, GameObject game, GameObject btn, GameObject btn_download, UILabel progress, GameObject obj_lock, GameObject unlock_info, GameObject obj_state, GameObject bet_area, UILabel prize, UILabel price, UILabel own, UILabel max)
		{
            this._cardId = cardId;
			this._game_name = name;
			this._root = game;
			this._button = btn;
			this._button_download = btn_download;
			this._progress = progress;
			this._progress.text = " ";
			this._fill = btn_download.transform.Find ("Background").GetComponent<UISprite> ();
			this._download_collider_size = btn_download.GetComponent<BoxCollider> ().size;
            this._obj_lock = obj_lock;
            this._unlock_info = unlock_info;
            this._stateTitle = obj_state;
            this._bet_area = bet_area;
			this._is_lock = false;
			this._is_download = false;
			this._is_comingsoon = false;

			this._stateTitle.SetActive(false);
            this._obj_lock.SetActive(false);
            unlock_info.SetActive(false);
            this._bet_area.SetActive(false);

            this._background = this._root.transform.Find ("button_table/background").gameObject;
            // The background takes its atlas from the "_scratch_lobby_2dui" UI bundle and uses the
            // icon name chosen by setScratchCard as its sprite.
            this._background.GetComponent<UISprite> ().atlas = cs_main.getInstance.getCsAM.getUIAssetbundle ("_scratch_lobby_2dui").GetComponent<UIAtlas> ();
            this._background.transform.GetComponent<UISprite> ().spriteName = this._game_name;

			this._button_download.GetComponent<UIButton>().isEnabled = false;
			this._button_download.transform.Find ("Background_arrow").gameObject.SetActive (false);
			this._button.GetComponent<UIButton>().isEnabled = false;

			// This literal must match the default icon name in setScratchCard for coming-soon
			// tiles to stay disabled.
			if(this._game_name == "icon_comming_soon")
				this._is_comingsoon = true;

            this._can_download = false;

            this._lab_prize = prize;
            this._lab_price = price;
            this._lab_own = own;
            this._lab_max = max;
            this._lab_max.gameObject.SetActive(false);
		}

		/// <summary>
		/// Any state other than 1, 2 or 3 leaves the badge hidden as set in init.
		/// </summary>
		public void setStateTitle(int state)
		{
            switch (state) 
			{
            case 1:
                this._stateTitle.SetActive(true);
                this._stateTitle.GetComponent<UISprite> ().spriteName = "Scratch_select_new";
                break;
            case 2:
                this._stateTitle.SetActive(true);
                this._stateTitle.GetComponent<UISprite> ().spriteName = "Scratch_select_event";
                break;
            case 3:
                this._stateTitle.SetActive(true);
                this._stateTitle.GetComponent<UISprite>().spriteName = "Scratch_select_tournament";
				break;
            default:
                break;
            }
		}
		
		public override void checkDownloadAndUnlocked()
		{	
			// Coming-soon tiles stay fully disabled.
			if(!this._is_comingsoon)
			{	
				this._button_download.SetActive(true);
				this._button.GetComponent<UIButton>().isEnabled = true;
				this._button_download.GetComponent<UIButton>().isEnabled = true;
                this._button_download.transform.Find("Background_arrow").gameObject.SetActive(true);

                //檢查bundle是否已下載
                int slotVer;
                // The version key is "plate" + the other-game name for 70000 + card ID + ".asset".
                // _can_download is true only when a version exists, meaning the lookup does not
                // return -1.
                string bundleName = string.Format ("{0}{1}", DefOtherGame.OTHER_GAME_NAME [70000], this._cardId);
                slotVer = cs_xml_data.getInstance.getVer (string.Format ("plate{0}.asset", bundleName));
                if (GameConfig.DEBUG)
                {
                    Debug.Log(bundleName + " ver : " + slotVer);
                }
                this._can_download = (slotVer != -1) ? true : false;
			}
		}

		public override void setDownloadState(bool start)
		{
			// start = true marks a download in progress. false is the reset path used after a
			// failed download.
			if (start) {
				this._button_download.GetComponent<UIButton>().isEnabled = false;
				this._button.GetComponent<UIButton>().isEnabled = false;
				this._button_download.transform.Find ("Background_arrow").gameObject.SetActive (false);
				this._progress.text = "0%";
				this._fill.fillAmount = 1;
			} else {
				this._button_download.GetComponent<UIButton>().isEnabled = true;
				this._button.GetComponent<UIButton>().isEnabled = true;
				// Restoring the saved collider size re-enables the card-click download path in
				// V_OnNguiWndEvent.
				this._button_download.GetComponent<BoxCollider> ().size = this._download_collider_size;
				this._button_download.transform.Find ("Background_arrow").gameObject.SetActive (true);
				this._progress.text = string.Empty;
				this._fill.fillAmount = 1;
			}
		}
		
		/// <summary>
		/// 設定下載進度
		/// </summary>
		/// <param name="progress">Progress.</param>
		/// <param name="finish">If set to <c>true</c> finish.</param>
		public override void setProgress(int progress, bool finish)
		{
			// Every progress update zeroes the collider, which the click handler reads as
			// "download in progress".
			BoxCollider boxCollider = this._button_download.GetComponent<BoxCollider> ();
			boxCollider.size = new Vector3 (0, 0, 0);
			this._button_download.transform.Find ("Background_arrow").gameObject.SetActive (false);
			this._progress.text = string.Format ("{0}%", progress);
			// The fill shrinks as progress grows. 40% gives fillAmount 0.6, and 100% gives 0.
			this._fill.fillAmount = 1 - ((float)progress / 100);

			// On finish the download button is hidden, isDownload becomes true and the card button
			// opens the game.
			if (finish) {
				this._button_download.SetActive(false);
				this._is_download = true;

				this._button.GetComponent<UIButton>().isEnabled = true;
            }
		}


        public void setOwn(int num)
            {
                // Shows the owned count as plain text.
                this._lab_own.text = "" + num;
            }

		public void setMaxPrize(double prize)
        {
            // Prize text is a "$ " prefix followed by GMethod.conversionCash's formatting.
            this._lab_prize.text = "$ " + GMethod.conversionCash (prize, 1);
        }

        public void setSalePrice(double price)
            {
                // A price of -1 shows the bet area and the max label instead of a price, and the
                // price label is left unchanged.
                if(price == -1)
                {	
                    this._bet_area.SetActive(true);
                    this._lab_max.gameObject.SetActive(true);
			}
                else
                {
                this._lab_price.text = "$ " + GMethod.conversionCash (price, 0);
			}
		}
	}

    #endregion
}
