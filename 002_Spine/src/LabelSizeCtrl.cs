/*
 * Shrinks the font of every child cs_scroll_value as a displayed number gains digits. Init resets
 * to defSize, and UpdateDigits only ever raises the stored digit count. Once the count exceeds
 * overDigts, each extra digit takes subtractSize off defSize.
 */
using UnityEngine;

public class LabelSizeCtrl : MonoBehaviour
{
    public cs_scroll_value[] sendLabGroups;

    public int defSize;
    public int overDigts; //過了幾位數後，size每位元減一
    public int subtractSize;

    private int _digits = 0;
    private int _size;

    //================================================
    private void Start()
    {
        sendLabGroups = this.transform.GetComponentsInChildren<cs_scroll_value>();
    }

    public void Init()
    {
        _digits = 0;
        _size = defSize;

        UpdateAlLFontSZ();
    }

    public void UpdateDigits(double lblvalue)
    {
        // For example, 12345 gives (int)4.09 + 1 = 5 digits; with overDigts 3 and subtractSize 2,
        // the new size is defSize - 4.
        int dg = (int)Mathf.Log10((float)lblvalue) + 1;
        if(dg < _digits)
        {
            return;
        }

        _digits = dg;

        if(_digits > overDigts)
        {
            _size = defSize - (subtractSize * (_digits - overDigts));
            UpdateAlLFontSZ();
        }

    }

    private void UpdateAlLFontSZ()
    {
        int totalLabs = sendLabGroups.Length;
        for (int i = 0; i < totalLabs; i++)
        {
            sendLabGroups[i].UpdateFontSZ(_size);
        }
    }
}
