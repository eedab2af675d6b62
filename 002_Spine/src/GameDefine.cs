/// <summary>
/// Server sets of GameConfig.ENVIRONMENT.
/// </summary>
public class GameDefine
{
    /// <summary>
    /// The five values run 0 to 4 with no gaps, each naming a distinct server set.
    /// </summary>
    public class GameEnvironmentType
    {
        public const int FC_TS = 0;
        public const int BETA = 1;
        public const int RELEASE = 2;
        public const int FC_SUBMIT = 3;
        public const int FC_95 = 4;
    }
}
