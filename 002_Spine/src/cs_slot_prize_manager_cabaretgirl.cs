/*
 * Builds, for each spin of the cabaret-girl machine, the hidden GameObject layers that show
 * winning symbols, cloning template images collected once in Start. registerPrizeLayer picks one
 * case from the result (scatter, Fever bonus, Fever spin, or win lines) and fills _prize_layer
 * through creatPrizeLayer or creatFeverPrize. In Fever, coin symbols are those whose type is at
 * least 16. Only coins that changed since the previous spin are drawn and counted; the previous
 * plate kept in _pervPlate is what makes this possible. Layers are returned inactive.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cs_slot_prize_manager_cabaretgirl : cs_slot_prize_manager
{
	// Fever动画状态
	private const int FEVER_NONE = 0;
	/// <summary>
	/// Compared with the feverState argument of registerPrizeLayer: FEVER_NONE (0) means no Fever
	/// is running and FEVER_RUN (1) means a Fever spin is in progress.
	/// </summary>
	private const int FEVER_RUN = 1;

	// 上一盘的图标
	private int[] _pervPlate = new int[20];

	//開始
	private void Start()
	{
		GameObject prize_generic_obj = null;

		// 沙雕编辑器的的图片图层
		int prize_generic_num = 7;
		// _prize_buffer slots 0 to 6 are fixed template images, indexed by the zero-based symbol
		// type.
		prize_generic_obj = GameObject.Find("prize_generic_object");
		
		if (prize_generic_obj == null)
		{
			Debug.LogError("prize_generic_object is null");
			return;
		}

		//读取特殊图标顺序
		_sprcial_icon_order = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
		// Special symbols listed in the machine config get extra buffer slots after the seven
		// fixed ones; with no list, the count keeps its inherited value.
		if (_sprcial_icon_order != null)
		{
			_sprcial_icon_number = (_sprcial_icon_order.Length > 0) ? _sprcial_icon_order.Length : 0;
		}
		
		// Layout: [0..6] fixed templates, then [7..] one entry per special symbol in config order.
		_prize_buffer = new GameObject[prize_generic_num + _sprcial_icon_number];

		// 遊戲中的圖片圖層
		GameObject prize_obj = GameObject.Find("prize_object");
		if (prize_obj == null)
		{
			Debug.LogError("prize_object is null");
			return;
		}

		// 加载图片库
		_prize_buffer_common = new Dictionary<int, GameObject>();
		
		for (int i = 0; i < prize_generic_num; ++i)
		{
			GameObject buffer_obj = null;
			// Slots 0 to 2 come from the in-game prize layer; slots 3 to 6 come from the generic
			// layer.
			if (i < 3)
			{
				buffer_obj = prize_obj.transform.Find(string.Format("prize{0}", i)).gameObject;
			}
			else
			{
				buffer_obj = prize_generic_obj.transform.Find(string.Format("prize{0}", i)).gameObject;
            }
			
			_prize_buffer[i] = buffer_obj;
			
			if (buffer_obj == null)
			{
				Debug.LogError(string.Format("prize {0} is null : {1} ", i < 3 ? string.Empty : "generic", i));
			}
		}

		// 对所有图标子图层进行处理
		int childCount = prize_obj.transform.childCount;
		for (int i = 0; i < childCount; ++i)
		{
			int id = 0;
			var child = prize_obj.transform.GetChild(i);
			// Each child is keyed by the number after its five-letter prefix, so a child named
			// prize8 is stored under key 8; only numbers above 3 are kept. These serve symbols
			// that have their own image instead of a random generic one.
			if (int.TryParse(child.name.Substring("prize".Length), out id) && id > 3)
			{
				_prize_buffer_common.Add(id, child.gameObject);
			}
		}

		for (int i = 0; i < _sprcial_icon_number; ++i)
		{
			// Config values are one-based symbol types, so an entry of 12 loads child prize11.
			_prize_buffer[i + prize_generic_num] = prize_obj.transform.Find(string.Format("prize{0}", _sprcial_icon_order[i] - 1)).gameObject;
		}

		// 加载其他游戏开启动画
		string path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

		// API调用
		SetFixCounEffectPosition(new Vector3(-182, 0, 0));
		saveOtherShow();
	}

	//对该次游戏结果进行检查 注册 告诉该脚本需要得奖显示
	public int registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId, int feverState)
	{
		// The checks run in order, so scatter wins over Fever, and lines are only handled when
		// neither applies. Only a bonus during a running Fever returns a non-zero coin count.
		int fever_coin = 0;
		//有特殊图标时
		if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
			_reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
		}

		//得scatter时
		if (slots_result_data.scatter == true)
		{
			SlotsWinScatterData win_scatter_data_tmp = slots_result_data.win_scatter_data;
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer(win_scatter_data_tmp.loc.Length, 1, win_scatter_data_tmp.loc);
		}
		else if (slots_result_data.bonus == true && feverState == FEVER_NONE)
		{ 	// 得Fever时，触发Fever
			// A bonus that starts Fever shows every coin on the plate, whether or not it changed.
			SlotsWinBonusData win_bonus_data_tmp = slots_result_data.win_bonus_data;
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatFeverPrize(slots_result_data.source_symbol_types, true);
		}
		else if (slots_result_data.bonus == true && feverState == FEVER_RUN)
		{ 	// 正在Fever全滚，有老婆加钱
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatFeverPrize(slots_result_data.source_symbol_types, false);
			// Counts only the coins that changed since the previous spin; the controller uses this
			// to compute the points won.
			fever_coin = countFeverPrize(slots_result_data.source_symbol_types);
		}
		else if (slots_result_data.bonus == false && feverState == FEVER_RUN)
		{ 	// 正在Fever全滚，没有老婆 直接显示图标
			_prize_layer = new GameObject[1];
			// A Fever spin without a bonus still draws every coin on the plate.
			_prize_layer[0] = creatFeverPrize(slots_result_data.source_symbol_types, true);
		}
		else if (slots_result_data.win_line_number > 0) 
		{ // 得奖时
			_prize_layer = new GameObject[slots_result_data.win_line_number];
			List<int> hideIconIds = null;
			//根据vip换轴隐藏图标
			if (slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && slots_result_data.reelChangeInfo != null && seatId == cs_player_self_data.getInstance.SeatID)
			{
				hideIconIds = new List<int>();
				int[] instolTable = SlotsVIPReelChange.GetSingleReelCollection();
				for (int i = 0; i < instolTable.Length; ++i)
				{
					if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, instolTable[i]))
					{
						for (int reel_ir = 0; reel_ir < 3; ++reel_ir)
						{
							// Each reel holds three positions, so reel index 2 hides locations 3,
							// 4 and 5.
							hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex(instolTable[i]) - 1) * 3 + reel_ir);
						}
					}
				}
			}

			//得奖时根据线数做处理
			for (int i = 0; i < slots_result_data.win_line_number; ++i)
			{
				// Advances the shared nowRandom by at least one per line, which shifts the generic
				// image that creatPrizeLayer picks for that line.
				nowRandom = nowRandom + Mathf.FloorToInt(UnityEngine.Random.value * 3f) + 1;
				SlotsWinLineData win_line_data_tmp = slots_result_data.win_line_datas[i];

				_prize_layer[i] = creatPrizeLayer(win_line_data_tmp.win_symbol_number, win_line_data_tmp.win_symbol - 1, win_line_data_tmp.win_locIDs, slots_result_data.source_symbol_types, false, hideIconIds);
			}
		}

		// Saved only after the comparisons above, so the next spin's Fever checks compare against
		// this plate.
		_pervPlate = slots_result_data.source_symbol_types;

		return fever_coin;
	}

	// 统计真正要进行Fever动画进行图片显示的个数，用于Controller中计算最终赢得的点数
	private int countFeverPrize(int[] sourceSymbolTypes)
	{
		// Example: if a position held 17 last spin and holds 17 now, it is skipped; if it held 3
		// and now holds 16, it is counted.
		int calc_counts = 0;
		int fever_counts = GetCoinTotal(sourceSymbolTypes);
		ArrayList coin_loc = GetCoinLoc(sourceSymbolTypes);
		for (int i = 0; i < fever_counts; ++i)
		{
			// 上一次与当前信息相同的图片不进行动画
			if (sourceSymbolTypes[(int)coin_loc[i]] == _pervPlate[(int)coin_loc[i]])
			{
				continue;
			}

			calc_counts++;
		}

		return calc_counts;
	}

	// 生成Fever动画中显示上的图片，Fever模式中，用于计算点数
	private GameObject creatFeverPrize(int[] sourceSymbolTypes, bool isFeverAllPrize)
	{
		GameObject prize_layer = new GameObject();
		
		prize_layer.transform.parent = this.gameObject.transform;
		prize_layer.transform.localScale = new Vector3(1f, 1f, 1f);
		prize_layer.transform.localPosition = new Vector3(0f, 0f, -20f);
		
		// coin_loc lists plate indexes in ascending order and has exactly coin_sum entries.
		int coin_sum = GetCoinTotal(sourceSymbolTypes);
		ArrayList coin_loc = GetCoinLoc(sourceSymbolTypes);

		int symbol = 0;
		for (int i = 0; i < coin_sum; ++i)
		{
			// 上一次与当前信息相同的图片不进行动画并且当前Fever动画不是全Fever时
			if (!isFeverAllPrize && sourceSymbolTypes[(int)coin_loc[i]] == _pervPlate[(int)coin_loc[i]])
			{
				continue;
			}
			
			GameObject plate = null;
			// Coin types are at least 16, so the key is at least 15; it must exist in
			// _prize_buffer_common or the dictionary indexer throws.
			symbol = sourceSymbolTypes[(int)coin_loc[i]] - 1;

			// 加载显示获奖的图标
			plate = (GameObject)Instantiate(_prize_buffer_common[symbol]);
			plate.transform.parent = prize_layer.transform;
			plate.transform.localScale = new Vector3(1f, 1f, 1f);
			plate.transform.localPosition = _prize_position[(int)coin_loc[i]];
			plate.SetActive(true);
		}
		prize_layer.SetActive(false);
		return prize_layer;
	}

	// 生成获奖图层
	protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, 
		int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null)
	{
		GameObject prize_layer = new GameObject();
		
		prize_layer.transform.parent = this.gameObject.transform;
		prize_layer.transform.localScale = new Vector3(1f, 1f, 1f);
		prize_layer.transform.localPosition = new Vector3(0f, 0f, -20f);
		
		for (int i = 0; i < symbol_number; ++i)
		{	// VIP换轴隐藏的位置不显示
			// Positions on reels replaced by the VIP reel change get no image.
			if (hideIconIds != null && hideIconIds.Contains(locIDs[i]))
			{
				continue;
			}

			GameObject plate = null;
			bool isCommonSymbol = false;
			int tmpSymbol = 0;

			if (source_symbol_types == null)
			{
				// false 播放固定图标
				if (symbol > 2)
				{
					// Without source types, any symbol above 2 becomes generic slot 3 plus
					// nowRandom modulo 4. For example, nowRandom 10 gives slot 5.
					tmpSymbol = 3 + nowRandom % 4;
				}
				else
				{
					tmpSymbol = symbol;
				}
			}
			else
			{
				// Source types are one-based. A type of 9 becomes key 8, which uses its own image
				// if the common dictionary has it; otherwise it falls back to a random generic
				// slot.
				tmpSymbol = source_symbol_types[locIDs[i]] - 1;
				if (tmpSymbol > 2)
				{
					isCommonSymbol = (_prize_buffer_common != null && _prize_buffer_common.ContainsKey(tmpSymbol));
					
					if (!isCommonSymbol)
					{
						tmpSymbol = 3 + nowRandom % 4;
					}
				}
			}
			
			if (isCommonSymbol)
			{   // 加载显示获奖的图标
				plate = (GameObject)Instantiate(_prize_buffer_common[tmpSymbol]);
			}
			else if(_prize_buffer != null && tmpSymbol < _prize_buffer.Length)
			{	// 加载显示获奖的图标
				plate = (GameObject)Instantiate(_prize_buffer[tmpSymbol]);
			}

			// No matching template abandons the whole layer: null is returned and the images
			// already cloned stay under the partly built layer.
			if (plate == null)
            {
				Debug.LogError("plate is Null");
				return null;
			}
			
			plate.transform.parent = prize_layer.transform;
			plate.transform.localScale = new Vector3(1f, 1f, 1f);
			plate.transform.localPosition = _prize_position[locIDs[i]];
			
			plate.SetActive(true);
			//动画播放	
			if (symbol > 2)
			{
				// Expects the clone's first child to hold the animation node, and sets its
				// PackedSprite animation and IconSprite frame to the zero-based source type.
				if (plate.transform.childCount > 0 && plate.transform.GetChild(0) != null)
				{
					GameObject animation = plate.transform.GetChild(0).gameObject;
					if (animation.transform.GetChild(0) != null)
					{
						GameObject anim1 = animation.transform.GetChild(0).gameObject;
						PackedSprite action = anim1.GetComponent("PackedSprite") as PackedSprite;
						if (action != null)
						{
							// 播放PackedSprite动画中的0动画
							action.PlayAnim(0, source_symbol_types[locIDs[i]] - 1);
						}

						IconSprite animIcon = anim1.GetComponentInChildren<IconSprite>();
						if (animIcon != null)
						{
							animIcon.SetFrame(source_symbol_types[locIDs[i]] - 1);
						}
					}
				}
			}
		}
		// Left inactive; showing the layer is up to the caller.
		prize_layer.SetActive(false);
		return prize_layer;
	}

	// Fever中，获取图标总个数
	private int GetCoinTotal(int[] source)
	{
		int count = 0;
		for(int i=0; i < source.Length; i++)
		{
			// A coin has a one-based type of 16 or more; GetCoinLoc applies the same test, so the
			// total and the positions always agree.
			if(source[i] - 1 >= 15)
			{
				count ++;
			}
		}
		return count;
	}

	// Fever中，获取图标位置信息
	private ArrayList GetCoinLoc(int[] source)
	{
		ArrayList loc = new ArrayList();

		for(int i=0; i < source.Length; i++)
		{
			if(source[i] - 1 >= 15)
			{
				loc.Add(i);
			}
		}
		return loc;
	}
};
