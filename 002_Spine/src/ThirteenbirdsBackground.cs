/*
 * Shows one randomly chosen doll out of Dolls and forwards mood animation calls to it, while
 * switching between the normal Lights object and the fever effect. Start must run before any
 * PlayDoll method, because each of them uses the doll picked there.
 */
using UnityEngine;

public class ThirteenbirdsBackground : MonoBehaviour
{
    #region Public fields

    public ThirteenbirdsDoll[] Dolls;
    public GameObject Lights;
    public GameObject EffectFever;

    #endregion
    #region Private fields

    private ThirteenbirdsDoll _nowDoll;

    #endregion
    private void Start()
    {
        Dolls.ForEach(x => x.gameObject.SetActive(false));
        // The pick is stored, so every later mood call reaches the same visible doll.
        _nowDoll = Dolls[RandomEx.GetInt(0, Dolls.Length)];
        _nowDoll.gameObject.SetActive(true);
        Lights.SetActive(true);
        EffectFever.SetActive(false);
        PlayDollHappy();
    }

    public void PlayDollIdle()
    {
        _nowDoll.PlayIdle();
    }

    public void PlayDollSad()
    {
        _nowDoll.PlaySad();
    }

    public void PlayDollHappy()
    {
        _nowDoll.PlayHappy();
    }

    public void PlayDollShock()
    {
        _nowDoll.PlayShock();
    }

    public void PlayEffectFever()
    {
        Lights.SetActive(false);
        EffectFever.SetActive(true);
    }

    public void StopEffectFever()
    {
        Lights.SetActive(true);
        EffectFever.SetActive(false);
    }
}
