/*
 * Scatter game whose start and end hooks fade the background sprite and every button sprite
 * between transparent and opaque over one second, waiting out that second before returning. Most
 * other hooks are empty, and OnSkip ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_ScatterGameBabylon : cs_AbstructScatterGame
{
  private GameObject music;
  private bool locked;

  protected override void OnInit() { }
  protected override void OnCreate() { }

  protected override IEnumerator OnStarGame()
  {
    PackedSprite ps = _background.GetComponentInChildren<PackedSprite>();
    // Alpha is set to 0 before tweening, so the fade always starts from fully transparent.
    ps.SetColor(new Color(1f, 1f, 1f, 0f));
    HOTween.To(ps, 1, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));
    PackedSprite[] btnSprits = _btnManager.buttonSprite;
    for (int i = 0; i < btnSprits.Length; i++)
    {
      btnSprits[i].SetColor(new Color(1f, 1f, 1f, 0f));
      HOTween.To(btnSprits[i], 1, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));
    }
    yield return new WaitForSeconds(1f);
  }
  protected override void OnPlay() { }
  protected override void OnClose() { }

  protected override void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
  {
    // Only the first touch runs; later ones are ignored until OnReset clears the lock. The first
    // touch goes to the base handler and then schedules End after its WaitingTime plus one second,
    // so a WaitingTime of 2.5 gives 3.5.
    if (locked)
      return;
    locked = true;
    base.OnTouchActionDown(obj, e);

    DelayCall(e.WaitingTime + 1f, () => {
      End();
    });

  }
  protected override IEnumerator OnSkip() { yield break; }

  protected override IEnumerator OnEnd(ScatterGameResult gameScript)
  {
    PackedSprite ps = _background.GetComponentInChildren<PackedSprite>();
    HOTween.To(ps, 1, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));
    PackedSprite[] btnSprits = _btnManager.buttonSprite;
    for (int i = 0; i < btnSprits.Length; i++)
    {
      HOTween.To(btnSprits[i], 1, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));
    }
    yield return new WaitForSeconds(1f);
  }

    protected override void OnReset()
    {
        locked = false;
    }


  protected override ScatterGameResult GetDefaultGameResult() { return GetGameResult(DefaultResultOrder); }
}
