/// <summary>
/// Values of an achievement's is_close column: which builds hide it. 0 keeps it open everywhere.
/// </summary>
public class ACHI_IS_CLOSE
{
    public const int CLOSE_IN = 1;          // hidden in inner test builds and later
    public const int CLOSE_BETA_TEST = 2;   // hidden from the beta test on
    public const int CLOSE_ALL = 3;         // hidden everywhere
}
