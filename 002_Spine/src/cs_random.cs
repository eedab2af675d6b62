/*
 * Static random helpers built on UnityEngine.Random: a percentage coin flip and an in-place array
 * shuffle.
 */
using UnityEngine;

public class cs_random
{
    //random_bool	:true(100) ,false(0)
    public static bool RandomBool(double fTureRate)
    {
        if (fTureRate <= 0) { return false; }
        else if (fTureRate >= 100) { return true; }

        // The percentage is scaled by 100 and compared with a draw from 0–9999. For example, 37.5
        // gives 3750 of 10000 outcomes, which is 37.5%.
        double d100_pow2 = fTureRate * 100;

        if (Random.Range(0, 10000) < d100_pow2) { return true; }
        return false;
    }

    /// <summary>
    /// Shuffles in place. Length 0 or 1 is unchanged, length 2 swaps on a 50% flip, and longer
    /// arrays swap each position with a random index from the whole array.
    /// </summary>
    public static void RandomShuffleVectorInt<T>(T[] vVector)
    {
        int rand = 0;
        T temp = default(T);
        int n = vVector.Length;
        if (n == 1) { return; }
        else if (n == 2)
        {
            if (RandomBool(50) == true)
            {
                temp = vVector[0];
                vVector[0] = vVector[1];
                vVector[1] = temp;
            }
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                rand = Random.Range(0, n);
                temp = vVector[rand];
                vVector[rand] = vVector[i];
                vVector[i] = temp;
            }
        }
    }

}
