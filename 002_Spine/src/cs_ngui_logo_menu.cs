/*
 * Shows the game logo panel, scaled in x and y by the constructor's scale with z kept at 1.
 * Localize sets the logo sprite from DefBasicInfo.LOGO_NAME. For Chinese or Simplified it shows
 * the TW dice and TW neon sprite, and the US ones otherwise. It runs at create and again on every
 * LOGIN_CHANGE_LANGUAGE. The neon sprite's fillAmount starts empty when progress is true and full
 * otherwise, and RSP_UPDATE_PROGRESS sets it from a 0–100 value.
 */
using UnityEngine;
using System.Collections;

/// <ul>
/// <li> logo
/// <ul>
public class cs_ngui_logo_menu : cs_ngui_base
{
    #region prefab
    private GameObject _diceUS;
    private GameObject _diceTW;
    private UISprite _main;
    private UISprite _logoNeonEffect;
    #endregion
    private float _scale = 1.0f;
    private bool _progress = false;

    public cs_ngui_logo_menu(float scale = 1, bool progress = false)
        : base(msg: false, bundle: false)
    {
        _prefabName = "login/PanelLogo";
        _pixelPerfect = false;
        _scale = scale;
        _progress = progress;

        attachObesrvCb(LoginObs.Instance);
    }

    protected override void V_Create()
    {
        _main = bindSprite("Main");
        _diceUS = bindGameObject("DiceUS");
        _diceTW = bindGameObject("DiceTW");
        _logoNeonEffect = bindSprite("Effect/NeonEffect");
        _panelGameObj.transform.localScale = new Vector3(_scale, _scale, 1);

        Localize();

        if (_progress)
        {
            _logoNeonEffect.fillAmount = 0.0f;
        }
        else
        {
            _logoNeonEffect.fillAmount = 1.0f;
        }

        setOrder(DefNguiOrder.LOGO);
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOGIN)
        {
            switch (notify_kind)
            {
                case (int)DefLoginObsMessage.LOGIN_CHANGE_LANGUAGE:
                    {
                        Localize();
                    }
                    break;
                case (int)DefLoginObsMessage.RSP_UPDATE_PROGRESS:
                    {
                        int progress = (int)args[0];
                        // Example: 60 gives fillAmount 0.6. This applies whether or not the panel
                        // was built with progress, so a full neon sprite can be cut back by it.
                        float progressValue = (float)progress / 100.0f;
                        _logoNeonEffect.fillAmount = progressValue;
                    }
                    break;
            }
        }
    }

    private void Localize()
    {
        _main.spriteName = DefBasicInfo.LOGO_NAME;
        if (
            Localization.language == "Chinese"
           || Localization.language == "Simplified"
            )
        {
            _diceUS.SetActive(false);
            _diceTW.SetActive(true);
            _logoNeonEffect.gameObject.SetActive(true);
            _logoNeonEffect.spriteName = "LoginFlashTw";
        }
        else
        {
            _diceUS.SetActive(true);
            _diceTW.SetActive(false);
            _logoNeonEffect.gameObject.SetActive(true);
            _logoNeonEffect.spriteName = "LoginFlashUs";
        }

        // Customize runs after the language branch so that it overrides it. With START_CUSTOMIZE
        // on and Simplified selected, the dice and neon sprite end up hidden even though the
        // branch above has just shown them.
        if (DefBasicInfo.START_CUSTOMIZE)
        {
            Customize();
        }
    }

    private void Customize()
    {
        switch (Localization.language)
        {
            case "Simplified":
                {
                    _diceUS.SetActive(false);
                    _diceTW.SetActive(false);
                    _logoNeonEffect.gameObject.SetActive(false);
                }
                break;
        }
    }
}
