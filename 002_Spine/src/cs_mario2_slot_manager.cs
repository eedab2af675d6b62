using UnityEngine;

/// <summary>
/// Slot reel of one Mario 2 seat; the Mario scene keeps one per seat.
/// </summary>
public class cs_mario2_slot_manager : MonoBehaviour
{
}
