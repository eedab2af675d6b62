/*
 * Panel fields for a one-button message with optional particle and sound effects.
 */
using UnityEngine;

public class PanelMessageYes : UIBasePanel
{
    public UIButtonClickEx BtnYes;
    public UILabel LabelContent;
    public GameObject ObjectEffectParticleQuest;
    public GameObject ObjectEffectParticle;
    public GameObject ObjectEffectSound;
}
