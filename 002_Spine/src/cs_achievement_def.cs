/*
 * Defines integer codes for achievement main types and two static helpers that work on them. The
 * codes fall into three ranges: small values from 0 to 18 for general categories and single games,
 * 6001 to 6119 for slot themes, and 9552 to 9570 for scratch themes. ACHI_UI_DISPLAY_ORDER fixes
 * the order in which these types are listed. getMainTypeName turns a code into a string by
 * choosing a numeric index and passing it to cs_xml_data.getInstance.getStr. getParentMainType
 * lowers slot-theme codes by 2000 and leaves the other ranges unchanged, which gives each slot
 * theme the same number that getMainTypeName uses as its string index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Has no instance state, since every member is a constant or static. The public display-order list
/// is an ordinary List, so a change made through it is seen by every other reader for the rest of
/// the run.
/// </summary>
public class cs_achievement_def
{
    /// <summary>
    /// ALL has no branch in getMainTypeName and is left out of ACHI_UI_DISPLAY_ORDER. Asking for
    /// its name falls through to index 0, the same as any code that is not listed.
    /// </summary>
    public const int ACHI_MAIN_TYPE_ALL = 0;
    /// <summary>
    /// The small codes are not contiguous: 3 and 5 have no constant here. Every code below 99 comes
    /// back unchanged from getParentMainType and gets a fixed string index in getMainTypeName, for
    /// example CASINO 1 maps to 246.
    /// </summary>
    public const int ACHI_MAIN_TYPE_CASINO = 1;
    public const int ACHI_MAIN_TYPE_BLACKJACK = 2;
    public const int ACHI_MAIN_TYPE_ROULETTE = 4;
    /// <summary>
    /// SLOTS 6 maps to string index 253. In the display order it comes directly before the
    /// individual slot themes, starting with WEST.
    /// </summary>
    public const int ACHI_MAIN_TYPE_SLOTS = 6;
    /// <summary>
    /// SCORE 7 is second in the display order, right after CASINO, and maps to string index 251.
    /// Its branch sits among the slot-theme branches in getMainTypeName, which does not change the
    /// result because only one branch can match a given code.
    /// </summary>
    public const int ACHI_MAIN_TYPE_SCORE = 7;
    /// <summary>
    /// Slot-theme codes start at 6001. For each of them getMainTypeName picks the string index code
    /// minus 2000, so 6001 becomes 4001, and getParentMainType returns that same number for it. A
    /// new theme keeps this agreement only if its branch in getMainTypeName is written the same
    /// way.
    /// </summary>
    public const int ACHI_MAIN_TYPE_FRUIT = 6001;
    public const int ACHI_MAIN_TYPE_OCEAN = 6002;
    public const int ACHI_MAIN_TYPE_EGYPT = 6003;
    public const int ACHI_MAIN_TYPE_PIRATE = 6004;
    public const int ACHI_MAIN_TYPE_WEST = 6005;
    public const int ACHI_MAIN_TYPE_CAR = 6006;
    public const int ACHI_MAIN_TYPE_CLASSIC3 = 6007;
    public const int ACHI_MAIN_TYPE_AZTEC = 6008;
    public const int ACHI_MAIN_TYPE_XMAS = 6009;
    public const int ACHI_MAIN_TYPE_CROWN_TRAIN = 6010;
    public const int ACHI_MAIN_TYPE_CH_NEW_YEAR = 6011;
    public const int ACHI_MAIN_TYPE_FAIRY = 6012;
    public const int ACHI_MAIN_TYPE_DOGGIE_PARRY = 6013;
    public const int ACHI_MAIN_TYPE_MAFIA = 6014;
    public const int ACHI_MAIN_TYPE_HAUNTED_HOUSE = 6015;
    public const int ACHI_MAIN_TYPE_MYTH = 6016;
    public const int ACHI_MAIN_TYPE_ZOO = 6017; 
    public const int ACHI_MAIN_TYPE_BAKERY = 6018;
    public const int ACHI_MAIN_TYPE_SUMR_BEACH = 6019;
    public const int ACHI_MAIN_TYPE_CIRCUS = 6020;
    public const int ACHI_MAIN_TYPE_LUCK_BAR = 6021;
    public const int ACHI_MAIN_TYPE_AIRPORT = 6022;
    public const int ACHI_MAIN_TYPE_HALLOWEEN = 6023;
    public const int ACHI_MAIN_TYPE_DINOSAUR = 6024;
    public const int ACHI_MAIN_TYPE_XMAS_REST = 6025;
    public const int ACHI_MAIN_TYPE_NIGHT_CLUB = 6026;
    public const int ACHI_MAIN_TYPE_LUXURY_CASINO = 6027;
    public const int ACHI_MAIN_TYPE_VALENTINE = 6028;
    public const int ACHI_MAIN_TYPE_NINJA = 6029;
    public const int ACHI_MAIN_TYPE_ALADDIN = 6030;
    public const int ACHI_MAIN_TYPE_BASEBALL = 6031;
    public const int ACHI_MAIN_TYPE_SNOW_WHITE = 6032;
    public const int ACHI_MAIN_TYPE_NINESQUARE = 6033;
    public const int ACHI_MAIN_TYPE_CATS_PARTY = 6034;
    public const int ACHI_MAIN_TYPE_SOCCER = 6035;
    public const int ACHI_MAIN_TYPE_ROCK_BAND = 6036;
    public const int ACHI_MAIN_TYPE_JAPAN_FESTIVAL = 6037;
    public const int ACHI_MAIN_TYPE_WONDER_LAND = 6038;
    public const int ACHI_MAIN_TYPE_OKTOBERFEST = 6039;
    public const int ACHI_MAIN_TYPE_ALIENS = 6040;
    public const int ACHI_MAIN_TYPE_EVLATRA = 6041;
    public const int ACHI_MAIN_TYPE_SUPER_BOWL = 6042;//슈퍼볼
    public const int ACHI_MAIN_TYPE_LUCKY_GREEN = 6043;//럭키그린
    public const int ACHI_MAIN_TYPE_ZOMBIE = 6044;//좀비파티
    public const int ACHI_MAIN_TYPE_MAHJONG = 6045;//마작소녀
    public const int ACHI_MAIN_TYPE_SPRITE_WARS = 6046;//요정의전쟁
    public const int ACHI_MAIN_TYPE_FILMAWARDS = 6047;//필마어워즈
    public const int ACHI_MAIN_TYPE_LITTLE_PIGS = 6048;//삼형제
    public const int ACHI_MAIN_TYPE_DRAGON_BOAT = 6049;//용선 페스티벌
    public const int ACHI_MAIN_TYPE_DRAGONLAYERS = 6050;//드레곤 레이저
    public const int ACHI_MAIN_TYPE_THE_BEANSTALK = 6051;//빈스톡
    public const int ACHI_MAIN_TYPE_HORSE_RACING = 6052;//경마
    public const int ACHI_MAIN_TYPE_TARZAN = 6053;//타잔
    public const int ACHI_MAIN_TYPE_MOON_FESTIVAL = 6054;//항아리
    public const int ACHI_MAIN_TYPE_THANKSGIVING = 6055;//땡큐기빙
    public const int ACHI_MAIN_TYPE_THE_PHANTOM = 6056;//팬텀
    public const int ACHI_MAIN_TYPE_THE_XIYOUJI = 6057;
    public const int ACHI_MAIN_TYPE_PREHISTORIC = 6058;
    public const int ACHI_MAIN_TYPE_THE_PILI = 6059;
    public const int ACHI_MAIN_TYPE_MOMOTARO = 6060;
    public const int ACHI_MAIN_TYPE_HAPPY_EASTER = 6061;
    public const int ACHI_MAIN_TYPE_MARYS_VISIT = 6062;
    public const int ACHI_MAIN_TYPE_CANDYLAND = 6063;
    public const int ACHI_MAIN_TYPE_PACHISLOT_XIYUFIGHT = 6064;
    public const int ACHI_MAIN_TYPE_BASKETBALL = 6065;
    public const int ACHI_MAIN_TYPE_FANTASIA = 6066;
    public const int ACHI_MAIN_TYPE_LUCKYDINER = 6067;
    public const int ACHI_MAIN_TYPE_KAITENSUSHI = 6068;
    public const int ACHI_MAIN_TYPE_SPACEWARS = 6069;
    public const int ACHI_MAIN_TYPE_HAPPYGYM = 6070;
    public const int ACHI_MAIN_TYPE_ITALIAN_CUISINE = 6071;
    public const int ACHI_MAIN_TYPE_MARIO2 = 6072;
    public const int ACHI_MAIN_TYPE_PACHISLOT_PILI = 6073;
    public const int ACHI_MAIN_TYPE_AROUNDWORLD = 6074;
    public const int ACHI_MAIN_TYPE_SANTACLASSIC = 6075;
    public const int ACHI_MAIN_TYPE_JINPINGMEI = 6076;
    public const int ACHI_MAIN_TYPE_QUEEN = 6077;
    public const int ACHI_MAIN_TYPE_MATCH4 = 6078;
    public const int ACHI_MAIN_TYPE_MEDUSA = 6079;
    public const int ACHI_MAIN_TYPE_FIVEDRAGONS = 6080;
    public const int ACHI_MAIN_TYPE_BABYLON = 6081;
    public const int ACHI_MAIN_TYPE_POSEIDON = 6082;
    public const int ACHI_MAIN_TYPE_DIAMONDCLASSIC = 6083;
    public const int ACHI_MAIN_TYPE_FORTUNE = 6084;
    public const int ACHI_MAIN_TYPE_SHERLOCKS = 6085;
    public const int ACHI_MAIN_TYPE_SUPER_EIGHT = 6086;
    public const int ACHI_MAIN_TYPE_PANDA = 6087;
    public const int ACHI_MAIN_TYPE_ROULETTECLASSIC = 6088;
    public const int ACHI_MAIN_TYPE_WYVERNEYES = 6089;
    /// <summary>
    /// HUGA's branch in getMainTypeName comes after PHOENIX instead of in numeric position, and
    /// WHITESNAKE's comes before KINGARTHUR. The indices are still code minus 2000: 4090, 4099 and
    /// 4098.
    /// </summary>
    public const int ACHI_MAIN_TYPE_HUGA = 6090;
    public const int ACHI_MAIN_TYPE_BEERGIRL = 6091;
    public const int ACHI_MAIN_TYPE_SPOOKYNIGHT = 6092;
    public const int ACHI_MAIN_TYPE_PHOENIX = 6093;
    public const int ACHI_MAIN_TYPE_LUCKYXMAS = 6094;
    public const int ACHI_MAIN_TYPE_GOLDENPIG = 6095;
    public const int ACHI_MAIN_TYPE_CLASSICCUPID = 6096;
    /// <summary>
    /// 6097 is skipped, so KINGARTHUR is 6098 and its string index is 4098.
    /// </summary>
    public const int ACHI_MAIN_TYPE_KINGARTHUR = 6098;
    public const int ACHI_MAIN_TYPE_WHITESNAKE = 6099;
    public const int ACHI_MAIN_TYPE_RICHDIVA = 6100;
    public const int ACHI_MAIN_TYPE_SANGUOHEROES = 6101;
    public const int ACHI_MAIN_TYPE_CABARETGIRL = 6102;
    public const int ACHI_MAIN_TYPE_MOONRABBIT = 6103;
    public const int ACHI_MAIN_TYPE_FRANKENSTEIN = 6104;
    public const int ACHI_MAIN_TYPE_BELLCLASSIC = 6105;
    public const int ACHI_MAIN_TYPE_SANTAGIFT = 6106;
    public const int ACHI_MAIN_TYPE_RISINGFORTUNE = 6107;
    public const int ACHI_MAIN_TYPE_DRACULA = 6108;
    public const int ACHI_MAIN_TYPE_CHILLI = 6109;
    public const int ACHI_MAIN_TYPE_CRAZYFARM = 6110;
    /// <summary>
    /// These two constants use the AHIT_ prefix instead of ACHI_, so a search by the usual prefix
    /// misses them. Both the display list and getMainTypeName refer to them by this spelling.
    /// </summary>
    public const int AHIT_MAIN_TYPE_RAGNAROK = 6111;
    public const int AHIT_MAIN_TYPE_MARIO3 = 6112;
    public const int ACHI_MAIN_TYPE_CASINOTYCOON = 6113;
    public const int ACHI_MAIN_TYPE_GOLDCLASSIC = 6114;    
    public const int ACHI_MAIN_TYPE_CANDYPLANET = 6115;
    public const int ACHI_MAIN_TYPE_MOTORCLASSIC = 6116;
    public const int ACHI_MAIN_TYPE_ANGELHEART = 6117;
    public const int ACHI_MAIN_TYPE_THIRTEENBIRDS = 6118;
    public const int ACHI_MAIN_TYPE_LUCKYBUDDHA = 6119;       
        
    /// <summary>
    /// Codes 10 to 18 are declared after the slot block but are numerically small, so
    /// getParentMainType returns them unchanged. Their string indices follow no formula: VIDEOPOKER
    /// 10 uses 254, while MJBINGO 15 uses 10801.
    /// </summary>
    public const int ACHI_MAIN_TYPE_VIDEOPOKER = 10;
    public const int ACHI_MAIN_TYPE_BINGO = 11;
    public const int ACHI_MAIN_TYPE_HORSE = 12;
    /// <summary>
    /// The common scratch type is 13, but its string index is 9551, one below the first
    /// scratch-theme code 9552.
    /// </summary>
    public const int ACHI_MAIN_TYPE_SCRATCH_COMMON = 13;
    /// <summary>
    /// Scratch themes use codes above 9000, which getParentMainType returns unchanged.
    /// getMainTypeName passes each of these codes straight to getStr as its own index, so 9552
    /// looks up string 9552.
    /// </summary>
    public const int ACHI_MAIN_TYPE_SCRATCH_CHINESE_NEWYEAR = 9552;
    public const int ACHI_MAIN_TYPE_SCRATCH_ROCK_PAPER_SCISSORS = 9553;
    public const int ACHI_MAIN_TYPE_SCRATCH_LANTERN_FESTIVAL = 9554;
    public const int ACHI_MAIN_TYPE_SCRATCH_FOOD_CHAIN = 9555;
    /// <summary>
    /// Codes 9556 to 9562 are not assigned, so the scratch range runs from 9552 to 9555 and then
    /// from 9563 to 9570.
    /// </summary>
    public const int ACHI_MAIN_TYPE_SCRATCH_DRAGON_BOAT_FESTIVAL = 9563;
    public const int ACHI_MAIN_TYPE_SCRATCH_MAHJONG = 9564;
    public const int ACHI_MAIN_TYPE_SCRATCH_MOON_FESTIVAL = 9565;
    public const int ACHI_MAIN_TYPE_SCRATCH_MAZU = 9566;
    public const int ACHI_MAIN_TYPE_SCRATCH_SUPER_SCRATCH = 9567;
    public const int ACHI_MAIN_TYPE_SCRATCH_BASEBALL = 9568;
    public const int ACHI_MAIN_TYPE_SCRATCH_POKER_KING = 9569;
    public const int ACHI_MAIN_TYPE_SCRATCH_SPORTS_GALA = 9570;
    public const int ACHI_MAIN_TYPE_MONOPOLY = 14;
    public const int ACHI_MAIN_TYPE_MJBINGO = 15;
    /// <summary>
    /// FISHHUNTER 16, XIANGQIMJ 17 and FISHHUNTER2 18 come early in the display order, right after
    /// MARIO3 and ahead of MONOPOLY and the table games.
    /// </summary>
    public const int ACHI_MAIN_TYPE_FISHHUNTER = 16;
    public const int ACHI_MAIN_TYPE_XIANGQIMJ = 17;
    /// <summary>
    /// 18 is the highest small code. getMainTypeName gives it 11181, the largest index used in the
    /// chain.
    /// </summary>
    public const int ACHI_MAIN_TYPE_FISHHUNTER2 = 18;

    static List<UIAtlas> _atlasAchIcon = null;
    /// <summary>
    /// Gives the order in which main types are listed, and that order is not numeric. For example,
    /// MARIO3 (6112) comes third, right after SCORE, and the scratch types come before HORSE and
    /// SLOTS. Every constant except ALL appears exactly once. A newly defined type is listed only
    /// if it is added here by hand. Because the list is public, static and mutable, adding,
    /// removing or reordering entries changes the order for every later reader.
    /// </summary>
    public static List<int> ACHI_UI_DISPLAY_ORDER = new List<int>()
    {
        ACHI_MAIN_TYPE_CASINO,
        ACHI_MAIN_TYPE_SCORE,
        AHIT_MAIN_TYPE_MARIO3,
        ACHI_MAIN_TYPE_FISHHUNTER,
        ACHI_MAIN_TYPE_XIANGQIMJ,
        ACHI_MAIN_TYPE_FISHHUNTER2,
        ACHI_MAIN_TYPE_MONOPOLY,
        ACHI_MAIN_TYPE_BLACKJACK,
        ACHI_MAIN_TYPE_ROULETTE,
        ACHI_MAIN_TYPE_VIDEOPOKER,
        ACHI_MAIN_TYPE_BINGO,
        ACHI_MAIN_TYPE_MJBINGO,
        ACHI_MAIN_TYPE_SCRATCH_COMMON,
        ACHI_MAIN_TYPE_SCRATCH_CHINESE_NEWYEAR ,
        ACHI_MAIN_TYPE_SCRATCH_ROCK_PAPER_SCISSORS  ,
        ACHI_MAIN_TYPE_SCRATCH_LANTERN_FESTIVAL  ,
        ACHI_MAIN_TYPE_SCRATCH_FOOD_CHAIN,
        ACHI_MAIN_TYPE_SCRATCH_DRAGON_BOAT_FESTIVAL  ,
        ACHI_MAIN_TYPE_SCRATCH_MOON_FESTIVAL,
        ACHI_MAIN_TYPE_SCRATCH_MAHJONG  ,
        ACHI_MAIN_TYPE_SCRATCH_MAZU,
        ACHI_MAIN_TYPE_SCRATCH_SUPER_SCRATCH  ,
        ACHI_MAIN_TYPE_SCRATCH_BASEBALL  ,
        ACHI_MAIN_TYPE_SCRATCH_POKER_KING,
        ACHI_MAIN_TYPE_SCRATCH_SPORTS_GALA  ,

        ACHI_MAIN_TYPE_HORSE,
        ACHI_MAIN_TYPE_SLOTS,
        ACHI_MAIN_TYPE_WEST,
        ACHI_MAIN_TYPE_FRUIT,
        ACHI_MAIN_TYPE_CAR,
        ACHI_MAIN_TYPE_OCEAN,
        ACHI_MAIN_TYPE_EGYPT,
        ACHI_MAIN_TYPE_PIRATE,
        ACHI_MAIN_TYPE_CLASSIC3,
        ACHI_MAIN_TYPE_AZTEC,
        ACHI_MAIN_TYPE_XMAS,
        ACHI_MAIN_TYPE_CROWN_TRAIN,
        ACHI_MAIN_TYPE_CH_NEW_YEAR,
        ACHI_MAIN_TYPE_FAIRY,
        ACHI_MAIN_TYPE_DOGGIE_PARRY,
        ACHI_MAIN_TYPE_MAFIA,
        ACHI_MAIN_TYPE_HAUNTED_HOUSE,
        ACHI_MAIN_TYPE_MYTH,
        ACHI_MAIN_TYPE_ZOO,
        ACHI_MAIN_TYPE_BAKERY,
        ACHI_MAIN_TYPE_SUMR_BEACH,
        ACHI_MAIN_TYPE_CIRCUS,
        ACHI_MAIN_TYPE_LUCK_BAR,
        ACHI_MAIN_TYPE_AIRPORT,
        ACHI_MAIN_TYPE_HALLOWEEN,
        ACHI_MAIN_TYPE_DINOSAUR,
        ACHI_MAIN_TYPE_XMAS_REST,
        ACHI_MAIN_TYPE_NIGHT_CLUB,
        ACHI_MAIN_TYPE_LUXURY_CASINO,
        ACHI_MAIN_TYPE_VALENTINE,
        ACHI_MAIN_TYPE_NINJA,
        ACHI_MAIN_TYPE_ALADDIN,
        ACHI_MAIN_TYPE_BASEBALL,
        ACHI_MAIN_TYPE_SNOW_WHITE,
        ACHI_MAIN_TYPE_CATS_PARTY,
        ACHI_MAIN_TYPE_SOCCER,
        ACHI_MAIN_TYPE_ROCK_BAND,
        ACHI_MAIN_TYPE_JAPAN_FESTIVAL,
        ACHI_MAIN_TYPE_WONDER_LAND,
        ACHI_MAIN_TYPE_OKTOBERFEST,
        ACHI_MAIN_TYPE_NINESQUARE,
        ACHI_MAIN_TYPE_ALIENS,
        ACHI_MAIN_TYPE_EVLATRA,
        ACHI_MAIN_TYPE_SUPER_BOWL,//슈퍼볼
        ACHI_MAIN_TYPE_LUCKY_GREEN, // 럭키 그린
        ACHI_MAIN_TYPE_MAHJONG,//마작소녀
        ACHI_MAIN_TYPE_ZOMBIE,//좀비파티
        ACHI_MAIN_TYPE_SPRITE_WARS,//요정의전쟁
        ACHI_MAIN_TYPE_FILMAWARDS,//필마어워즈
        ACHI_MAIN_TYPE_LITTLE_PIGS,//삼형제
        ACHI_MAIN_TYPE_DRAGON_BOAT,//용선페스티벌
        ACHI_MAIN_TYPE_DRAGONLAYERS,//드레곤 레이저
        ACHI_MAIN_TYPE_THE_BEANSTALK,//빈스톡
        ACHI_MAIN_TYPE_HORSE_RACING,//경마
        ACHI_MAIN_TYPE_MOON_FESTIVAL,//항아리
        ACHI_MAIN_TYPE_TARZAN,//타잔
        ACHI_MAIN_TYPE_THANKSGIVING,//땡큐기빙
        ACHI_MAIN_TYPE_THE_PHANTOM,//팬텀
        ACHI_MAIN_TYPE_THE_PILI,
        ACHI_MAIN_TYPE_PREHISTORIC,
        ACHI_MAIN_TYPE_MOMOTARO,
        ACHI_MAIN_TYPE_HAPPY_EASTER,
        ACHI_MAIN_TYPE_MARYS_VISIT,
        ACHI_MAIN_TYPE_BASKETBALL,
        ACHI_MAIN_TYPE_PACHISLOT_XIYUFIGHT,
        ACHI_MAIN_TYPE_CANDYLAND,
        ACHI_MAIN_TYPE_PACHISLOT_PILI,
        ACHI_MAIN_TYPE_THE_XIYOUJI,
        ACHI_MAIN_TYPE_MARIO2,
        ACHI_MAIN_TYPE_LUCKYDINER,
        ACHI_MAIN_TYPE_SANTACLASSIC,
        ACHI_MAIN_TYPE_JINPINGMEI,
        ACHI_MAIN_TYPE_AROUNDWORLD,
        ACHI_MAIN_TYPE_KAITENSUSHI,
        ACHI_MAIN_TYPE_FANTASIA,
        ACHI_MAIN_TYPE_QUEEN,
        ACHI_MAIN_TYPE_MATCH4,
        ACHI_MAIN_TYPE_MEDUSA,
        ACHI_MAIN_TYPE_SPACEWARS,
        ACHI_MAIN_TYPE_HAPPYGYM,
        ACHI_MAIN_TYPE_FIVEDRAGONS,
        ACHI_MAIN_TYPE_BABYLON,
        ACHI_MAIN_TYPE_POSEIDON,
        ACHI_MAIN_TYPE_DIAMONDCLASSIC,
        ACHI_MAIN_TYPE_FORTUNE,
        ACHI_MAIN_TYPE_ITALIAN_CUISINE,
        ACHI_MAIN_TYPE_SHERLOCKS,
        ACHI_MAIN_TYPE_SUPER_EIGHT,
        ACHI_MAIN_TYPE_PANDA,
        ACHI_MAIN_TYPE_ROULETTECLASSIC, 
        ACHI_MAIN_TYPE_WYVERNEYES,
        ACHI_MAIN_TYPE_BEERGIRL,
        ACHI_MAIN_TYPE_HUGA,
        ACHI_MAIN_TYPE_SPOOKYNIGHT,
        ACHI_MAIN_TYPE_PHOENIX,
        ACHI_MAIN_TYPE_LUCKYXMAS,       
        ACHI_MAIN_TYPE_GOLDENPIG,
        ACHI_MAIN_TYPE_CLASSICCUPID,
        ACHI_MAIN_TYPE_KINGARTHUR,
        ACHI_MAIN_TYPE_WHITESNAKE,
        ACHI_MAIN_TYPE_RICHDIVA,
        ACHI_MAIN_TYPE_SANGUOHEROES,
        ACHI_MAIN_TYPE_CABARETGIRL,
        ACHI_MAIN_TYPE_MOONRABBIT,
        ACHI_MAIN_TYPE_FRANKENSTEIN,
        ACHI_MAIN_TYPE_BELLCLASSIC,
        ACHI_MAIN_TYPE_SANTAGIFT,
        ACHI_MAIN_TYPE_RISINGFORTUNE,
        ACHI_MAIN_TYPE_DRACULA,
        ACHI_MAIN_TYPE_CHILLI,
        ACHI_MAIN_TYPE_CRAZYFARM,
        AHIT_MAIN_TYPE_RAGNAROK,
        ACHI_MAIN_TYPE_CASINOTYCOON,
        ACHI_MAIN_TYPE_GOLDCLASSIC,
        ACHI_MAIN_TYPE_CANDYPLANET,
        ACHI_MAIN_TYPE_MOTORCLASSIC,
        ACHI_MAIN_TYPE_ANGELHEART,
        ACHI_MAIN_TYPE_THIRTEENBIRDS,
        ACHI_MAIN_TYPE_LUCKYBUDDHA,
    };

    /// <summary>
    /// Resolves a main-type code to a string by choosing a numeric index and making one getStr
    /// call. The equality checks run in source order and the first match sets the index. Each code
    /// has at most one branch, so the order affects only how many comparisons run, not the result.
    /// Examples: ROULETTE 4 gives index 249, OCEAN 6002 gives 4002, and SCRATCH_MAZU 9566 gives
    /// 9566.
    /// </summary>
    public static string getMainTypeName(int mainType)
    {
        // Stays 0 when no branch matches, which happens for ALL and for any code not listed. The
        // method does not return early in that case, so the caller receives whatever getStr
        // returns for 0 and cannot tell that the code was unknown.
        int nameIndex = 0;

        // The fixed indices for the small codes do not rise with the code. BLACKJACK 2 maps to 247
        // and ROULETTE 4 to 249, while SCORE 7, handled much further down, maps to 251 and
        // MONOPOLY 14 maps to 245.
        if (mainType == ACHI_MAIN_TYPE_CASINO)
            nameIndex = 246;
        else if (mainType == ACHI_MAIN_TYPE_BLACKJACK)
            nameIndex = 247;
        else if (mainType == ACHI_MAIN_TYPE_ROULETTE)
            nameIndex = 249;
        else if (mainType == ACHI_MAIN_TYPE_SLOTS)
            nameIndex = 253;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_COMMON)
            nameIndex = 9551;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_CHINESE_NEWYEAR)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_ROCK_PAPER_SCISSORS)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_LANTERN_FESTIVAL)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_FOOD_CHAIN)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_DRAGON_BOAT_FESTIVAL)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_MAHJONG)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_MOON_FESTIVAL)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_MAZU)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_SUPER_SCRATCH)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_BASEBALL)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_POKER_KING)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_SCRATCH_SPORTS_GALA)
            nameIndex = mainType;
        else if (mainType == ACHI_MAIN_TYPE_VIDEOPOKER)
            nameIndex = 254;
        else if (mainType == ACHI_MAIN_TYPE_BINGO)
            nameIndex = 255;
        else if (mainType == ACHI_MAIN_TYPE_HORSE)
            nameIndex = 256;
        else if (mainType == ACHI_MAIN_TYPE_MONOPOLY)
            nameIndex = 245;
        else if (mainType == ACHI_MAIN_TYPE_MJBINGO)
            nameIndex = 10801;
        else if (mainType == ACHI_MAIN_TYPE_FISHHUNTER)
            nameIndex = 10951;
        else if (mainType == ACHI_MAIN_TYPE_XIANGQIMJ)
            nameIndex = 11000;
        else if (mainType == ACHI_MAIN_TYPE_FISHHUNTER2)
            nameIndex = 11181;
        else if (mainType == ACHI_MAIN_TYPE_WEST)
            nameIndex = 4005;
        else if (mainType == ACHI_MAIN_TYPE_FRUIT)
            nameIndex = 4001;
        else if (mainType == ACHI_MAIN_TYPE_CAR)
            nameIndex = 4006;
        else if (mainType == ACHI_MAIN_TYPE_OCEAN)
            nameIndex = 4002;
        else if (mainType == ACHI_MAIN_TYPE_EGYPT)
            nameIndex = 4003;
        else if (mainType == ACHI_MAIN_TYPE_PIRATE)
            nameIndex = 4004;
        else if (mainType == ACHI_MAIN_TYPE_CLASSIC3)
            nameIndex = 4007;
        else if (mainType == ACHI_MAIN_TYPE_AZTEC)
            nameIndex = 4008;
        else if (mainType == ACHI_MAIN_TYPE_XMAS)
            nameIndex = 4009;
        else if (mainType == ACHI_MAIN_TYPE_CROWN_TRAIN)
            nameIndex = 4010;
        else if (mainType == ACHI_MAIN_TYPE_CH_NEW_YEAR)
            nameIndex = 4011;
        else if (mainType == ACHI_MAIN_TYPE_FAIRY)
            nameIndex = 4012;
        else if (mainType == ACHI_MAIN_TYPE_DOGGIE_PARRY)
            nameIndex = 4013;
        else if (mainType == ACHI_MAIN_TYPE_MAFIA)
            nameIndex = 4014;
        else if (mainType == ACHI_MAIN_TYPE_HAUNTED_HOUSE)
            nameIndex = 4015;
        else if (mainType == ACHI_MAIN_TYPE_MYTH)
            nameIndex = 4016;
        else if (mainType == ACHI_MAIN_TYPE_ZOO)
            nameIndex = 4017;
        else if (mainType == ACHI_MAIN_TYPE_BAKERY)
            nameIndex = 4018;
        else if (mainType == ACHI_MAIN_TYPE_SUMR_BEACH)
            nameIndex = 4019;
        else if (mainType == ACHI_MAIN_TYPE_CIRCUS)
            nameIndex = 4020;
        else if (mainType == ACHI_MAIN_TYPE_LUCK_BAR)
            nameIndex = 4021;
        else if (mainType == ACHI_MAIN_TYPE_AIRPORT)
            nameIndex = 4022;
        else if (mainType == ACHI_MAIN_TYPE_HALLOWEEN)
            nameIndex = 4023;
        else if (mainType == ACHI_MAIN_TYPE_DINOSAUR)
            nameIndex = 4024;
        else if (mainType == ACHI_MAIN_TYPE_XMAS_REST)
            nameIndex = 4025;
        else if (mainType == ACHI_MAIN_TYPE_NIGHT_CLUB)
            nameIndex = 4026;
        else if (mainType == ACHI_MAIN_TYPE_LUXURY_CASINO)
            nameIndex = 4027;
        else if (mainType == ACHI_MAIN_TYPE_VALENTINE)
            nameIndex = 4028;
        else if (mainType == ACHI_MAIN_TYPE_NINJA)
            nameIndex = 4029;
        else if (mainType == ACHI_MAIN_TYPE_ALADDIN)
            nameIndex = 4030;
        else if (mainType == ACHI_MAIN_TYPE_BASEBALL)
            nameIndex = 4031;
        else if (mainType == ACHI_MAIN_TYPE_SNOW_WHITE)
            nameIndex = 4032;
        else if (mainType == ACHI_MAIN_TYPE_NINESQUARE)
            nameIndex = 4033;
        else if (mainType == ACHI_MAIN_TYPE_CATS_PARTY)
            nameIndex = 4034;
        else if (mainType == ACHI_MAIN_TYPE_SOCCER)
            nameIndex = 4035;
        else if (mainType == ACHI_MAIN_TYPE_ROCK_BAND)
            nameIndex = 4036;
        else if (mainType == ACHI_MAIN_TYPE_JAPAN_FESTIVAL)
            nameIndex = 4037;
        else if (mainType == ACHI_MAIN_TYPE_WONDER_LAND)
            nameIndex = 4038;
        else if (mainType == ACHI_MAIN_TYPE_OKTOBERFEST)
            nameIndex = 4039;
        else if (mainType == ACHI_MAIN_TYPE_ALIENS)
            nameIndex = 4040;
        else if (mainType == ACHI_MAIN_TYPE_EVLATRA)
            nameIndex = 4041;
        else if (mainType == ACHI_MAIN_TYPE_SCORE)
            nameIndex = 251;
        else if (mainType == ACHI_MAIN_TYPE_SUPER_BOWL)
            nameIndex = 4042;
        else if (mainType == ACHI_MAIN_TYPE_LUCKY_GREEN)
            nameIndex = 4043;
        else if (mainType == ACHI_MAIN_TYPE_ZOMBIE)
            nameIndex = 4044;
        else if (mainType == ACHI_MAIN_TYPE_MAHJONG)
            nameIndex = 4045;
        else if (mainType == ACHI_MAIN_TYPE_SPRITE_WARS)
            nameIndex = 4046;
        else if (mainType == ACHI_MAIN_TYPE_FILMAWARDS)
            nameIndex = 4047;
        else if (mainType == ACHI_MAIN_TYPE_LITTLE_PIGS)
            nameIndex = 4048;
        else if (mainType == ACHI_MAIN_TYPE_DRAGON_BOAT)
            nameIndex = 4049;
        else if (mainType == ACHI_MAIN_TYPE_DRAGONLAYERS)
            nameIndex = 4050;
        else if (mainType == ACHI_MAIN_TYPE_THE_BEANSTALK)
            nameIndex = 4051;
        else if (mainType == ACHI_MAIN_TYPE_HORSE_RACING)
            nameIndex = 4052;
        else if (mainType == ACHI_MAIN_TYPE_TARZAN)
            nameIndex = 4053;
        else if (mainType == ACHI_MAIN_TYPE_MOON_FESTIVAL)
            nameIndex = 4054;
        else if (mainType == ACHI_MAIN_TYPE_THANKSGIVING)
            nameIndex = 4055;
        else if (mainType == ACHI_MAIN_TYPE_THE_PHANTOM)
            nameIndex = 4056;
        else if (mainType == ACHI_MAIN_TYPE_THE_XIYOUJI)
            nameIndex = 4057;
        else if (mainType == ACHI_MAIN_TYPE_PREHISTORIC)
            nameIndex = 4058;
        else if (mainType == ACHI_MAIN_TYPE_THE_PILI)
            nameIndex = 4059;
        else if (mainType == ACHI_MAIN_TYPE_MOMOTARO)
            nameIndex = 4060;
        else if (mainType == ACHI_MAIN_TYPE_HAPPY_EASTER)
            nameIndex = 4061;
        else if (mainType == ACHI_MAIN_TYPE_MARYS_VISIT)
            nameIndex = 4062;
        else if (mainType == ACHI_MAIN_TYPE_CANDYLAND)
            nameIndex = 4063;
        else if (mainType == ACHI_MAIN_TYPE_PACHISLOT_XIYUFIGHT)
            nameIndex = 4064;
        else if (mainType == ACHI_MAIN_TYPE_BASKETBALL)
            nameIndex = 4065;
        else if (mainType == ACHI_MAIN_TYPE_FANTASIA)
            nameIndex = 4066;
        else if (mainType == ACHI_MAIN_TYPE_LUCKYDINER)
            nameIndex = 4067;
        else if (mainType == ACHI_MAIN_TYPE_KAITENSUSHI)
            nameIndex = 4068;
        else if (mainType == ACHI_MAIN_TYPE_SPACEWARS)
            nameIndex = 4069;
        else if (mainType == ACHI_MAIN_TYPE_HAPPYGYM)
            nameIndex = 4070;
        else if (mainType == ACHI_MAIN_TYPE_ITALIAN_CUISINE)
            nameIndex = 4071;
        else if (mainType == ACHI_MAIN_TYPE_MARIO2)
            nameIndex = 4072;
        else if (mainType == ACHI_MAIN_TYPE_PACHISLOT_PILI)
            nameIndex = 4073;
        else if (mainType == ACHI_MAIN_TYPE_AROUNDWORLD)
            nameIndex = 4074;
        else if (mainType == ACHI_MAIN_TYPE_SANTACLASSIC)
            nameIndex = 4075;
        else if (mainType == ACHI_MAIN_TYPE_JINPINGMEI)
            nameIndex = 4076;
        else if (mainType == ACHI_MAIN_TYPE_QUEEN)
            nameIndex = 4077;
        else if (mainType == ACHI_MAIN_TYPE_MATCH4)
            nameIndex = 4078;
        else if (mainType == ACHI_MAIN_TYPE_MEDUSA)
            nameIndex = 4079;
        else if (mainType == ACHI_MAIN_TYPE_FIVEDRAGONS)
            nameIndex = 4080;
        else if (mainType == ACHI_MAIN_TYPE_BABYLON)
            nameIndex = 4081;
        else if (mainType == ACHI_MAIN_TYPE_POSEIDON)
            nameIndex = 4082;
        else if (mainType == ACHI_MAIN_TYPE_DIAMONDCLASSIC)
            nameIndex = 4083;
        else if (mainType == ACHI_MAIN_TYPE_FORTUNE)
            nameIndex = 4084;
        else if (mainType == ACHI_MAIN_TYPE_SHERLOCKS)
            nameIndex = 4085;
        else if (mainType == ACHI_MAIN_TYPE_SUPER_EIGHT)
            nameIndex = 4086;
        else if (mainType == ACHI_MAIN_TYPE_PANDA)
            nameIndex = 4087;
        else if (mainType == ACHI_MAIN_TYPE_ROULETTECLASSIC)
            nameIndex = 4088;
        else if (mainType == ACHI_MAIN_TYPE_WYVERNEYES)
            nameIndex = 4089;
        else if (mainType == ACHI_MAIN_TYPE_BEERGIRL)
            nameIndex = 4091;
        else if (mainType == ACHI_MAIN_TYPE_SPOOKYNIGHT)
            nameIndex = 4092;
        else if (mainType == ACHI_MAIN_TYPE_PHOENIX)
            nameIndex = 4093;
        else if (mainType == ACHI_MAIN_TYPE_HUGA)
            nameIndex = 4090;
        else if (mainType == ACHI_MAIN_TYPE_LUCKYXMAS)
            nameIndex = 4094;
        else if (mainType == ACHI_MAIN_TYPE_GOLDENPIG)
            nameIndex = 4095;
        else if (mainType == ACHI_MAIN_TYPE_CLASSICCUPID)
            nameIndex = 4096;
        else if (mainType == ACHI_MAIN_TYPE_WHITESNAKE)
            nameIndex = 4099;
        else if (mainType == ACHI_MAIN_TYPE_KINGARTHUR)
            nameIndex = 4098;
        else if (mainType == ACHI_MAIN_TYPE_RICHDIVA)
            nameIndex = 4100;
        else if (mainType == ACHI_MAIN_TYPE_SANGUOHEROES)
            nameIndex = 4101;
        else if (mainType == ACHI_MAIN_TYPE_CABARETGIRL)
            nameIndex = 4102;
        else if (mainType == ACHI_MAIN_TYPE_MOONRABBIT)
            nameIndex = 4103;
        else if (mainType == ACHI_MAIN_TYPE_FRANKENSTEIN)
            nameIndex = 4104;
        else if (mainType == ACHI_MAIN_TYPE_BELLCLASSIC)
            nameIndex = 4105;
        else if (mainType == ACHI_MAIN_TYPE_SANTAGIFT)
            nameIndex = 4106;
        else if (mainType == ACHI_MAIN_TYPE_RISINGFORTUNE)
            nameIndex = 4107;
        else if (mainType == ACHI_MAIN_TYPE_DRACULA)
            nameIndex = 4108;
        else if (mainType == ACHI_MAIN_TYPE_CHILLI)
            nameIndex = 4109;
        else if (mainType == ACHI_MAIN_TYPE_CRAZYFARM)
            nameIndex = 4110;
        else if (mainType == AHIT_MAIN_TYPE_RAGNAROK)
            nameIndex = 4111;
        else if (mainType == AHIT_MAIN_TYPE_MARIO3)
            nameIndex = 4112;
        else if (mainType == ACHI_MAIN_TYPE_CASINOTYCOON)
            nameIndex = 4113;
        else if (mainType == ACHI_MAIN_TYPE_GOLDCLASSIC)
            nameIndex = 4114;
        else if (mainType == ACHI_MAIN_TYPE_CANDYPLANET)
            nameIndex = 4115;
        else if (mainType == ACHI_MAIN_TYPE_MOTORCLASSIC)
            nameIndex = 4116;
        else if (mainType == ACHI_MAIN_TYPE_ANGELHEART)
            nameIndex = 4117;
        else if (mainType == ACHI_MAIN_TYPE_THIRTEENBIRDS)
            nameIndex = 4118;
        else if (mainType == ACHI_MAIN_TYPE_LUCKYBUDDHA)
            nameIndex = 4119;                   


        // No result is cached, so each call runs the comparison chain again and makes exactly one
        // getStr call through the getInstance accessor.
        return cs_xml_data.getInstance.getStr(nameIndex);
    }

    /// <summary>
    /// Maps a code to the code it is grouped under. Codes below 99 and codes above 9000 come back
    /// unchanged, and every code from 99 to 9000 inclusive is lowered by 2000. Traces: CASINO 1
    /// stays 1, FRUIT 6001 becomes 4001, and SCRATCH_MAZU 9566 stays 9566.
    /// </summary>
    public static int getParentMainType(int mainType)
    {
        // The bounds are strict, so 99 and 9000 themselves take the subtraction: 99 gives -1901
        // and 9000 gives 7000. Among the constants declared above, only the slot-theme codes 6001
        // to 6119 fall inside 99 to 9000.
        if (mainType < 99 || mainType > 9000)
            return mainType;

        // For a slot theme the result equals the string index getMainTypeName uses, so 6050 gives
        // 4050 in both places. No constant in this class lies between 4001 and 4119, so the
        // returned value is not itself one of the listed main types.
        return mainType - 2000;
    }
}
