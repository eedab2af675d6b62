/*
 * A bonus-game info panel that loads a panel with its own info anchor and takes its enter and
 * share buttons from the caller's info box, with one two-line result label. Only SetInfoStyle's
 * first argument is used. The base class still runs the slide-in and the render queue check, which
 * need the _uipanel set here, and its onAnimFinish reacts to the share button that SetEndInfo
 * enables.
 */
using UnityEngine;

public class cs_ngui_bonusGame_info_chilli : cs_ngui_bonusGame_info
{
    private GameObject _infoAnchor;
    private UILabel _labCompute;

    public cs_ngui_bonusGame_info_chilli()
    {
        // The base constructor has already run and may have chosen another prefab path. This
        // assignment replaces it.
        _prefabName = "bonusGame/panel_BonusGameWithBtn_info";
        _pixelPerfect = false;
    }

    /// <summary>
    /// Replaces the base setup without calling it, so no extra label panel is made and _numLabel
    /// stays unset.
    /// </summary>
    protected override void V_Create()
    {
        _infoAnchor = _panelGameObj.transform.Find("InfoAnchor").gameObject;
        _uipanel = _panelGameObj.GetComponent<UIPanel>();

        GameObject button_enter = _panelGameObj.transform.Find("button_enter").gameObject;
        // The panel's own enter and share buttons are hidden. The buttons that get used come from
        // the info box.
        button_enter.SetActive(false);
        GameObject button_share = _panelGameObj.transform.Find("button_share").gameObject;
        button_share.SetActive(false);

        setOrder(DefNguiOrder.BONUS_GAME_INFO);
        visible = false;
    }

    public override void SetInfoStyle(Transform NGUI_Info, Transform NGUI_Btn_Start_Bg, Transform NGUI_Btn_Close_Bg, Transform NGUI_Btn_Share_Bg, System.Collections.Generic.List<Transform> NGUI_Btn_Custom_Bg)
    {
        // Only the info box is checked. The button arguments are ignored.
        if (NGUI_Info == null)
        {
            Debug.LogError("說明框初始化失敗");
            Debug.Break();
            return;
        }
        _info = NGUI_Info.gameObject;
        _info.transform.parent = _infoAnchor.transform;
        _info.transform.localPosition = new Vector3(0, 0, -10);
        _info.transform.localScale = Vector3.one;
        _labCompute = _info.transform.Find("label_compute").gameObject.GetComponent<UILabel>();
        _button = _info.transform.Find("button_enter").gameObject;
        _buttonShare = _info.transform.Find("button_share").gameObject;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (!isAnimFinish)
                return false;
            if (e.fromGameObj.Equals(_buttonShare))
            {
                cs_game_social social = cs_main.getInstance.getCsGs;
                if (!social.isFacebookLogin())
                {
                    clearBonusGameInfo();
                    return true;
                }
                if (social.checkPublishPermissions())
                {
                    social.postImageToSN();
                    clearBonusGameInfo();
                }
                else
                {
                    social.LogInWithPublishPermissions();
                }
                return true;
            }
            else if (e.fromGameObj.Equals(_button))
            {
                clearBonusGameInfo();
                return true;
            }
        }
        return false;
    }

    public override void SetStartInfo()
    {
        // Hides the result and both buttons, so nothing clickable shows until SetEndInfo.
        _labCompute.gameObject.SetActive(false);
        _button.SetActive(false);
        _buttonShare.SetActive(false);
    }

    public override void SetEndInfo(int playerGotScore, int playerBet)
    {
        // The bet comes first. Bet 20 and score 1500 give "20 x 1500", then "=" on the next line
        // and 30000, multiplied as double so the product cannot overflow int.
        _labCompute.text = GMethod.conversionCashPoint(playerBet.ToString(), 3, ",") + " x " + GMethod.conversionCashPoint(playerGotScore.ToString(), 3, ",") + "\n=" + GMethod.conversionCashPoint((playerGotScore * (double)playerBet).ToString(), 3, ",");
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("SetEndInfo______________ playerGotScore = " + playerGotScore + ",  playerBet = " + playerBet);
        }
        _labCompute.gameObject.SetActive(true);
        _button.SetActive(true);
        _buttonShare.SetActive(true);
    }
}
