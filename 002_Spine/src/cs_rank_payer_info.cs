/// <summary>
/// Holds one ranked player's account ID, level, names, score, rank and profile image value.
/// </summary>
public class cs_rank_payer_info
{
	public int _nAccID;
	public int _nLevel;
	/// <summary>
	/// String fields start empty rather than null.
	/// </summary>
	public string _sWebUID = string.Empty;
	public string _sNickName = string.Empty;

	public double _fScore;
	public int _nRank;
	public int _nRelative;
	public int _profileImage;	// 프로필 이미지 정보 추가.
}
