/*
 * Passes NGUI press, drag and scroll events on this object to a FenmeRel_ScrollPanel, which
 * handles them through Push, Tow and Scroll. Awake gets the target from the legacy serialized
 * panel, fetching or adding a scroll panel on it. If the target is still unset, Start uses the
 * nearest one among the parents.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FenmeRel_UIDragPanelContents : MonoBehaviour
{
    public FenmeRel_ScrollPanel draggablePanel;

    [HideInInspector, SerializeField] UIPanel panel; // Obsolete, kept for backwards compatibility

    void Awake ()
    {
        if (panel != null)
        {
            if (draggablePanel == null)
            {
                draggablePanel = panel.GetComponent<FenmeRel_ScrollPanel>();

                if (draggablePanel == null)
                {
                    draggablePanel = panel.gameObject.AddComponent<FenmeRel_ScrollPanel>();
                }
            }

            // Clearing the legacy reference makes this migration step a no-op on any later Awake.
            panel = null;
        }
    }

    void Start ()
    {
        if (draggablePanel == null)
        {
            draggablePanel = NGUITools.FindInParents<FenmeRel_ScrollPanel>(gameObject);
        }
    }

    void OnPress (bool pressed)
    {
        // Events are ignored while the component is disabled, the object is inactive or no target
        // was found.
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Push(pressed);
        }
    }

    void OnDrag (Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Tow();
        }
    }

    void OnScroll (float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Scroll(delta);
        }
    }
}
