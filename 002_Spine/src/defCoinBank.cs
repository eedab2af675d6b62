/// <summary>
/// Coin bank kinds.
/// </summary>
public class defCoinBank
{
    public enum activity
    {
        NORMAL = 0,
        LIMIT = 1,
        FORTUNETREE = 2,
    }
}
