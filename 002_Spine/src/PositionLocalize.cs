using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Attaching this script to an object and marking it as translatable
/// will make NGUI's localization manager be able to change its position.
/// Single value, language based.
/// </summary>

[ExecuteInEditMode]
public class PositionLocalize : MonoBehaviour
{
    public Vector3 English = Vector3.zero;

    public Vector3 Chinese = Vector3.zero;

    public Vector3 Simplified = Vector3.zero;

    private bool mStarted = false;

    public Dictionary<string, Vector3> LocalizationInfo = new Dictionary<string, Vector3>();

    void OnEnable()
    {
        if (mStarted)
        {
            OnLocalize();
        }
    }

    void Start()
    {
        // Keys are added in Start, so a second Start on the same instance would throw on duplicate
        // keys.
        LocalizationInfo.Add("English", English);
        LocalizationInfo.Add("Chinese", Chinese);
        LocalizationInfo.Add("Simplified", Simplified);
        mStarted = true;
        OnLocalize();
    }
   
    void OnLocalize()
    {
        if( LocalizationInfo.ContainsKey(Localization.language) == true)
        {
            this.transform.localPosition = LocalizationInfo[Localization.language]; 
        }
        else
        {
            // Any language missing from the table falls back to the English position.
            this.transform.localPosition = LocalizationInfo["English"];
        }
    }

}
