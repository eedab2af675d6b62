using System;

/// <summary>
/// 遊戲入口的顯示內容
/// </summary>
class DefShowType
{
    /// <summary>
    /// 顯示上鎖小圖示
    /// </summary>
    public const int SLOTS_SHOW_LOCK_SYMPOL             = 1;
    
    /// <summary>
    /// 顯示疊圖示
    /// </summary>
    public const int SLOTS_SHOW_STACK_ICON              = 2;

    /// <summary>
    /// 顯示偷窺圖示
    /// </summary>
    public const int SLOTS_SHOW_PEEK_SYMPOL             = 3;

    /// <summary>
    /// FB好友的頭貼框
    /// </summary>
    public const int SLOTS_SHOW_EXTRA_ICONS             = 4;

    /// <summary>
    /// 顯示額外詳細資訊框
    /// </summary>
    public const int SLOTS_SHOW_EXTRA_INFO              = 5;

    /// <summary>
    /// 顯示如果VIP2以上遊玩過通知條狀窗內容(LV.20 以前的機台才有，在 tag 找的到某些機台有以下的設定，就是本機型)
    /// </summary>
    public const int SLOTS_SHOW_WHEEL_INFO              = 6;
    
    /// <summary>
    /// 沒有分類只從Slot資訊檔顯示
    /// </summary>
    public const int SLOTS_SHOW_ONLY_INFO               = 7;

    /// <summary>
    /// 顯示葫瓜葫瓜燈的位置
    /// </summary>
    public const int SLOTS_SHOW_HUGA_GAME_POS           = 8;

    /// <summary>
    /// 特別獎勵
    /// </summary>
    public const int SLOTS_SHOW_BONUS_PLUS              = 9;

    /// <summary>
    /// 最高值符號名稱
    /// </summary>
    public const int SLOTS_SHOW_TOP_SYMBOL              = 10;

    /// <summary>
    /// 最高值符號的出現次數
    /// </summary>
    public const int SLOTS_SHOW_TOP_SYMBOL_EX           = 11;

    /// <summary>
    /// 特別獎勵
    /// </summary>
    public const int SLOTS_SHOW_BONUS_RECONNECT         = 12;

    /// <summary>
    /// 軌道挑卡遊戲-單圖範圍提示
    /// </summary>
    public const int SLOTS_SHOW_HOLDNUMBER_DATA_A       = 13;

    /// <summary>
    /// 軌道挑卡遊戲-兩圖範圍提示
    /// </summary>
    public const int SLOTS_SHOW_HOLDNUMBER_DATA_B       = 14;

    /// <summary>
    /// 軌道挑卡遊戲-三圖範圍提示
    /// </summary>
    public const int SLOTS_SHOW_HOLDNUMBER_DATA_C       = 15;

    //List會有以下內容，Slot也會有
    //種類       Type   RespinNum    Multiply
    //0 爐台    10014                  1
    //1 鑛車    10015                  16+_Up
    //2 爐台    10016                  2倍
    //3 爐台    10017                  5倍
    //4 爐台    10018                  10倍

    /// <summary>
    /// 礦坑倍數
    /// </summary>
    public const int SLOTS_SHOW_MINECART_MULTIPLY        = 16;

    /// <summary>
    /// 糖遊世界 - 出現格子
    /// </summary>
    public const int SLOTS_SHOW_CANDY_LOC = 17;

    /// <summary>
    /// 糖遊世界 - 雙軌盤面
    /// </summary>
    public const int SLOTS_SHOW_CANDY_WILD_TRACK = 18;
    
    /// <summary>
    /// 機車節 - 顯示需要血量、鏈條數量、馬達數量
    /// </summary>
    public const int SLOTS_SHOW_MOTOR_LOCK = 19;
}
