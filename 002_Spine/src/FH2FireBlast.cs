/*
 * Draws a beam from p1 to p2 with the line renderer and puts the particle child at p1. It then
 * fades the beam in over 0.2 s and out over 0.8 s, reusing one TweenAlpha for both steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FH2FireBlast : FH2MapCannon {

    LineRenderer _lineRenderer;
    private GameObject _particle;
    private TweenAlpha _twAlpha;

    private void Awake()
    {
        _weaponType = 2;
        _lineRenderer = gameObject.GetComponent<LineRenderer>();
        _twAlpha = gameObject.GetComponent<TweenAlpha>();
        _particle = GMethod.bindGameObject(gameObject, "particle");
    }

    public void Play(Vector3 p1, Vector3 p2)
    {
        // Awake has not run when Play reaches an object that was never active, so the components
        // are bound here instead.
        if (_lineRenderer == null)
        {
            _lineRenderer = gameObject.GetComponent<LineRenderer>();
            _twAlpha = gameObject.GetComponent<TweenAlpha>();
            _particle = GMethod.bindGameObject(gameObject, "particle");
        }

        _lineRenderer.SetPosition(0, p1);
        _lineRenderer.SetPosition(1, p2);
        _particle.transform.localPosition = p1;
        StartCoroutine(FadeInAndFadeOut());
    }

    IEnumerator FadeInAndFadeOut()
    {
        float fadeInSec = 0.2f;

        _twAlpha.from = 0;
        _twAlpha.to = 1;
        _twAlpha.duration = fadeInSec;
        // Resetting makes the reused tween start again from its new from value rather than from
        // where the last run ended.
        _twAlpha.ResetToBeginning();
        _twAlpha.PlayForward();

        yield return new WaitForSeconds(fadeInSec);

        _twAlpha.from = 1;
        _twAlpha.to = 0;
        _twAlpha.duration = 0.8f;
        _twAlpha.ResetToBeginning();
        _twAlpha.PlayForward();
    }
}
