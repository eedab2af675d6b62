/// <summary>
/// 網路封包封裝
/// </summary>
public class ProtocolFH2Send
{
    /// <summary>
    /// NetSenderFH2.initGamePacket writes each value as a short right after the game ID byte.
    /// </summary>
    public const int GAMECMD_FISH2_NONE = 0;                            //0,無
    /// <summary>
    /// Used by both sendShootPoint and sendShootDirection; the mode byte after the bet ID tells
    /// them apart.
    /// </summary>
    public const int GAMECMD_FISH2_SHOOT = 1;                           //1,開始發射
    public const int GAMECMD_FISH2_SYNC_TIME = 2;                       //2,請求同步時間
    
    public const int GAMECMD_FISH2_HIT_FISH = 3;                        //3,確認魚死亡
    public const int GAMECMD_FISH2_USE_CARD = 4;                        //4,使用卡片
    /// <summary>
    /// Shared by the range point and range direction senders, which the mode byte after the weapon
    /// tells apart.
    /// </summary>
    public const int GAMECMD_FISH2_RANGE_SHOOT = 5;                     //5,特殊武器發射
    /// <summary>
    /// Sent by sendRangeHit and sendRangeHitWithNoTarget, the latter with a zero count.
    /// </summary>
    public const int GAMECMD_FISH2_RANGE_HIT = 6;                       //6,鎖定的魚死亡
    public const int GAMECMD_FISH2_GET_CARD_LIST = 7;                   //7,取得玩家卡片                                  
    public const int GAMECMD_FISH2_CANCEL_WEAPON = 8;                   //8,取消武器
    public const int GAMECMD_FISH2_GET_FORT_LIST = 9;                   //9,取得玩家砲台清單                                  
    public const int GAMECMD_FISH2_BUY_FORT = 10;                       //10,買砲台
    public const int GAMECMD_FISH2_EQUIP_FORT = 11;                     //11,使用砲台
    public const int GAMECMD_FISH2_TREASURE_FINISH = 12;                //12,寶箱完成
    public const int GAMECMD_FISH2_ROULETTE_FINISH = 13;                //13,輪盤轉盤完成
    public const int GAMECMD_FISH2_WEAPON_FINISH = 14;                  //14,武器完成
    public const int GAMECMD_FISH2_GACHA_LIST = 15;                     //15,詢問扭蛋物品
    public const int GAMECMD_FISH2_GACHA = 16;                          //16,扭蛋
    public const int GAMECMD_FISH2_GACHA_END = 17;                      //17,領取扭蛋物
    public const int GAMECMD_FISH2_GACHA_STORED = 18;                   //18,暫時不領

    /// <summary>
    /// The only command sent without the bGameReady check.
    /// </summary>
    public const int GAMECMD_FISH2_READY = 100;                         //100,遊戲準備完成
}
