/*
 * Message panel showing an item's name and description; its single button closes it.
 */
using UnityEngine;

public class PanelMessageItemInfoControl : UIBaseMessageControl
{
    private PanelMessageItemInfo _uiPanel;

    private IResourceItem _item;

    /// <summary>
    /// The item is only stored here; V_Create reads its Name and Description, so a null item fails
    /// at that point.
    /// </summary>
    public PanelMessageItemInfoControl(IResourceItem item) : base() {
        _item = item;
    }

    protected override string PrefabName { get { return "message/PanelMessageItemInfo"; } }

    protected override void V_Create() {
        base.V_Create();

        _uiPanel = (PanelMessageItemInfo)_uiObj;
        _uiPanel.Button.AddEvent(OnClick);

        _uiPanel.LabelName.text = _item.Name;
        _uiPanel.LabelDescription.text = _item.Description;
    }

    private void OnClick(GameObject button)
    {
        CloseMsg();
    }
}
