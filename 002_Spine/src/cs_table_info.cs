/*
 * Holds the state and UI references of one lobby game tile: its bet and slot, its required level,
 * and whether it is locked, downloaded, downloadable or coming soon. An init overload fills the
 * references, resets the flags and hides the lock, the download button and the unlock info. A
 * check method then compares the player's level with the slot's level and looks up a plate asset
 * version, where -1 means nothing to download. setBtnFront, setUnlockLevel and setProgress turn
 * the button, the download button and the unlock info on or off from those flags. The favourite
 * methods swap the add and delete backgrounds and send the change through cs_net_sender.
 */
using System;
using UnityEngine;

public class cs_table_info
{
	public cs_table_info.DelegateUnlockLv delegateUnlockLv;

	public int sp_state
	{
		get
		{
			return this._sp_state;
		}
	}

	public string game_name
	{
		get
		{
			return this._game_name;
		}
	}

	public int bet_id
	{
		get
		{
			return this._bet_id;
		}
	}

	public int slot_id
	{
		get
		{
			return this._slot_id;
		}
		set
		{
			this._slot_id = value;
		}
	}

	public int slot_level
	{
		get
		{
			return this._slot_level;
		}
		set
		{
			this._slot_level = value;
		}
	}

	public int slot_vipLevel
	{
		get
		{
			return this._slot_vipLevel;
		}
		set
		{
			this._slot_vipLevel = value;
		}
	}

	public GameObject root
	{
		get
		{
			return this._root;
		}
		set
		{
			this._root = value;
		}
	}

	public GameObject getBtn
	{
		get
		{
			return this._button;
		}
	}

	public GameObject getBtnDownload
	{
		get
		{
			return this._button_download;
		}
	}

	/// <summary>
	/// Searches the unlock-info object for its Sprite_unlock_info child on every read, so init must
	/// have set _unlock_info first.
	/// </summary>
	public GameObject sprite_unlock_info
	{
		get
		{
			return this._unlock_info.transform.Find("Sprite_unlock_info").gameObject;
		}
	}

	public bool isLock
	{
		get
		{
			return this._is_lock;
		}
		set
		{
			this._is_lock = value;
		}
	}

	public bool isDownload
	{
		get
		{
			return this._is_download;
		}
		set
		{
			this._is_download = value;
		}
	}

	public bool canDownload
	{
		get
		{
			return this._can_download;
		}
		set
		{
			this._can_download = value;
		}
	}

	public bool isComingsoon
	{
		get
		{
			return this._is_comingsoon;
		}
		set
		{
			this._is_comingsoon = value;
		}
	}

	public int lobby_top_label
	{
		get
		{
			return this._lobby_top_label;
		}
		set
		{
			this._lobby_top_label = value;
		}
	}

	public string AtlasName
	{
		get
		{
			return this._atlasName;
		}
		set
		{
			this._atlasName = value;
		}
	}

	public bool GetFavoriteState
	{
		get
		{
			return this._isFavorite;
		}
	}

	public GameObject getBtnfavorite
	{
		get
		{
			return this._btnfavorite;
		}
	}

	public GameObject getBtnFavoriteAdd
	{
		get
		{
			return this._btnFavoriteAdd;
		}
	}

	public GameObject getBtnFavoriteDel
	{
		get
		{
			return this._btnFavoriteDel;
		}
	}

	public GameObject gameJPContainer
	{
		get
		{
			return this._gameJPContainer;
		}
		set
		{
			this._gameJPContainer = value;
		}
	}

	/// <summary>
	/// Bet IDs strictly between 70000 and 80000 are scratch tiles, and their data index is the
	/// offset: 70003 reads scratch entry 3. Other IDs map to a slot ID and slot data. Data that is
	/// found fills the level, VIP level, special state and theme name, and the name-based overload
	/// then does the UI setup.
	/// </summary>
	public void init(int bet_id, GameObject game, GameObject btn, GameObject btn_download, UILabel progress, GameObject obj_lock, GameObject unlock_info, bool isFavorite = false, GameObject btnFavorite = null)
	{
		this._bet_id = bet_id;
		if (bet_id > 70000 && bet_id < 80000)
		{
			this._is_scratch = true;
		}
		cs_slots_data_xml cs_slots_data_xml = null;
		string theme_name = "XXXX";
		if (!this._is_scratch)
		{
			// Bet ID -1 and IDs at or above UNKNOWN_NUMBER_PREFIX skip the lookup. slot_id and
			// both levels keep their current values (9999 on a fresh object), and the theme name
			// stays "XXXX".
			if (this._bet_id != -1 && this._bet_id < DefSlotID.UNKNOWN_NUMBER_PREFIX)
			{
				this._slot_id = cs_xml_data.getInstance.getSlotID(this._bet_id);
				cs_slots_data_xml = cs_xml_data.getInstance.getSlotData(this._slot_id);
				if (cs_slots_data_xml != null)
				{
					this._slot_level = cs_slots_data_xml.getLevel;
					this._slot_vipLevel = cs_slots_data_xml.getVipLevel;
					this._sp_state = cs_slots_data_xml.getSpState;
					theme_name = cs_slots_data_xml.getThemeName;
				}
			}
		}
		else
		{
			int scratchTypeIndex = bet_id - 70000;
			cs_scratch_data_xml scratchData = cs_xml_data.getInstance.getScratchData(scratchTypeIndex);
			if (scratchData != null)
			{
				this._slot_level = scratchData.getLevel;
				this._slot_vipLevel = scratchData.getVipLevel;
				this._sp_state = scratchData.getSpState;
				theme_name = scratchData.getThemeName;
			}
		}
		this.init(theme_name, game, btn, btn_download, progress, obj_lock, unlock_info, isFavorite, btnFavorite);
	}

	/// <summary>
	/// progress and btn_download must be non-null: this writes the label and takes the download
	/// button's Background sprite as the progress fill. The tile starts locked, not downloaded and
	/// not downloadable, with the main button disabled, so a check method must run afterwards to
	/// set its real state.
	/// </summary>
	public void init(string name, GameObject game, GameObject btn, GameObject btn_download, UILabel progress, GameObject obj_lock, GameObject unlock_info, bool isFavorite = false, GameObject btnFavorite = null)
	{
		this._game_name = name;
		this._root = game;
		this._button = btn;
		this._button_download = btn_download;
		this._progress = progress;
		this._progress.text = " ";
		this._fill = btn_download.transform.Find("Background").GetComponent<UISprite>();
		this._obj_lock = obj_lock;
		this._unlock_info = unlock_info;
		this._is_lock = true;
		this._is_download = false;
		this._is_comingsoon = false;
		this._isFavorite = isFavorite;
		// The favourite children are looked up only here, so the favourite methods later need init
		// to have received btnFavorite.
		if (btnFavorite != null)
		{
			this._btnfavorite = btnFavorite;
			this._btnFavoriteAdd = btnFavorite.transform.Find("Background_ADD").gameObject;
			this._btnFavoriteDel = btnFavorite.transform.Find("Background_DEL").gameObject;
			this.setFavoriteBtn(this._isFavorite);
		}
		// The icon sprite is "icon_" plus the name, e.g. "icon_x". "_tournament" is appended for
		// the OTHER_GAME_NAME[80000] game while horse racing is a tournament, and CheckIconLang
		// may then alter the name.
		string text = "icon_" + name;
		if (name.Equals(DefOtherGame.OTHER_GAME_NAME[80000]) && cs_main.getInstance.getCsHorseRacing.IsTournament)
		{
			text += "_tournament";
		}
		text = GMethod.CheckIconLang(name, text);
		this.setBackgroundSprite(text);
		this._obj_lock.SetActive(false);
		this._button_download.SetActive(false);
		this._unlock_info.SetActive(false);
		this._button.GetComponent<UIButton>().isEnabled = false;
		this.setDownloadOpen(false);
		this._can_download = false;
	}

	/// <summary>
	/// Shows exactly one of the add and delete backgrounds, the delete one when the game is a
	/// favourite.
	/// </summary>
	public void setFavoriteBtn(bool isFavorite)
	{
		this._isFavorite = isFavorite;
		if (isFavorite)
		{
			this._btnFavoriteAdd.SetActive(false);
			this._btnFavoriteDel.SetActive(true);
		}
		else
		{
			this._btnFavoriteAdd.SetActive(true);
			this._btnFavoriteDel.SetActive(false);
		}
	}

	/// <summary>
	/// AddFavoriteBtn and DelFavoriteBtn set the flag again themselves and also send the change.
	/// </summary>
	public void SwitchFavorite()
	{
		this._isFavorite = !this._isFavorite;
		if (this._isFavorite)
		{
			this.AddFavoriteBtn();
		}
		else
		{
			this.DelFavoriteBtn();
		}
	}

	public void AddFavoriteBtn()
	{
		this._isFavorite = true;
		this.setFavoriteBtn(this._isFavorite);
		cs_slots_data_xml slotData = cs_xml_data.getInstance.getSlotData(this.slot_id);
		uint num;
		// Maps the slot's machine type to the category number sent with the slot ID: type 24 sends
		// 8, and any unlisted type sends 3. slot_id must have slot data, because its machine type
		// is read directly.
		switch (slotData.getMachineType)
		{
		case 3:
			num = 7u;
			break;
		case 4:
		case 24:
			num = 8u;
			break;
		case 5:
			num = 10u;
			break;
		case 6:
			num = 12u;
			break;
		case 2:
		case 11:
		case 23:
			num = 14u;
			break;
		case 7:
			num = 13u;
			break;
		case 9:
			num = 17u;
			break;
		case 15:
			num = 19u;
			break;
		case 31:
			num = 24u;
			break;
		case 34:
			num = 25u;
			break;
		default:
			num = 3u;
			break;
		}
		cs_net_sender.getInstance.sendAddFavoriteGame(num, (uint)this.slot_id);
		cs_net_sender.getInstance.sendInquiryFavoriteGame();
	}

	public void DelFavoriteBtn()
	{
		this._isFavorite = false;
		this.setFavoriteBtn(this._isFavorite);
		// Deletion goes by nFavoriteSortID, which callers must set beforehand. Both add and delete
		// follow with an inquiry so the favourite list is fetched again, and a locked tile also
		// hides its favourite button.
		cs_net_sender.getInstance.sendDelFavoriteGame(this.nFavoriteSortID);
		cs_net_sender.getInstance.sendInquiryFavoriteGame();
		if (this.isLock)
		{
			this.getBtnfavorite.SetActive(false);
		}
	}

	/// <summary>
	/// The light overloads set only the name, root, buttons and icon. The flags, lock, progress and
	/// unlock info stay unset, so methods that use them need the full init.
	/// </summary>
	public void init(GameObject game, GameObject btn, string name, GameObject btn_download)
	{
		this._game_name = name;
		this._root = game;
		this._button = btn;
		this._button_download = btn_download;
		this.setBackgroundSprite(name);
	}

	public void init(GameObject game, GameObject btn, string name)
	{
		this._game_name = name;
		this._root = game;
		this._button = btn;
		this.setBackgroundSprite(name);
	}

	/// <summary>
	/// Destroys the previous label first so the tile carries one label. 0, 1 and 2 pick the
	/// activities, new and coming-soon prefabs, and only 2 marks the tile as coming soon. -1 clears
	/// that mark and returns without a label.
	/// </summary>
	public void setTopLabel(int topLableNum)
	{
		if (this._top_label != null)
		{
			UnityEngine.Object.Destroy(this._top_label);
		}
		string text = string.Empty;
		switch (topLableNum)
		{
		case 0:
			text = "_prefab/ngui/lobby/Sprite_activities";
			this._is_comingsoon = false;
			break;
		case 1:
			text = "_prefab/ngui/lobby/Sprite_new";
			this._is_comingsoon = false;
			break;
		case 2:
			text = "_prefab/ngui/lobby/Sprite_comingsoon";
			this._is_comingsoon = true;
			break;
		case -1:
			this._is_comingsoon = false;
			return;
		}
		this._top_label = new GameObject("top_label");
		this._top_label.transform.parent = this._root.transform;
		this._top_label.transform.localScale = new Vector3(0.85f, 0.85f);
		this._top_label.transform.localPosition = Vector3.zero;
		GameObject original = null;
		original = (ResourcesBundleLoader.Load(text, typeof(GameObject)) as GameObject);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(original);
		// Parenting keeps the world transform, so the clone's local position and scale are copied
		// back from the prefab to keep its layout under the holder.
		gameObject.transform.parent = this._top_label.transform;
		gameObject.transform.localPosition = original.transform.localPosition;
		gameObject.transform.localScale = original.transform.localScale;
		if (this._is_comingsoon)
		{
			this._button.GetComponent<UIButton>().disabledColor = new Color(0.51764f, 0.51764f, 0.51764f, 1f);
		}
	}

	public void setTopVipLabel(int vipLv)
	{
		if (this._top_vipLv != null)
		{
			UnityEngine.Object.Destroy(this._top_vipLv);
		}
		// -1 is shown as VIP 1. The sprite number is 15 plus the level, so level 3 uses
		// "vip_icon_18" and -1 uses "vip_icon_16".
		if (vipLv == -1)
		{
			vipLv = 1;
		}
		string text = "_prefab/ngui/lobby/Sprite_vipLevel";
		this._top_vipLv = new GameObject("top_viplabel");
		this._top_vipLv.transform.parent = this._root.transform;
		this._top_vipLv.transform.localScale = Vector3.one;
		this._top_vipLv.transform.localPosition = Vector3.zero;
		GameObject gameObject = null;
		gameObject = (ResourcesBundleLoader.Load(text, typeof(GameObject)) as GameObject);
		GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
		gameObject2.GetComponent<UISprite>().spriteName = "vip_icon_" + (15 + vipLv).ToString();
		gameObject2.transform.parent = this._top_vipLv.transform;
		gameObject2.transform.localPosition = gameObject.transform.localPosition;
		gameObject2.transform.localScale = gameObject.transform.localScale;
		if (this._is_comingsoon)
		{
			this._button.GetComponent<UIButton>().disabledColor = new Color(0.51764f, 0.51764f, 0.51764f, 1f);
		}
	}

	/// <summary>
	/// The effective level is the higher of playerLevel and a positive mCardLv. For example, level
	/// 10 with card 25 against slot level 20 unlocks, since 25 &gt;= 20. VIP mode compares
	/// playerLevel with the slot's VIP level instead. Coming-soon tiles keep their lock state but
	/// still get the download check.
	/// </summary>
	public void checkDownloadAndUnlocked(int playerLevel, int mCardLv, bool isVipLv = false)
	{
		if (!this._is_comingsoon)
		{
			if (!isVipLv)
			{
				int num = playerLevel;
				if (mCardLv > 0 && mCardLv > playerLevel)
				{
					num = mCardLv;
				}
				this.setUnlockLevel((num >= this._slot_level) ? ((bool)false) : ((bool)true));
			}
			else
			{
				this.setUnlockLevel((playerLevel >= this._slot_vipLevel) ? ((bool)false) : ((bool)true));
			}
		}
		// Version -1 means there is no plate asset, so the tile cannot download. Slot 12 looks up
		// "plate12.asset". A slot_id of 0 or less skips the lookup, and its 0 counts as
		// downloadable.
		int num2 = 0;
		if (this._slot_id > 0)
		{
			num2 = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", this._slot_id));
		}
		this.setDownloadOpen((num2 != -1) ? ((bool)true) : ((bool)false));
		this._can_download = ((num2 != -1) ? true : false);
	}

	/// <summary>
	/// This overload always unlocks the tile and looks up the plate asset by game name instead of
	/// slot ID.
	/// </summary>
	public virtual void checkDownloadAndUnlocked()
	{
		this.setUnlockLevel(false);
		int num = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", this._game_name));
		if (GameConfig.DEBUG)
		{
			Debug.Log(string.Format("plate{0}.asset", this._game_name) + " ver : " + num);
		}
		this.setDownloadOpen((num != -1) ? ((bool)true) : ((bool)false));
		this._can_download = ((num != -1) ? true : false);
	}

	/// <summary>
	/// Scratch tiles get the download button, the arrow and both buttons enabled with no level
	/// check, and _is_lock is left as it was. The asset name is the OTHER_GAME_NAME[70000] name
	/// plus the scratch index, so bet 70002 appends 2.
	/// </summary>
	public void checkDownloadAndUnlockedScratch()
	{
		if (!this._is_comingsoon)
		{
			this._button_download.SetActive(true);
			this._button.GetComponent<UIButton>().isEnabled = true;
			this._button_download.GetComponent<UIButton>().isEnabled = true;
			this._button_download.transform.Find("Background_arrow").gameObject.SetActive(true);
			int scratchTypeIndex = this._bet_id - 70000;
			string scratchName = DefOtherGame.OTHER_GAME_NAME[70000];
			string text = string.Format("{0}{1}", scratchName, scratchTypeIndex);
			int num = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", text));
			if (GameConfig.DEBUG)
			{
				Debug.Log(text + " ver : " + num);
			}
			this._can_download = ((num == -1) ? false : true);
		}
	}

	public void checkDownloadAndUnlockedOther(int playerLevel)
	{
		if (!this._is_comingsoon)
		{
			this.setUnlockLevel((playerLevel >= this._slot_level) ? ((bool)false) : ((bool)true));
			int num;
			// Bingo's plate asset depends on language: the OTHER_GAME_NAME[60000] name, an
			// underscore, then the language file name. The debug log still prints the game-name
			// asset.
			if (this._game_name == "bingo")
			{
				string text = string.Format("{0}_{1}", DefOtherGame.OTHER_GAME_NAME[60000], GMethod.getLanguageFileNameWithSpecialCase());
				num = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", text));
			}
			else
			{
				num = cs_xml_data.getInstance.getVer(string.Format("plate{0}.asset", this._game_name));
			}
			if (GameConfig.DEBUG)
			{
				Debug.Log(string.Format("plate{0}.asset", this._game_name) + " ver : " + num);
			}
			this.setDownloadOpen((num != -1) ? ((bool)true) : ((bool)false));
			this._can_download = ((num != -1) ? true : false);
		}
	}

	public void setTableDepth(int n_depth)
	{
		this._button.transform.Find("Background").GetComponent<UISprite>().depth = n_depth;
		// The lock sprite is drawn 5 depth steps above the icon so it stays on top.
		this._obj_lock.GetComponent<UISprite>().depth = 5 + n_depth;
	}

	/// <summary>
	/// Uses the atlas the name maps to. If that atlas has no sprite by that name, it falls back to
	/// the "_icon_2dui" atlas with "icon_unknow" and records that atlas name.
	/// </summary>
	public void setBackgroundSprite(string str_name)
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("設定顯示主題圖案 : " + str_name);
		}
		UIAtlas atlasByIconSpriteName = GMethod.GetAtlasByIconSpriteName(str_name);
		this._button.transform.Find("Background").GetComponent<UISprite>().atlas = atlasByIconSpriteName;
		this._button.transform.Find("Background").GetComponent<UISprite>().spriteName = str_name;
		if (this._button.transform.Find("Background").GetComponent<UISprite>().GetAtlasSprite() == null)
		{
			this._atlasName = "_icon_2dui";
			atlasByIconSpriteName = (ResourcesBundleLoader.Load("_atlas/" + this._atlasName, typeof(UIAtlas)) as UIAtlas);
			this._button.transform.Find("Background").GetComponent<UISprite>().atlas = atlasByIconSpriteName;
			this._button.transform.Find("Background").GetComponent<UISprite>().spriteName = "icon_unknow";
		}
	}

	/// <summary>
	/// Only updates _atlasName, and leaves it unchanged for IDs that match no case. Below 10000 the
	/// slot ID decides: above 107 picks icon3, 65 to 107 picks icon2 (slot 80 gives "_icon2_2dui").
	/// IDs at or above UNKNOWN_NUMBER_PREFIX keep slot -1 and change nothing.
	/// </summary>
	public void setBackgroundAtlas(int _bet_id)
	{
		if (_bet_id < 10000)
		{
			int num = -1;
			if (_bet_id < DefSlotID.UNKNOWN_NUMBER_PREFIX)
			{
				num = cs_xml_data.getInstance.getSlotID(_bet_id);
			}
			if (num > 107)
			{
				this._atlasName = "_icon3_2dui";
			}
			else if (num > 64)
			{
				this._atlasName = "_icon2_2dui";
			}
		}
		else
		{
			switch (_bet_id)
			{
			case 70000:
			case 80000:
			case 80001:
			case 90001:
			case 100001:
				this._atlasName = "_icon2_2dui";
				break;
			default:
				if (_bet_id == 110001)
				{
					this._atlasName = "_icon3_2dui";
				}
				break;
			}
		}
	}

	public void setBackgroundAlpha(float f_alpha)
	{
		this._button.transform.Find("Background").GetComponent<UISprite>().alpha = f_alpha;
		this._obj_lock.GetComponent<UISprite>().alpha = f_alpha;
		// Instantiate appends "(Clone)" to the prefab name, so these paths find whichever top
		// label setTopLabel created.
		if (this._root.transform.Find("top_label/Sprite_comingsoon(Clone)") != null)
		{
			GameObject gameObject = this._root.transform.Find("top_label/Sprite_comingsoon(Clone)").gameObject;
			gameObject.GetComponent<UISprite>().alpha = f_alpha;
		}
		if (this._root.transform.Find("top_label/Sprite_new(Clone)") != null)
		{
			GameObject gameObject2 = this._root.transform.Find("top_label/Sprite_new(Clone)").gameObject;
			gameObject2.GetComponent<UISprite>().alpha = f_alpha;
		}
		if (this._root.transform.Find("top_label/Sprite_activities(Clone)") != null)
		{
			GameObject gameObject3 = this._root.transform.Find("top_label/Sprite_activities(Clone)").gameObject;
			gameObject3.GetComponent<UISprite>().alpha = f_alpha;
		}
	}

	/// <summary>
	/// The main button is enabled only for a front, unlocked tile. Otherwise its disabled colour
	/// takes the icon's alpha, so a faded tile stays faded. The download button needs a front tile
	/// that is not downloaded and is downloadable. The unlock info needs a front tile that is
	/// locked and not coming soon.
	/// </summary>
	public void setBtnFront(bool b_isFront)
	{
		this._is_front = b_isFront;
		if (this._is_front && !this._is_lock)
		{
			this._button.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			this._button.GetComponent<UIButton>().disabledColor.a = this._button.transform.Find("Background").GetComponent<UISprite>().color.a;
			this._button.GetComponent<UIButton>().isEnabled = false;
		}
		if (this._is_front && !this._is_download && this._can_download)
		{
			Debug.LogWarning("set active: " + this._button_download.transform.parent.gameObject.name);
			this._button_download.SetActive(true);
		}
		else
		{
			Debug.LogWarning("set inactive: " + this._button_download.transform.parent.gameObject.name);
			this._button_download.SetActive(false);
		}
		if (this._is_front && this._is_lock && !this._is_comingsoon)
		{
			this._unlock_info.SetActive(true);
		}
		else
		{
			this._unlock_info.SetActive(false);
		}
	}

	public void setDownloadOpen(bool is_open)
	{
	}

	/// <summary>
	/// Starting shrinks both colliders to zero so taps are ignored during the download, and shows
	/// 0%. Ending restores the fixed collider sizes, the arrow and a full fill.
	/// </summary>
	public virtual void setDownloadState(bool start)
	{
		if (start)
		{
			BoxCollider component = this._button_download.GetComponent<BoxCollider>();
			component.size = new Vector3(0f, 0f, 0f);
			component = this._button.GetComponent<BoxCollider>();
			component.size = new Vector3(0f, 0f, 0f);
			this._button_download.transform.Find("Background_arrow").gameObject.SetActive(false);
			this._progress.text = "0%";
			this._fill.fillAmount = 0f;
		}
		else
		{
			BoxCollider component = this._button_download.GetComponent<BoxCollider>();
			component.size = new Vector3(150f, 155f, 0f);
			component = this._button.GetComponent<BoxCollider>();
			component.size = new Vector3(246f, 216f, 0f);
			this._button_download.transform.Find("Background_arrow").gameObject.SetActive(true);
			this._progress.text = string.Empty;
			this._fill.fillAmount = 1f;
		}
	}

	/// <summary>
	/// Locking shows the lock and the unlock info, disables the button and hides gameJPContainer if
	/// it is set. Unlocking shows the download button whatever _can_download says; setBtnFront
	/// applies the full rule.
	/// </summary>
	public void setUnlockLevel(bool is_lock)
	{
		this._obj_lock.SetActive(is_lock);
		this._button_download.SetActive(!is_lock);
		this._unlock_info.SetActive(is_lock);
		this._is_lock = is_lock;
		this._button.GetComponent<UIButton>().isEnabled = !is_lock;
		if (this._gameJPContainer != null)
		{
			this._gameJPContainer.SetActive(!is_lock);
		}
	}

	/// <summary>
	/// progress is a percentage: 45 shows "45%" and fills 0.45. On finish the tile is marked
	/// downloaded, the download button hides and the button collider returns. The button is enabled
	/// when checkGameCanPlay holds, and in ROLL_MODE only for the front tile.
	/// </summary>
	public virtual void setProgress(int progress, bool finish)
	{
		BoxCollider component = this._button_download.GetComponent<BoxCollider>();
		component.size = new Vector3(0f, 0f, 0f);
		this._button_download.transform.Find("Background_arrow").gameObject.SetActive(false);
		this._progress.text = string.Format("{0}%", progress);
		this._fill.fillAmount = (float)progress / 100f;
		if (finish)
		{
			this._button_download.SetActive(false);
			this._is_download = true;
			component = this._button.GetComponent<BoxCollider>();
			component.size = new Vector3(246f, 216f, 0f);
			if (!GameConfig.ROLL_MODE)
			{
				if (this.checkGameCanPlay())
				{
					this._button.GetComponent<UIButton>().isEnabled = true;
				}
			}
			else if (this._is_front && this.checkGameCanPlay())
			{
				this._button.GetComponent<UIButton>().isEnabled = true;
			}
		}
	}

	public bool checkGameCanPlay()
	{
		return this._is_download && !this._is_lock;
	}

	/// <summary>
	/// Leaves the unlock info active. It moves the info 20 units down, keeping z, and scales it to
	/// 0.75.
	/// </summary>
	public void hideUnlockInfo()
	{
		this._unlock_info.transform.localPosition = new Vector3(0f, -20f, this._unlock_info.transform.localPosition.z);
		this._unlock_info.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
	}

	/// <summary>
	/// Forwards with align 0. delegateUnlockLv must be assigned before this is called.
	/// </summary>
	public void createUnLockLv(string num_name, int num, float offset_x, GameObject parent, int depth = 0)
	{
		this.delegateUnlockLv(num_name, num, offset_x, parent, depth, 0);
	}

	protected GameObject _top_label;

	protected GameObject _top_vipLv;

	protected string _game_name;

	protected int _bet_id;

	protected int _slot_id;

	/// <summary>
	/// 9999 keeps a tile locked until real slot data sets the level.
	/// </summary>
	protected int _slot_level = 9999;

	protected int _slot_vipLevel = 9999;

	protected GameObject _root;

	protected GameObject _button;

	protected GameObject _button_download;

	protected UILabel _progress;

	protected UISprite _fill;

	protected GameObject _obj_lock;

	protected GameObject _unlock_info;

	/// <summary>
	/// Starts true, so until setBtnFront runs, setProgress treats the tile as the front one.
	/// </summary>
	protected bool _is_front = true;

	protected bool _is_lock;

	protected bool _is_download;

	protected bool _can_download;

	protected bool _is_comingsoon;

	protected int _sp_state = -1;

	private int _lobby_top_label;

	protected string _atlasName = "_icon_2dui";

	protected bool _is_scratch;

	protected bool _isFavorite;

	/// <summary>
	/// Set by callers; DelFavoriteBtn sends it to delete the favourite entry.
	/// </summary>
	public uint nFavoriteSortID;

	protected GameObject _btnfavorite;

	protected GameObject _btnFavoriteAdd;

	protected GameObject _btnFavoriteDel;

	protected GameObject _gameJPContainer;

	public delegate void DelegateUnlockLv(string num_name, int num, float offset_x, GameObject parent, int depth = 0, int align = 0);
}
