/*
 * One slot machine's setup as public fields: theme, machine type, symbol list, reel and row
 * counts, maximum bet lines, big-win multipliers, bet table, and scatter, bonus and display rules.
 */
using System.Collections; //for ArrayList in cs_mario_machine_config.cs

public class cs_slots_machine_config
{
    public string str_game_theme;
    public int machine_type;
	
	public int symbol_type_num;
	public int[] symbolList;
	
	public int reel_num;
	public int row_num;
    public int max_bet_line;
	
	public int copper_big_win_mul;
	public int silver_big_win_mul;
	
	public uint[] bet_buffer;
	
	public int tournamentType; // 馬丁格爾類型，現時九宮格沒有在用
	public int isTournament; // 是否為馬丁格爾遊戲的變數，現時九宮格沒有在用

    public int scatterRule;
    public int bonusRule;
    public int amountPay1ShowNum;
    public int[] earlyPlaySymbol;

	public int delayPlayPayoutTime;

	public int isUnionsBattleUI;
}
