/*
 * Shows one achievement's details in a message panel. V_Create looks up the achievement data by
 * AchId, builds an icon control under the icon anchor, and writes the coin, experience and point
 * rewards with a leading plus sign, followed by the name and description. The close button closes
 * the message.
 */
using UnityEngine;
using System.Collections;

public class PanelMessageAchInfoControl : UIBaseMessageControl
{
    ArrayList _content;
    private PanelMessageAchInfo _uiPanel;

    public int AchId { get; private set; }

    public PanelMessageAchInfoControl(int achId) : base()
    {
        AchId = achId;
    }

    protected override string PrefabName { get { return "message/PanelMessageAchInfo"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelMessageAchInfo)_uiObj;
        _uiPanel.BtnX.AddEvent(OnClickX);

        var xml = cs_xml_data.getInstance.getAchData(AchId);
        var icon = new ObjectAchIconControl(_uiPanel.ContentAchIcon, ObjectAchIconControl.Type.Simple);
        // The icon is created and shown before SetData, so its view exists when the data is
        // applied.
        icon.Create().Show();
        icon.SetData(xml);

        _uiPanel.LabelCoin          .text = "+"+xml.getRewardMoney.ToString();
        _uiPanel.LabelExp           .text = "+"+xml.getRewardExp.ToString();
        _uiPanel.LabelAchievements  .text = "+"+xml.getAchPoints.ToString();
        _uiPanel.LabelTitle         .text = xml.getName;
        _uiPanel.LabelInfo          .text = xml.getDescription;
    }

    void OnClickX(GameObject button)
    {
        CloseMsg();
    }
}
