/*
 * Works out play-area paging from the open-machine count: how many pages are needed at six per
 * page, and how many bet slots those pages hold in total.
 */
using UnityEngine;

// 因為覺得BETID不好維護，改這種方式，這個是純MachineHall所使用，上面那個Class是MachineHall + Bignum 所使用
class DefBet2ID
{
    public static readonly int PLAYAREA_BET_NUM = DefOtherGame.OPEN_MACHINE.Count;
    public static readonly int PLAYAREA_NUM_OF_PAGES = 6;
    /// <summary>
    /// Rounds up the page count, using fields declared above it in the order they are set: 14
    /// machines gives 14/6 + 1 = 3 pages and 18 slots, while 12 gives exactly 2 pages.
    /// </summary>
    public static readonly int PLAYAREA_INIT_PAGE   = (PLAYAREA_BET_NUM % PLAYAREA_NUM_OF_PAGES == 0) ? Mathf.FloorToInt(PLAYAREA_BET_NUM / PLAYAREA_NUM_OF_PAGES) : Mathf.FloorToInt(PLAYAREA_BET_NUM / PLAYAREA_NUM_OF_PAGES + 1);
    public static readonly int PLAYAREA_BET_MAXNUM  = PLAYAREA_INIT_PAGE * PLAYAREA_NUM_OF_PAGES;
}
