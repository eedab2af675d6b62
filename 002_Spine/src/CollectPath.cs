/*
 * Serializable path data for the emitter: PathWrapper pairs a start point with the waypoints of
 * one path, PathSetWrapper lists such paths behind a read-only indexer and count, and CollectPath
 * stores one set with two counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PathWrapper
{
    public Vector3 StartPoint;
    public Vector3[] Path;
}

[Serializable]
public class PathSetWrapper
{
    public List<PathWrapper> List;

    public void Add(PathWrapper pw)
    {
        List.Add(pw);
    }

    public int Count
    {
        get { return List.Count; }
    }

    public void Clear()
    {
        List.Clear();
    }

    public PathWrapper this[int index]
    {
        get
        {
            return List[index];
        }
    }
}

public class CollectPath : MonoBehaviour
{
    public int PredefinedParticles;
    public int PredefinedPathsCount;
    public PathSetWrapper PathSet;
}
