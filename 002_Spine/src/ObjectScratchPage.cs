/*
 * Inspector array of anchor objects, one for each scratch table tile on a page.
 */
using UnityEngine;

public class ObjectScratchPage : UIBaseObject
{
    public GameObject[] Points;
}
