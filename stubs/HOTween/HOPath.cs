// Stand-in for the HOTween path add-on (Holoville.HOTween.Path): the path component and its demo follower, as state
// holders (the game only edits the waypoints and sets the follower's target).
using UnityEngine;

namespace Holoville.HOTween.Path
{
    public class HOPath : MonoBehaviour
    {
        public Vector3[] Points = new Vector3[0];
    }
}

public class HOPathDemoBrain : MonoBehaviour
{
    public Transform Target;
}
