/*
 * Anim_Destroy removes this object's parent GameObject, which destroys this object with it.
 */
using UnityEngine;

public class _animation_jump_score : MonoBehaviour {

    void Anim_Destroy()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
