/// <summary>
/// Roulette table settings; every field starts at 0, and roundEndCleanup does nothing.
/// </summary>
public class cs_roulette_game_info
{
    public int nGameType = 0;            // bj / slot / roulette
    public int dwBankerNetID = 0;         // 배팅 시작하면서 딜러 배정
    public int nTempo = 0;               // 사이클
    public int dwMaxBet = 0;             // 최대배팅금액
    public int dwMinBet = 0;             // 최소배팅금액
    public int dwMaxBuyIn = 0;           // 최대바이인
    public int dwMinBuyIn = 0;           // 최소 바이인
    public int dwBaseChipValue = 0;      // 하수 게임의 칩 표시 단위 (테이블에서 배팅 했을때 값)

    public cs_roulette_game_info()
    {

    }

    public void roundEndCleanup()
    {
    }
}
