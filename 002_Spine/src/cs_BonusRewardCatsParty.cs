/// <summary>
/// Rewards of the cats party bonus game, from the server's reward list: entry i is the score of
/// the i-th tap, 0 a miss. A miss costs a fish, and the third miss ends the game. The win is the
/// score times the line bet.
/// </summary>
public class cs_BonusRewardCatsParty
{
    public const int MAX_MISS = 3;

    public int _totalRound;
    private int[] _scores;
    private int _lineBet;
    private int _playerGotScore = 0;

    public cs_BonusRewardCatsParty(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        _lineBet = gamePlay;
        int count = (rewardParams == null) ? 0 : System.Math.Min(rewardParams.Length, maxContainerNum);
        _scores = new int[count];
        for (int i = 0; i < count; i++)
            _scores[i] = rewardParams[i];
        _totalRound = count;
    }

    public int GetScore(int round) { return (round >= 0 && round < _scores.Length) ? _scores[round] : 0; }
    public bool IsSuccess(int round) { return GetScore(round) > 0; }
    public void AddPlayerGotScore(int score) { _playerGotScore += score; }
    public int GetPlayerGotScore() { return _playerGotScore; }
    public int GetLineBet() { return _lineBet; }
    public double GetPlayerNowTotalReward() { return (double)_playerGotScore * _lineBet; }

    /// <summary>
    /// The score the game ends with when it is skipped: every tap up to the last miss.
    /// </summary>
    public void SetPlayerAutoScore()
    {
        int score = 0, misses = 0;
        for (int i = 0; i < _totalRound && misses < MAX_MISS; i++)
        {
            if (_scores[i] > 0)
                score += _scores[i];
            else
                misses++;
        }
        _playerGotScore = score;
    }
}
