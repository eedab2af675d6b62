/// <summary>
/// Rewards of the ghost bonus game, from the server's reward list: entry 0 tells whether the
/// hidden prize is won (1), then one entry per bed in pick order, score * 10 + kind (kind 1 a
/// gold bed, 0 a ghost). Picking a ghost pays nothing and costs a life; after the third ghost the
/// remaining beds are revealed and, with the hidden prize, paid too. The win is the score times
/// the line bet.
/// </summary>
public class cs_BonusRewardGhost
{
    public const int LIVES = 3;

    private bool _isHidden;
    private int[] _beds;
    private int _lineBet;
    private int _playerGotScore = 0;

    public cs_BonusRewardGhost(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        _lineBet = gamePlay;
        _isHidden = rewardParams != null && rewardParams.Length > 0 && rewardParams[0] == 1;
        int count = (rewardParams == null) ? 0 : System.Math.Max(0, System.Math.Min(rewardParams.Length - 1, maxContainerNum));
        _beds = new int[count];
        for (int i = 0; i < count; i++)
            _beds[i] = rewardParams[i + 1];
    }

    public bool GetIsHidden() { return _isHidden; }
    public bool GetIsGold(int index) { return index >= 0 && index < _beds.Length && _beds[index] % 10 == 1; }

    /// <summary>
    /// The bed's score; a ghost shows its score only when revealed.
    /// </summary>
    public int GetGhostScore(int index, bool reveal)
    {
        if (index < 0 || index >= _beds.Length)
            return 0;
        if (!GetIsGold(index) && !reveal)
            return 0;
        return _beds[index] / 10;
    }

    public void AddPlayerGotScore(int score) { _playerGotScore += score; }
    public int GetPlayerGotScore() { return _playerGotScore; }
    public int GetLineBet() { return _lineBet; }
    public double GetPlayerNowTotalReward() { return (double)_playerGotScore * _lineBet; }

    /// <summary>
    /// The score the game ends with when it is skipped: the gold beds picked before the third
    /// ghost, and with the hidden prize every bed.
    /// </summary>
    public void SetPlayerAutoScore()
    {
        int score = 0, ghosts = 0;
        for (int i = 0; i < _beds.Length; i++)
        {
            if (_isHidden)
                score += _beds[i] / 10;
            else if (ghosts < LIVES)
            {
                if (GetIsGold(i))
                    score += _beds[i] / 10;
                else
                    ghosts++;
            }
        }
        _playerGotScore = score;
    }
}
