/*
 * Pops up a level-up panel for a given level with a scale tween. It shows the coin reward and
 * either the experience bar or a share button, depending on the share flag. While shown, it calls
 * checkAutoSpinSkipMsg(9, true) on each of the four main singletons that exist. Each close in this
 * class goes through hideLevelInfo, which shrinks the panel, repeats those calls with false and
 * clears the message when the tween completes. The public checkAutoSpinSkip closes the panel only
 * if no close has happened yet.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using LitJson;

public sealed class cs_ngui_message_levelup : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    private UnityEngine.GameObject _btn_share = null;
    private UnityEngine.GameObject _btn_x = null;
    private UnityEngine.GameObject _levelup = null;
    private UnityEngine.GameObject _levelexp = null;
    private UILabel _label_exp_percent = null;
    private UILabel _label_level = null;
    private UISprite _sprite_bar = null;
    private UILabel _label_coin_num = null;
    private UnityEngine.GameObject _tween = null;
    private bool _share;
    private int _level;
    /// <summary>
    /// Cleared by rejectAutoSpinSkip, which every hideLevelInfo call runs; it is never set back to
    /// true.
    /// </summary>
    private bool _can_autospin_skip = true;

    public cs_ngui_message_levelup(bool share, int level)
        : base(true, false)
    {
        _prefabName = "message/panel_message_levelup";
        _pixelPerfect = false;
        _share = share;
        _level = level;
    }

    protected override void V_Create()
    {
        _btn_share = bindGameObject("tween/anchor/button_share");
        _btn_x = bindGameObject("tween/anchor/button_x");
        _levelup = bindGameObject("tween/anchor/label_levelup");
        _levelexp = bindGameObject("tween/anchor/level_exp_bar");
        _label_exp_percent = bindLabel("tween/anchor/level_exp_bar/label");
        _label_level = bindLabel("tween/anchor/label_level");
        _sprite_bar = bindSprite("tween/anchor/level_exp_bar/bar");
        _tween = bindGameObject("tween");
        _label_level.text = "Level " + _level.ToString() + "!";

        cs_level_data_xml d = cs_xml_data.getInstance.getLevelData(_level);
        // Without level data this returns before the reward label, the share/experience layout,
        // setOrder and showLevelInfo. As a result _label_coin_num stays null and neither the
        // pop-in tween nor the auto-spin pause happens.
        if (d == null)
            return;

        _label_coin_num = bindLabel("tween/anchor/label_coin_num");
        // A reward of zero or less shows "-" instead of a number.
        if (d.getReward > 0)
        {
            _label_coin_num.text = d.getReward.ToString();
        }
        else
        {
            _label_coin_num.text = "-";
        }

        // Without sharing, the panel shows progress toward the next level. With sharing, the share
        // button and level-up label stay and the experience bar is hidden.
        if (_share == false)
        {
            _btn_share.SetActive(false);
            _levelup.SetActive(false);
            setExp();
        }
        else
        {
            _levelexp.SetActive(false);
        }

        // 設置繪圖排序
        setOrder(DefNguiOrder.MESSAGE);
        showLevelInfo();
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                hideLevelInfo();
                // Closing with X at level 15 in share mode marks the first-payment offer as ready,
                // and requests it when isOpenFirstpay allows.
                if (_share == true && _level == 15)
                {
                    cs_player_self_data csPlayerSelfData = cs_player_self_data.getInstance;
                    if (csPlayerSelfData != null)
                    {
                        csPlayerSelfData.isReadyOpenFirstpay = true;
                        if (csPlayerSelfData.isOpenFirstpay() == true)
                        {
                            cs_main.getInstance.getCsIAP.requestFirstPayment();
                        }
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_share))
            {
                cs_game_social gs = cs_main.getInstance.getCsGs;
                // Without a Facebook login, the share button only closes the panel.
                if (gs.isFacebookLogin() == false)
                {
                    hideLevelInfo();
                    return true;//不需要的話就先return
                }
                cs_player_self_data player = cs_player_self_data.getInstance;
                String photoPath = null;

                // The feed picture comes from a fixed address when GameConfig.IsFC() is true,
                // otherwise from the player's PatchURL.
                if (GameConfig.IsFC())
                    photoPath = "https://cdn.example/patch/FeedPictures/lvFeed_2.jpg";
                else
                    photoPath = player.PatchURL + "FeedPictures/lvFeed_2.jpg";

                // The feed's action link is serialized to JSON: localized name "8000", pointing at
                // the player's AppUrl.
                JsonData feedActionLink = new JsonData();
                feedActionLink["name"] = GMethod.getLocalizeString("8000");
                feedActionLink["link"] = player.AppUrl;

                cs_main.getInstance.getCsGs.postFeedToSN(player.AppUrl, string.Format(GMethod.getLocalizeString("8010"), player.UserName, _level), photoPath, string.Format(GMethod.getLocalizeString("8011"), player.UserName), feedActionLink.ToJson());

                hideLevelInfo();
            }

            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == false)
        {
        }
    }

    protected override void V_Destroy()
    {

    }

    private void setExp()
    {
        cs_xml_data csXMLData = cs_xml_data.getInstance;
        // Progress is measured within the current level. "all" is the experience span to the next
        // level, and "now" is the experience earned past this level's threshold. For example,
        // thresholds 1000 and 1500 with main_exp 1200 give 200/500 = 0.4, shown as "40%" and a bar
        // 168 high out of 420.
        double all = csXMLData.getLevelUpExp(_level + 1) - csXMLData.getLevelUpExp(_level);
        double now = cs_player_self_data.getInstance.full_show_info.main_exp - csXMLData.getLevelUpExp(_level);
        float per = (float)(now / all);
        // Only the top is clamped, so experience beyond the next threshold still shows 100%.
        if (per > 1.0f)
            per = 1.0f;

        _label_exp_percent.text = (int)(per * 100) + "%";
        _sprite_bar.height = (int)((float)420 * per);
    }

    private void showLevelInfo()
    {
        // Scale is reset to zero first, so the panel grows from nothing to full size over 0.3
        // seconds.
        _tween.transform.localScale = Vector3.zero;
        HOTween.To(_tween.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)));

        // 升級時強制暫停自動旋轉
        if (cs_slot_main.getInstance != null)//标准slot
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }
        if (cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.checkAutoSpinSkipMsg(9, true);
        }

    }

    private void hideLevelInfo()
    {
        // clearMessage waits for the tween's OnComplete, so the 0.2-second shrink plays before the
        // panel is removed.
        HOTween.To(_tween.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(0.0f, 0.0f, 0.0f)).OnComplete(onComplete));
        rejectAutoSpinSkip();
    }

    private void onComplete()
    {
        cs_main.getInstance.getCsMM.clearMessage();
    }

    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;

        if (cs_slot_main.getInstance != null)//标准slot
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }
        if (cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.checkAutoSpinSkipMsg(9, false);
        }

    }

    /// <summary>
    /// Closes the panel only while no close has happened yet; after the first hideLevelInfo this
    /// returns at once.
    /// </summary>
    public void checkAutoSpinSkip()
    {
        // 檢查後 解開自動spin強制暫停之設置
        if (_can_autospin_skip == false)
            return;

        hideLevelInfo();
    }
}
