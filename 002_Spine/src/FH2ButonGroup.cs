/*
 * Toggles a group of buttons between their spread-out home positions and collapsed onto this
 * object's local position, and flips the background sprite between hide and show names to match.
 * Start must run before TakeEffect, because it records each button's home position, which
 * expansion tweens back to. Collapsing deactivates the buttons only after the 0.2 s tween ends;
 * expanding activates them first so the motion is visible.
 */
using Holoville.HOTween;
using UnityEngine;

public class FH2ButonGroup : MonoBehaviour
{
    public GameObject[] btnGroup;
    private Vector3[] _btnGroupV3;
    private bool _bBack;
    private UISprite _sprite;

    // Use this for initialization
	void Start () {
	    _btnGroupV3 = new Vector3[btnGroup.Length];
	    for (int i = 0; i < btnGroup.Length; i++)
	    {
	        _btnGroupV3[i] = btnGroup[i].transform.localPosition;
	    }

	    _sprite = GMethod.bindGameObject(gameObject, "bg").GetComponent<UISprite>();
	}

    public void TakeEffect()
    {
        // Starts false, so the first call collapses the group.
        _bBack = !_bBack;
        if (_bBack)
        {
            for (int i = 0; i < btnGroup.Length; i++)
            {
                HOTween.To(btnGroup[i].transform, 0.2f, new TweenParms().Prop("localPosition", transform.localPosition));
            }

            CoroutineV2.Action(OnBtnGroupHide, 0.2f).Start(FH2Data.mainCanvas);
        }
        else
        {
            for (int i = 0; i < btnGroup.Length; i++)
            {
                btnGroup[i].SetActive(true);
                HOTween.To(btnGroup[i].transform, 0.2f, new TweenParms().Prop("localPosition", _btnGroupV3[i]));
            }
            ChangeBtnSprite();
        }
    }

    private void ChangeBtnSprite()
    {
        var spriteName = _sprite.spriteName;
        // Swaps one word for the other, e.g. "btn_hide" becomes "btn_show"; a name containing
        // neither stays unchanged.
        var bHide = spriteName.Contains("hide");
        string strResult;
        if (bHide)
        {
            strResult = spriteName.Replace("hide", "show");
        }
        else
        {
            strResult = spriteName.Replace("show", "hide");
            spriteName = strResult;
        }
        spriteName = strResult;
        _sprite.spriteName = spriteName;
    }

    void OnBtnGroupHide()
    {
        for (int i = 0; i < btnGroup.Length; i++)
        {
            btnGroup[i].SetActive(false);
        }
        ChangeBtnSprite();
    }
}
