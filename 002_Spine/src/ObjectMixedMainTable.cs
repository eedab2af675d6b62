/*
 * Anchor objects for the mixed layout: two small table slots and one big slot.
 */
using UnityEngine;

public class ObjectMixedMainTable : UIBaseObject
{
    public GameObject PointSmall_1;
    public GameObject PointSmall_2;
    public GameObject PointBig;
}
