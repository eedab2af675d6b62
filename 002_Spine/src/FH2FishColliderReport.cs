/*
 * Forwards trigger enter and stay events from this collider to the fish behaviour assigned in
 * fishBehavior.
 */
using UnityEngine;

public class FH2FishColliderReport : MonoBehaviour
{
    public FH2FishBehavior fishBehavior;

    public void OnTriggerEnter(Collider other)
    {
        fishBehavior.OnTriggerEnter(other);
    }

    void OnTriggerStay(Collider other)
    {
        fishBehavior.OnTriggerStay(other);
    }
}
