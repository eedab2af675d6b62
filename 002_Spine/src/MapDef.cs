/*
 * Holds parallel 24-entry lookup tables for a board, each indexed by square number: square kind,
 * group, level-4 building sprite index and name key. Square 0 is the start and square 12 the tax
 * square; both have group 0, sprite 0 and an empty name key.
 */
using UnityEngine;

public class MapDef
{
    // Square kinds of PropertyTypeTable under the names of the map screen.
    public class PropertyType
    {
        public const int Start = Type_Start;
        public const int Tax = Type_Tax;
        public const int Buildings = Type_Normal;
        public const int EastTaiwan = Type_Normal;
        public const int Islands = Type_Island;
    }

    /// <summary>
    /// These are the values stored in PropertyTypeTable; Buildings and EastTaiwan both equal
    /// Type_Normal.
    /// </summary>
    public const int Type_Start = 0;
    public const int Type_Tax = 1;
    public const int Type_Normal = 2;
    public const int Type_Island = 3;

    public static int[] BuildingSpriteTableLV4 =
        {
            0, 28, 26, 27,
            9, 14, 23, 15,
            25, 17, 10, 24,
            0, 22, 16, 8,
            21, 18, 19, 20,
            13, 12, 7, 11
        };

    public static int[] PropertyTypeTable =
        {
            Type_Start, Type_Normal, Type_Normal, Type_Normal,
            Type_Island, Type_Normal, Type_Normal, Type_Normal,
            Type_Normal, Type_Normal, Type_Island, Type_Normal,
            Type_Tax, Type_Normal, Type_Normal, Type_Island,
            Type_Normal, Type_Normal, Type_Normal, Type_Normal,
            Type_Normal, Type_Normal, Type_Island, Type_Normal
        };

    /// <summary>
    /// Islands (squares 4, 10, 15, 22) share group 1; normal squares form groups 2 to 7 of three,
    /// skipping islands, e.g. squares 8, 9 and 11 are group 4.
    /// </summary>
    public static int[] PropertyGroupTable =
            {
        0,2,2,2,1,3,3,3,4,4,
        1,4,0,5,5,1,5,6,6,6,
        7,7,1,7
    };

    public static string PropertySpriteNameBase = "richslot_property_{0}";

    public static string[] PropertyNameKey =
    {
        "",
        "1200","1201","1202","1218","1203","1204","1205","1206","1207",
        "1219","1208","","1209","1210","1220","1211","1212","1213",
        "1214","1215","1216","1221","1217"
    };
}
