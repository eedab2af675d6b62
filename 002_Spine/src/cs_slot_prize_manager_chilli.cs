/*
 * Builds hidden winning-symbol layers for the chilli machine, either for one board or for one
 * board of a multi-board result selected by multiID. Bonus takes precedence over scatter, and win
 * lines are only drawn when neither applies. The creatReelPrizeLayer list is built only while the
 * slot manager's fire animation flag is on. SetAllReelPrizeNumber then numbers the reel prize
 * images in sequence.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cs_slot_prize_manager_chilli : cs_slot_prize_manager
{
	// 获取mainGame的实例化对象
	private cs_slot_manager_chilli _cs_slot_chilli;

	/// <summary>
	/// Lets the owning slot manager be injected; Awake falls back to searching the parents when
	/// none has been set.
	/// </summary>
	public cs_slot_manager_chilli SetCsSlotChilli
	{
		set {_cs_slot_chilli = value;	}
	}
	
	//开始
	private void Awake()
	{
		// 由于Prize图片原本在NGUI层级上，所以需要加个标识符来进行加载。
		string path = "_prefab/ngui/inGame/other_game_big_win_for_chilli";
		// This path loads the NGUI variant, because the prize images sit in the NGUI hierarchy.
		_effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

		// 取得位置组标
		if (_cs_slot_chilli == null)
		{
			// Reads _cs_slot_chilli.GetIsShowFireAni later, so a cs_slot_manager_chilli must be
			// set here or found on a parent.
			_cs_slot_chilli = base.gameObject.GetComponentInParent<cs_slot_manager_chilli>();
		}
	}

	//對該次遊戲結果進行檢査 註冊 告訴該腳本需要得奖顯示
	public override void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId)
	{
		//有特殊图标时
		if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			// When the fire animation is off, the list is cleared to null rather than kept from an
			// earlier spin.
			_reel_prize_list = (_cs_slot_chilli.GetIsShowFireAni) ? creatReelPrizeLayer(slots_result_data.source_symbol_types) : null;
		}

		//得bonus时
		if (slots_result_data.bonus == true)
		{
			SlotsWinBonusData win_bonus_data_tmp = slots_result_data.win_bonus_data;
			_prize_layer = new GameObject[1];
			// Bonus positions are drawn with fixed template 2 and scatter positions with template
			// 1; neither passes source types, so creatPrizeLayer uses those slots directly.
			_prize_layer[0] = creatPrizeLayer(win_bonus_data_tmp.loc.Length, 2, win_bonus_data_tmp.loc);
		}
		else if (slots_result_data.scatter == true)
		{
			SlotsWinScatterData win_scatter_data_tmp = slots_result_data.win_scatter_data;
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer(win_scatter_data_tmp.loc.Length, 1, win_scatter_data_tmp.loc);
		}
		else if (slots_result_data.win_line_number > 0) 
		{ // 得奖时
			_prize_layer = new GameObject[slots_result_data.win_line_number];
			List<int> hideIconIds = null;
			//根据vip换轴隐藏图标
			if (slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && slots_result_data.reelChangeInfo != null && seatId == cs_player_self_data.getInstance.SeatID)
			{
				// Each reel changed by the VIP reel change hides its three positions, following
				// the rule (reel index − 1) × 3 + row.
				hideIconIds = new List<int>();
				int[] instolTable = SlotsVIPReelChange.GetSingleReelCollection();
				for (int i = 0; i < instolTable.Length; ++i)
				{
					if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, instolTable[i]))
					{
						for (int reel_ir = 0; reel_ir < 3; ++reel_ir)
						{
							hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex(instolTable[i]) - 1) * 3 + reel_ir);
						}
					}
				}
			}

			//得奖时根据线数做处理
			for (int i = 0; i < slots_result_data.win_line_number; ++i)
			{
				// Advances nowRandom by at least one per line, so consecutive lines can pick
				// different generic images.
				nowRandom = nowRandom + Mathf.FloorToInt(UnityEngine.Random.value * 3f) + 1;
				SlotsWinLineData win_line_data_tmp = slots_result_data.win_line_datas[i];
				
				_prize_layer[i] = creatPrizeLayer(win_line_data_tmp.win_symbol_number, win_line_data_tmp.win_symbol - 1, 
				                                  win_line_data_tmp.win_locIDs, slots_result_data.source_symbol_types, 
				                                  false, hideIconIds);
			}
		}
	}

	// 多盘面时注册得奖显示
	public override void registerMultiPrizeLayer(cs_slots_result_data slots_result_data, int seatId, int multiID)
	{
		//有特殊图标时
		if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_reel_prize_list = (_cs_slot_chilli.GetIsShowFireAni) ? creatReelPrizeLayer(slots_result_data.multi_source_symbol_types[multiID]) : null;
		}

		//得Bonus时
        if (slots_result_data.bonus == true)
		{
			SlotsWinBonusData win_bonus_data_tmp = slots_result_data.win_bonus_data;
			// Bonus and scatter positions are stored per board in multiLoc. A board without an
			// entry leaves _prize_layer unassigned by this call.
			if (win_bonus_data_tmp.multiLoc.ContainsKey(multiID))
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_bonus_data_tmp.multiLoc[multiID].Count, 2, win_bonus_data_tmp.multiLoc[multiID].ToArray());
			}
		}
		else if (slots_result_data.scatter == true)
		{
			SlotsWinScatterData win_scatter_data_tmp = slots_result_data.win_scatter_data;
			if (win_scatter_data_tmp.multiLoc.ContainsKey(multiID))
			{
				_prize_layer = new GameObject[1];
				_prize_layer[0] = creatPrizeLayer(win_scatter_data_tmp.multiLoc[multiID].Count, 1, win_scatter_data_tmp.multiLoc[multiID].ToArray());
			}
		}
		else if(slots_result_data.multi_win_line_number[multiID] > 0)
		{ // 得奖时
			// Line counts, line data and source types are all indexed by multiID, so each board
			// keeps its own layers.
			_prize_layer = new GameObject[slots_result_data.multi_win_line_number[multiID]];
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
							hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex(instolTable[i]) - 1) * 3 + reel_ir);
						}
					}
				}
			}

			//得奖时根据线数做处理
			for (int i = 0; i < slots_result_data.multi_win_line_number[multiID]; ++i)
			{
				nowRandom = nowRandom + Mathf.FloorToInt(UnityEngine.Random.value * 3f) + 1;
				SlotsWinLineData win_line_data_tmp = slots_result_data.multi_win_line_datas[multiID][i];
				
				_prize_layer[i] = creatPrizeLayer(win_line_data_tmp.win_symbol_number, win_line_data_tmp.win_symbol - 1,
				                                  win_line_data_tmp.win_locIDs, slots_result_data.multi_source_symbol_types[multiID], 
				                                  false, hideIconIds);
			}
		}
	}
		
	/// <summary>
	/// 设置所有的Prize金额
	/// </summary>
	/// <param name="startNum">Start number.</param>
	public int SetAllReelPrizeNumber(int startNum)
	{
		// When the reel prize system is off, the number passes through unchanged.
		if (!isReelPrizeSystemAndisReelPrize())
		{
			return startNum;
		}
		for(int i = 0; i < _reel_prize_list.Length; ++i)
		{
			// Null entries are skipped without using up a number. Example: startNum 1 and list [A,
			// null, B] set A to frame 0 and B to frame 1, and the method returns 3.
			if (_reel_prize_list[i] == null)
			{
				continue;
			}
			Transform prize_num = _reel_prize_list[i].transform.Find("num");
			if (prize_num != null)
			{
				IconSprite iconSprite = prize_num.GetComponent<IconSprite>();
				if (iconSprite != null)
				{
					// Frames are zero-based, so number n shows frame n − 1.
					iconSprite.SetFrame(startNum - 1);
				}
			}
			startNum++;
		}
		// Returns the next unused number, so the caller can continue numbering on another board.
		return startNum;
	}
};
