/*
 * Encodes a choice among three single reels as one int: codes 0–2 are single reels, and 3–6 are
 * pairs or all three. It answers whether a code includes a given single reel and maps single codes
 * to a reel number.
 */
using UnityEngine; //for print


public class SlotsVIPReelChangeInfo
{
    public int multiplier;
    public int reels;

    public SlotsVIPReelChangeInfo() { }
}

public static class SlotsVIPReelChange
{
    public const int Reel2 = 0;
    public const int Reel3 = 1;
    public const int Reel4 = 2;
    public const int Reel23 = 3;
    public const int Reel24 = 4;
    public const int Reel34 = 5;
    public const int Reel234 = 6;

    /// <summary>
    /// Returns true when the code reels includes the single code reel. For example, Contain(Reel24,
    /// Reel4) hits case 4 and returns true. Any reel above 2 is rejected first.
    /// </summary>
    public static bool Contain(int reels, int reel)
    {
        if (reel > 2)
            return false;

        if (reels == reel)
            return true;

        switch (reels)
        {
            case 3:
                return (reel == 0 || reel == 1);
            case 4:
                return (reel == 0 || reel == 2);
            case 5:
                return (reel == 1 || reel == 2);
            case 6:
                return (reel == 0 || reel == 1 || reel == 2);
        }

        return false;
    }

    public static int[] GetSingleReelCollection()
    {
        return new int[]{(int)Reel2, (int)Reel3, (int)Reel4};
    }
    /// <summary>
    /// Maps the single codes Reel2, Reel3 and Reel4 to 2, 3 and 4. Any other value, including the
    /// combined codes, yields 0.
    /// </summary>
    public static int GetSingleReelIndex(int reel)
    {
        switch (reel)
        {
            case 2:
                return 4;
            case 1:
                return 3;
            case 0:
                return 2;
        }
        return 0;
    }
}
