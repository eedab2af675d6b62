/// <summary>
/// Account IDs this class lists for logging. The entries are not checked anywhere here.
/// </summary>
class DefOnLogAccID {
  public static readonly uint[] AccID = new uint[] {
    6,    // 手機Jackpot
    7,
    49,   // 【for Online Server】手機Jackpot
    811410, // 新手機號碼Jackpot QA帳國際化測試
    4904934 // PA手機帳號
  };
}
