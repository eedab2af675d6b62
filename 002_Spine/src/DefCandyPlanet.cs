/// <summary>
/// Holds only compile-time constants (symbol IDs, delay values, spin state codes, layer numbers,
/// and index and type codes) with no logic of its own.
/// </summary>
internal class DefCandyPlanet
{
    public const int SYMBOL_ID_WILD = 1;
    /// <summary>
    /// Colour symbol IDs run from 4 through 9 without gaps, and no ID 2 or 3 is defined in this
    /// class.
    /// </summary>
    public const int SYMBOL_ID_RED = 4;
    public const int SYMBOL_ID_PINK = 5;
    public const int SYMBOL_ID_YELLOW = 6;
    public const int SYMBOL_ID_GREEN = 7;
    public const int SYMBOL_ID_BLUE = 8;
    public const int SYMBOL_ID_PURPLE = 9;
    public const float NGUI_SCROLL_TIME = 0.3f;
    public const float NGUI_SUICIDE_TIME = 1f;
    public const float DELAY_TIME_WILD_ANIM = 0.66f;
    /// <summary>
    /// This shares the value 100 with LINE_IDX_WILD_MOVE, so the two cannot be told apart by value
    /// alone.
    /// </summary>
    public const int CANDYPLANET_PLATE_INDEX_IS_WILD = 100;
    public const int BOMB_COUNT = 5;
    public const int SYMBOL_ID_WILD_MUL_MOV = 10;
    public const int LINE_IDX_WILD_MOVE = 100;
    /// <summary>
    /// Each value repeats the grid digits of its name: 22 for 2x2 and 33 for 3x3.
    /// </summary>
    public const int SHOW_TYPE_B_2X2 = 22;
    public const int SHOW_TYPE_B_3X3 = 33;
    public const float DELAY_TIME_SPIN_Y = 0.03f;
    public const float DELAY_TIME_SPIN_X = 0.1f;
    public const float DELAY_TIME_SPIN_FILL = 0.4f;
    public const float DELAY_TIME_MOVEDOWN = 0.25f;
    public const float DELAY_BG_P_ADD_WILD = 1.2f;
    public const float DELAY_BG_P_01_HIDEDOWN = 0.05f;
    public const float DELAY_BG_P_02_HIDEMOVE = 0.5f;
    public const float DELAY_BG_P_03_COLOR = 3f;
    public const float DELAY_BG_P_04_MOVEOUT_ENTER = 0.25f;
    public const float DELAY_BG_P_05_SHOW_LAYOUT = 0.45f;
    public const float DELAY_BG_P_06_WAIT = 0.5f;
    public const float DELAY_TIME_BG_S_ALL = 4.5f;

    /// <summary>
    /// The five step delays add up to DELAY_TIME_BG_N_ALL (0.1 + 0.2 + 0 + 0 + 0.1 = 0.4), so
    /// update the total whenever a step changes.
    /// </summary>
    public const float DELAY_TIME_BG_N_01 = 0.1f;
    public const float DELAY_TIME_BG_N_02 = 0.2f;
    public const float DELAY_TIME_BG_N_03 = 0f;
    public const float DELAY_TIME_BG_N_04 = 0f;
    public const float DELAY_TIME_BG_N_05 = 0.1f;
    public const float DELAY_TIME_BG_N_ALL = 0.4f;

    public const int SPIN_STATE_CLEAN = 0;
    public const int SPIN_STATE_SPIN = 1;
    public const int SPIN_STATE_SPIN_NO_CALLBACK = 2;
    public const int SPIN_STATE_CLEAN_CALLBACK = 3;
    public const int FRAME_DO_AUTO_SPIN_AFTER_NO_WIN = 20;

    public const int LAYER_NORMAL_ICON = 3;
    public const int LAYER_NORMAL_WILD = 13;
    public const int LAYER_NORMAL_WILD_NUMBER = 14;
}
