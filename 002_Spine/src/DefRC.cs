//--------------------------------------------------------------
//絵柄定数
//--------------------------------------------------------------
class DefRC {
	/// <summary>
	/// Symbol ids are sparse: only 2, 4 and 9 to 11 are named here.
	/// </summary>
	public	const	int	SCATTER		= 2;
	public	const	int	JP			= 4;
	public	const	int	ONE_STAR	= 9;
	public	const	int	TWO_STAR	= 10;
	public	const	int	THREE_STAR	= 11;
}
