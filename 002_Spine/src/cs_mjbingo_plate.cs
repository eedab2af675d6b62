/*
 * Drives one tile of the mahjong bingo board: it shows a numbered icon on a front or back face,
 * plays a shrink-and-regrow shuffle, and flashes a light overlay. SetPlate must run first, because
 * the other methods use the icon, bg and light components it caches. Shuffle scales the tile away,
 * and AfterShuffle then brings it back showing _final_plate.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_mjbingo_plate : MonoBehaviour {

    // UI
    private UISprite _iconSetting;
    private UISprite _bgSetting;
    private UISprite _light;

    private TweenAlpha _tween;

    public int self_id;
    public const int FrontSide = 1;
    public const int BackSide = 2;
    private cs_mjbingo_manager _mj_manager;

    private string _self_icon;

    /// <summary>
    /// Set by the caller before AfterShuffle; it is the number shown when the tile grows back.
    /// </summary>
    public int _final_plate = 0;      //因為服務器給的是洗好牌後的

    public void SetPlate(cs_mjbingo_manager mj_manager) {
        _mj_manager = mj_manager;
        _iconSetting = transform.Find("icon").gameObject.GetComponent<UISprite>();
        _bgSetting = transform.Find("bg").gameObject.GetComponent<UISprite>();
        _light = transform.Find("light").gameObject.GetComponent<UISprite>();
        _tween = _light.gameObject.GetComponent<TweenAlpha>();
    }

    /// <summary>
    /// Pads single digits to two, so number 7 with type 1 gives sprite mjbingo_icon_07_1 on
    /// background mjbingo_mahjong_1; the padded text is kept for later face changes.
    /// </summary>
    public void SetIconSprite(int number, int type){
        string num;
        if (number < 10) {
            num = "0"+number.ToString();
        } else {
            num = number.ToString();
        }

        _self_icon = num;

        if (_iconSetting != null) {
          _iconSetting.spriteName = string.Format("mjbingo_icon_{0}_{1}",num,type);
          
        }
        if (_bgSetting != null) {
          _bgSetting.spriteName = string.Format("mjbingo_mahjong_{0}",type);
        }
    }

    /// <summary>
    /// Keeps the number stored by the last SetIconSprite call and swaps only the face type.
    /// </summary>
    public void SetIconFrontorBack(int type) {
    
        if (_iconSetting != null) {
          _iconSetting.spriteName = string.Format("mjbingo_icon_{0}_{1}",_self_icon,type);
        }
        if (_bgSetting != null) {
          _bgSetting.spriteName = string.Format("mjbingo_mahjong_{0}",type);
        }
    }

    public void Shuffle() {
        Transform t = this.gameObject.transform;
        HOTween.To(t, 0.2f, new TweenParms()
            .Prop("localScale",Vector3.zero)
            .Ease(EaseType.Linear)
        );
    }

    public void AfterShuffle() {
        Transform t = this.gameObject.transform;
        SetIconSprite(_final_plate, BackSide);
        HOTween.To(t, 0.2f, new TweenParms()
            .Prop("localScale",Vector3.one)
            .Ease(EaseType.Linear)
            .OnStepComplete(FinishSuffle));
    }
    /// <summary>
    /// Snaps the scale to exactly one once the grow tween completes.
    /// </summary>
    protected void FinishSuffle() {
        Transform t = this.gameObject.transform;
        t.localScale = new Vector3(1f,1f,1f);
    }

    /// <summary>
    /// Sets the color sprite and restarts the alpha tween; the light and its tween are both
    /// switched on or off according to show.
    /// </summary>
    public void LightOpen(bool show, int color = 0){
        
        _light.enabled = show;
        _light.spriteName = string.Format("mjbingo_light_{0}",color);

        _tween.PlayForward();
        _tween.ResetToBeginning();

        _tween.enabled = show;
    }

    /// <summary>
    /// Like LightOpen, but runs the tween in reverse and always leaves it disabled, so a shown
    /// light does not flash.
    /// </summary>
    public void LightOpen2(bool show, int color = 0){
        
        _light.enabled = show;
        _light.spriteName = string.Format("mjbingo_light_{0}",color);

        _tween.PlayReverse();
        _tween.ResetToBeginning();

        _tween.enabled = false;
    }

    public void LightOpenOnce(int color = 0){

        _light.enabled = true;
        _light.spriteName = string.Format("mjbingo_light_{0}",color);

        _tween.enabled = true;
        _tween.PlayForward();
        _tween.ResetToBeginning();

        Transform t = this.gameObject.transform;
        // Tweens the scale toward one for 0.5 s. When the tile is already at scale one, this only
        // delays FinishLight, which hides the light and stops the flash.
        HOTween.To(t, 0.5f, new TweenParms()
            .Prop("localScale",Vector3.one)
            .Ease(EaseType.Linear)
            .OnStepComplete(FinishLight));
    }

    public void FinishLight(){
        _light.enabled = false;
        _tween.enabled = false;
    }
}
