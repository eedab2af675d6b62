using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The side lights of a slot machine, one per pay line: the objects named "side_light_1",
/// "side_light_2", ... under the machine. SetLightNum lights the first n of them.
/// </summary>
public class cs_slot_light
{
    private List<GameObject> _lights = new List<GameObject>();

    public cs_slot_light(GameObject root, int game_id)
    {
        SortedDictionary<int, GameObject> found = new SortedDictionary<int, GameObject>();
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            int number;
            if (t.name.StartsWith("side_light_") && int.TryParse(t.name.Substring("side_light_".Length), out number))
                found[number] = t.gameObject;
        }
        _lights.AddRange(found.Values);
    }

    public void SetLightNum(int line_num)
    {
        for (int i = 0; i < _lights.Count; i++)
            _lights[i].SetActive(i < line_num);
    }
}
