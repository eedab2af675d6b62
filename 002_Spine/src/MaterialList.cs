/*
 * Only exposes an Inspector-assigned list of materials and has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialList : MonoBehaviour {
    public List<Material> Materials;
}
