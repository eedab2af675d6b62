//DefScratch

class DefScratch
{
	/// <summary>
	/// -1 is outside SCRATCH_LOBBY (0) and SCRATCH_INGAME (1), so it matches neither location
	/// value.
	/// </summary>
	public const int SCRATCH_NONE = -1;
    
    public const int SCRATCH_LOBBY = 0;
    public const int SCRATCH_INGAME = 1;
    
    /// <summary>
    /// Content types 0 and 1 reuse the same numbers as the lobby and in-game values above, so the
    /// two sets can only be told apart by the context they are used in.
    /// </summary>
    public const int SCRATCH_CONTENT_TYPE_LABEL = 0;
    public const int SCRATCH_CONTENT_TYPE_IMAGE = 1;
    
    /// <summary>
    /// Prize codes run from 0 to 11 with no gaps.
    /// </summary>
    public const int SCRATCH_NO_PRIZE = 0;
    public const int SCRATCH_SPECIAL_PRIZE = 1;
    public const int SCRATCH_FIRST_PRIZE = 2;
    public const int SCRATCH_SECOND_PRIZE = 3;
    public const int SCRATCH_THIRD_PRIZE = 4;
    public const int SCRATCH_FORTH_PRIZE = 5;
    public const int SCRATCH_FIFTH_PRIZE = 6;
    public const int SCRATCH_SIXTH_PRIZE = 7;
    public const int SCRATCH_NORMAL_PRIZE = 8;
    public const int SCRATCH_MUST_PRIZE = 9;
    public const int SCRATCH_SPARE_PRIZE = 10;
    public const int SCRATCH_HIDE_PRIZE = 11;
    
    public const int FRAME_DO_AUTO_SCRATCH = 20;
    public const int FRAME_DO_CHECK_EFFECT_ALIVE = 10;
    
    public const int FRAME_WIN_CONG_DELAY = 100;
    public const int FRAME_WIN_BETWEEN_FIRST = 10;
    
    /// <summary>
    /// These are seven distinct sound key strings, each with the effect_ prefix; System.String is
    /// the same type as string.
    /// </summary>
    public const System.String SOUND_SCR_PAGE = "effect_page";
    public const System.String SOUND_SCR_FAIL = "effect_fail";
    public const System.String SOUND_SCR_WIN_S = "effect_win_s";
    public const System.String SOUND_SCR_WIN_B = "effect_win_b";
    public const System.String SOUND_SCR_WIN_M = "effect_win_m";
    public const System.String SOUND_SCR_SCRATCH = "effect_scratch";
    public const System.String SOUND_SCR_BAR_ADD = "effect_bar_add";
    

}
