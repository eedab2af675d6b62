/*
 * Holds one slot spin result: bet settings, win amounts by source, reel symbols, win-line, bonus
 * and scatter data, and extra fields for particular machines and effects. The constructor calls
 * reset, which zeroes the win values and counters, clears the flags, sets the arrays and win-data
 * objects to null and rabbitReelPos to -1. Fields reset does not touch, such as remain, play_bet,
 * the multi_ dictionaries and the jackpot arrays, keep whatever was last assigned when an object
 * is reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_slots_result_data
{
    // ShowType values of the lucky buddha slot that fill eight positions.
    public const int BUTTERFLY_FLOWER = 5;
    public const int RANDOM_SQUARE = 6;

	public int	remain;
	public uint play_bet;
	public int	play_line;
	public int	play_mul;
	
	public double	win_line_value;
	public double	win_bonus_value;
	public double	win_scatter_value;
	public int special_event;

	public bool	bonus;
	public bool	scatter;
	
	public int	win_line_number;		// win line 갯수
	public int[] source_symbol_types;	// 원본 릴 위치
	public SlotsWinLineData[] win_line_datas;
	public SlotsWinBonusData win_bonus_data;
	public SlotsWinScatterData win_scatter_data;
		
	// 파이어 불 제어 신호
	public bool	fastspin;
	public int	WildWinScale;
			

	public int                  vipAnim;					
	public VIPPacketType vipPacketType;

	public int[] source_symbol_types_first;					
	public SlotsVIPReelChangeInfo reelChangeInfo;			
	public int[] symbol_rate = null;
	public int start_pos;
	public int step_num;
	public double ori_win;

	public int overallType = 0;
	public int starCount = 0;
	public int bellCount = 0;
	/// <summary>
	/// -1 after construction or reset, a value no array index can have.
	/// </summary>
	public int rabbitReelPos = -1;

	//ComboBoost
	public int comboMul;
	public double winComboMulMoney;
	public double comboTotalWinMoney;
	//AmountPay
	public int AmounPayCount;
	public int AmounPayMultiple;
	//FreeSpinMultipleBoost
	public int FreeSpinMultiple;

	//大獎動畫
	public int ShowTypeSize; //ShowType的数据长度
	public int[] ShowType;
	public long[] ShowDataA;
	public long[] ShowDataB;

	//擾亂斑馬
	public int multi_count=0;
	public Dictionary<int, int[]> multi_source_symbol_types;
	public int[] multi_win_line_number;
	public Dictionary<int, SlotsWinLineData[]> multi_win_line_datas;
	public Dictionary<int, List<int>> multi_amount_pay_loc; //擾亂斑馬AmunntPay2.0資料用

	//jp bingo
	public int[] JpPoolID;
	public double[] JpWin;

    //賽亞人
    public int LayoutMode;
    public int SpeciallTime;


    public cs_slots_result_data()
	{
		// Running reset here makes a new object start from the same values as a reset one; the
		// fields reset skips keep the C# defaults of 0, false or null.
		reset();
	}
	
	public void reset()
	{
		win_line_value	 = 0;
		win_bonus_value	 = 0;
		win_scatter_value= 0;
		
		bonus		= false;
		scatter		= false;

		win_line_number = 0;
		source_symbol_types = null;
		win_line_datas = null;
		win_bonus_data = null;
		win_scatter_data = null;
	
		WildWinScale = 0;

		overallType = 0;
		starCount = 0;
		bellCount = 0;
		rabbitReelPos = -1;


		symbol_rate = null;
		start_pos = 0;
		step_num = 0;
		ori_win = 0;

		comboMul = 0;
		winComboMulMoney = 0;
		comboTotalWinMoney = 0;
		AmounPayCount = 0;
		AmounPayMultiple = 0;
		FreeSpinMultiple = 0;

		//大獎動畫
		ShowTypeSize = 0; //ShowType的数据长度
		ShowType = null;
		ShowDataA = null;
		ShowDataB = null;
	}
}
