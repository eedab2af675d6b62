/////////////////////////////////////
//スクラッチID
/////////////////////////////////////
class DefScratchID
{
	/// <summary>
	/// This scratch id is the only entry in this class.
	/// </summary>
	public	const	int POKERKING	= 11;					//ポーカーキング
}
