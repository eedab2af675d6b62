/*
 * Shows the rank-bonus wheel popup: it fills in the player's rank row, lists 13 bonus levels with
 * the player's level highlighted, and writes each award amount onto the wheel. Control runs
 * through a small state machine: V_Create enters the wait state, a click on the turn button moves
 * it to spin, and the tween's completion callback moves it to over. The over state shows the won
 * amount, calls GetAward on the rank manager and sends notification 1004. The rank manager's award
 * index is read twice, once for the wheel angle and once for the message, so both use the same
 * slot.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public sealed class cs_ngui_message_get_rank_bonus : cs_ngui_base {
    
    /// <summary>
    /// Number of full turns the wheel makes before landing on the award slot; it also sets the base
    /// length of the spin in seconds.
    /// </summary>
    private const int CYCLE = 6;

    private const int STATE_NONE = 0; //do nothing
    private const int STATE_WAIT = 1; //wait click
    private const int STATE_SPIN = 2; //turn the wheel
    private const int STATE_OVER = 3; //show end message
        
    /// <summary>
    /// Current step of the wheel; only STATE_WAIT lets the turn button start a spin, so a spin that
    /// has already begun cannot be restarted.
    /// </summary>
    private int _nState = 0;
    
    private GameObject _btn_x;
    private GameObject _btn_turn;
    private GameObject _message;
    private GameObject _btn_message_ok;
    
    /// <summary>
    /// Ranking row of the player shown in the header; may be null, in which case the header labels
    /// are left as in the prefab.
    /// </summary>
    private cs_rank_player_info _info;
    private int _count;

    public cs_ngui_message_get_rank_bonus(cs_rank_player_info info) : base(true, false, null) {
        _prefabName = "message/panel_message_get_rank_bonus";
        _info = info;
        _pixelPerfect = false;
    }

    protected override void V_Create() {

        _btn_x = bindGameObject("button_x");
        _btn_turn = bindGameObject("button_turn");
        _message = bindGameObject("panel_message");
        _btn_message_ok = bindGameObject("panel_message/button_ok");

        // The result panel stays hidden until the wheel stops and end() shows it.
        _message.SetActive(false);

        cs_rank_manager rank = cs_main.getInstance.getCsRM;
        
        setRankInfo();
        // The rank manager's award level picks which of the 13 rows is highlighted.
        createBonusList(rank.GetAwardLevel);
        setAwardList(rank.GetAwardList);
        
        changeState(STATE_WAIT);
        setOrder(DefNguiOrder.MESSAGE);
    }
    
    /// <summary>
    /// Every click is reported as handled by returning true, even on other objects; only non-click
    /// events return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e){
        if(e.evnetType == NguiEventType.onClick) {
            if(e.fromGameObj.Equals(_btn_x)) {
                cs_main.getInstance.getCsMM.clearMessage();

            }
            else if(e.fromGameObj.Equals(_btn_turn)) {                
                if(_nState == STATE_WAIT) {
                    changeState(STATE_SPIN);
                }
            }
            else if(e.fromGameObj.Equals(_btn_message_ok)) {
                // OK only hides the result panel; the popup itself is closed with the X button,
                // which end() shows again.
                _message.SetActive(false);
            }
            return true;
        }
        return false;
    }
    
    protected override void V_postVisible(bool isVisible) {
        if(isVisible) {
            
        }
    }

    protected override void V_Destroy() {
    }

    /// <summary>
    /// Records the state first, then runs its entry action; NONE and WAIT have none.
    /// </summary>
    private void changeState(int state) {
        _nState = state;
        
        switch(_nState){
            case STATE_NONE:
            break;
            case STATE_WAIT:
            break;
            case STATE_SPIN:
                play();
            break;
            case STATE_OVER:
                end();
            break;
            default:
            break;
        }
    }

    private void setRankInfo() {
        if(_info == null)
            return;
            
        bindGameObject("info_my_rank/label_id").GetComponent<UILabel>().text = _info._sNickName;
        bindGameObject("info_my_rank/label_order").GetComponent<UILabel>().text = cs_rank_def.GetRankStr((int)_info._nRank);
        bindGameObject("info_my_rank/label_score").GetComponent<UILabel>().text = GMethod.conversionCash(_info._fScore, 0);

        GameObject face = bindGameObject("info_my_rank/button_face/face");
        // Login type 0 loads a web profile picture; the face object is renamed to the web UID
        // before the call to showProfileImage.
        if(_info._nLoginType == 0) {
            face.name = _info._sWebUID;
            cs_main.getInstance.getCsWS.showProfileImage(face, 1);
        }
        else {
            // A player whose nickname is exactly "Guest" gets the fixed image 98 instead of their
            // own profile image.
            if(_info._sNickName.CompareTo("Guest") != 0)
                GMethod.showLocalProfileImage(face, _info._profileImage, 1);
            else
                GMethod.showLocalProfileImage(face, 98, 1);
        }

        GameObject flag = bindGameObject("info_my_rank/obj_club_flag");
        flag.SetActive(false);

    }

    private void createBonusList(int award_level) {
        GameObject content = bindGameObject("content/Scroll_rank_bonus_info/content");
        GameObject prefab = GMethod.loadPrefab("_prefab/ngui/rank/list_rank_bonus_short_info");

        if (prefab != null) {
            int c = 0;
            // Rows are built from level 13 down to 1, while c counts up from 0, so rows sit at y =
            // -30 - 50c: level 13 at -30, level 1 at -630. No row is created if the prefab fails
            // to load.
            for (int i = 13; i > 0;  i -=  1) {
                GameObject list = GameObject.Instantiate(prefab) as GameObject;
                list.transform.parent = content.transform;
                list.transform.localScale = Vector3.one;
                list.transform.localPosition = new Vector3(0f, (-30f - 50f * c), 0f);
                list.transform.localRotation = prefab.transform.localRotation;

                //first set off color bar
                list.transform.Find("sprite_color_bar").gameObject.SetActive(false);
                // Even levels hide the purple bar, which gives alternating stripes: 13, 11, … keep
                // it and 12, 10, … lose it.
                if (i % 2 == 0)
                    list.transform.Find("sprite_purple_bar").gameObject.SetActive(false);

                cs_rank_def.setRankBonusInfo(i, list);
                
                // If award_level is outside 1..13, no row is highlighted.
                if(i == award_level)
                    setMyAwardLevel(list);
                    
                c++;
            }
        }
    }

    /// <summary>
    /// Replaces the row's stripe with the colour bar to mark the player's own level.
    /// </summary>
    private void setMyAwardLevel(GameObject list) {
        list.transform.Find("sprite_purple_bar").gameObject.SetActive(false);
        list.transform.Find("sprite_color_bar").gameObject.SetActive(true);
    }

    private void play() {
        _btn_x.SetActive(false);
        _btn_turn.SetActive(false);
        
        bindGameObject("panel_circle/sprite_wheel_spin").SetActive(false);

        GameObject turn_circle = bindGameObject("panel_circle/turn_circle_obj");
        cs_rank_manager rank = cs_main.getInstance.getCsRM;
        // The duration grows with the target angle: for a slot angle of 90, sec = 6 + 90/360 =
        // 6.25 and angle = 360 × 6 + 90 = 2250 degrees.
        float sec = (CYCLE + 1f * (cs_rank_def.RANK_BONUS_ANGLE[rank.GetAwardGetIndex] / 360f));
        float angle = 360 * CYCLE + cs_rank_def.RANK_BONUS_ANGLE[rank.GetAwardGetIndex];
        
        Sequence sequence = new Sequence(new	SequenceParms());
        sequence.Append(
            HOTween.To(
                turn_circle.transform,
                sec,
                new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, angle), false).Ease(EaseType.EaseOutQuad)
            )
        );

        // Tweens localPosition to its current value, so nothing moves; this adds a one-second
        // pause after the spin before turnFinish runs.
        sequence.Append(
            HOTween.To(
                turn_circle.transform,
                1f,
                new TweenParms().Prop("localPosition", turn_circle.transform.localPosition, false).OnStepComplete(turnFinish)
            )
        );
        
        sequence.Play();
    }
    
    /// <summary>
    /// The amount is read and shown before GetAward is called on the rank manager.
    /// </summary>
    private void end() {
        _btn_x.SetActive(true);
                
        //show message
        showEndMessage();
        
        cs_main.getInstance.getCsRM.GetAward();
        RankSubject.Instance.SubjectNotify(1004, null);
    }
    
    private void turnFinish() {
        Debug.LogWarning("good job!!!get_rank_bonus::turnFinish!!!");
        changeState(STATE_OVER);
    }
    
    private void showEndMessage() {
        cs_rank_manager rank = cs_main.getInstance.getCsRM;
        
        UILabel label = bindLabel("panel_message/label_coin");
        // Formats the amount at the same award index that set the wheel angle, so the message
        // matches the slot the wheel stops on.
        label.text = GMethod.conversionCashPoint((double)rank.GetAwardList[rank.GetAwardGetIndex], 3, ",") + "!";
        _message.SetActive(true);
    }
    
    /// <summary>
    /// Writes list[i] onto child label_score_i of the wheel, so the wheel needs one such child for
    /// each award in the list.
    /// </summary>
    private void setAwardList(int[] list) {
        GameObject turn_circle = bindGameObject("panel_circle/turn_circle_obj");
        
        for (int i = 0; i < list.Length; i++) {
            turn_circle.transform.Find(string.Format("label_score_{0}", i)).GetComponent<UILabel>().text =
                GMethod.conversionCash(list[i], 1);
        }
    }

}
