/*
 * Shows a message with a single confirm button. The content list fills the label. When the list
 * has at least three entries, the text of its third entry selects an effect: "ADEffect" plays the
 * ad particle and "dayquiz" plays the quest particle, and each also binds and plays the effect
 * sound. Confirming, by button or by escape, passes the content to the enter callback and then
 * closes the message.
 */
using UnityEngine;
using System.Collections;

public class PanelMessageYesControl : UIBaseMessageControl
{
    ArrayList _content;
    PanelMessageYes _uiPanel;

    public PanelMessageYesControl(ArrayList content) : base()
    {
        _content = content;
    }

    protected override string PrefabName { get { return "message/PanelMessageYes"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelMessageYes)_uiObj;
        _uiPanel.BtnYes.AddEvent(OnClickYes);

        if (_content != null)
        {
            LoadMsgContent(_uiPanel.LabelContent, _content);
        }

        // A list shorter than three entries skips the effects, and any other third-entry text
        // shows no effect.
        if (_content != null && _content.Count >= 3)
        {
            if (GameConfig.DEBUG)
                Debug.Log(_content[2].ToString() + "<---");

            if (_content[2].ToString() == "ADEffect")
            {
                _uiPanel.ObjectEffectParticle.SetActive(true);
                _uiPanel.ObjectEffectSound.SetActive(true);
                _uiPanel.ObjectEffectParticle.GetComponent<ParticleSystem>().Play ();
                // The sound is bound to the panel object before it is played.
                cs_main.getInstance.getCsAudioM.bindSound("effect_sound", _uiPanel.gameObject, "");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_sound", true);
            }

            if (_content[2].ToString() == "dayquiz")
            {
                _uiPanel.ObjectEffectParticleQuest.SetActive(true);
                _uiPanel.ObjectEffectSound.SetActive(true);
                _uiPanel.ObjectEffectParticleQuest.GetComponent<ParticleSystem>().Play();
                cs_main.getInstance.getCsAudioM.bindSound("effect_sound", _uiPanel.gameObject, "");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_sound", true);
            }
        }

        _uiPanel.SetOrder(DefNguiOrder.MESSAGE);
    }

    private void OnYes()
    {
        // The callback runs before closing, with the same content list that filled the label.
        EnterMsgCallback(_content);
        CloseMsg();
    }

    void OnClickYes(GameObject button)
    {
        OnYes();
    }

    /// <summary>
    /// Escape counts as confirming, since this message has no cancel path.
    /// </summary>
    public override void EscapeHandle()
    {
        OnYes();
    }
}
