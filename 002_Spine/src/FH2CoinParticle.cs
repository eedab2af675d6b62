/*
 * Replaces the particle system's bursts with one burst of n particles at time zero; n must fit a
 * short.
 */
using UnityEngine;

public class FH2CoinParticle : MonoBehaviour
{
    public void SetGoinNum(int n)
    {
        short _nRate = System.Convert.ToInt16(n);
        GetComponent<ParticleSystem>().emission.SetBursts(new ParticleSystem.Burst[] { new ParticleSystem.Burst(0, _nRate, _nRate) });
    }

}
