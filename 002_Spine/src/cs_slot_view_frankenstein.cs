/*
 * Finds or builds the scene objects that show the slot game's backgrounds, wild monsters, effects
 * and UI panels, then switches them on and off on request. The constructor's isPlayer flag decides
 * what init sets up. In player mode it looks up existing objects by hierarchy path. Otherwise it
 * clones the blue and pink plate backgrounds under the given GameObject. init must run before any
 * other method, because every other method works on the fields it fills, and fields for the other
 * mode stay null. The opening uses OpeningUIHide, then OpeningEndUIShow, then DestoryOpeningShow.
 */
using UnityEngine;

public class cs_slot_view_frankenstein
{
    private bool _isPlayer;
    private GameObject _gameObject;

    /// <summary>
    /// isPlayer picks the branch init takes. gameObject is only read in non-player mode, where it
    /// becomes the parent of the cloned plates.
    /// </summary>
    public cs_slot_view_frankenstein(bool isPlayer, GameObject gameObject)
    {
        _isPlayer = isPlayer;
        _gameObject = gameObject;
    }

    // element path.
    private const string SPRITE_BACKGROUND_LINK = "SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/background(Clone)/";
    /// <summary>
    /// UIANCHER_LINK is the anchor above ui(Clone). The side bar, slot_other menu and tournament
    /// panels are looked up there, beside the UI root rather than inside it.
    /// </summary>
    private const string UIROOT_LINK = "UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/";
    private const string UIANCHER_LINK = "UILayer_Root/UILayer_Camera/UILayer_Anchor/";

    private const int BG_ALL = 1;
    private const int BG_BLUESTYLE_PLATE = 3;
    private const int BG_PINKSTYLE_PLATE = 3;
    private const int PLATE_ICON = 4;
    private const int PAYLINE = 5;
    private const int PLATE_SHOW_MIX = 5;
    private const int PLATE_SHOW_MAX = 7;
    private const int BG_LIGHT = 10;
    private const int BG_BLUESTYLE_TOP_BOTTON_MASK = 15;
    private const int BG_PINKSTYLE_TOP_BOTTON_MASK = 16;
    private const int PARTICLE_LIGHTNING_BET_HIGH = 20;
    private const int FREESPIN_OPENDOOR = 20;
    private const int MOSTER_WILD_MIN = 20;
    private const int MOSTER_WILD_MAX = 22;
    private const int PARTICLE_LIGHTNING = 23;

    /// <summary>
    /// One ShakeTool per layer root, made in init. PlayShakeEffect restarts all three together.
    /// </summary>
    private ShakeTool[] _shakeTool = new ShakeTool[3];
    /// <summary>
    /// Index 0, 1 and 2 hold the 1x2, 1x3 and 1x4 wilds. The public methods pick an index from type
    /// 2, 3 or 4, so type minus 2 gives the index.
    /// </summary>
    private Animation[] _mosterAnim = new Animation[3];
    private GameObject[] _mosterParticleSpeedLine = new GameObject[3];
    private GameObject _blueStyle;
    private GameObject _pinkStyle;
    private GameObject _monsterChangeEffect;
    private GameObject _monster1x2;
    private GameObject _monster1x3;
    private GameObject _monster1x4;
    private GameObject _freespinOpenAnim;
    private GameObject _lightningPlate;
    private GameObject _uiPink;
    private UILabel _pinkBet;
    private UILabel _pinkLine;
    private UILabel _pinkTotal;
    private UILabel _pinkLabelWin;
    private cs_scroll_value _pinkWin;
    private GameObject _fxLiqued;
    private GameObject _fxLiquedPurple;
    private GameObject _prizeBig;
    private GameObject _squintLight;
    private GameObject _uiRoot;
    private GameObject _uiSideBar;
    private GameObject _uiNotice;
    private GameObject _uiSlotOther;
    private GameObject _spBgAll;
    private GameObject _spParticleLighting;
    private GameObject _uiTournament;
    private GameObject _openingShow;
    /// <summary>
    /// These two are set only in non-player mode. The pink clone starts hidden and the blue clone
    /// starts shown.
    /// </summary>
    private GameObject _otherBlueBg;//other專用背景
    private GameObject _otherPinkBg;//other專用背景

    /// <summary>
    /// GameObject.Find returns only active objects, so every path looked up here must exist and be
    /// active when init runs, or the field ends up null.
    /// </summary>
    public void init()
    {
        //初始化遊戲物件。

        if (_isPlayer)
        {
            //藍色景板。
            _blueStyle = GameObject.Find(SPRITE_BACKGROUND_LINK + "blueStyle");
            //粉色景板。
            _pinkStyle = GameObject.Find(SPRITE_BACKGROUND_LINK + "pinkStyle");
            //變身特效
            _monsterChangeEffect = GameObject.Find(SPRITE_BACKGROUND_LINK + "FX_lightning01");
            //閃電盤面。
            _lightningPlate = GameObject.Find(SPRITE_BACKGROUND_LINK + "FX_lightning03");
            //怪物1x2。
            _monster1x2 = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x2");
            //怪物1x3。
            _monster1x3 = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x3");
            //怪物1x4。
            _monster1x4 = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x4");
            //門打開後的動畫。
            _freespinOpenAnim = GameObject.Find(SPRITE_BACKGROUND_LINK + "FX_freespinOP");
            //初始化震動物件。
            _shakeTool[0] = FindGameObjectAndAddShakeTool("UILayer_Root/UILayer_Camera/UILayer_Anchor");
            // Each root gets a ShakeTool that starts disabled and stays still until
            // PlayShakeEffect calls Restart.
            _shakeTool[1] = FindGameObjectAndAddShakeTool("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game");
            _shakeTool[2] = FindGameObjectAndAddShakeTool("SpriteLayer_Root/SpriteLayer_Camera/slot_other_game");
            //初始化怪物動畫。
            _mosterAnim[0] = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x2/3Dmodel/s02_03").GetComponent<Animation>();
            _mosterAnim[1] = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x3/3Dmodel/s02_02").GetComponent<Animation>();
            _mosterAnim[2] = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x4/3Dmodel/s02_01").GetComponent<Animation>();
            //初始化Particle_speedline。
            _mosterParticleSpeedLine[0] = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x2/FX/Particle_speedline");
            _mosterParticleSpeedLine[1] = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x3/FX/Particle_speedline");
            _mosterParticleSpeedLine[2] = GameObject.Find(SPRITE_BACKGROUND_LINK + "symbol_wild1x4/FX/Particle_speedline");
            //粉色風格的UI。
            _uiPink = GameObject.Find(UIROOT_LINK + "pinkStyle");
            // The win label object carries both a UILabel and a cs_scroll_value. SetMenuInfo
            // drives the win text through the scroll component.
            _pinkBet = GameObject.Find(UIROOT_LINK + "pinkStyle/label_bet_num").GetComponent<UILabel>();
            _pinkLine = GameObject.Find(UIROOT_LINK + "pinkStyle/label_line_num").GetComponent<UILabel>();
            _pinkTotal = GameObject.Find(UIROOT_LINK + "pinkStyle/label_total_num").GetComponent<UILabel>();
            _pinkLabelWin = GameObject.Find(UIROOT_LINK + "pinkStyle/label_win_num").GetComponent<UILabel>();
            _pinkWin = GameObject.Find(UIROOT_LINK + "pinkStyle/label_win_num").GetComponent<cs_scroll_value>();
            //藍色的油彩。
            _fxLiqued = GameObject.Find(SPRITE_BACKGROUND_LINK + "fx_liqued");
            //紫色的油彩。
            _fxLiquedPurple = GameObject.Find(SPRITE_BACKGROUND_LINK + "fx_liqued_purple");
            //大獎提示。
            _prizeBig = GameObject.Find(SPRITE_BACKGROUND_LINK + "prize15_big");
            //光束。
            _squintLight = GameObject.Find(SPRITE_BACKGROUND_LINK + "lighting_01");
            //UI_root - For Opening Hide.
            _uiRoot = GameObject.Find(UIROOT_LINK);
            // The side bar is used in OpeningUIHide without a null check, so it must be present.
            // The slot_other and tournament panels may be missing and are checked for null there.
            _uiSideBar = GameObject.Find(UIANCHER_LINK + "PanelSideBar(Clone)");
            _uiSlotOther = GameObject.Find(UIANCHER_LINK + "panel_slot_other_menu(Clone)");
            _openingShow = GameObject.Find(SPRITE_BACKGROUND_LINK + "opening");
            _spBgAll = GameObject.Find(SPRITE_BACKGROUND_LINK + "bg_all");
            _spParticleLighting = GameObject.Find(SPRITE_BACKGROUND_LINK + "Particle_lighting");
            _uiTournament = GameObject.Find(UIANCHER_LINK + "panel_tournament_inGame(Clone)");

        }
        else
        {
            // Clones the player's plate sprites under _gameObject at its origin, scaled 1.2 on x
            // and y and 0 on z.
            _otherBlueBg = instantiateGameObjToScene(SPRITE_BACKGROUND_LINK + "blueStyle/bg_plate_blue", Vector3.zero, new Vector3(1.2f, 1.2f, 0), true);
            _otherPinkBg = instantiateGameObjToScene(SPRITE_BACKGROUND_LINK + "pinkStyle/bg_plate_pink", Vector3.zero, new Vector3(1.2f, 1.2f, 0), false);
        }
    }

    public void OpenAllPlate()
    {
        // Despite its name, this only shows the big-prize object. CloseAllPlate hides the same
        // single object.
        _prizeBig.SetActive(true);
    }

    public void CloseAllPlate()
    {
        _prizeBig.SetActive(false);
    }

    /// <summary>
    /// Hides the UI and the background layers, then shows the opening object. OpeningEndUIShow
    /// restores the same set but leaves the opening object active until DestoryOpeningShow removes
    /// it.
    /// </summary>
    public void OpeningUIHide()
    {
        // UI隱藏。
        _uiRoot.SetActive(false);
        // 隱藏直向(側邊)UI。
        _uiSideBar.SetActive(false);
        //slot_other角色UI
        if (_uiSlotOther != null) {
            _uiSlotOther.SetActive(false);
        }

        if (_uiTournament != null) {
            _uiTournament.SetActive(false);
        }

        // The boss-fight panel comes from the cs_slot_main singleton and can be null, so its
        // visibility is changed only when it exists.
        if (cs_slot_main.getInstance.getNguiBossFightInGame != null) {
            cs_slot_main.getInstance.getNguiBossFightInGame.visible = false;
        }

        _fxLiqued.SetActive(false);
        _spBgAll.SetActive(false);
        _spParticleLighting.SetActive(false);
        _openingShow.SetActive(true);
    }

    public void OpeningEndUIShow()
    {
        // UI顯示。
        _uiRoot.SetActive(true);
        // 現實直向(側邊)UI。
        _uiSideBar.SetActive(true);
        //slot_other角色UI
        if (_uiSlotOther != null)
        {
            _uiSlotOther.SetActive(true);
        }

        if (_uiTournament != null)
        {
            _uiTournament.SetActive(true);
        }

        if (cs_slot_main.getInstance.getNguiBossFightInGame != null) {
            cs_slot_main.getInstance.getNguiBossFightInGame.visible = true;
        }

        // The blue liquid effect comes back on whatever style was active before the opening.
        _fxLiqued.SetActive(true);
        _spBgAll.SetActive(true);
        _spParticleLighting.SetActive(true);
    }

    public void DestoryOpeningShow()
    {
        // Object.Destroy takes effect at the end of the frame. After that the field still refers
        // to a destroyed object.
        Object.Destroy(_openingShow);
    }

    public void SetMenuInfo(double win, int total, int line, uint bet)
    {
        // Bet, line and total are each formatted by GMethod.conversionCashPoint with the same
        // arguments, 3 and ",".
        _pinkBet.text = GMethod.conversionCashPoint(bet, 3, ",");
        _pinkLine.text = GMethod.conversionCashPoint(line, 3, ",");
        _pinkTotal.text = GMethod.conversionCashPoint(total, 3, ",");
        // The win display is reset to 0 before PlayScrollValue, so every call starts from zero and
        // does not continue from the last win.
        _pinkWin.InitDisplayValue(0);
        _pinkWin.PlayScrollValue(win, 0.5);
    }

    public void ShowSquintLight()
    {
        // _squintLight is only found in player mode. This guard keeps the non-player view from
        // touching a null field.
        if (_isPlayer)
        {
            _squintLight.SetActive(true);
        }
    }

    public void HideSquintLight()
    {
        if (_isPlayer)
        {
            _squintLight.SetActive(false);
        }
    }

    /// <summary>
    /// ShowBlueStyle and ShowPinkStyle are mirror images. Each switches the background, the pink UI
    /// and the two liquid effects, so exactly one style's set stays active. Both need player mode.
    /// </summary>
    public void ShowBlueStyle()
    {
        _blueStyle.SetActive(true);
        _pinkStyle.SetActive(false);
        _uiPink.SetActive(false);
        _fxLiqued.SetActive(true);
        _fxLiquedPurple.SetActive(false);
    }

    public void ShowPinkStyle()
    {
        _blueStyle.SetActive(false);
        _pinkStyle.SetActive(true);
        _uiPink.SetActive(true);
        _fxLiqued.SetActive(false);
        _fxLiquedPurple.SetActive(true);
    }

    /// <summary>
    /// These two work on the clones made in non-player mode.
    /// </summary>
    public void ShowOtherBlueStyle()
    {
        _otherBlueBg.SetActive(true);
        _otherPinkBg.SetActive(false);
    }

    public void ShowOtherPinkStyle()
    {
        _otherBlueBg.SetActive(false);
        _otherPinkBg.SetActive(true);
    }

    /// <summary>
    /// Types other than 2, 3 and 4 leave anim null, and nothing plays. PlayQueued waits for any
    /// running clip to finish, then plays change, then open_idle.
    /// </summary>
    public void PlayIdleAction(int type)
    {
        Animation anim = null;
        switch (type)
        {
            case 2:
                anim = _mosterAnim[0];
                break;
            case 3:
                anim = _mosterAnim[1];
                break;
            case 4:
                anim = _mosterAnim[2];
                break;
        }
        if (anim != null)
        {
            anim.PlayQueued("change");
            anim.PlayQueued("open_idle");
        }
    }

    /// <summary>
    /// Unlike PlayIdleAction, this cuts in at once. The speed-line particles restart with no delay,
    /// and Play starts change right away before open_idle is queued.
    /// </summary>
    public void PlayHowlAndIdleAction(int type)
    {
        Animation animation = null;
        GameObject particleObj = null;
        switch (type)
        {
            case 2:
                animation = _mosterAnim[0];
                particleObj = _mosterParticleSpeedLine[0];
                break;
            case 3:
                animation = _mosterAnim[1];
                particleObj = _mosterParticleSpeedLine[1];
                break;
            case 4:
                animation = _mosterAnim[2];
                particleObj = _mosterParticleSpeedLine[2];
                break;
        }
        //怪改變的時候重置粒子。

        ParticleSystem particleSystem = particleObj.GetComponent<ParticleSystem>();
        // Stop followed by Clear removes particles left over from an earlier run. Setting
        // startDelay to 0 makes the new burst start as soon as Play is called.
        particleSystem.Stop();
        particleSystem.Clear();
        // MainModule is a struct, but writing to it changes the particle system itself, so no
        // reassignment is needed.
        ParticleSystem.MainModule mod = particleSystem.main;
        mod.startDelay = 0;
        particleSystem.Play();

        animation.Play("change");
        animation.PlayQueued("open_idle");
    }

    /// <summary>
    /// Sets the start delay of all three speed lines back to 1.65, undoing the 0 that
    /// PlayHowlAndIdleAction writes.
    /// </summary>
    public void ResetMosterSpeedLineStartDelay()
    {
        for (int i = 0; i < _mosterParticleSpeedLine.Length; i++)
        {
            ParticleSystem.MainModule mod = _mosterParticleSpeedLine[i].GetComponent<ParticleSystem>().main;
            mod.startDelay = 1.65f;
        }
    }

    /// <summary>
    /// Only shows the wild for type 2, 3 or 4 and hides nothing. Call CloseAllMonster first if just
    /// one wild should be visible.
    /// </summary>
    public void ShowMosterByType(int type)
    {
        switch (type)
        {
            case 2:
                _monster1x2.SetActive(true);
                break;
            case 3:
                _monster1x3.SetActive(true);
                break;
            case 4:
                _monster1x4.SetActive(true);
                break;
        }
    }

    public void CloseAllMonster()
    {
        _monster1x2.SetActive(false);
        _monster1x3.SetActive(false);
        _monster1x4.SetActive(false);
    }

    public void ShowFreeSpinOpenAnim()
    {
        _freespinOpenAnim.SetActive(true);
    }

    public void HideFreeSpinOpenAnim()
    {
        _freespinOpenAnim.SetActive(false);
    }

    public void ShowLightningPlate()
    {
        _lightningPlate.SetActive(true);
    }

    public void HideLightningPlate()
    {
        _lightningPlate.SetActive(false);
    }

    public void ShowMosterChangeEffect()
    {
        _monsterChangeEffect.SetActive(true);
    }

    public void HideMosterChangeEffect()
    {
        _monsterChangeEffect.SetActive(false);
    }

    //震動
    public void PlayShakeEffect()
    {
        // Restarts the three tools one after another in the same frame, so the UI and both sprite
        // roots shake together.
        for (int i = 0; i < _shakeTool.Length; i++)
        {
            _shakeTool[i].Restart();
        }
    }

    /// <summary>
    /// AddComponent is followed by GetComponent on the same object. The tool gets fixed shake data,
    /// (10,0,0), zero, 0.1 and 6, and is disabled until Restart.
    /// </summary>
    private ShakeTool FindGameObjectAndAddShakeTool(string path)
    {
        GameObject go = GameObject.Find(path);
        go.AddComponent<ShakeTool>();
        ShakeTool shakeTool = go.GetComponent<ShakeTool>();
        shakeTool.enabled = false;
        shakeTool.SetShakeData(new Vector3(10f, 0f, 0f), Vector3.zero, 0.1f, 6);
        return shakeTool;
    }

    private GameObject instantiateGameObjToScene(string originalPath, Vector3 position, Vector3 scale, bool active)
    {
        GameObject go = GameObject.Find(originalPath);
        GameObject resultGO = Object.Instantiate(go);
        // Setting transform.parent keeps the world position. localPosition and localScale are set
        // afterwards so the clone sits relative to _gameObject.
        resultGO.transform.parent = _gameObject.transform;
        resultGO.transform.localPosition = position;
        resultGO.transform.localScale = scale;
        resultGO.SetActive(active);
        return resultGO;
    }

}
