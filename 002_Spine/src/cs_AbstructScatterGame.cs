/*
 * Abstract layer over cs_ScatterGameBase that re-declares nine of its hooks as abstract overrides,
 * so each concrete scatter game must implement every one, from the default result through init,
 * start, play, skip, end, close and reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public abstract class cs_AbstructScatterGame : cs_ScatterGameBase
{

  protected abstract override ScatterGameResult GetDefaultGameResult();
  protected abstract override void OnInit();
  protected abstract override void OnCreate();
  protected abstract override IEnumerator OnStarGame();
  protected abstract override void OnPlay();
  protected abstract override IEnumerator OnSkip();
  protected abstract override IEnumerator OnEnd(ScatterGameResult gameScript);
  protected abstract override void OnClose();
  protected abstract override void OnReset();
  
}
