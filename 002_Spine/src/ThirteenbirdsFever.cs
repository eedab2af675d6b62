/*
 * Shows the fever banner and the full-prize display, built on cs_ns_fever_base. create caches
 * child objects by path, init hides the banner, and fullInit stores the anchor that playFull uses,
 * so these must run before the play methods. playFever slides the banner in from y 535, holds it,
 * slides it back out, hides the object and then calls cb_feverFinish.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ThirteenbirdsFever : cs_ns_fever_base
{
    private GameObject _objFeverBg;
    private UISprite _objIcon;

    public override void create()
    {
        _objFeverBg = gameObject.transform.Find("Content1/ObjFeverBg").gameObject;
        _objIcon = gameObject.transform.Find("Content1/ObjFeverBg/ObjIcon").GetComponent<UISprite>();
        _sm2ObjParent = gameObject.transform.Find("obj_sm2Anchor").gameObject;
        _sm2ObjParent.SetActive(true);

        if (GameConfig.DEBUG)
        {
            Debug.LogError("== cs_ns_fever_fruit create ==");
        }
    }

    public override void init()
    {
        gameObject.SetActive(false);

        if (GameConfig.DEBUG)
        {
            Debug.LogError("== cs_ns_fever_fruit init ==");
        }
    }

    public override void fullInit(GameObject obj_parent)
    {
        _obj_fullAnchor = obj_parent;
    }

    public override void playFever(int fever_type, GameObject prize_object)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogError("== cs_ns_fever_fruit playFever ==");
        }

        // The object is activated before StartCoroutine, which Unity will not run on an inactive
        // GameObject.
        gameObject.SetActive(true);
        _objFeverBg.transform.localPosition = new Vector3(0f, 535f, 0f);
        // Types other than 1 and 2 keep whatever sprite the icon had from the previous call.
        switch (fever_type)
        {
            case 1: // 累積
                _objIcon.spriteName = "fever_icon_2";
                break;
            case 2: // 玩法
                _objIcon.spriteName = "fever_icon_1";
                break;
        }
        _objIcon.MakePixelPerfect();
        StartCoroutine(PlayFeverAnim());
    }

    private IEnumerator PlayFeverAnim()
    {
        gameObject.SetActive(true);
        HOTween.To(_objFeverBg.transform, 0.5f,
            new TweenParms().Prop("localPosition", new Vector3(0f,0f,0f)).Ease(EaseType.Linear));
        // The first tween is not awaited, so this 2 s wait covers its 0.5 s slide plus about 1.5 s
        // on screen.
        yield return new WaitForSeconds(2f);
        HOTween.To(_objFeverBg.transform, 0.5f,
            new TweenParms().Prop("localPosition", new Vector3(0f, 535f, 0f)).Ease(EaseType.Linear));
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
        if (cb_feverFinish != null)
            cb_feverFinish();
    }

    public override void playFull(int full_type, GameObject prize_object)
    {
        _obj_fullAnchor.SetActive(true);
        // The full object is made once, by copying the prize's ObjectFull child under the anchor.
        // Later calls reuse it.
        var fulls = _obj_fullAnchor.GetComponentInChildren<ThirteenbirdsFullObj>();
        if (fulls == null)
            fulls = _obj_fullAnchor.ExAddChild(prize_object.transform.Find("ObjectFull").gameObject, true).GetComponent<ThirteenbirdsFullObj>();
        fulls.Play(full_type);
    }
}
