/*
 * Builds hidden win-highlight layers for one spin result: one plate per highlighted cell, grouped
 * under a container positioned at z -20. registerPrizeLayer picks the kind of win (bonus, scatter
 * or win lines), records which four-cell groups are fully wild, and works out which cells a VIP
 * reel change hides. It then calls creatPrizeLayer once per layer. creatPrizeLayer reads
 * big_wild_loc, so registerPrizeLayer must fill it first. Each layer is returned inactive for the
 * caller to show later.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_slot_prize_manager_richdiva : cs_slot_prize_manager
{
	private int _freespin_add = 0;

	private List<int> wild_loc = new List<int>();
	/// <summary>
	/// Start indexes of four-cell groups whose source types are all 1. registerPrizeLayer refills
	/// this on win-line results and creatPrizeLayer reads it.
	/// </summary>
	private List<int> big_wild_loc = new List<int>();

	private int[] _freespin_times = new int[] { 1, 2, 5 };

	public override void registerPrizeLayer( cs_slots_result_data slots_result_data , int seatId )
	{
		if( cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_reel_prize_list = new GameObject[ slots_result_data.source_symbol_types.Length ];
			_reel_prize_list = creatReelPrizeLayer( slots_result_data.source_symbol_types , seatId );
		}
		
		if( slots_result_data.bonus )
		{
			SlotsWinBonusData win_bonus_data = slots_result_data.win_bonus_data;
			
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer( win_bonus_data.loc.Length , 2 , win_bonus_data.loc );
		}
		else
		if( slots_result_data.scatter )
		{
			SlotsWinScatterData win_scatter_data = slots_result_data.win_scatter_data;
			
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer( win_scatter_data.loc.Length , 1 , win_scatter_data.loc );
		}
		else 
		if( slots_result_data.win_line_number > 0 )
		{
			// Scans the board in steps of 4, treating cells i..i+3 as one group; for example,
			// cells 4 to 7 all of type 1 add 4.
			big_wild_loc.Clear();

			for(int i = 0; i < slots_result_data.source_symbol_types.Length; i += 4)
			{
				int[] source_types = slots_result_data.source_symbol_types;
				if(source_types[i] == 1 && source_types[i+1] == 1 && source_types[i+2] == 1 && source_types[i+3] == 1)
				{
					big_wild_loc.Add(i);
				}
			}

			_prize_layer = new GameObject[ slots_result_data.win_line_number ];

			// Only built for the local player's seat on a reel-change VIP result; each matched
			// reel hides its three cells, (reelIndex - 1) * 3 + 0..2, so reel 2 hides 3, 4 and 5.
			List<int> hideIconIds = null;
			if(slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && slots_result_data.reelChangeInfo != null && seatId == cs_player_self_data.getInstance.SeatID)
			{
				hideIconIds = new List<int>();
				int[] collection = SlotsVIPReelChange.GetSingleReelCollection();
				for(int iloop = 0; iloop < collection.Length; iloop++)
				{
					if(SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, collection[iloop]))
					{
						//7 reel -> index 18,19,20
						for(int jloop = 0; jloop < 3; jloop++)
						{
							hideIconIds.Add(((SlotsVIPReelChange.GetSingleReelIndex(collection[iloop])-1) * 3) + jloop);
						}
					}
				}
			}

			for( int win_line_index = 0 ; win_line_index < slots_result_data.win_line_number ; ++win_line_index )
			{
				// Adds FloorToInt(Random.value * 3) + 1, which is 1, 2 or 3 for values below 1, so
				// each line can pick a different fallback plate through nowRandom % 4.
				nowRandom += Mathf.FloorToInt( Random.value * 3f ) + 1;

				SlotsWinLineData win_line_data = slots_result_data.win_line_datas[ win_line_index ];

				// win_symbol - 1 puts the line symbol on the same zero-based scale as
				// source_symbol_types - 1 in creatPrizeLayer.
				_prize_layer[ win_line_index ] = creatPrizeLayer( win_line_data.win_symbol_number , win_line_data.win_symbol -1 , win_line_data.win_locIDs , slots_result_data.source_symbol_types , false, hideIconIds );
			}
		}
	}
	
	/// <summary>
	/// The previous ReelPrizeLayer container is destroyed and rebuilt. A position matching entry r
	/// of _sprcial_icon_order gets a hidden copy of _prize_buffer[7 + r]. _final_prize_index ends
	/// as the last matching position, and the returned array keeps only the first match per
	/// position.
	/// </summary>
	private GameObject[] creatReelPrizeLayer( int[] plate_list , int seatId )
	{
		int plate_number = plate_list.Length;
		
		GameObject[] reel_prize = new GameObject[ plate_number ];
		
		if( null != _reel_prize_main )
		{
			Destroy( _reel_prize_main );
		}
		_reel_prize_main = new GameObject();
		_reel_prize_main.name = "ReelPrizeLayer";
		_reel_prize_main.transform.parent = gameObject.transform;
		_reel_prize_main.transform.localScale = new Vector3(1f,1f,1f);
		_reel_prize_main.transform.localPosition = new Vector3(0f , 0f , -20f);
		
		for( int i = 0 ; i < plate_number ; ++i )
		{
			GameObject prize_plate = null;

			for( int r = 0 ; r < _sprcial_icon_order.Length ; ++r )
			{
				if( plate_list[ i ] == _sprcial_icon_order[ r ] && _prize_buffer != null )
				{
					prize_plate = GameObject.Instantiate( _prize_buffer[ 7 + r ] ) as GameObject;
					_final_prize_index = i;
				}
				else
				{
					prize_plate = null;
				}

				if( null == reel_prize[ i ] && null != prize_plate )
				{
					reel_prize[ i ] = prize_plate;
				}
				
				if( null != prize_plate )
				{
					prize_plate.transform.parent = _reel_prize_main.transform;
					prize_plate.transform.localScale =new Vector3(1f,1f,1f);
					prize_plate.transform.localPosition = _prize_position[ i ];
					prize_plate.SetActive( false );
				}
			}
		}
		
		return reel_prize;
	}

	protected override GameObject creatPrizeLayer( int symbol_number , int symbol , int[] locIDs , int[] source_symbol_types = null ,bool isMatch3 = false, List<int> hideIconIds = null )
	{
		GameObject _empty_object = new GameObject();
		
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = new Vector3( 1f , 1f , 1f );
		_empty_object.transform.localPosition = new Vector3( 0f , 0f , -20f );
		
		for( int i = 0 ; i < symbol_number ; ++i )
		{
			if(hideIconIds != null && hideIconIds.Contains(locIDs[i])) 
			{
				continue;
			}

			GameObject binggo_object = null;
			
			bool is_common = false;
			
			int dsymbol;
			// Rounds the cell down to its four-cell group start; cell 6 gives 4, which is how
			// big_wild_loc entries are matched.
			int dloc = locIDs[ i ]/4 * 4;

			if( null == source_symbol_types )
			{
				if( symbol > 2 )
				{
					// For symbols above 2 with no source types, a plate from indexes 3 to 6 is
					// chosen by nowRandom.
					dsymbol = 3 + nowRandom % 4;
				}
				else
				{
					dsymbol = symbol;
				}
				
			}
			else
			{
				dsymbol = source_symbol_types[ locIDs[ i ] ] - 1;
				// A wild (type 1, so 0 here) inside a recorded group becomes 13. 13 is above 2, so
				// it stays 13 only when _prize_buffer_common has key 13; otherwise it falls back
				// to a random plate and the big-wild placement below is skipped.
				if( 0 == dsymbol && big_wild_loc.Contains(dloc))
				{
					dsymbol = 13;
				}
				
				if( dsymbol > 2 )
				{
					if(	null != _prize_buffer_common && _prize_buffer_common.ContainsKey( dsymbol ) )
					{
						is_common = true;
					}
					else
					{
						dsymbol = 3 + nowRandom % 4;
					}
				}
			}
			
			if( is_common )
			{
				binggo_object = GameObject.Instantiate( _prize_buffer_common[ dsymbol ] ) as GameObject;
			}
			else
			{
				binggo_object = GameObject.Instantiate( _prize_buffer[ dsymbol ] ) as GameObject;
			}

			// Returns null on the first failed plate. The container created above is not returned.
			if( null == binggo_object )
			{
				Debug.LogError( "plate is Null" );
				return null;
			}

			binggo_object.transform.parent = _empty_object.transform;
			binggo_object.transform.localScale = new Vector3( 1f , 1f , 1f );

			// Every winning cell of the group gets its own copy, all placed at the group start
			// position. They are shifted down by the manager's getBigWildDiffY, or by -163 when
			// the parent has no cs_slot_manager_richdiva.
			if(dsymbol == 13 && big_wild_loc.Contains(dloc))
			{
				binggo_object.transform.localPosition = _prize_position[dloc];
				cs_slot_manager_richdiva manager = transform.parent.GetComponent<cs_slot_manager_richdiva>();
				if(manager != null)
				{
					binggo_object.transform.localPosition += new Vector3(0, manager.getBigWildDiffY, 0); 
				} else {
					binggo_object.transform.localPosition += new Vector3(0, -163, 0);
				}
			}
			else
			{
				binggo_object.transform.localPosition = _prize_position[ locIDs[ i ] ];
			}

			binggo_object.SetActive(true);

			// Sets the grandchild IconSprite frame to the line symbol. This matters when the plate
			// was picked at random through nowRandom rather than by symbol.
			if( symbol > 2 && binggo_object.transform.childCount > 0)
			{
				if(binggo_object.transform.GetChild(0) != null)
				{
					GameObject effect = binggo_object.transform.GetChild(0).gameObject;
					if(effect.transform.GetChild(0) != null)
					{
						GameObject essential = effect.transform.GetChild(0).gameObject;
						IconSprite is001 = essential.GetComponent("IconSprite") as IconSprite;
						is001.SetFrame(symbol);
					}
				}
			}
		}
		
		
		_empty_object.SetActive( false );
		
		return _empty_object;
	}
}
