//由inresult中，將所有要顯示的牌局資訊都讀出，放進來這個class中。再傳給control送通知給其他個物件撥圖
public class mjbingo_line_data {
    public int win_Line_ID;
    public int win_Line_Amount;
    public int[] win_Line_Index;
}

/// <summary>
/// Spin result read from the server message, filled in by the parser and handed on to the control,
/// which tells the other objects what to draw.
/// </summary>
public class cs_mjbingo_result_data{
	// recLine       : DATA_MJBINGO_SPIN結果array的長度。意義：combined game數。


	// MJ Data         :   [56] : 要輸出的緯度。  固定陣列長度56，即使無資料的index也會存在。
	// 無開洗牌資料   :   [0]-[55] : 牌値。(1-36)
	// 有開洗牌資料   :   [0]-[35] : 洗牌前牌値。(1-36)
	//                    [36]-[55] : 洗牌後牌値。(1-36)
	public int plate_Size;
	/// <summary>
	/// Always 56 entries. Without a shuffle, all 56 are tile values from 1 to 36. With a shuffle, 0
	/// to 35 hold the values before the shuffle and 36 to 55 hold the values after it.
	/// </summary>
	public int[] plate_Data;    // 56 整數陣列

	public double win_Money;         // receiveData[5+recLine]  得分
	public int special_Event;       // receiveData[7+recLine]

	//以下固定序	如果有贏得線賞再parser用。
	// MJ_Line Data
	public bool win_Line;           // receiveData[11+recLine]; 有中線賞->true
	public int win_Line_Size;       // receiveData[12+recLine]; (標記長度count)

	/// <summary>
	/// One entry for each winning line; used only when win_Line is true.
	/// </summary>
	public mjbingo_line_data[] win_Line_Data;


	// MJ Reward Data
	public bool win_MJ;             // receiveData[14+recLine][0]; 有中圖案獎->true
    public int win_MJ_ID;
	public int win_MJ_Amount;       // receiveData[16+recLine];
	public int[] win_MJ_Index;       // receiveData[17+recLine]; 陣列	

	// Graphic Data
	public bool win_Graphic;        // receiveData[18+recLine][0]; 有中圖騰獎->true
	public int win_Graphic_ID;       // receiveData[19+recLine];
	public int win_Graphic_Amount;   // receiveData[20+recLine];
	public int[] win_Graphic_Index;   // receiveData[21+recLine]; 陣列
	
}
