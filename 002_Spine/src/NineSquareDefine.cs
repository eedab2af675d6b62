/*
 * Types for a nine-square slot: fever kind, layout counts, a prize position pair, VIP packet
 * kinds, and spin-end and paytable callbacks.
 */
using UnityEngine;

public enum NineSquareFeverType
{
	/// <summary>
	/// Bonus is 1 and Scatter 2, so an unset field of value 0 matches neither.
	/// </summary>
	Bonus = 1,
	Scatter
}

public struct NineSquareLayout
{
	/// <summary>
	/// Copying this struct copies only the array reference, so both copies share the same
	/// start_frame elements.
	/// </summary>
	public int[] start_frame;

	public int starCount;

	public int bellCount;
}

public struct PrizeInfo
{
	public int pos_index;

	public int prize_index;
}

public enum VIPPacketType
{
	VIP_PACKET_TYPE_NORMAL = 1,
	VIP_PACKET_TYPE_REEL_CHANGE
}

public delegate void nineSquarreSpinEndCallback(cs_slots_result_data spin_result);

public delegate void spinEndCallback(cs_slots_result_data spin_result);

public delegate void paytableCallback(int slot_id, GameObject plate_obj, GameObject paytableAtlas);
