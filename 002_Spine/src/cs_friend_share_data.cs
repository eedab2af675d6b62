public class cs_friend_share_data
{
    /// <summary>
    /// Identifies which login source login_web_UID belongs to.
    /// </summary>
    public int login_web_type; // 登入來源 (facebook , google , etc..)
    public string login_web_UID; // 該登入來源的uid
    public uint acc_ID; // 公司帳號系統的user id
    private string _nickname; // 該帳號暱稱
    public double main_exp; // 等級經驗值
    public double money;
    public uint ach_points;
    public double logout_time;

    // Avatar extend to 32bit
    public int profileImage; // 該帳號頭像
    public int AvaterFrameId;
	public int rank; // 等級

    public string nickname
    {
        get
        {
            return _nickname;
        }
        set
        {
            // Every assigned nickname goes through GMethod.HorseFy. The getter returns the
            // processed value, not the raw input.
            _nickname = GMethod.HorseFy(value);
        }
    }
}
