/// <summary>
/// Plays the fever and full-prize effects for one nine-square machine variant by chaining tweens
/// and sprite animations through completion callbacks. create turns on the anchor object that holds
/// copied effect sprites, and init hides this object. playFever then clones a bell or star sprite
/// from the prize object under that anchor, grows it, plays its frame animation, waits on a final
/// tween, hides itself and calls cb_feverFinish. Each stage starts only from the previous stage's
/// completion callback, so the order is fixed.
/// </summary>
public class cs_ns_fever_xiyouji : cs_ns_fever_base
{
    /***** MAIN METHODS *****/
    public override void create()
    {
        // 打開一個obj可以放置tween動畫的物件
        _sm2ObjParent = gameObject.transform.Find("scale/obj_sm2Anchor ").gameObject;
        _sm2ObjParent.SetActive(true);

        if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning("== cs_ns_fever_xiyouji create ==");
    }
    public override void init()
    {
        gameObject.SetActive(false);

        if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning("== cs_ns_fever_xiyouji init ==");
    }

    public override void playFever(int fever_type, UnityEngine.GameObject prize_object)
    {
        gameObject.SetActive(true);
        //--------
        UnityEngine.GameObject copyToZero = null;

        // Only types 1 and 2 make a copy; any other type activates this object and goes no
        // further, so the finish callback is not reached.
        if (fever_type == 1)
        {
            copyToZero = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(prize_object.transform.Find("fever_bell").gameObject);
        }
        else if (fever_type == 2)
        {
            copyToZero = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(prize_object.transform.Find("fever_star").gameObject);
        }

        //--------
        if (copyToZero != null)
        {
            copyToZero.transform.parent = _sm2ObjParent.transform;
            // The copy starts at 0.01 scale, just in front of the anchor at a z of -5, so the
            // tween below grows it from almost nothing.
            copyToZero.transform.localScale = new UnityEngine.Vector3(0.01f, 0.01f, 0.01f);
            copyToZero.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, -5.0f);
            copyToZero.layer = 30;
            GMethod.SM2AdjustRenderQueue(copyToZero, (int)(DefNguiOrder.NINESQUARE_FEVERGET), 1);

            float get_time_scale = 1.3f;
            // The bell grows to 1.3 and the star to 1.15, over 0.15 s after a 0.2 s delay.
            if (fever_type == 2)
            {
                get_time_scale = 1.15f;
            }

            Holoville.HOTween.HOTween.To(copyToZero.gameObject.transform,
                0.15f,
                new Holoville.HOTween.TweenParms().Prop("localScale", new UnityEngine.Vector3(get_time_scale, get_time_scale, get_time_scale)).Delay(0.2f).OnComplete(
                playFeverAnim));
        }
    }

    // 放大動畫撥放後
    void playFeverAnim()
    {
        // Only child 0 is animated: the copy of an earlier fever is removed when that fever ends.
        if (_sm2ObjParent.transform.childCount > 0)
        {
            UnityEngine.GameObject childObj = _sm2ObjParent.transform.GetChild(0).gameObject;

            PackedSprite sm2Obj = childObj.GetComponent<PackedSprite>();
            sm2Obj.PlayAnim(0);
            sm2Obj.SetAnimCompleteDelegate(feverEndDelay);
        }
    }

    // 縮小動畫
    void feverEndDelay(SpriteBase sb)
    {
        // This tween scales the anchor, not the copy, back to 1 over 0.5 s. If the anchor is
        // already at scale 1, it only acts as a pause before the end.
        Holoville.HOTween.HOTween.To(_sm2ObjParent.transform,
            0.5f,
            new Holoville.HOTween.TweenParms().Prop("localScale", new UnityEngine.Vector3(1.0f, 1.0f, 1.0f)).OnComplete(
                feverAnimEnd));
    }

    // 縮小動畫撥放後做被釋放
    void feverAnimEnd()
    {
        if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning("== cs_ns_fever_xiyouji feverAnimEnd ==");

        gameObject.SetActive(false);

        // --全部跑完後呼叫的函數
        if (cb_feverFinish != null) cb_feverFinish();
    }

    //--------
    public override void playFull(int full_type, UnityEngine.GameObject prize_object)
    {
        if (full_type == 1)
        {
            playFull_SM2Anim(prize_object.transform.Find("normal_fruitSelf").gameObject);
        }
        else
        {
            base.playFull(full_type, prize_object);
        }
    }
}
