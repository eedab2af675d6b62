/*
 * Defines twenty chip types. Each type's index picks a value from BASE_CHIP_VALUE and a label from
 * BASE_CHIP_TEXTURE, and both lists hold CHIP_TYPE_NUM entries in the same order.
 */
using System.Collections.Generic;


////+= ===========================================================================
///|  This file is common defines.
////+= ===========================================================================
class GameBetDef
{
	/// <summary>
	/// CHIP_TYPE_n equals n minus 1, so it indexes both lists directly; e.g. CHIP_TYPE_8 is 7,
	/// which gives the value 1000 and the label 1K.
	/// </summary>
	public const int CHIP_TYPE_1 = 0;
	public const int CHIP_TYPE_2 = 1;
	public const int CHIP_TYPE_3 = 2;
	public const int CHIP_TYPE_4 = 3;
	public const int CHIP_TYPE_5 = 4;
	public const int CHIP_TYPE_6 = 5;
	public const int CHIP_TYPE_7 = 6;
	public const int CHIP_TYPE_8 = 7;
	public const int CHIP_TYPE_9 = 8;
	public const int CHIP_TYPE_10 = 9;
	public const int CHIP_TYPE_11 = 10;
	public const int CHIP_TYPE_12 = 11;
	public const int CHIP_TYPE_13 = 12;
	public const int CHIP_TYPE_14 = 13;
	public const int CHIP_TYPE_15 = 14;
	public const int CHIP_TYPE_16 = 15;
	public const int CHIP_TYPE_17 = 16;
	public const int CHIP_TYPE_18 = 17;
	public const int CHIP_TYPE_19 = 18;
	public const int CHIP_TYPE_20 = 19;
	public const int CHIP_TYPE_NUM = 20;
	
	/// <summary>
	/// Values are held as doubles; readonly fixes only the list reference, so the items themselves
	/// can still be changed.
	/// </summary>
	public static readonly List<double> BASE_CHIP_VALUE = new List<double>()
	{ 
		1,
		5,
		10,
		25,
		50,
		100, 
		500,
		1000, 
		5000,
		10000, 
		50000, 
		100000, 
		250000, 
		500000,  
		1000000, 
		5000000, 
		10000000, 
		50000000, 
		100000000, 
		500000000,
	};
	/// <summary>
	/// "NULL" is a literal string, not null; it fills types 0 to 4 and 17 to 19, which are the
	/// values 1 to 50 and 50000000 upward.
	/// </summary>
	public static readonly List<string> BASE_CHIP_TEXTURE = new List<string>()
	{ 
		"NULL",
		"NULL",
		"NULL",
		"NULL",
		"NULL",
		"100",
		"500",
		"1K", 
		"5K",
		"10K", 
		"50K", 
		"100K", 
		"250K", 
		"500K",  
		"1M", 
		"5M", 
		"10M",
		"NULL",
		"NULL",
		"NULL",
	};
}
