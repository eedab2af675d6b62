/*
 * Picks the Chinese or non-Chinese artwork for the free-spin-end panel at start and moves each
 * object in ObjectMov to its position for that language. Positions are applied only when the
 * object and position arrays have the same length; otherwise objects keep their placed positions.
 */
using UnityEngine;

public class cs_candyplanet_freespinend : MonoBehaviour
{
    public GameObject ObjectShowTW;//TW文字圖片圖片
    public GameObject ObjectShowUS;//US文字圖片圖片
    /// <summary>
    /// The arrays are paired by index: ObjectMov[i] moves to PosMovTw[i] or PosMovUS[i].
    /// </summary>
    public GameObject[] ObjectMov;//移動位置目標
    public Vector3[] PosMovTw;//中文位置
    public Vector3[] PosMovUS;//外文位置


    // Use this for initialization
    void Start()
    {
        // Every language other than Chinese and Simplified uses the US image and PosMovUS.
        if (Localization.language != "Chinese" && Localization.language != "Simplified")//外文
        {
            if (ObjectShowTW != null) ObjectShowTW.SetActive(false);
            if (ObjectShowUS != null) ObjectShowUS.SetActive(true);
            if (ObjectMov != null && PosMovUS != null)
            {
                if (ObjectMov.Length == PosMovUS.Length)
                {
                    for (int i = 0; i < ObjectMov.Length; i++)
                    {
                        ObjectMov[i].transform.localPosition = PosMovUS[i];
                    }
                }
            } 
        }
        else
        {//中文
            if (ObjectShowTW != null) ObjectShowTW.SetActive(true);
            if (ObjectShowUS != null) ObjectShowUS.SetActive(false);
            if (ObjectMov != null && PosMovUS != null)
            {
                if (ObjectMov.Length == PosMovTw.Length)
                {
                    for (int i = 0; i < ObjectMov.Length; i++)
                    {
                        ObjectMov[i].transform.localPosition = PosMovTw[i];
                    }
                }
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
    }
}
