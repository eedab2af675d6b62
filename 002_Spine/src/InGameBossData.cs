/*
 * Holds one boss session's values as public mutable fields, and Clear sets every one of them to
 * zero.
 */
using UnityEngine;

public class InGameBossData
{
    public int SessionId;
    public int CurHeart;
    public int State;
    public int RemainTime;
    public long RecvTime;
    public int TotalPrize;
    public int TopPlayer;

    public InGameBossData()
    {
        // Fields already default to zero, so this only keeps construction and later resets on the
        // same values.
        Clear();
    }

    public void Clear()
    {
        SessionId = 0;
        CurHeart = 0;
        State = 0;
        RemainTime = 0;
        RecvTime = 0;
        TotalPrize = 0;
        TopPlayer = 0;
    }
}
