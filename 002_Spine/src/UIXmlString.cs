using UnityEngine;

/// <summary>
/// Fills the UILabel on the same object with a string from the string table. The text is set when
/// the object is enabled, so a caller that changes Id turns the object off and on again.
/// </summary>
public class UIXmlString : MonoBehaviour
{
    public int Id;

    void OnEnable()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            label.text = cs_xml_data.getInstance.GetStrV2(Id);
        }
    }
}
