/*
 * Shows the union-battle reward panel: a title chosen by mode, the rank and league-rank texts, and
 * an animated reward count. It then posts a screenshot and reveals its close and share buttons.
 * V_Create binds the widgets, fills the texts through init and starts takeScreenshot, whose
 * sequence captures the screen at 1.5 seconds and shows the buttons one second later. What the
 * share button does depends on the social login state: it closes the panel, posts the image and
 * closes, or asks for publish permission and leaves the panel open.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;

public class cs_ngui_message_unionsbattle_reward : cs_ngui_base
{
    private GameObject _btn_x;
    private GameObject _btnShare;

    private UISprite _sp_top_title;
    private UILabel _lbl_content;
    private UILabel _lbl_league_rank;
    private UILabel _lbl_reward;
    private cs_scroll_value _prize_ani;

    //1 : 錦標賽
    //2 : 聯盟賽
    private int mode = -1;
    private int accid = -1;
    private int rank;
    private int league_rank;
    private double reward;

    private string id_language = string.Empty;

    public cs_ngui_message_unionsbattle_reward(ArrayList content) : base(true, false , null)
    {
        _prefabName = "message/panel_message_unionsbattle_reward";

        _pixelPerfect = false;

        // Expects content in the order mode, accid, rank, reward, league rank. Each cast unboxes,
        // so reward must be a boxed double and the others boxed ints, or InvalidCastException is
        // thrown.
        mode = (int)content[0];
        accid = (int)content[1];
        rank = (int)content[2];
        reward = (double)content[3];
        league_rank = (int)content[4];
    }

    protected override void V_Create()
    {
        _btn_x = bindGameObject("message/button_x");
        _btnShare = bindGameObject("message/button_enter");
        // Both buttons start hidden and are shown by cbShareBtn, so the screenshot taken before
        // that happens does not include them.
        _btn_x.SetActive(false);
        _btnShare.SetActive(false);

        _sp_top_title = bindSprite("message/top_title");
        _lbl_content = bindLabel("message/content");
        _lbl_league_rank = bindLabel("message/league_rank");
        _lbl_reward = bindLabel("message/reward");
        _prize_ani = bindGameObject("message/reward").GetComponent<cs_scroll_value>();

        // setLanguageLocation must run before init, because init appends id_language to the title
        // sprite name.
        setLanguageLocation();
        init();
        takeScreenshot();

        setOrder(DefNguiOrder.DAY_REWARD);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                cs_main.getInstance.getCsMM.clearMessage();
            }
            else if (e.fromGameObj.Equals(_btnShare)) 
            {
                cs_game_social _cs_gs = cs_main.getInstance.getCsGs;

                // Without a Facebook login, the share button just closes the panel. With publish
                // permission, it posts the image and closes. Otherwise it requests that permission
                // and leaves the panel open.
                if (!_cs_gs.isFacebookLogin())
                {
                    cs_main.getInstance.getCsMM.clearMessage();
                    return true;
                }
                else if (_cs_gs.checkPublishPermissions())//check PublishPermissions
                {
                    _cs_gs.postImageToSN();
                    cs_main.getInstance.getCsMM.clearMessage();
                }
                else
                {
                    _cs_gs.LogInWithPublishPermissions();
                }
            }
            // Any click counts as handled, even one outside the two buttons.
            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
    }

    void init()
    {
        // A mode matching neither constant leaves the title sprite as the prefab set it.
        if (mode == (int)UnionsBattle.Battle_Mode)
        {
            _sp_top_title.spriteName = "total_championshipreward" + id_language;
        }
        else if (mode == (int)UnionsBattle.League_Mode)
        {
            _sp_top_title.spriteName = "total_leagueprize" + id_language;
        }

        _lbl_content.text = string.Empty;
        _lbl_content.text = string.Format(cs_xml_data.getInstance.getStr(11046), rank);
        _lbl_league_rank.text = string.Empty;
        _lbl_league_rank.text = string.Format(cs_xml_data.getInstance.getStr(11048), league_rank);

        // The label starts at "0", and cs_scroll_value counts it up to the reward, with 0.5 passed
        // as the animation length.
        _lbl_reward.text = "0";
        _prize_ani.PlayScrollValue(reward, 0.5);
    }

    private void setLanguageLocation()
    {
        string language = Localization.language;
        if (language == "Chinese" || language == "Simplified")
        {
            id_language = "_tw";
        }
        else
        {
            id_language = "_us";
        }
    }

    private void takeScreenshot() 
    {
        // AutoKill releases the sequence once it completes. The whole run lasts 2.5 seconds: a
        // 1.5-second wait, the capture, a 1-second wait, then the buttons.
        var seq = new Sequence(new SequenceParms().AutoKill(true));

        seq.AppendInterval(1.5f);
        seq.AppendCallback(cbPostImage);
        seq.AppendInterval(1);
        seq.AppendCallback(cbShareBtn);

        seq.Play();
    }

    void cbPostImage()
    {
        cs_main.getInstance.getCsGs.screenPostImage();
        if (GameConfig.DEBUG == true)
        {
            Debug.Log("截圖");
        }
    }

    void cbShareBtn()
    {
        _btn_x.SetActive(true);
        _btnShare.SetActive(true);
    }

}
