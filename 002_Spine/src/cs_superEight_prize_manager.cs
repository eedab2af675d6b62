/*
 * Groups and shows prize highlights for the nine-square result. Awake makes eight empty group
 * objects. computePlate sorts the nine prize buffers into them by symbol, or puts buffers 0, 2, 4,
 * 6 and 8 into group 0 on JACKPOT_1, and sends back groups that neither won nor reach their
 * minimum link count. showPrize and showIconEffect restart an effect animation with the plate icon
 * parented into it, and the hide methods move buffers and that icon back under this object.
 * showOverall pops up a scaled copy of an icon inside a new overall frame.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 祖瑪 jackpt 獎品
/// </summary>
public class cs_superEight_prize_manager : cs_nineSquare_prize_manager
{
    public GameObject[] prizeGroup = new GameObject[8];

    /// <summary>
    /// Buffer indexes placed in group 0 on a JACKPOT_1 result.
    /// </summary>
    private int[] prizeJPindex = {0, 2, 4, 6, 8};

    // Use this for initialization
    private void Awake() {
        GameObject parentObj;
        for (int i = 0; i < 8; i++) {
            parentObj = new GameObject();
            parentObj.name = "prize" + i;
            parentObj.transform.parent = transform;
            prizeGroup[i] = parentObj;
        }
    }

    // 適用於有檔獎圖標的情況
    public void computePlate(cs_slots_result_data resul_data) {
        // A jackpot skips symbol grouping altogether.
        if (resul_data.special_event == (int) GAME_BONUS_TYPE.JACKPOT_1) {
            jpPrizateSet();
            return;
        }
        int num;
        int wsymbol;
        int group;

        //非獎項圖示的分組。
        num = resul_data.source_symbol_types.Length;
        for (int i = 0; i < num; i++) {
            wsymbol = resul_data.source_symbol_types[i];
            if (wsymbol == 1) continue; // 1,非轉珠圖中的值。
            // Symbols 4 and 5 share group 0; any other symbol goes to group symbol − 5, e.g. 7
            // goes to group 2 and 12 to group 7.
            if (wsymbol >= 4 && wsymbol <= 5) {
                group = 0;
            } else {
                group = wsymbol - 5;
            }
            _prize_buffer[i].transform.parent = prizeGroup[group].transform;
        }

        //獎品的圖標分組。
        num = resul_data.win_line_datas.Length;
        // Groups holding any winning symbol, mapped the same way; these keep their buffers below.
        System.Collections.Generic.List<int> prizeGroupList = new System.Collections.Generic.List<int>();
        for (int i = 0; i < num; i++) {
            //new 版中獎資訊不會有重複對應線號，所以把中獎代號群組化，可以篩選同個中獎中，一次出現兩次以上獎項圖的情況。
            wsymbol = resul_data.win_line_datas[i].win_symbol;
            if (wsymbol >= 4 && wsymbol <= 5) {
                group = 0;
            } else {
                group = wsymbol - 5;
            }
            prizeGroupList.Add(group);
        }

        // 不滿足連線獎項的淘汰處理
        int num_2;
        for (int i = 0; i < 8; i++) {
            num_2 = prizeGroup[i].transform.childCount;
            if (num_2 == 0) continue;
            if (prizeGroupList.IndexOf(i) > -1) continue;
            // A group keeps its buffers if it won or holds at least LEAST_SYMBOL_LINK_NUM[i] of
            // them; e.g. two buffers in a non-winning group that needs three are both sent back.
            if (num_2 >= DefSuperEight.LEAST_SYMBOL_LINK_NUM[i]) continue;
            for (int ii = 0; ii < num_2; ii++) {
                // Reparenting removes the child from the group, so index 0 always refers to the
                // next remaining one.
                prizeGroup[i].transform.GetChild(0).parent = transform;
            }
        }
    }

    private void jpPrizateSet() {
        int childCount = 5;
        for (int i = 0; i < childCount; i++) {
            _prize_buffer[prizeJPindex[i]].transform.parent = prizeGroup[0].transform;
        }
    }

    public void overallSet() {
        for (int i = 0; i < 9; i++) {
            // Puts buffers 0 to 8 in group 0 whatever the result.
            _prize_buffer[i].transform.parent = prizeGroup[0].transform;
        }
    }

    /// <summary>
    /// 顯示圖標飛行到ＩＣＯＮ上的效果 (特效用)
    /// </summary>
    public void showIconEffect(int lindId, GameObject plateIcon, int starNo) {
        GameObject obj = _prize_buffer[lindId];
        obj.SetActive(true);

        GameObject eff = obj.transform.Find("ani").gameObject;
        eff.SetActive(true);

        // The icon now follows the effect's animation until hiddenPrizeGameObj moves it out.
        plateIcon.transform.parent = eff.transform;
        Animation ani = eff.GetComponent<Animation>();
        ani.Stop();
        // Rewinding to 0 after Stop makes the clip replay from its start on every call.
        ani["prize7_ani"].time = 0;
        ani.Play("prize7_ani");

        // effect star
        GameObject group = obj.transform.Find("group").gameObject;
        group.SetActive(true);


        Animator _ani;
        int count = 4;
        for (int i = 1; i <= count; i++) {
            // Each of the children f1 to f4 plays state star+starNo, e.g. starNo 2 plays star2.
            _ani = group.transform.Find("f" + i).gameObject.GetComponent<Animator>();

            _ani.Play("star" + starNo);
        }
    }

    public override void showPrize(int lindId, GameObject plateIcon) {
        GameObject obj = _prize_buffer[lindId];
        obj.SetActive(true);

        GameObject eff = obj.transform.Find("ani").gameObject;
        eff.SetActive(true);

        plateIcon.transform.parent = eff.transform;
        Animation ani = eff.GetComponent<Animation>();
        ani.Stop();
        ani["prize3_ani"].time = 0;
        ani.Play("prize3_ani");
    }

    public override void hiddenPrize(int lindId) {
        GameObject obj = _prize_buffer[lindId];
        // Moves the buffer back under this object, out of whichever group computePlate put it in.
        obj.transform.parent = gameObject.transform;
        hiddenPrizeGameObj(obj);
    }

    public override void hiddenAllPrize_frame() {
        for (int i = 0; i < _prize_buffer.Length; i++) {
            _prize_buffer[i].transform.parent = gameObject.transform;
            hiddenPrizeGameObj(_prize_buffer[i]);
        }
    }

    /// <summary>
    /// 將獎品的 gameObject 進行 hidden, 獎品圖示回歸 group
    /// </summary>
    private void hiddenPrizeGameObj(GameObject prize_obj) {
        GameObject eff = prize_obj.transform.Find("ani").gameObject;
        prize_obj.SetActive(false);
        eff.SetActive(false);
        // Only the first child of the effect, the icon placed by showPrize or showIconEffect, is
        // moved back.
        parentSetPrizeMesg(eff);
    }

    private void parentSetPrizeMesg(GameObject obj) {
        if (obj.transform.childCount > 0) {
            Transform _trans = obj.transform.GetChild(0);
            _trans.parent = gameObject.transform;
        }
    }

    public override void showOverall(int overall_type, GameObject obj) {
        if (GameConfig.DEBUG) {
            Debug.Log("showOvarall : " + overall_type + " (Type)");
        }
        // Types outside FRAME_TYPE_1 up to but excluding MAX_FRAME_TYPE, or a missing template,
        // show nothing.
        if (overall_type < (int) SlotMachine206.OVERALL_NONE.FRAME_TYPE_1 || overall_type >= (int) SlotMachine206.OVERALL_NONE.MAX_FRAME_TYPE)
            return;

        if (_obj_overall_org == null) {
            return;
        }

        _obj_overall = Instantiate(_obj_overall_org);
        _obj_overall.transform.name = "overall_obj_" + _seat_id;
        _obj_overall.transform.parent = gameObject.transform;
        if (GameConfig.DEBUG) {
            Debug.Log(_obj_overall.transform.parent);
        }
        _obj_overall.transform.localPosition = new Vector3(-75, 45, 0);
        _obj_overall.transform.localEulerAngles = Vector3.zero;
        _obj_overall.transform.localScale = Vector3.one;

        _obj_img = _obj_overall.transform.Find("scale/sprite_image").gameObject;
        _obj_imgBg = _obj_overall.transform.Find("scale/sprite_imageBg").gameObject;

        _obj_imgBg.SetActive(false);

        GameObject sprite = null;

        sprite = obj.transform.Find("normal").gameObject;

        GameObject onePatatern = Instantiate(sprite);

        IconSprite iconSp = onePatatern.GetComponent<IconSprite>();
        // The frame is type − 1, e.g. type 3 shows frame 2.
        iconSp.SetFrame(overall_type - 1);

        onePatatern.transform.parent = _obj_img.transform;
        // The icon starts at 0.1 scale, overshoots to 1.2 in 0.25 s, then settles at 0.89 in 0.1
        // s.
        onePatatern.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        onePatatern.transform.localPosition = Vector3.zero;

        Sequence tw = new Sequence();

        tw.Append(HOTween.To(onePatatern.gameObject.transform, 0.25f,
            new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f))
                .Ease(EaseType.EaseOutCubic)));
        tw.Append(HOTween.To(onePatatern.gameObject.transform, 0.1f,
            new TweenParms().Prop("localScale", new Vector3(0.89f, 0.89f, 0.89f))
                .Ease(EaseType.EaseOutBack)));

        tw.Play();
    }
}
