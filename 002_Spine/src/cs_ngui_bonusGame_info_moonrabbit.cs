/*
 * A bonus-game info panel whose enter and share buttons belong to its own loaded panel, while the
 * caller's info box supplies two labels: the bet-times-score line and the win amount. Only
 * SetInfoStyle's first argument is used. The base class still runs the slide-in and render queue
 * check using the _uipanel set here. Its onAnimFinish reacts to the share button that SetEndInfo
 * enables.
 */
using UnityEngine;

public class cs_ngui_bonusGame_info_moonrabbit : cs_ngui_bonusGame_info
{
    private GameObject _infoAnchor;
    private UILabel _labCompute;

    public cs_ngui_bonusGame_info_moonrabbit()
    {
        // The base constructor has already run and may have chosen another prefab path. This
        // assignment replaces it.
        _prefabName = "bonusGame/panel_BonusGameWithBtn_info";
        _pixelPerfect = false;
    }

    /// <summary>
    /// Replaces the base setup without calling it, so no extra label panel is made.
    /// </summary>
    protected override void V_Create()
    {
        _infoAnchor = _panelGameObj.transform.Find("InfoAnchor").gameObject;
        // Both buttons are found on the panel itself, not in the info box.
        _button = _panelGameObj.transform.Find("button_enter").gameObject;
        _buttonShare = _panelGameObj.transform.Find("button_share").gameObject;
        _uipanel = _panelGameObj.GetComponent<UIPanel>();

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
        // _numLabel is taken from the info box's label_win. SetStartInfo and SetEndInfo need it,
        // so this must run first.
        _numLabel = _info.transform.Find("label_win").gameObject.GetComponent<UILabel>();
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
        // Hides both labels and both buttons, so nothing clickable shows until SetEndInfo.
        _labCompute.gameObject.SetActive(false);
        _numLabel.gameObject.SetActive(false);
        _button.SetActive(false);
        _buttonShare.SetActive(false);
    }

    public override void SetEndInfo(int playerGotScore, int playerBet)
    {
        // The bet comes first. Bet 20 and score 1500 give "20 x 1500" here, and label_win gets
        // 30000, multiplied as double so it cannot overflow int.
        _labCompute.text = GMethod.conversionCashPoint(playerBet.ToString(), 3, ",") + " x " + GMethod.conversionCashPoint(playerGotScore.ToString(), 3, ",");
        _numLabel.text = GMethod.conversionCashPoint((playerGotScore * (double)playerBet).ToString(), 3, ",");
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("SetEndInfo______________ playerGotScore = " + playerGotScore + ",  playerBet = " + playerBet + ",  _numLabel.text = " + _numLabel.text);
        }
        _labCompute.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _button.SetActive(true);
        _buttonShare.SetActive(true);
    }
}
