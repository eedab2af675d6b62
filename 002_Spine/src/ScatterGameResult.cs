/// <summary>
/// Outcome of a scatter game: the number of spins granted and the prize multiplier.
/// </summary>
[System.Serializable]
public class ScatterGameResult
{
  /// <summary>
  /// FreeGame的次數 or Duetto的次數
  /// </summary>
  public int spinTimes;

  /// <summary>
  /// 獎金倍率
  /// </summary>
  public int multiplier = 0;

  
}
