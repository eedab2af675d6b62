/*
 * Plays a burst of particles that fly along preset curved paths. Start builds an object pool from
 * CollectBaseObject with the flight duration, so it must run before Emit. Emit takes pooled
 * objects and starts each at the head of one path in the chosen set. If the object has a
 * TweenScale, Emit scales it from scaleFrom to scaleTo. HOTween then moves it along the path, and
 * its renderer is hidden when the flight ends.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class CollectEmitter : MonoBehaviour
{
    /**
     * Part1. Emit particles.
     * */

    public int MaxParticles = 0;
    public GameObject CollectBaseObject;
    private ObjectPool _objectPool;

    public Vector3 scaleFrom = new Vector3(0.1f, 0.1f, 0.1f);
    public Vector3 scaleTo = new Vector3(0.5f, 0.5f, 0.5f);

    public List<Vector3> Positions;

    public List<PathSetWrapper> _collectPaths;
    public float _duration = 1.2f;
    public int MinParticles = 1;

    void Start()
    {
        _objectPool = new ObjectPool(_duration);
        _objectPool.BaseObject = CollectBaseObject;
    }

    public void Emit(int index)
    {
        // Returns without emitting when index has no path set; with 3 sets, any index of 3 or more
        // is ignored.
        if (_collectPaths.Count < index + 1)
        {
            return;
        }

        int particles = MinParticles;

        // Integer Random.Range excludes the upper bound, so Min 1 and Max 4 yields 1, 2 or 3
        // particles; equal bounds skip the roll.
        if (MinParticles != MaxParticles)
            particles = UnityEngine.Random.Range(MinParticles, MaxParticles);

        for (int i = 0; i < particles; i++)
        {
            GameObject coin = _objectPool.GetObject();

            coin.transform.parent = this.transform;
            // Particle i starts at and follows path i of the chosen set, so the set needs at least
            // as many paths as particles.
            coin.transform.localPosition = _collectPaths[index][i].StartPoint;
            coin.transform.localRotation = Quaternion.identity;

            TweenScale tween = coin.GetComponentInChildren<TweenScale>();

            if (tween != null)
            {
                tween.duration = _duration;
                tween.from = scaleFrom;
                tween.to = scaleTo;

                tween.ResetToBeginning();
                tween.PlayForward();
            }

            Renderer renderer = coin.GetComponentInChildren<Renderer>();
            if (renderer != null)
                renderer.enabled = true;

            // The completion callback hides only the renderer captured in this loop iteration.
            HOTween.To(coin.transform , _duration,
               new TweenParms().Prop("localPosition",
                    new PlugVector3Path(_collectPaths[index][i].Path, PathType.Curved)
                        .OrientToPath())
                .Ease(EaseType.EaseInCubic)
                .OnComplete(() =>
               {
                   if (renderer != null)
                       renderer.enabled = false;
               }
            ));
        }
    }
}
