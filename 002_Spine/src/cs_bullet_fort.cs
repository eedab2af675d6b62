using UnityEngine;

/// <summary>
/// A fort whose bullets the fish take back: a bullet that hits is recycled once, and only a
/// recycled bullet counts as a hit.
/// </summary>
public interface cs_bullet_fort
{
    bool RecyclingBulletSuccess(GameObject bullet);
}
