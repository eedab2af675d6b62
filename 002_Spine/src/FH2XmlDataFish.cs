/// <summary>
/// 魚表設定
/// </summary>
public class FH2XmlDataFish
{
    // <0 為 普通魚>
    private int _id;            // id	
    private int _fishType; // 魚的類型
    private int _rotate; // 是否會自動旋轉

    // <1 生態系統(大群魚)>
    // 一批 1 以上的魚
    private int _neamID;		// 同種類的魚(h跟e和w跟h移動路徑是相同 帶h的因為比較大型, 移動速度比正常魚還要快, 且比正常魚要慢很多)
    private int _fishSize;	// 魚體大小
    private int _previewBoss; // 設d表示預兆使用的魚
    private int _coinType; // 幣魚 0正常1金 2銀幣

    // <2 角落系統(Boss魚)>
    private int _fishNameID;	// BOSS魚資料, Boss 個別的名字
    private int _newsLayer;	// Boss秀秀段數

    // <3 內玩系統>
    private int _bet;			// 消耗定量子彈魚
    private int _minBet;			// 消耗變動量子彈魚最小量
    private int _maxBet;			// 消耗變動量子彈魚最大量

    /// <summary>
    /// The parameter order differs from the field order above: bet comes third and minBet/maxBet
    /// follow fishSize. Callers must pass values in this signature's order.
    /// </summary>
    public FH2XmlDataFish(int id, int fishType, int bet, int rotate, int neamID, int fishSize, int minBet, int maxBet, int previewBoss,
		int coinType, int fishNameID, int newsLayer)
    {
        _id = id;
        _fishType = fishType;
        _bet = bet;
        _rotate = rotate;
        _neamID = neamID;
        _fishSize = fishSize;
        _minBet = minBet;
        _maxBet = maxBet;
        _previewBoss = previewBoss;
        _coinType = coinType;
        _fishNameID = fishNameID;
        _newsLayer = newsLayer;
    }

    /// <summary>
    /// 回傳ID
    /// </summary>
    public int GetID()
    {
        return _id;
    }

    /// <summary>
    /// 回傳魚的類型
    /// </summary>
    public int GetFishType()
    {
        return _fishType;
    }

    /// <summary>
    /// 回傳是否會自動旋轉
    /// </summary>
    public int GetRotate()
    {
        return _rotate;
    }

    /// <summary>
    /// 生態系統(大群魚)共通的魚種
    /// </summary>
    public int GetNeamID()
    {
        return _neamID;
    }

    /// <summary>
    /// 生態系統(大群魚)魚體大小
    /// </summary>
    public int GetFishSize()
    {
        return _fishSize;
    }

    /// <summary>
    /// 生態系統(大群魚)是否使用作為預兆的魚
    /// </summary>
    public int GetPreviewBoss()
    {
        return _previewBoss;
    }

    /// <summary>
    /// 生態系統(大群魚)幣魚
    /// </summary>
    public int GetCoinType()
    {
        return _coinType;
    }

    /// <summary>
    /// 角落系統(Boss魚)個別的名字
    /// </summary>
    public int GetFishNameID()
    {
        return _fishNameID;
    }

    /// <summary>
    /// 角落系統(Boss魚)Boss秀秀段數
    /// </summary>
    public int GetNewsLayer()
    {
        return _newsLayer;
    }

    /// <summary>
    /// 取得魚的威力
    /// </summary>
    public int GetMaxBet()
    {
        // A zero max bet marks a fish with a fixed cost. For example, bet 30 and maxBet 0 gives
        // 30, while bet 30 and maxBet 120 gives 120. _minBet is never read by this class.
        return _maxBet == 0 ? _bet : _maxBet;
    }
}
