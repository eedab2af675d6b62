/*
 * Subsea background whose three plates slide apart as the level rises. The constructor binds the
 * plates and an effect object under the root found by path, then hides the root. SetMainLevel
 * tweens each plate over half a second to an offset scaled by level minus one and places the
 * effect. ReState returns to level 1, where every offset is zero.
 */
using UnityEngine;

class FH2BGSubseaSection : FH2BackgroundBase
{
	private GameObject _plateLv1;
	private GameObject _plateLv2;
	private GameObject _plateLv3;
    private GameObject _lv3Effect;

    public FH2BGSubseaSection(string path)
    {
        _main = GameObject.Find( path );

        _plateLv1 = GMethod.bindGameObject(_main, "plate_loop/plate_break/scene04_plate_01");
        _plateLv2 = GMethod.bindGameObject(_main, "plate_loop/plate_break/scene04_plate_02");
        _plateLv3 = GMethod.bindGameObject(_main, "plate_loop/plate_break/scene04_plate_03");
        _lv3Effect = GMethod.bindGameObject(_main, "plate_loop/cr_up/scene04_cr_01");

        OnHide();
    }

    public override void ChangeScene() { }

    public override void OnDestory() { }

    public override void ReState()
    {
        SetMainLevel(1);
    }

    public override void SetMainLevel(int level)
    {
        // Level 1 is the rest state. For example, level 3 gives range 2, which moves plate 1
        // toward (0, 40, -170), plate 2 toward (-40, -10, -170) and plate 3 toward (40, -10,
        // -170).
        int range = level - 1;

        ADDTweenItem(_plateLv1, 0.5f, new Vector3(0f, 20 * range, -85 * range));
        ADDTweenItem(_plateLv2, 0.5f, new Vector3(-20 * range, - 5 * range, -85 * range));
        ADDTweenItem(_plateLv3, 0.5f, new Vector3(20 * range, -5 * range, -85 * range));

        // Only level 4 (range 3) puts the effect at z -444. Every other level sets it back to the
        // origin at once, without a tween.
        _lv3Effect.transform.localPosition = (range == 3 ? new Vector3(0, 0, -444) : Vector3.zero);

        _mainlv = level;
    }

    private void ADDTweenItem(GameObject item, float sec, Vector3 newVector3)
    {
        Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
        param.Prop("localPosition", newVector3);
        Holoville.HOTween.HOTween.To(item.transform, sec, param);
    }
}
