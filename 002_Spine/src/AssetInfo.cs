/*
 * Holds the set of scene GameObjects for one game, identified by an int id. Each init overload
 * fills a different subset of fields, for plain slots, Mario-style slots, horse racing or MJ
 * Bingo, and a fresh instance leaves every field it does not assign null. Calling a second
 * overload overwrites only its own subset, so values from an earlier call survive. The longest
 * overload also pushes its particle and win-message panels onto the cs_main singleton, and
 * initMJBingo pushes one panel there too, so cs_main must already exist before either is called.
 * Outside code only reads the values, through getters.
 */
using UnityEngine;

public class AssetInfo {
	private int _id;
	private GameObject _ui;
	private GameObject _fever;
	private GameObject _vipAnim;
	private GameObject _marioSlot;
	private GameObject _background;
	private GameObject _plate;
	private GameObject _prize;
	private GameObject _bonusGame;
	private GameObject _slotAnim;
	private GameObject _musicPatch;
	private GameObject _horseRacingMod;
	private GameObject _horseRacingStyle;
	private GameObject _wagerBg;
	private GameObject _panelkindWager;
	private GameObject _wagerUI;
	private GameObject _wheel;
	private GameObject _panelPlate;
	private GameObject _panelWheel;
	private GameObject _panelWinTxt;

	public int id {
		get { return _id; }
	}

	public GameObject getUi {
		get { return _ui; }
	}

	public GameObject getFever {
		get { return _fever; }
	}

	public GameObject getVipAnim {
		get { return _vipAnim; }
	}

	public GameObject getMarioSlot {
		get { return _marioSlot; }
	}

	public GameObject getBackground {
		get { return _background; }
	}

	public GameObject getPlate {
		get { return _plate; }
	}

	public GameObject getPrize {
		get { return _prize; }
	}

	public GameObject getBonusGame {
		get { return _bonusGame; }
	}

	/// <summary>
	/// These auto-properties have private setters and are written only by the longest init
	/// overload, so they stay null after any other overload.
	/// </summary>
	public GameObject getFreeSpinGame { get; private set; }
	public GameObject getPaytable { get; private set; }
	public GameObject getSlotPanalSideBar { get; private set; }
	public GameObject getPanelKind { get; private set; }
	public GameObject getParticleCoin { get; private set; }
	public GameObject getParticleOtherCoin { get; private set; }
	public GameObject getPanelMessageBigWin { get; private set; }
	public GameObject getPanelMessageMegaWin { get; private set; }
	public GameObject getPanelMessageJackpot { get; private set; }
	public GameObject getPanelFreeSpinEnd { get; private set; }
	public GameObject getPanelMessageGrandWin { get; private set; }
	public GameObject getPanelMessageMinorWin { get; private set; }
	public GameObject getPanelMessageMajorWin { get; private set; }

	public GameObject getSlotAnim {
		get { return _slotAnim; }
	}

	public GameObject getMusicPatch {
		get { return _musicPatch; }
	}

	public GameObject getHorseRacingMod {
		get { return _horseRacingMod; }
	}

	public GameObject getHorseRacingStyle {
		get { return _horseRacingStyle; }
	}

	public GameObject getWagerBg {
		get { return _wagerBg; }
	}

	public GameObject getPanelkindWager {
		get { return _panelkindWager; }
	}

	public GameObject getWagerUI {
		get { return _wagerUI; }
	}

	public GameObject getWheel {
		get { return _wheel; }
	}

	public GameObject getPanelPlate {
		get { return _panelPlate; }
	}

	public GameObject getPanelWheel {
		get { return _panelWheel; }
	}

	public GameObject getPanelWinTxt {
		get { return _panelWinTxt; }
	}

	/// <summary>
	/// Plain slot setup: leaves fever, marioSlot, slotAnim and the wager, wheel and horse-racing
	/// fields untouched.
	/// </summary>
	public void init(int id, GameObject ui, GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame, GameObject musicPatch) {
		_id = id;
		_ui = ui;
		_vipAnim = vipAnim;
		_background = background;
		_plate = plate;
		_prize = prize;
		_bonusGame = bonusGame;
		_musicPatch = musicPatch;
	}

	/// <summary>
	/// Needs cs_main.getInstance to be non-null, because the win panel is handed straight to the
	/// singleton rather than kept in this object.
	/// </summary>
	public void initMJBingo(int id, GameObject ui, GameObject plate, GameObject wheel, GameObject background, GameObject panelPlate, GameObject panelWheel, GameObject panelWinTxt, GameObject musicPatch, GameObject panelMessageMJBingoWin) {
		_id = id;
		_ui = ui;
		_plate = plate;
		_wheel = wheel;
		_background = background;
		_panelPlate = panelPlate;
		_panelWheel = panelWheel;
		_panelWinTxt = panelWinTxt;
		_musicPatch = musicPatch;
		cs_main.getInstance.PanelMessageMJBingoWin = panelMessageMJBingoWin;
	}

	/// <summary>
	/// Same as the eight-argument overload, plus the fever object.
	/// </summary>
	public void init(int id, GameObject ui, GameObject fever, GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame, GameObject musicPatch) {
		_id = id;
		_ui = ui;
		_fever = fever;
		_vipAnim = vipAnim;
		_background = background;
		_plate = plate;
		_prize = prize;
		_bonusGame = bonusGame;
		_musicPatch = musicPatch;
	}

	/// <summary>
	/// The longest overload delegates here for its base fields, so a change to this overload also
	/// changes what that one sets.
	/// </summary>
	public void init(int id, GameObject marioSlot, GameObject ui, GameObject fever, GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame, GameObject musicPatch, GameObject slotAnim) {
		_id = id;
		_marioSlot = marioSlot;
		_ui = ui;
		_fever = fever;
		_vipAnim = vipAnim;
		_background = background;
		_plate = plate;
		_prize = prize;
		_bonusGame = bonusGame;
		_musicPatch = musicPatch;
		_slotAnim = slotAnim;
	}

	/// <summary>
	/// Horse-racing setup sets only id, the two horse-racing objects and musicPatch, so ui,
	/// background and plate keep whatever they held before.
	/// </summary>
	public void init(int id, GameObject horseRacingMod, GameObject horseRacingStyle, GameObject musicPatch) {
		_id = id;
		_horseRacingMod = horseRacingMod;
		_horseRacingStyle = horseRacingStyle;
		_musicPatch = musicPatch;
	}

	/// <summary>
	/// Only freeSpinGameGame is required beyond the base slot objects. Every optional panel
	/// defaults to null, and that null is still stored here and copied to cs_main.
	/// </summary>
	public void init(int id, GameObject marioSlot, GameObject ui, GameObject fever, GameObject vipAnim, GameObject background, GameObject plate, GameObject prize, GameObject bonusGame, GameObject musicPatch, GameObject slotAnim, GameObject freeSpinGameGame,
	                 GameObject paytableAtlas = null, GameObject slotPanalSideBar = null, GameObject particleCoin = null, GameObject particleOtherCoin = null,
	                 GameObject panelMessageBigWin = null, GameObject panelMessageMegaWin = null, GameObject panelMessageJackPot = null, GameObject panelFreeSpinEnd = null,
	                 GameObject panel_kind = null, GameObject panel_kind_wager = null, GameObject wager_bg = null, GameObject wager_ui = null,
	                 GameObject panelMessageGrandWin = null, GameObject panelMessageMinorWin = null, GameObject panelMessageMajorWin = null) {
		// Sets the eleven base fields first, so the lines below only add the free-spin, paytable,
		// particle, panel and wager objects.
		init(id, marioSlot, ui, fever, vipAnim, background, plate, prize, bonusGame, musicPatch, slotAnim);
		getFreeSpinGame = freeSpinGameGame;
		getPaytable = paytableAtlas;
		getSlotPanalSideBar = slotPanalSideBar;
		getParticleCoin = particleCoin;
		getParticleOtherCoin = particleOtherCoin;
		getPanelMessageBigWin = panelMessageBigWin;
		getPanelMessageMegaWin = panelMessageMegaWin;
		getPanelMessageJackpot = panelMessageJackPot;
		getPanelFreeSpinEnd = panelFreeSpinEnd;
		getPanelKind = panel_kind;
		// The wager objects go through their backing fields because their properties have getters
		// only.
		_panelkindWager = panel_kind_wager;
		_wagerBg = wager_bg;
		_wagerUI = wager_ui;
		getPanelMessageGrandWin = panelMessageGrandWin;
		getPanelMessageMinorWin = panelMessageMinorWin;
		getPanelMessageMajorWin = panelMessageMajorWin;

		// Each omitted optional argument writes null over the matching cs_main field, clearing any
		// panel a previous game left there. getPaytable, getSlotPanalSideBar and getPanelKind are
		// not copied to cs_main.
		cs_main main = cs_main.getInstance;
		main.ParticleCoin = getParticleCoin;
		main.ParticleOtherCoin = getParticleOtherCoin;
		main.PanelMessageBigWin = getPanelMessageBigWin;
		main.PanelMessageMegaWin = getPanelMessageMegaWin;
		main.PanelMessageJackpot = getPanelMessageJackpot;
		main.PanelFreeSpinEnd = getPanelFreeSpinEnd;
		main.PanelMessageGrandWin = getPanelMessageGrandWin;
		main.PanelMessageMinorWin = getPanelMessageMinorWin;
		main.PanelMessageMajorWin = getPanelMessageMajorWin;
	}
}
