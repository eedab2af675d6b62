using UnityEngine;

/// <summary>
/// Marks a parent for UI objects: everything created under it is raised by Depth.
/// </summary>
public class UIAddPoint : MonoBehaviour
{
    public int Depth;
}
