using UnityEngine;

namespace UJFB_SDK
{
    /// <summary>
    /// Component of the resident UJFBObject (FenmeRelForFBPhoto prefab) that cs_main keeps for
    /// sharing photos to Facebook; the sharing itself is done by cs_game_social.
    /// </summary>
    public class UJFB : MonoBehaviour
    {
    }
}
