/*
 * Plays a slot's VIP show with a flying rolling pin, or for slot 93 a phoenix intro. initShow
 * caches the pin sprite and, for slot 93, the background and phoenix objects, and must run before
 * playMainShow. createSymbolAnimObj places a hidden effect and a prize clone for each position
 * whose _replaceSymbol entry is not -1. playPlateShow later plays and destroys those effects.
 * Timed steps run through HOTween sequences whose callbacks take their arguments from data.parms.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Timers;


#region cs_vipShow_italiancusine

public class cs_vipShow_italiancusine : cs_vipShow_base
{
    private GameObject _rolling_pin;
    private PackedSprite _mainRollingPinScript;
    private GameObject _vipshow_background; 

    private GameObject _phoenix_appear;

    /// <summary>
    /// parms are [pin GameObject, target x, duration]. The pin is made opaque and then slides
    /// linearly to (x,-280,-30), with hide checked on every update.
    /// </summary>
    void playAnim_Run(TweenEvent data)
    {
        GameObject pin = (GameObject)((object[])data.parms)[0];
        pin.SetActive(true);
        pin.GetComponent<PackedSprite>().Color = new Color(1, 1, 1, 1);

        float xx = (float)((object[])data.parms)[1];
        float yy = (float)((object[])data.parms)[2];
        PackedSprite pinScript = pin.GetComponent<PackedSprite>();

        TweenParms RetreatParms = new TweenParms();
        RetreatParms.Prop("localPosition", new Vector3(xx, -280, -30));
        RetreatParms.Ease(EaseType.Linear);
        RetreatParms.OnUpdate(hide, pin, pinScript);

        HOTween.To(pin.transform, yy, RetreatParms);  //發射時間
    }

    void hide(TweenEvent data)
    {
        GameObject pin = (GameObject)((object[])data.parms)[0];
        PackedSprite pinScript = (PackedSprite)((object[])data.parms)[1];

        // The alpha test starts the 0.2s fade once, when x first reaches 380; after the fade
        // lowers alpha below 1, later updates start no further fades.
        if (pinScript.Color.a == 1)
        {
            if (pin.transform.localPosition.x >= 380)
            {
                TweenParms RetreatParms = new TweenParms();
                RetreatParms.Prop("Color", new Color(1, 1, 1, 0));
                RetreatParms.Ease(EaseType.Linear);
                HOTween.To(pinScript, 0.2f, RetreatParms);  //發射時間
            }
        }

    }

    /// <summary>
    /// parms are [PackedSprite, animation index], as passed by the AppendCallback calls below.
    /// </summary>
    void playPackedSpriteAni(TweenEvent data)
    {
        PackedSprite animSprite = (PackedSprite)((object[])data.parms)[0];
        int index = (int)((object[])data.parms)[1];

        animSprite.PlayAnim(index);
    }

    void stopPackedSpriteAni(TweenEvent data)
    {
        PackedSprite animSprite = (PackedSprite)((object[])data.parms)[0];
        animSprite.StopAnim();
    }

    void playEffectSound(TweenEvent data)
    {
        int number = (int)((object[])data.parms)[0];
        cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", number), false);
    }

    /// <summary>
    /// Destroys the object at once, so it leaves _plateShowLayer's children before the next frame.
    /// </summary>
    void destoryAnimObj(TweenEvent data)
    {
        GameObject tmpAnim = (GameObject)((object[])data.parms)[0];
        GameObject.DestroyImmediate(tmpAnim);
    }

    protected override void createSymbolAnimObj()
    {
        GameObject base_location = GameObject.Find("prize_object");
        int beginSymbolLoc = 1;
        // beginSymbolLoc 1 yields "prize0", the one prize template cloned for every replaced
        // position.
        GameObject tmp_genericPrize = (GameObject)base_location.transform.Find("prize" + (beginSymbolLoc - 1)).gameObject;

        for (int i = 0;i < _replaceSymbol.Length;i++)
        {
            int tmp_replace_symbol = _replaceSymbol[i];

            if (tmp_replace_symbol != -1)
            {               
               
                //show fx animation obl
                GameObject _tmp_ani = (GameObject)GameObject.Instantiate(_plateAnimList[tmp_replace_symbol]);   //_replaceSymbol裡面裝的是index
                if (_tmp_ani == null)
                {
                    Debug.LogError("anim is Null");
                    return;
                }
                _tmp_ani.name = "symbolLoc_" + i;
                _tmp_ani.transform.parent = _plateShowLayer.transform;
                _tmp_ani.transform.localScale = new Vector3(1, 1, 1);

                // Slot 93 keeps _animPos as is; the other slots shift the effect by (-50,-40),
                // e.g. (100,200,-5) becomes (50,160,-5). The prize clone below always uses the
                // unshifted position.
                if (_slotId == 93)
                {
                    _tmp_ani.transform.localPosition = new Vector3(_animPos[i].x, _animPos[i].y, _animPos[i].z);
                } else {
                    _tmp_ani.transform.localPosition = new Vector3(_animPos[i].x - 50, _animPos[i].y - 40, _animPos[i].z);
                }
                
                // Left hidden until playPlateShow activates every child of the plate layer.
                _tmp_ani.SetActive(false);

                //show true prize object
                GameObject _true_symbol = (GameObject)GameObject.Instantiate(tmp_genericPrize);
                _true_symbol.transform.parent = _symbolLayer.transform;
                _true_symbol.transform.localScale = new Vector3(1, 1, 1);
                _true_symbol.transform.localPosition = _animPos[i];
                _trueSymbolList.Add(_true_symbol);
            }
        }
    }

    public override void initShow()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== initShow ===");
        }

        _rolling_pin = _mainShowLayer.transform.Find("rolling_pin").gameObject;
        _mainRollingPinScript = _rolling_pin.GetComponent<PackedSprite>();

        // _vipshow_background stays null for slots other than 93; only the slot-93 path reads it.
        _vipshow_background = null;
        if (_slotId == 93)      //if phoenix
        {
            _vipshow_background = _mainShowLayer.transform.Find("aniBG").gameObject;          //在Phoenix
            _phoenix_appear = _mainShowLayer.transform.Find("phoenix_appear").gameObject;
            _phoenix_appear.SetActive(false);
        }
    }

    public override void playMainShow()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playMainShow ===");
        }

        _mainShowLayer.SetActive(true);

        if (_slotId == 93) //Phoenix
        {
            phoenixPlayMainShow();
            return;
        } else {
            //play magic pin animation
            float duration = 0.8f;

            // The non-phoenix path runs for about 1.0s: anim 0 starts, a 0.2s pause follows, and
            // the pin eases from x=480 to x=-650 over 0.8s before its animation stops.
            cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", 1), false);
            _rolling_pin.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            _rolling_pin.transform.localPosition = new Vector3(480, 0, -15);

            Sequence showPinSeq = new Sequence(new SequenceParms().AutoKill(true));
            showPinSeq.AppendCallback(playPackedSpriteAni, _mainRollingPinScript, 0);      
            showPinSeq.AppendInterval(0.2f);    

            showPinSeq.Append(HOTween.To(_rolling_pin.transform, duration,
                new TweenParms().Prop("localPosition", new Vector3(-650, 0, -15)).Ease(EaseType.EaseOutCirc)));
            showPinSeq.AppendCallback(stopPackedSpriteAni, _mainRollingPinScript);  

            showPinSeq.Play();
        }
    }

    /// <summary>
    /// The pin starts hidden while phoenix_appear plays "play". At 0.85s _cb_startToFly swaps the
    /// two, and after 0.1s more the pin flies linearly to (-980,-330,-60) for 0.8s, so _cb_endToFly
    /// fires at about 1.75s.
    /// </summary>
    void phoenixPlayMainShow()
    {
        cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", 1), false);

        _vipshow_background.transform.localPosition = new Vector3(0, 0, -24);
        _rolling_pin.transform.localScale = new Vector3(1.8f, 1.8f, 1.0f);
        _rolling_pin.transform.localPosition = new Vector3(497, 115, -60);
        _phoenix_appear.SetActive(true);
        _rolling_pin.SetActive(false);

        Sequence showPinSeq = new Sequence(new SequenceParms().AutoKill(true));

        PackedSprite actionScript = _phoenix_appear.GetComponent<PackedSprite>();
        actionScript.PlayAnim("play");

        showPinSeq.AppendInterval(0.85f);  //the delay
        showPinSeq.AppendCallback(_cb_startToFly, _mainRollingPinScript, 0);
        showPinSeq.AppendInterval(0.1f);  

        showPinSeq.Append(HOTween.To(_rolling_pin.transform, 0.8f, new TweenParms().Prop("localPosition",
            new Vector3(-980, -330, -60)).Ease(EaseType.Linear)));

        showPinSeq.AppendCallback(_cb_endToFly, _mainRollingPinScript);

        showPinSeq.Play();
    }

    void _cb_startToFly(TweenEvent data)
    {
        _phoenix_appear.SetActive(false);
        _rolling_pin.SetActive(true);

        PackedSprite rolling_pin_sprite = (PackedSprite)((object[])data.parms)[0];
        int index = (int)((object[])data.parms)[1];

        rolling_pin_sprite.PlayAnim(index);
        cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", 2), false);
    }


    void _cb_endToFly(TweenEvent data)
    {
        PackedSprite animSprite = (PackedSprite)((object[])data.parms)[0];
        animSprite.StopAnim();

        // The background is parked at x=-1070 after the flight; phoenixPlayMainShow moves it back
        // to x=0 at the next start.
        _vipshow_background.transform.localPosition = new Vector3(-1070, 0, -24);
        cs_main.getInstance.getCsAudioM.playEffectSound(String.Format("vipAnim_{0}", 3), false);
    }


    public override void playPlateShow(bool isSpecialSymbol = false)
    {
        //change true symbol
        
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playPlateShow ===");
        }

        // The effects stay 1.6s, or 0.95s for slot 93, before they are destroyed.
        float durTime = 1.6f;
        if (_slotId == 93)
            durTime = 0.95f;

        _plateShowLayer.SetActive(true);
        // Each child gets its own sequence, so all effects play in parallel. Every child needs a
        // PackedSprite, and childCount stays fixed during the loop because destruction happens
        // later in the callbacks.
        for (int i = 0; i < _plateShowLayer.transform.childCount; i++)
        {
            GameObject tmp_symbol = _plateShowLayer.transform.GetChild(i).gameObject;
            tmp_symbol.SetActive(true);
            PackedSprite spriteScript = tmp_symbol.GetComponent<PackedSprite>();

            Sequence plateShowSeq = new Sequence(new SequenceParms().AutoKill(true));
            plateShowSeq.AppendCallback(playPackedSpriteAni, spriteScript, 0);
            plateShowSeq.AppendInterval(durTime);
            plateShowSeq.AppendCallback(destoryAnimObj, tmp_symbol);
            plateShowSeq.Play();
        }
    }

    void initSubShow_before()
    {

    }

    /// <summary>
    /// Only activates the sub layer; playSubShow_after does the same, and neither reads isFastspin.
    /// </summary>
    public override void playSubShow_before(bool isFastspin = false)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playSubShow_before ===");
        }
        _subShowLayer.SetActive(true);
    }

    void initSubShow_after()
    {

    }

    public override void playSubShow_after(bool isFastspin = false)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogError("=== playSubShow_after ===");
        }
        _subShowLayer.SetActive(true);

    }


    public override void reset()
    {
    }
}

#endregion
