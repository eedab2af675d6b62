/*
 * Integer codes for four lottery round states, in order from PREPARE (0) to LOTTERY (3).
 */
using UnityEngine;

public class LOTTO_TYPE
{
    public const int PREPARE = 0;
    public const int BET = 1;
    public const int PRELOTTERY = 2;
    public const int LOTTERY = 3;
}
