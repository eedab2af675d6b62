/*
 * Animates a thrown bomb. Play glides the object to the target over 2 s, while the sprite grows
 * for 1 s and then shrinks for 1 s, ending on arrival. At that point PlayFx swaps the sprite for a
 * copy of the effect, scaled by 6 and parented here. The second sound and event 56 (only if
 * bSendEvent) follow at 3 s, and destruction at 4 s takes the parented effect with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class FH2Bomb : FH2MapCannon
{
    private GameObject _fx;
    private GameObject _sprite;

    private void Awake()
    {
        _sprite = GMethod.bindGameObject(gameObject, "sprite");
        // Hidden until Play's scale sequence grows it.
        _sprite.transform.localScale = Vector3.zero;
    }

    void Start()
    {
        _weaponType = 5;
    }

    public void Play(Vector2 targetV2, GameObject effect)
    {
        HOTween.To(gameObject.transform, 2, new TweenParms().Prop("position", new Vector3(targetV2.x, targetV2.y, 0)));
        FH2Tool.PlaySound(true, 27);

        Sequence seq = new Sequence();
        seq.Append(HOTween.To(_sprite.transform, 1f, new TweenParms().Prop("localScale", Vector3.one)));
        seq.Append(HOTween.To(_sprite.transform, 1f, new TweenParms().Prop("localScale", Vector3.zero)));
        seq.Play();
        StartCoroutine(PlayFx(effect));

        Destroy(gameObject, 4);

        if (bSendEvent)
        {
            CoroutineV2.Action(SendKillFish, 3f).Start(FH2Data.mainCanvas);
        }
    }

    private IEnumerator PlayFx(GameObject effect)
    {
        yield return new WaitForSeconds(2);

        _fx = (GameObject)GameObject.Instantiate(effect, this.gameObject.transform);
        _fx.transform.localScale = new Vector3(6, 6, 6);
        _fx.transform.localPosition = Vector3.zero;
        _fx.SetActive(true);
        _sprite.SetActive(false);
        yield return new WaitForSeconds(1);

        FH2Tool.PlaySound(true, 28);
    }

    private void SendKillFish()
    {
        FH2Event.DispatchEvent(56, null);
    }
}
