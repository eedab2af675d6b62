/*
 * Names a boss bundle "_boss" plus its id (id 3 gives "_boss3"), stored under activity and cached.
 */
using UnityEngine;

public class BossBundleRequest : BundleRequest
{
    public BossBundleRequest(int id) : base(string.Format("_boss{0}", id), string.Empty)
    {
    }

    protected override string SubPath
    {
        get { return "activity"; }
    }

    public override bool InCache
    {
        get { return true; }
    }
}
