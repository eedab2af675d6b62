/*
 * Once at Start, finds the nearest ancestor named slot_other_game and applies per-index positions
 * and scales from the Inspector lists to its children slot_game_1 to slot_game_4.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdjustOtherTransform : MonoBehaviour {
    public List<Vector3> Position;
    public List<Vector3> Scale;

    void Start() {
        if (Position != null || Scale != null) {

            int i = 20;
            Transform curParent = null;
            Transform node = transform.parent;
            // Climbs at most 20 levels; if no ancestor matches, nothing is changed.
            while (i > 0 && curParent == null && node != null) {
                if (node.name.Equals("slot_other_game")) {
                    curParent = node;
                }
                node = node.parent;
                i--;
            }
            

            if (curParent != null) {
                int max = 4;
                for (int j = 0; j < max; j++) {
                    // Entry j goes to slot_game_{j+1} only if the list has that entry, e.g. a
                    // two-entry Scale resizes only slot_game_1 and slot_game_2; a missing child
                    // logs an error and stops the rest.
                    Transform target = curParent.Find(string.Format("slot_game_{0}", j + 1));
                    if (target == null) {
                        Debug.LogError(string.Format(
                            "[AdjustOtherTransform] Cant find other slot. parent: {0} i: {1}",
                            curParent.name, j));
                        return;
                    }
                    if (Position.Count > j) {
                        target.localPosition = Position[j];
                    }
                    if (Scale.Count > j) {
                        target.localScale = Scale[j];
                    }
                }
            }
        }
    }
}
