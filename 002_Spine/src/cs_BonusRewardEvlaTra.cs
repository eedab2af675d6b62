/// <summary>
/// Rewards of the ice floe bonus game, from the server's reward list: entry 0 is the script (the
/// route the result follows), entry 1 the score shown on the floes next to the one jumped on, then
/// the score of each floe jumped on in order. The cumulative score grows with every floe.
/// </summary>
public class cs_BonusRewardEvlaTra
{
    private int _scriptResult;
    private int _nearbyScore;
    private int[] _floeScores;
    private int _next = 0;
    private int _cumScore = 0;

    public cs_BonusRewardEvlaTra(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        int length = (rewardParams == null) ? 0 : rewardParams.Length;
        _scriptResult = length > 0 ? rewardParams[0] : 0;
        _nearbyScore = length > 1 ? rewardParams[1] : 0;
        int count = System.Math.Max(0, System.Math.Min(length - 2, maxContainerNum));
        _floeScores = new int[count];
        for (int i = 0; i < count; i++)
            _floeScores[i] = rewardParams[i + 2];
    }

    public int GetScriptResult { get { return _scriptResult; } }
    public int GetNearbyScore { get { return _nearbyScore; } }
    public int GetCumScore { get { return _cumScore; } }

    /// <summary>The score of the next floe jumped on; it is added to the cumulative score.</summary>
    public int GetFloeRewardScore()
    {
        int score = (_next < _floeScores.Length) ? _floeScores[_next] : 0;
        _next++;
        _cumScore += score;
        return score;
    }
}
