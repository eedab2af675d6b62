/*
 * Finds child objects named line0 onward when the scene starts and hides them, then shows chosen
 * ones by index and hides them all again. showLineEffect and hiddenLine both work on the array
 * that Start fills.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 中獎線動畫
/// </summary>
public class cs_nineSquare_line_layer : MonoBehaviour {
    public GameObject[] _allLine;
    public int numberOfLines = 0;

    public cs_nineSquare_line_layer() {
    }



    void Start() {
        int betId = (int )cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID(betId);

        // With zero lines, only slot ID 95 goes on, building an empty array.
        if(numberOfLines==0 && slotID != 95)
        {
            Debug.LogError("請重新設定線數");
            return;
        }

        _allLine = new GameObject[numberOfLines];
        for (int i = 0; i < numberOfLines; ++i) {
            _allLine[i] = transform.Find("line" + i.ToString()).gameObject;
            _allLine[i].SetActive(false);
        }
    }

    public virtual void showLineEffect(int[] lineID) {
        if (lineID == null) {
            return;
        }
        for (int i = 0; i < lineID.Length; ++i) {
            // Each ID is a zero-based index, so ID 2 shows child line2.
            _allLine[lineID[i]].SetActive(true);
        }
    }

    public virtual void hiddenLine() {
        for (int i = 0; i < _allLine.Length; ++i) {
            PackedSprite sp = _allLine[i].GetComponent<PackedSprite>();
            if (sp != null) {
                // Stops any tween still playing on the sprite before it is hidden.
                HOTween.Kill(sp);
            }
            _allLine[i].SetActive(false);
        }
    }
}
