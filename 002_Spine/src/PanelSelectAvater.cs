using UnityEngine;

/// <summary>
/// View of the avatar picker: the grid of faces (copies of FaceTemplate) and the grid of avatar
/// frames, with a close button.
/// </summary>
public class PanelSelectAvater : UIBasePanel
{
    public UIButtonClickEx ButtonClose;
    public UIGrid GridFace;
    public GameObject FaceTemplate;
    public UIGrid GridFrame;
}
