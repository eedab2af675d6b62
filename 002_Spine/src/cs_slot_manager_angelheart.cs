/*
 * Runs one seat's reels for this slot game, both the local player's and another player's seat.
 * initPlate lays out the plates, runSlot writes each server result into them and starts
 * spinPlatePlane, and each plate stop is counted in stop() or SlotStop(). afterStop then chooses a
 * prize coroutine by name in _animation_name. _feverState, bFever, _bRowChangeShowSprite and
 * _slots_result_data carry state between spins, and most visuals and sounds only happen when
 * isPlayer() is true. initGameObjectEnd reads the flags and start frames that initPlate stores, so
 * initPlate is expected to run before Start.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine.Unity;
using Holoville.HOTween;

/// <summary>
/// Seats fall into two cases: the local player, who gets the full spine, fever board and sound
/// effects, and other players, who get scaled-down copies created in Start.
/// </summary>
public class cs_slot_manager_angelheart : cs_slot_manager {

	#region Consts
	private const int	SPECIAL_SHOW_FREE_SPIN_NUM = 5;
	private const int	SPECIAL_SHOW_BONUS_NUM = 5;
	#endregion

	#region variable
	// 鋼管女郎
	private SkeletonAnimation[] 	_singerAnim 				= new SkeletonAnimation[5];
	/// <summary>
	/// Each of these five-element arrays holds one entry per reel column, in the same order as the
	/// "Spine1".."Spine5" and "StaticSpine1".."StaticSpine5" scene objects.
	/// </summary>
	private GameObject[]			_singerGameObj 				= new GameObject[5];
	/// <summary>
	/// Static frames shown for columns flagged in _bRowChangeShowSprite after initPlate, and hidden
	/// at the start of every player spin.
	/// </summary>
	private GameObject[]			_staticSpine				= new GameObject[5];
	/// <summary>
	/// The data asset each column had at Start. RandomWildSpineSkeletonAsset draws from these to
	/// reassign skeletons before a show.
	/// </summary>
	private SkeletonDataAsset[]		_wildSkeletonAssets			= new SkeletonDataAsset[5];

	// Fever
	protected cs_slot_plate_cabaretgirl_fever[]		_cs_nineSquare_plate;				// 各個 plate 的 script
	/// <summary>
	/// Its z is pushed to -20 when fever starts and set back to 0 when fever ends.
	/// </summary>
	private GameObject								_bgGroup;							// fever時, 背景要被 blur
	private GameObject								_horizontalLineGroup;				// fever時, 背景要被 blur
	private GameObject								_feverGroup;						// fever group on fever state.
	private GameObject								_feverGroupScreen;					// fever screen in the middle
	private GameObject								_feverGroupWord;					// fever sign in the screen
	private GameObject								_feverBoard;						// fever顯示的右上方的計分區塊
	/// <summary>
	/// SetFeverBoardTime leaves exactly one of these three lit when its level is valid.
	/// </summary>
	private GameObject[]							_feverLightNum			= new GameObject[3];	// fever Time. 1, 2, 3 light
	private GameObject[]							_feverDarkNum			= new GameObject[3];	// fever Time. 1, 2, 3 dark
	private UILabel									_feverLabelBet;						// fever board 下注金額
	private cs_scroll_value							_feverLabelTotalBet;				// 下幾倍數
	private cs_scroll_value							_feverLabelReward;					// 下注的倍數進度條
	private GameObject	 							_freeSpinInfo;						// freespin info
	
	// other game show
	private GameObject[]							_objFreeSpinShow		= new GameObject[5];	// freespin 過場秀
	private SkeletonAnimation[]						_FreeSpinShowSkeletonAnimation	= new SkeletonAnimation[5];
	private GameObject								_objFreeSpinBeginShow;				// freespin 光盤秀
	private GameObject[]							_objBonusShow			= new GameObject[5];	// bonus game 過場秀
	private SkeletonAnimation[]						_BonusShowSkeletonAnimation		= new SkeletonAnimation[5];
	private GameObject								_objBonusBeginShow;					// bonus game 光盤秀
	private GameObject								_fxOtherPlayerTableFadeoutOnFreeSpin;	// 其他玩家四周出現聚光進入 freespin 畫面
	private ParticleSystem							_particle_freespin;					// 其他玩家四周出現聚光進入 freespin 畫面
	private GameObject								_fxOtherPlayerTableFadeoutOnBonusGame;	// 其他玩家四周出現聚光進入 bonusgame 畫面
	private ParticleSystem							_particle_bonusgame;				// 其他玩家四周出現聚光進入 bonusgame 畫面
	private GameObject[]							_otherPlayerSuperWild	= new GameObject[5];	// 其他玩家 Super Wild
	private GameObject								_originalFever;						// 其他玩家Super Fever
	private GameObject								_otherFever;						// 其他玩家Super Fever
	
	// 	效果秀
	private bool[]									_bRowChangeShowSprite		= new bool[5];

	// Fever
	private bool									bFeverIntoShow 				= false;		// 	進入FeverStart 
	/// <summary>
	/// Set by runOutFeverScreen and cleared by SetFeverReturnNormalPlate. While true, runSlot also
	/// feeds results to the fever sub-plates, and spinPlatePlane spins those sub-plates instead of
	/// the normal reels.
	/// </summary>
	private bool									bFever 						= false;		// fever game is play ? (true | false)
	/// <summary>
	/// Records that the free spin info panel was hidden when fever began, so that playFeverPlateEnd
	/// can show it again.
	/// </summary>
	private bool									bInFreeSpin 				= false;
	/// <summary>
	/// Cleared at the start of each fever spin. It is set when a fever plate changes to a symbol
	/// whose zero-based index is 15 or more, and stop() plays the coin-lock sound once all fever
	/// plates have stopped.
	/// </summary>
	private bool									bFeverCoinLock 				= false;		// fever

	// Prize
	private int					prizeNum;							// 此spin是否有獎 0 無獎 1有獎

	/// <summary>
	/// The previous spin's symbol array. On the next fever spin, a plate whose symbol is unchanged
	/// and at least 15 (zero-based) does not spin again.
	/// </summary>
	private int[]				_pervPlate;
	/// <summary>
	/// Start symbols kept only for other-player seats. initPlateEnd reads them to decide whether
	/// that seat is already in fever.
	/// </summary>
	private int[]				_startFrameWithOther;
	#endregion

	#region test varible
	/// <summary>
	/// Number of fever sub-plates, MAX_PLATE minus 5. That is 20 on a 5 by 5 grid, the same as
	/// result plate ids 0..19.
	/// </summary>
	private int 				_feverMaxPlate 			= 0;
	#endregion

	protected cs_slot_prize_manager_angelheart			_cs_angelheart_prize_manager;
	
	#region Path
	/// <summary>
	/// Scene paths used with GameObject.Find. Start fails with a null reference if an object under
	/// them is missing.
	/// </summary>
	private const string	SPRITE_BACKGROUND_LINK			= "SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/background(Clone)/";
	private const string	UIROOT_LINK						= "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/";
	#endregion
	/// <summary>
	/// Maps symbol numbers in a result to coin multiples that countFeverBet sums. Symbols not in
	/// this table add nothing.
	/// </summary>
	private System.Collections.Generic.Dictionary<int , int> ICON_TO_BET;

	private const int		FEVER_NONE						= 0;
	private const int		FEVER_RUN						= 1;
	/// <summary>
	/// Only FEVER_NONE and FEVER_RUN are used. afterStop reads this together with the result's
	/// bonus flag to choose between entering, continuing and ending fever.
	/// </summary>
	private int						_feverState						= FEVER_NONE;   		// 判斷目前的FEVER 狀態, 0 = 無, 1 = FeverGame進行中
	/// <summary>
	/// Sum of multiplier times play_bet over the current result. countFeverBet replaces it on each
	/// call and does not add to it.
	/// </summary>
	private double					_feverTotalBet					= 0;   					// fever 中的總投注金額
	private int						_feverTotalCoin					= 0;					// fever 中的總投注次數

	private int						_otherfeverState				= FEVER_NONE;   		// 判斷目前的FEVER 狀態, 0 = 無, 1 = FeverGame進行中

	/// <summary>
	/// Fills ICON_TO_BET for symbols 16..26. For example, a result with symbols 16 and 18 gives 20
	/// + 90 = 110 coins.
	/// </summary>
	public cs_slot_manager_angelheart()
	{ 
		ICON_TO_BET = new System.Collections.Generic.Dictionary<int , int>();
		ICON_TO_BET.Add(16 , 20); 
		ICON_TO_BET.Add(17 , 45);
		ICON_TO_BET.Add(18 , 90);
		ICON_TO_BET.Add(19 , 135);
		ICON_TO_BET.Add(20 , 180);
		ICON_TO_BET.Add(21 , 225);
		ICON_TO_BET.Add(22 , 270);
		ICON_TO_BET.Add(23 , 315);
		ICON_TO_BET.Add(24 , 360);
		ICON_TO_BET.Add(25 , 405);
		ICON_TO_BET.Add(26 , 450);
	}

	/// <summary>
	/// Lazily caches the game-specific prize manager, which is found as a component on the shared
	/// _slot_prize_manager object.
	/// </summary>
	protected cs_slot_prize_manager_angelheart getAngelHeartPrizeManager()
	{
		
		if(this._cs_angelheart_prize_manager == null)
		{
			
			this._cs_angelheart_prize_manager = this._slot_prize_manager.GetComponent<cs_slot_prize_manager_angelheart>();
		}
		return this._cs_angelheart_prize_manager;
	}

	#region 初始化

	/// <summary>
	/// Unity entry point. It resolves every scene object by path, builds the other-player copies,
	/// hides all show objects, and then calls initGameObjectEnd.
	/// </summary>
	private void Start () 
	{
		#region Add spine
		for(int i = 0; i < 5; i++)
		{
			// The Find, GetComponent and SkeletonDataAsset calls are chained, so a missing
			// "SpineN" object stops Start with an exception.
			_singerGameObj[i]				= GameObject.Find(SPRITE_BACKGROUND_LINK + "Spine" + (i + 1)) as GameObject;
			_singerAnim[i]					= _singerGameObj[i].GetComponent<SkeletonAnimation>();
			_wildSkeletonAssets[i]			= _singerAnim[i].SkeletonDataAsset;
			_staticSpine[i]					= GameObject.Find(SPRITE_BACKGROUND_LINK + "StaticSpine" + (i + 1)) as GameObject;
		}
		#endregion

		#region Add FeverBatch
		_bgGroup							= GameObject.Find(SPRITE_BACKGROUND_LINK + "BgGroup") as GameObject;
		_horizontalLineGroup				= GameObject.Find(SPRITE_BACKGROUND_LINK + "BG_line_horizontal_group") as GameObject;
		_feverGroup							= GameObject.Find(SPRITE_BACKGROUND_LINK + "FeverGroup") as GameObject;
		_feverGroupScreen					= GameObject.Find(SPRITE_BACKGROUND_LINK + "FeverGroup/screen") as GameObject;
		_feverGroupWord						= GameObject.Find(SPRITE_BACKGROUND_LINK + "FeverGroup/word") as GameObject;
		_feverBoard 						= GameObject.Find(UIROOT_LINK + "menu_button_2/fever_board") as GameObject;
		// The light and dark number arrays both have length 3, so one loop fills both.
		for (int i = 0; i < _feverDarkNum.Length; i++) 
		{
			_feverLightNum[i] = GameObject.Find(UIROOT_LINK + "menu_button_2/fever_board/LightNum/num" + (i + 1)) as GameObject;
			_feverDarkNum[i]  = GameObject.Find(UIROOT_LINK + "menu_button_2/fever_board/DarkNum/num" + (i + 1)) as GameObject;
		}
		_feverLabelBet						= GameObject.Find(UIROOT_LINK + "menu_button_2/fever_board/LabelBet").GetComponent<UILabel>();
		_feverLabelTotalBet					= GameObject.Find(UIROOT_LINK + "menu_button_2/fever_board/LabelTotalBet").GetComponent<cs_scroll_value>();
		_feverLabelReward					= GameObject.Find(UIROOT_LINK + "menu_button_2/fever_board/LabelReward").GetComponent<cs_scroll_value>();
		_freeSpinInfo						= GameObject.Find(UIROOT_LINK + "free_spin_info");

		#endregion
		#region other game show Batch
		// Every transition show starts inactive. Only SwitchFreeSpin and PlayBonusShow turn one
		// on.
		for(int i = 0; i < _objFreeSpinShow.Length; i++)
		{
			_objFreeSpinShow[i]				= GameObject.Find(UIROOT_LINK + "other_game_show/free_spin/show_" + i) as GameObject;
			_FreeSpinShowSkeletonAnimation[i] = _objFreeSpinShow[i].GetComponent<SkeletonAnimation>() as SkeletonAnimation;
			_objFreeSpinShow[i].SetActive(false);
		}
		_objFreeSpinBeginShow			= GameObject.Find(UIROOT_LINK + "other_game_show/free_spin/beginshow_freespin") as GameObject;
		_objFreeSpinBeginShow.SetActive(false);
		for(int i = 0; i < _objBonusShow.Length; i++)
		{
			_objBonusShow[i]				= GameObject.Find(UIROOT_LINK + "other_game_show/bonus_game/show_" + i) as GameObject;
			_BonusShowSkeletonAnimation[i] = _objBonusShow[i].GetComponent<SkeletonAnimation>() as SkeletonAnimation;
			_objBonusShow[i].SetActive(false);
		}
		_objBonusBeginShow				= GameObject.Find(UIROOT_LINK + "other_game_show/bonus_game/beginshow_bonus") as GameObject;
		_objBonusBeginShow.SetActive(false);
		
		_fxOtherPlayerTableFadeoutOnFreeSpin			= GameObject.Find(UIROOT_LINK + "other_game_show/free_spin/fx_appear") as GameObject;
		_fxOtherPlayerTableFadeoutOnFreeSpin.SetActive(false);
		_particle_freespin				= _fxOtherPlayerTableFadeoutOnFreeSpin.GetComponent<ParticleSystem>() as ParticleSystem;
		
		_fxOtherPlayerTableFadeoutOnBonusGame			= GameObject.Find(UIROOT_LINK + "other_game_show/bonus_game/fx_appear") as GameObject;
		_fxOtherPlayerTableFadeoutOnBonusGame.SetActive(false);
		_particle_bonusgame				= _fxOtherPlayerTableFadeoutOnBonusGame.GetComponent<ParticleSystem>() as ParticleSystem;		
		#endregion

		#region 其他玩家 objCache
		// Only other-player seats get these clones. For the local player, _otherPlayerSuperWild
		// and _otherFever stay null, so every use of them is guarded by !isPlayer().
		if(!this.isPlayer())
		{
			GameObject _otherPlayerSuperWild_Original	= GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/background(Clone)/OtherPlayerItem/smallCabaretgirl");
			for(int i = 0; i < 5; i++)
			{
				// 其他玩家 Super Wild
				_otherPlayerSuperWild[i]		= GameObject.Instantiate(_otherPlayerSuperWild_Original) as GameObject;
				_otherPlayerSuperWild[i].transform.parent			= base.gameObject.transform;
				// The clones sit one per column, 171.5 units apart: x = -509, -337.5, -166, 5.5,
				// 177.
				_otherPlayerSuperWild[i].transform.localPosition	= new Vector3(-509f + i * 171.5f, 39f, 0f);
				_otherPlayerSuperWild[i].transform.localScale		= new Vector3(1f, 1.05f, 1f);
				_otherPlayerSuperWild[i].SetActive(false);
			}

			// 其他玩家 Super Fever
			_originalFever					= GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/background(Clone)/OtherPlayerItem/fever");
			_otherFever								= GameObject.Instantiate(_originalFever) as GameObject;
			_otherFever.transform.parent					= base.gameObject.transform;
			_otherFever.transform.localPosition				= new Vector3(-143f, 52f, 0f);
			_otherFever.transform.localScale				= new Vector3(5.5f, 5.5f, 0f);
			_otherFever.SetActive(false);
		}
		#endregion

		#region 其他功能
		cs_slot_main.getInstance.getNguiSlotMenu.SetAutoSkipObjPosition(new Vector3(193f * 1f, -565f * 1f, 0f), new Vector3(193f, -105f, 0f));
		cs_slot_main.getInstance.getNguiNews.SetPosition(-163f, -234f);
		#endregion

		// 初始化結束
		initGameObjectEnd();
		
		// Runs after initGameObjectEnd, so the seat's own objects are already set up before the
		// other players are hidden.
		if(!cs_slot_main.getInstance.IsShowOtherPlayer)
		{
			cs_slot_main.getInstance.HideOtherGamePlayer();
		}
		
		// Registers AfterShowActivityCB, which hides the other systems again while a free spin or
		// bonus show is still on screen.
		cs_slot_main.getInstance.AfterShowActivityCB = AfterShowActivityCB;
	}

	/// <summary>
	/// The delay waited at the end of playFreeSpinAnimationThenSend before the next action is sent.
	/// </summary>
	protected override void PostAwake()
	{

		_freespin_delay_send                     = 0.5f;
	}

	private void initGameObjectEnd()
	{
		// 效果秀
		for(int i = 0; i < _bRowChangeShowSprite.Length; i++)
		{
			// Player seats toggle their static spine frames, and other seats toggle their cloned
			// small frames. Both follow the column flags that initPlate set from the start frames.
			GameObject		superWildFrame	= this.isPlayer() ? _staticSpine[i] : _otherPlayerSuperWild[i];
			superWildFrame.SetActive(_bRowChangeShowSprite[i]);
		}
		
		// 老虎機初始化結束
		initPlateEnd();
	}
	#endregion

	/// <summary>
	/// Creates one plate per grid cell, gives each the angelheart plate script, and places it at OP
	/// + OFF times column or row. It also collects prize positions, links the fever sub-plates and
	/// sets the initial column flags. start_frame is indexed by result plate id, 0..19.
	/// </summary>
	public override void initPlate(GameObject obj, int[] start_frame)
	{
		int bet_id						= (int) cs_player_self_data.getInstance.table_Info.getBetID();
		_slot_id						= cs_xml_data.getInstance.getSlotID( bet_id );
		_isVipSlot						= cs_xml_data.getInstance.isVipSlot(	_slot_id ) > 0			? true : false;
		_isChangeShowSlot				= cs_xml_data.getInstance.isChangeShowSlot(	_slot_id );
		cs_changeshow_data_xml changeShowData 	= cs_xml_data.getInstance.getVipChangeShowData("slot_id" , _slot_id); 
		
		if(changeShowData != null)
		{
			_vipMode					= changeShowData.getShowType;
		}
		
		// MAX_PLATE covers every cell, including the one extra plate per column that has an id of
		// 20 or more.
		MAX_PLATE						= _width * _height ;
		_feverMaxPlate					= MAX_PLATE - 5;
		_slot_plate						= new GameObject[ MAX_PLATE ];
		_cs_nineSquare_plate			= new cs_slot_plate_cabaretgirl_fever[_feverMaxPlate];

		// Plate Id 陣列
		_plate_id = new int[]{
			20, 0, 1, 2, 3, 21, 4, 5, 6, 7, 22, 8, 9, 10, 11, 23, 12, 13, 14, 15, 24, 16, 17, 18, 19
		}; 
		
		for(int i = 0; i < _width; i++)
		{
			for(int j = 0; j < _height; j++)
			{
				float		ofX		= OP_X + OFF_X * i;
				float		ofY		= OP_Y + OFF_Y * j;
				
				GameObject temp		= Instantiate(obj) as GameObject;
				temp.AddComponent<cs_slot_plate_angelheart>();
				temp.transform.parent				= base.gameObject.transform;
				temp.transform.localScale			= new Vector3( 1f, 1f, 1f);
				temp.transform.localPosition		= new Vector3(ofX, ofY, 0);
				
				// Index i * _height + j walks _plate_id column by column. For example, column 1,
				// row 0 is index 5, which gives id 21. Column 1, row 2 is index 7, which gives id
				// 5. Each column therefore starts with an extra plate, and _slot_plate is stored
				// by id.
				temp.name							= "plate_" + _plate_id[ i * _height + j];
				temp.GetComponent<cs_slot_plate_angelheart>().addCycleNum(i);
				
				_slot_plate[_plate_id[i * _height + j]] = temp;
				
				IconSprite s = temp.GetComponent<IconSprite>();
				
				if (s != null) 
				{
					// Result plates show start_frame minus one, because result symbol numbers
					// start at 1. The extra plates have no result, so they get a random frame from
					// 0 to 13 (the upper bound of Random.Range is exclusive).
					if(_plate_id[ i * _height + j] < 20)
					{
						int calcindex				= start_frame[ _plate_id[ i * _height + j] ] - 1;
						s.SetFrame(calcindex);
					}
					else
					{
						int randomindex				= UnityEngine.Random.Range (0, 14);
						s.SetFrame(randomindex);
					}
				}
				
				// Only result plates add a prize position. Because ids 0..19 appear in column
				// order, positions are appended in id order.
				if(_plate_id[ i * _height + j] < 20 )
				{
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(ofX, ofY, 0));
				}
			}
		}
		
		// _slot_plate is indexed by id, so fever sub-plate i lives under result plate i
		// ("FeverPlate/RotationBase").
		for(int i = 0; i < _feverMaxPlate; i++)
		{
			_cs_nineSquare_plate[i]					= getFeverPlateScript(i);
			_cs_nineSquare_plate[i].SetRange( 0, 25);
			_cs_nineSquare_plate[i].initSlot(0 , i, false );
		}
		
		#region 效果秀
		// Column i owns result symbols 4i..4i+3. The column is flagged if any of them equals 1.
		// For example, start_frame[9] == 1 flags column 2, and the break stops checking that
		// column.
		for(int i = 0; i < 5; i++)
		{
			for(int j = 0; j < 4; j++)
			{
				if(start_frame[4 * i + j] == 1)
				{
					_bRowChangeShowSprite[i]	= true;
					break;
				}
			}
		}
		#endregion
		
		#region 其他初始化
		getCsSlotPrizeManager().seatID = _seat_id;
		
		// Only other-player seats keep the start frames, because initPlateEnd returns early for
		// the player.
		if(!this.isPlayer())
		{
			_startFrameWithOther	= start_frame;
		}
		#endregion
	}
	
	/// <summary>
	/// Only runs for another player's seat that has a non-zero net id. It counts start symbols
	/// whose zero-based index is 14 or more, and three or more of them switch on the fever overlay
	/// and FEVER_RUN. For example, start values 15, 16 and 20 give 14, 15 and 19, which makes a
	/// count of 3.
	/// </summary>
	private void initPlateEnd()
	{
		int superwildCount			= 0;
		if(this.isPlayer())
		{
			return;
		}
		if(_startFrameWithOther == null)
		{
			return;
		}

		// A net id of 0 returns before any fever check is made for that seat.
		uint	netId				= cs_main.getInstance.getCsGc.getNetIdFromSeatId[_seat_id];
		
		if(netId == 0)
		{
			return;
		}
		for(int i = 0; i < _startFrameWithOther.Length; i++ )
		{
			if(_startFrameWithOther[i] - 1 >= 14)
			{
				superwildCount++;
			}
		}
		if(superwildCount >= 3)
		{
			_otherFever.SetActive(true);
			_feverState				= FEVER_RUN;
		}
	}

	#region Fever
	/// <summary>
	/// Finds the fever plate script by a fixed child path, so it depends on the plate prefab's
	/// hierarchy.
	/// </summary>
	protected cs_slot_plate_cabaretgirl_fever getFeverPlateScript(int index)
	{
		GameObject gameO								= _slot_plate[index];
		cs_slot_plate_cabaretgirl_fever temp			= gameO.transform.Find("FeverPlate/RotationBase").GetComponent<cs_slot_plate_cabaretgirl_fever>();
		return temp;
	}
	#endregion

	#region Init Wild Count
	/// <summary>
	/// Clears the column flags before the base reset. runSlot then sets them again from the new
	/// result.
	/// </summary>
	public override void initSlotState()
	{
		for(int i = 0; i < _bRowChangeShowSprite.Length; i++)
		{
			_bRowChangeShowSprite[i]		= false;
		}
		base.initSlotState();
	}
	#endregion

	#region 老虎機的動作
	// 滾輪
	public override void runSlot( cs_slots_result_data slots_result_data , bool free_spin, bool isFeverGame )
	{
		// Stays null while the plates are prepared, and is assigned near the end of runSlot, once
		// every plate target has been written.
		_slots_result_data					= null;
		
		// 每次開始設定是否為Freespin
		if(_is_free_spin != free_spin && !isFeverGame && this.isPlayer())
		{
			// The free spin transition show only changes when the free spin flag actually flips,
			// for the local player, outside a fever game.
			SwitchFreeSpin(free_spin);
		}
		
		// Saved after the comparison above, so the next spin compares against this spin's mode.
		_is_free_spin = free_spin;
		
		#region 特效秀初始化
		// Clears last spin's column show before the new result can set the flags again.
		if(this.isPlayer())
		{
			StopSpine();
			for (int i=0; i < _staticSpine.Length; i++)
			{
				_staticSpine[i].SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < _otherPlayerSuperWild.Length; i++)
			{
				_otherPlayerSuperWild[i].SetActive(false);
			}
		}
		#endregion

		// 初始化
		initSlotState();
		
		// 線全部初始化
		hideAllLine();
		
		// During fever the player's bet totals are recounted from the new result, and every fever
		// sub-plate is reset before spinPlatePlane spins it.
		if( _feverState == FEVER_RUN && this.isPlayer() )
		{
			countFeverBet(slots_result_data);
			
			for(int i = 0; i < _feverMaxPlate; i++)
			{
				getFeverPlateScript(i).resetSpin();
			}
			
		}

		// Picks the completion callback that afterStop will call once. A special_event value of 1
		// switches to the jackpot variant in both modes.
		if(!_is_free_spin)
		{
			_spinEndCallback = onSpinComplete;
			if(slots_result_data.special_event == 1)
			{
				_spinEndCallback = onJackpotSpinComplete;
			}
		}
		else
		{
			_spinEndCallback	= onFreeSpinComplete;
			
			if(slots_result_data.special_event == 1)
			{
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}
		
		// 下結果
		prizeNum = getAngelHeartPrizeManager().registerPrizeLayer(slots_result_data, seatID, _feverState );

		// vip 停止圖示處理
		if( _isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
		{
			// Result index i is also the plate id, so _slot_plate[i] is the matching plate. The -1
			// turns symbol numbers into zero-based frames. Only the VIP path also passes the first
			// symbol and the VIP mode.
			for(int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
			{
				cs_slot_plate_angelheart plateScript		= _slot_plate[i].GetComponentInChildren<cs_slot_plate_angelheart>();
				plateScript._vipMode						= _vipMode;
				plateScript._final_plate					= slots_result_data.source_symbol_types[i] - 1;
				plateScript._final_plate_first				= slots_result_data.source_symbol_types_first[i] - 1;
			}
		}
		else
		{
			for(int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
			{
				cs_slot_plate_angelheart plateScript		= _slot_plate[i].GetComponentInChildren<cs_slot_plate_angelheart>();
				plateScript._final_plate					= slots_result_data.source_symbol_types[i] - 1;	
			}
		}
		
		// The fever sub-plates get the same targets. This indexes _cs_nineSquare_plate by result
		// index, so the result array can be no longer than _feverMaxPlate here.
		if(bFever)
		{
			for(int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
			{
				cs_slot_plate_cabaretgirl_fever plateScript	= _cs_nineSquare_plate[i];
				plateScript._final_plate					= slots_result_data.source_symbol_types[i] - 1;	
			}
		}
		
		#region 決定效果秀的鋼管女郎列數
		// Same column rule as in initPlate. Column i is flagged if any of the result symbols
		// 4i..4i+3 equals 1.
		for(int i = 0; i < 5; i++)
		{
			for(int j = 0; j < 4; j++)
			{
				if(slots_result_data.source_symbol_types[4 * i + j] == 1)
				{
					_bRowChangeShowSprite[i]	= true;
					break;
				}
			}
		}
		#endregion
		
		_slots_result_data					= slots_result_data;

		// A bonus result whose first show entry is a fever combo with row count 3 and ShowDataB of
		// 0 goes straight into the fever screen before the reels spin.
		if(slots_result_data.bonus && slots_result_data.ShowType != null && slots_result_data.ShowType[0] == (int)WinComboType.WIN_COMBO_TYPE_FEVER && slots_result_data.ShowDataA[0] == (long) WinRowCountType.WIN_ROW_COUNT_TYPE_3 && slots_result_data.ShowDataB[0] == (long) 0)
		{
			BreakLineReturnToFever();
		}

		// Started by name, so the coroutine can also be stopped by its name string.
		StartCoroutine("spinPlatePlane");	
	}
	
	// 滾動
	protected override IEnumerator spinPlatePlane()
	{
		bool fastSpin			= _slots_result_data.fastspin;
		// Fever spin: spins the 20 sub-plates and shows them. The normal reels stay still.
		if(bFever)
		{
			bFeverCoinLock		= false;
			PlayMusicFever();

			// 開始進行 fever 輪盤
			for(int i = 0; i < _feverMaxPlate; i++)
			{
				cs_slot_plate_cabaretgirl_fever plateScript	= _cs_nineSquare_plate[i];
				_slot_plate[i].transform.Find("FeverPlate").gameObject.SetActive(true);
				if(_pervPlate != null)
				{
					// With a previous result, a plate spins if its new zero-based symbol is below
					// 15 or has changed. For example, 17 then 17 gives 16 both times, so the plate
					// does not spin and counts as stopped. 3 then 18 spins, and because 17 is 15
					// or more and new, it also sets the coin-lock flag.
					if(_slots_result_data.source_symbol_types[i] - 1 < 15 || _pervPlate[i] != _slots_result_data.source_symbol_types[i])
					{
						if(_slots_result_data.source_symbol_types[i] - 1 >= 15 && _pervPlate[i] != _slots_result_data.source_symbol_types[i])
						{
							bFeverCoinLock		= true;
						}
						plateScript.Spin(fastSpin);
					}
					else
					{
						// A plate that does not spin still adds to _stop_conut, so the count in
						// stop() can reach its total.
						SlotStop();
						continue;
					}
				}
				else
				{
					plateScript.Spin(fastSpin);
				}

			}
		}
		else
		{
			// 一般滾動
			for(int i = 0; i < _width; i++)
			{
				// j walks column i's slice of _plate_id, which includes the extra top plate, so
				// every one of the _width * _height plates spins.
				for(int j = i * _height; j < _height + (i * _height); j++)
				{
					cs_slot_plate_angelheart plateScript = _slot_plate[_plate_id[j]].GetComponent<cs_slot_plate_angelheart>();
					
					// In VIP mode 2, only the column equal to getSpSymbolRow spins with the
					// special flag. Any other mode, or a missing table entry, spins normally.
					if(_isChangeShowSlot && _vipMode == (int) AngelHeartVipType.VIP_ANGEL_HEART_MODE_2)
					{
						cs_changeshow_data_xml temp 	= cs_xml_data.getInstance.getVipChangeShowData("slot_id" , _slot_id);
						
						if(temp != null)
						{
							if(i == temp.getSpSymbolRow)
							{
								plateScript.Spin(fastSpin , true);
							}
							else
							{
								plateScript.Spin(fastSpin , false);
							}
						}
						else
						{
							plateScript.Spin(fastSpin , false);
						}
					}
					else
					{
						plateScript.Spin(fastSpin , false);
					}
				}
				// Yields once per column, so the columns start one frame apart.
				yield return null;
			}
		}
		// Saved on every spin, fever or not, for the next fever comparison.
		_pervPlate			= _slots_result_data.source_symbol_types;
		yield return null;
	}

	/// <summary>
	/// Stop handler for fever sub-plates. It adds to the same _stop_conut as SlotStop and finishes
	/// at _width * _height - 5, which is 20 on a 5 by 5 grid. The counter is reset to 0 in
	/// afterStop, not here.
	/// </summary>
	public override void stop()
	{
		_stop_conut ++;
		playSound_reelStop(-1);
		int temp	= (_width * _height) - 5;
		if(_stop_conut >= temp)
		{
			if(bFeverCoinLock)
			{
				PlaySoundFeverCoinLock();
			}
			GameStateSubject.Instance.SubjectNotify((int)cs_game_state_main.ENUM.FSM.CHECK_SLOT_SPINNING, null);
			afterStop();
		}
	}

	/// <summary>
	/// Stop handler for normal plates. It finishes only after every plate, including the extra top
	/// plates, has stopped. Fever plates skipped in spinPlatePlane also come here, adding to the
	/// same counter that stop() compares with its smaller total.
	/// </summary>
	public override void SlotStop(int plateIndex = -1)
	{
		_stop_conut += 1;
		int need		= (_width * _height) ;

		playSound_reelStop();
		if (_stop_conut >= need)
		{
			GameStateSubject.Instance.SubjectNotify((int)cs_game_state_main.ENUM.FSM.CHECK_SLOT_SPINNING, null);

			// Only VIP mode 2 with a VIP animation delays afterStop for the column show. Every
			// other case calls afterStop at once.
			if(_isChangeShowSlot && _slots_result_data.vipAnim > 0)
			{
				if(_vipMode == (int) AngelHeartVipType.VIP_ANGEL_HEART_MODE_2)
				{
					StartCoroutine(playVipAction_mode1(isPlayer()));
				}
				else
				{
					afterStop();
				}
			}
			else
			{
				afterStop();
			}
			
		}
	}
	
	/// <summary>
	/// Player: swaps in random skeletons, plays the flagged columns, and waits 2 seconds before
	/// afterStop. Other seat: shows the small frames and finishes at once.
	/// </summary>
	protected override IEnumerator playVipAction_mode1(bool isPlayer)
	{
		if(isPlayer)
		{
			RandomWildSpineSkeletonAsset();
			StartCoroutine(PlaySpine());
			PlaySoundCabaretgirlShow();
			yield return new WaitForSeconds(2f);
			afterStop();
		}
		else
		{
			StartCoroutine(playOtherPlayersVipAction());
		}
		yield break;
	}
	
	protected override IEnumerator playOtherPlayersVipAction()
	{
		for(int i = 0; i < _bRowChangeShowSprite.Length; i++)
		{
			if(_bRowChangeShowSprite[i])
			{
				_otherPlayerSuperWild[i].SetActive(true);
			}
		}
		// Reset before afterStop, which also resets the counter at its end.
		_stop_conut = 0;
		afterStop();
		yield break;
	}
	#endregion

	#region 特效
	/// <summary>
	/// Calls and clears the spin callback first, then reports the seat and win value. It then
	/// chooses a coroutine name in order: fever start, fever continue, fever end, then line and
	/// special prizes. Fever checks take priority over any line win in the same result.
	/// </summary>
	protected override void afterStop()
	{
		if(_spinEndCallback != null)
		{
			_spinEndCallback(_slots_result_data);
			_spinEndCallback = null;
		}

		// Payload order is seat id, then win_line_value.
		ArrayList arr = new ArrayList();
		arr.Add(_seat_id);
		arr.Add(_slots_result_data.win_line_value);
		GameStateSubject.Instance.SubjectNotify((int) cs_game_state_main.ENUM.FSM.PLAYER_BINGO, arr);
		
		// 是否有bonus(Fever)然後觸發Bonus開始
		if(_feverState == FEVER_NONE && _slots_result_data.bonus)
		{
			_animation_name		= "playBonusAnimationThenSend";
			_run_prize_animation = true;
		}
		else if(_feverState == FEVER_RUN && _slots_result_data.bonus)
		{
			_animation_name		= "playFeverPlate";
			_run_prize_animation = true;
		}
		else if(_feverState == FEVER_RUN && !_slots_result_data.bonus)
		{
			_animation_name		= "playFeverPlateEnd";
			_run_prize_animation = true;
		}
		else if(getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0)
		{
			// A prize layer or positive win value only gets an animation if one of these holds.
			// Otherwise neither an animation nor an action is set here.
			if(_slots_result_data.win_line_number > 0 || _slots_result_data.special_event == 1 || _slots_result_data.special_event == 5 || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0)
			{
				if(this.isPlayer())
				{
					cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
				}
				// The branches below are tried in order, so a scatter result outranks every
				// special event and big win.
				if(_slots_result_data.scatter)
				{
					_animation_name = "playFreeSpinAnimationThenSend";
					
					if(this.isPlayer())
					{
						playSound_winScatter();		//freespin特效音表在這裡播~
						PlayerMusicFreeSpin();		//freespin背景音樂在這裡播~
						cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
						playSlotAnimation(800);      //freespin時中獎特效
					}
				}
				else if(_slots_result_data.special_event == 1)
				{
					
					_animation_name = "playFullPrizeAnimation";
					changeState(3);
					playSound_winJackpot();
					
					if(this.isPlayer())
					{
						playSlotAnimation(1300);
					}
				}
				else if(_slots_result_data.special_event == 5)
				{
					_animation_name = "playFullPrizeAnimation";
					changeState(6);
					PlaySoundMachineJP();	
					if(this.isPlayer())	
					{
						playSlotAnimation(1400);	//時中獎特效
					}
				}
				else if(_slots_result_data.special_event == 2)
				{
					_animation_name = "playFullPrizeAnimation";
					changeState(5);	
					playSound_winLine();
					if(this.isPlayer())
					{
						playSlotAnimation(1200);
					}
				}
				else if( isBigWin() )
				{
					_animation_name = "playFullPrizeAnimation";
					changeState(2);
					playSound_winLine();
					if(this.isPlayer())
					{
						playSlotAnimation(1100);
					}
				}
				// 一般狀態獎項結算
				else if(_is_free_spin)
				{
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine();
				}
				else if(this.isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch )
				{
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine();

				}
				else
				{
					_animation_name = "playFullPrizeAnimation";
					if(this.isPlayer())  // 播放每個玩家的音樂
					{
						cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
						playSound_winLine();
						playSlotAnimation(600);
					}
				}
				_run_prize_animation	= true;
				// Runs for every animated prize branch above, not only for scatter results.
				_cs_slot_prize_manager.addFreeSpinTimes();	
			}
		}
		else
		{
			if(this.isPlayer())
			{
				cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			}
		}
		
		// Reset after every branch, so the next spin's stop count starts from zero.
		_stop_conut = 0;
		doBeforeLeaving();
	}
	
	/// <summary>
	/// Bonus entry sequence: flashes the win lines twice (0.25 s on, 0.2 s off), hides the bonus
	/// plates, shows the prize board for 1.7 s, plays the player's begin show for 2 s, restores the
	/// plates, and then enters fever. The player then sends the next action.
	/// </summary>
	protected override IEnumerator playBonusAnimationThenSend()
	{	
		// Sized from win_line_number, so win_line_datas must hold at least that many entries.
		int[] win_line			= new int[ _slots_result_data.win_line_number ];
		
		for(int i = 0; i < win_line.Length ; i++)
		{
			win_line[i]			= _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		// 判斷是否有順便獲獎
		if(getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize( ) )
		{
			base.StartCoroutine(hideReelEffect(0.5f));
		}
		
		if(win_line.Length > 0)
		{
			yield return new WaitForSeconds(0.1f);
			
			int count = 0;
			
			while(count < 2)
			{
				for(int i = 0; i < win_line.Length; i ++)
				{
					showPrizelLine(win_line[i]);
				}

				yield return new WaitForSeconds(0.25f);
				
				for(int i = 0; i < win_line.Length; i ++)
				{
					hidePrizelLine(win_line[i]);
				}
				
				yield return new WaitForSeconds(0.2f);
				
				count++;
			}
			
			yield return new WaitForSeconds(0.5f);
			
		}
		
		SlotsWinBonusData bonus_data	= _slots_result_data.win_bonus_data;
		
		// 關閉所有繁星圖層
		for(int i = 0; i < bonus_data.loc.Length; i++)
		{
			// bonus_data.loc holds plate ids. They are hidden while the board shows and turned
			// back on after the begin show.
			_slot_plate[bonus_data.loc[i]].SetActive(false);
		}
		
		// 顯示TotalBoard獎項
		getCsSlotPrizeManager().showPrize(0, 0);

		// 下方特效音
		PlaySoundFeverCoinLock();
		
		yield return new WaitForSeconds(1.7f);

		// 關閉計分板
		getCsSlotPrizeManager().hidePrize(0);
		
		if(this.isPlayer())
		{
			if(!_objBonusBeginShow.activeSelf)
			{
				_objBonusBeginShow.SetActive(true);
			}
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
			playSound_winScatter();
			_fxOtherPlayerTableFadeoutOnBonusGame.SetActive(true);
			_particle_bonusgame.Play();
		}

		yield return new WaitForSeconds(2.0f);
		
		// 顯示背景
		for(int i = 0; i < bonus_data.loc.Length; i++)
		{
			_slot_plate[bonus_data.loc[i]].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		if(_objBonusBeginShow.activeSelf)
		{
			_objBonusBeginShow.SetActive(false);
		}

		// For other seats this only switches on the fever overlay and state.
		PlayFeverIntoShow();

		if(GameConfig.DEBUG)
		{
			Debug.Log("playBonusAnimationThenSend 結束準備進入下一個狀態");
		}
		
		// 準備下個狀態
		if(this.isPlayer())
		{
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}

		yield break;
	}

	private void BreakLineReturnToFever()
	{
		// Player: places the screen and word at y -986 and then enters fever, whose tween moves
		// them to -404. Other seat: switches on the overlay only.
		if(this.isPlayer())
		{
			Debug.LogWarning("[AngelHeart] BreakLineReturnToFever ");
			Vector3 temScreenPos	= _feverGroupScreen.transform.localPosition;
			Vector3 temWordPos		= _feverGroupWord.transform.localPosition;
			Vector3 temPos			= _feverGroup.transform.localPosition;
			_feverGroupScreen.transform.localPosition	= new Vector3(temScreenPos.x,  -986f, temScreenPos.z);
			_feverGroupWord.transform.localPosition		= new Vector3(temWordPos.x, -986f, temWordPos.z);
			runOutFeverScreen();
		}
		else
		{
			_otherFever.SetActive(true);
			_feverState			= FEVER_RUN;
		}
	}

	// 我方進入FeverBonus
	private bool PlayFeverIntoShow()
	{

		// Returns true only for the player's seat. The player's free spin panel is hidden and
		// remembered in bInFreeSpin before the fever screen runs.
		Debug.LogWarning("[AngelHeart] Bonus start 1");
		if(this.isPlayer())
		{
			Vector3 temScreenPos	= _feverGroupScreen.transform.localPosition;
			Vector3 temWordPos		= _feverGroupWord.transform.localPosition;
			
			Vector3 temPos			= _feverGroup.transform.localPosition;
			
			if(_freeSpinInfo.activeSelf)
			{
				bInFreeSpin			= true;
				_freeSpinInfo.SetActive(false);
			}
			runOutFeverScreen();
			
			return true;
		}
		else
		{
			_otherFever.SetActive(true);
			_feverState			= FEVER_RUN;
			return false;
		}
	}

	// 進入 Fever 模式
	private void runOutFeverScreen()
	{

		Debug.LogWarning("[AngelHeart] Bonus start 2");
		// The order matters. The plates are set and bFever is raised before the board, and
		// countFeverBet runs before the labels read _feverTotalCoin and _feverTotalBet.
		Vector3 _temp			= _bgGroup.transform.localPosition;
		_bgGroup.transform.localPosition	= new Vector3(_temp.x, _temp.y,  -20);
		_horizontalLineGroup.SetActive(true);
		
		SetFeverFirstPlate();						//跑出來的時候第一盤的圖示會在正中間直接停止
		bFever							= true;
		
		_feverBoard.SetActive(true);
		// level must be between 1 and 3, or SetFeverBoardTime logs and leaves the lights as they
		// were.
		SetFeverBoardTime(_slots_result_data.win_bonus_data.level);
		_feverState						= FEVER_RUN;

		countFeverBet(_slots_result_data);
		_feverLabelBet.text	= GMethod.conversionCashPoint (_slots_result_data.play_bet, 3 , ",");		// fever 下注金額
		_feverLabelTotalBet.PlayScrollValue(_feverTotalCoin, 1, 1.5f);											// fever 下注金額倍數
		_feverLabelReward.PlayScrollValue(_feverTotalBet, 1, 1.5f);												// fever 下注倍數乘法算法 
		
		PlayBonusShow();
	}
	
	// 顯示Bonus時一開始先SetBoard的FirstPlate
	private void SetFeverFirstPlate()
	{
		// Each fever sub-plate snaps to its result without spinning. Symbols 15 or above
		// (zero-based) stay in colour and the rest turn grey. The screen and word then tween for
		// 0.5 s to y -404.
		for(int i = 0; i < _feverMaxPlate; i++)
		{
			cs_slot_plate_cabaretgirl_fever plateScript	= _cs_nineSquare_plate[i];
			plateScript._final_plate					= _slots_result_data.source_symbol_types[i] - 1;
			plateScript.SetFinalPlate();
			if(_slots_result_data.source_symbol_types[i] - 1 >= 15)
			{
				_cs_nineSquare_plate[i].SetAllGray(false);
			}
			else
			{
				_cs_nineSquare_plate[i].SetAllGray(true);
			}
			_slot_plate[i].transform.Find("FeverPlate").gameObject.SetActive(true);
		}

		Vector3 temScreenPos	= _feverGroupScreen.transform.localPosition;
		Vector3 temWordPos		= _feverGroupWord.transform.localPosition;
		HOTween.To(_feverGroupScreen.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(temScreenPos.x, -404f, temScreenPos.z)).Ease(EaseType.EaseOutQuad));
		HOTween.To(_feverGroupWord.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(temWordPos.x, -404f, temWordPos.z)).Ease(EaseType.EaseOutQuad));
	}
	
	// 每滾動停一個會確認result
	private IEnumerator playFeverPlate()
	{
		// Continues fever for the player. prizeNum comes from registerPrizeLayer in runSlot, and a
		// value of zero skips the board and its 1.7 s wait. The next action is sent either way.
		if(this.isPlayer())
		{
			SetFeverBoardTime(_slots_result_data.win_bonus_data.level);
			if(getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
			{
				base.StartCoroutine(hideReelEffect(0.5f));
			}
			
			if(prizeNum != 0)
			{
				_feverLabelBet.text	= GMethod.conversionCashPoint (_slots_result_data.play_bet, 3 , ",");		// fever 下注金額
				_feverLabelTotalBet.PlayScrollValue(_feverTotalCoin, 1, 1.5f);										// fever 下注金額倍數
				_feverLabelReward.PlayScrollValue(_feverTotalBet, 1, 1.5f);							// fever 下注倍數乘法算法 
				getCsSlotPrizeManager().showPrize(0, 0);											// 桌遊連線獎項跳字板
				
				// 獎項播顯時間
				yield return new WaitForSeconds(1.7f);
				getCsSlotPrizeManager().hidePrize(0);												// 桌遊連線獎項跳字板
			}
			
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}

	}
	
	// Bonus結束
	private IEnumerator playFeverPlateEnd()
	{
		// Ends fever for the player. It shows the final prize for 1.7 s, sends the action, puts
		// the plates back, hides the fever visuals, and only after another 0.5 s clears
		// _feverState. Other seats just hide the overlay.
		Debug.LogWarning("[AngelHeart] Bonus game to end  3");
		if(this.isPlayer())
		{
			if(getCsSlotPrizeManager().isReelPrizeSystemAndisReelPrize())
			{
				base.StartCoroutine(hideReelEffect(0.5f));
			}
			getCsSlotPrizeManager().showPrize(0, 0);											// 桌遊連線獎項跳字板
			StopMusicFever();
			
			PlaySoundGetBonus();

			// 獎項播顯時間
			yield return new WaitForSeconds(1.7f);
			getCsSlotPrizeManager().hidePrize(0);												// 桌遊連線獎項跳字板
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			
			// Runs while _slots_result_data still holds the final result, because the normal
			// plates are set from it.
			SetFeverReturnNormalPlate();
			_feverBoard.SetActive(false);
			_horizontalLineGroup.SetActive(false);
			Vector3 bgPos			= _bgGroup.transform.localPosition;
			_bgGroup.transform.localPosition					= new Vector3(bgPos.x, bgPos.y,  0);
			
			for(int i=0; i < _objBonusShow.Length; i++)
			{
				if(_objBonusShow[i].activeSelf == true)
				{
					_objBonusShow[i].SetActive(false);
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			// Shows the free spin panel again only if PlayFeverIntoShow hid it.
			if(bInFreeSpin)
			{
				bInFreeSpin			= false;
				_freeSpinInfo.SetActive(true);
			}
			
			_feverState = FEVER_NONE;
			cs_slot_main.getInstance.SetVisibleOtherSystemOnScene(true, true, true);
		}
		else
		{
			_otherFever.SetActive(false);
			_feverState = FEVER_NONE;
		}
		
		yield break;
	}
	
	// 結束 Fever 模式 把Plate 返回到原位
	private void SetFeverReturnNormalPlate()
	{
		// Sets each fever sub-plate to frame 0, removes the grey, and hides its icons. The normal
		// plate underneath then shows the last result's symbol, so the board keeps the final fever
		// layout.
		for(int i = 0; i < _feverMaxPlate; i++)
		{
			cs_slot_plate_cabaretgirl_fever plateScript	= _cs_nineSquare_plate[i];
			plateScript._final_plate					= 0;
			plateScript.SetFinalPlate();
			_cs_nineSquare_plate[i].SetAllGray(false);
			_cs_nineSquare_plate[i].HideAllIcon();

			cs_slot_plate_angelheart temp				= _slot_plate[i].GetComponentInChildren<cs_slot_plate_angelheart>();
			IconSprite s								= temp.GetComponent<IconSprite>();
			s.SetFrame(_slots_result_data.source_symbol_types[i] - 1);	
		}
		bFever	= false;
	}
	#endregion
	
	public override void closeEffect()
	{
		// Only other-player seats hide their fever overlay here.
		if(!this.isPlayer())
		{
			_otherFever.SetActive(false);
		}
	}
	
	// 顯示目前的FEVER次數, 現在的次數
	private void SetFeverBoardTime(int num)
	{
		// For example, num = 2 turns all three lights off and then lights only _feverLightNum[1].
		// A value of 0 or 4 logs and returns with the lights unchanged.
		if(num > 3 || num < 1)
		{
			Debug.Log("Fever Time is error.");
			return;
		}
		
		for(int i = 0; i < 3; i++)
		{
			_feverLightNum[ i ].SetActive(false);
		}
		
		_feverLightNum[num - 1].SetActive(true);
	}

	// 中獎獎金
	private void PlayBonusShow()
	{

		// Does nothing while any bonus show is already active. Otherwise it starts one randomly
		// chosen show looping "animation2" and hides the other scene systems.
		for(int i = 0; i < _objBonusShow.Length; i++)
		{
			if(_objBonusShow[i].activeSelf == true)
			{
				return;
			}
		}
		Debug.LogWarning("[PlayBonusShow] Start ");
		int		count	= RandomEx.GetInt(0, _objBonusShow.Length);
		_objBonusShow[count].SetActive(true);
		
		_BonusShowSkeletonAnimation[count].AnimationState.SetAnimation(0, "animation2", true);
		_BonusShowSkeletonAnimation[count].AnimationState.Update(0);
		cs_slot_main.getInstance.SetVisibleOtherSystemOnScene(false, false, false, true, true, false);
	}

	public override void playSound_winScatter()
	{
		if(this.isPlayer())
		{
			// Each sound helper only plays for the local player and builds its key with
			// string.Format, here "freespin_bonus_1".
			cs_main.getInstance.getCsAudioM.playEffectSound(
				string.Format("freespin_bonus_{0}",
					(int)1), false);
		}
	}

	public void PlaySoundFeverInto()
	{
		if(this.isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(
				string.Format("bonus_{0}",
					(int)1), false);
		}
	}

	public void PlaySoundFeverCoinLock()
	{
		if(this.isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)2), false);
		}
	}

	public void PlaySoundMachineJP()
	{
		if(this.isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)3), false);
		}
	}

	public void PlaySoundGetBonus()
	{
		if(this.isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)4), false);
		}
	}

	public void PlaySoundCabaretgirlShow()
	{
		if(this.isPlayer())
		{
			// Random.Range with ints excludes the upper bound, so the key is one of "bonus_5" to
			// "bonus_9".
			int index			= UnityEngine.Random.Range(5, 10);
			cs_main.getInstance.getCsAudioM.playEffectSound(
				string.Format("bonus_{0}",
					index), false);
		} 
	}

	public void PlayMusicFever()
	{
		if(this.isPlayer())
		{
			// Fever music only plays if BGM_4 is loaded. Otherwise the current music keeps
			// playing.
			if(cs_main.getInstance.getCsAudioM.hasMusic((int) cs_audio_manager.bgm_index.BGM_4))
				cs_main.getInstance.getCsAudioM.playBGMusic((int) cs_audio_manager.bgm_index.BGM_4);
		}
	}

	public void StopMusicFever()
	{
		if(this.isPlayer())
		{
			// Also called from SwitchFreeSpin when leaving free spins, so both paths go back to
			// BGM_3.
			cs_main.getInstance.getCsAudioM.playBGMusic((int) cs_audio_manager.bgm_index.BGM_3);
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		} 
	}
	
	private void PlayerMusicFreeSpin()
	{
		if(this.isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playBGMusic((int) cs_audio_manager.bgm_index.BGM_12);
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		}
	}
		
	private void RandomWildSpineSkeletonAsset()
	{
		// Each column draws independently from the five captured assets, so two columns can get
		// the same one. Initialize(true) rebuilds the skeleton with the new asset.
		for (int i = 0 ; i < _wildSkeletonAssets.Length ; i++)
		{
			int n									= RandomEx.GetInt(0, 5);
			_singerAnim[i].skeletonDataAsset		= _wildSkeletonAssets[n];
			_singerAnim[i].Initialize(true);
		}
	}
		
	private IEnumerator PlaySpine()
	{
		// Only flagged columns show their singer, each playing "animation" once from its first
		// frame.
		for (int i=0; i < _bRowChangeShowSprite.Length; i++)
		{
			if(_bRowChangeShowSprite[i])
			{
				_singerGameObj[i].SetActive(true);
				_singerAnim[i].AnimationState.SetAnimation(0, "animation", false);
				_singerAnim[i].AnimationState.Update(0);
			}
		}
		yield return null;
	}

	private void StopSpine()
	{
		// Hides all five singers, whether or not their column was flagged.
		for (int i=0; i < _bRowChangeShowSprite.Length; i++)
		{
			_singerGameObj[i].SetActive(false);
		}
	}

	#region 範本沒有的function
	private void countFeverBet(cs_slots_result_data slots_result_data)
	{
		// Sums the multiplier for each listed symbol. For example, with play_bet 100 and symbols
		// 16 and 20, the coin total is 20 + 180 = 200 and the bet total is 200 × 100 = 20000.
		double tempBet	= 0;
		int tempCount	= 0;
		for(int i=0; i < slots_result_data.source_symbol_types.Length; i++)
		{
			if(ICON_TO_BET.ContainsKey(slots_result_data.source_symbol_types[i]))
			{
				tempBet		+= ICON_TO_BET[slots_result_data.source_symbol_types[i]] * slots_result_data.play_bet;
				tempCount	+= ICON_TO_BET[slots_result_data.source_symbol_types[i]];
			}
		}
		_feverTotalBet	= tempBet;
		_feverTotalCoin	= tempCount;
	}
	#endregion
	#region FreeSpin

	/// <summary>
	/// 轉換免費遊戲
	/// </summary>
	/// <param name="IsFreeSpin">Is free game.</param>
	private void SwitchFreeSpin(bool IsFreeSpin)
	{
		// Entering free spins starts one random looping show and hides the other systems. Leaving
		// turns off any active show, restores the systems, and switches the music back.
		if(IsFreeSpin)
		{
			int		count	= RandomEx.GetInt(0, _objFreeSpinShow.Length);
			_objFreeSpinShow[count].SetActive(true);
			_FreeSpinShowSkeletonAnimation[count].AnimationState.SetAnimation(0, "animation2", true);
			 _FreeSpinShowSkeletonAnimation[count].AnimationState.Update(0);
			cs_slot_main.getInstance.SetVisibleOtherSystemOnScene(false, false, false, true, true, false);
		}
		else
		{
			for(int i = 0; i < _objFreeSpinShow.Length; i++)
			{
				if(_objFreeSpinShow[i].activeSelf == true)
				{
					_objFreeSpinShow[i].SetActive(false);
				}
			}
			cs_slot_main.getInstance.SetVisibleOtherSystemOnScene(true, true, true);
			
			StopMusicFever();
		}
	}

	protected override IEnumerator playFreeSpinAnimationThenSend()
	{	
		// Built from win_line_number in the same way as in playBonusAnimationThenSend.
		int[] win_line			= new int[ _slots_result_data.win_line_number ];
		
		for(int i = 0; i < win_line.Length ; i++)
		{
			win_line[i]			= _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		if(this.isPlayer())
		{
			if(!_objFreeSpinBeginShow.activeSelf)
			{
				_objFreeSpinBeginShow.SetActive(true);
			}
			_fxOtherPlayerTableFadeoutOnFreeSpin.SetActive(true);
			_particle_freespin.Play();
		}

		SlotsWinScatterData Scatter_data		= _slots_result_data.win_scatter_data;
		
		// 關閉所有繁星圖層
		for(int i = 0; i < Scatter_data.loc.Length; i++)
		{
			// Scatter plates whose symbol is in _dontHideOnPrize stay visible. The same test is
			// used when the plates are shown again, so hiding and showing stay paired.
			if(!_dontHideOnPrize.Contains(_slots_result_data.source_symbol_types[Scatter_data.loc[i]]))
			{
				_slot_plate[Scatter_data.loc[i]].SetActive(false);
			}
		}
		
		// 顯示TotalBoard獎項
		getCsSlotPrizeManager().showPrize(0, 0);
		
		// 獎項播顯時間
		yield return new WaitForSeconds(1.7f);

		// 關閉計分板
		getCsSlotPrizeManager().hidePrize(0);

		yield return new WaitForSeconds(0.3f);
		if(_objFreeSpinBeginShow.activeSelf)
		{
			_objFreeSpinBeginShow.SetActive(false);
		}
		// 顯示背景
		for(int i = 0; i < Scatter_data.loc.Length; i++)
		{
			if(!_dontHideOnPrize.Contains(_slots_result_data.source_symbol_types[Scatter_data.loc[i]]))
			{
				_slot_plate[Scatter_data.loc[i]].SetActive(true);
			}
		}
		
		yield return new WaitForSeconds(_freespin_delay_send);
		
		Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
		
		// 準備下個狀態
		if(this.isPlayer())
		{
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}

		yield break;
	}
	#endregion

	// 螢幕轉動完畢後做的處理, 
	public void AfterShowActivityCB()
	{
		// Called after the activity screen closes. If a free spin or bonus show is still active,
		// the other systems are hidden again, and the first active show found ends the checks.
		for(int i = 0; i < 5; i++)
		{
			if(_objFreeSpinShow[i].activeSelf == true)
			{
				cs_slot_main.getInstance.SetVisibleOtherSystemOnScene(false, false, false, true, true, false);
				return;
			}
		}

		for(int i = 0; i < 5; i++)
		{
			if(_objBonusShow[i].activeSelf == true)
			{
				cs_slot_main.getInstance.SetVisibleOtherSystemOnScene(false, false, false, true, true, false);
				return;
			}
		}
	}
}
