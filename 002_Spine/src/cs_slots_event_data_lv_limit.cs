/// <summary>
/// 유저 레벨을 체크해서 제한하는 데이터
/// </summary>
public class cs_slots_event_data_lv_limit
{
    /// <summary>
    /// Plain fields with no validation; every value defaults to 0.
    /// </summary>
    public int cGameID;
    public int dwThemeID;
    public int dwLvLimit;
    public int dwIconID;
    public int nBetID;
}
