/*
 * Runs the in-game horse racing scene as a process object. Awake pulls the horse anchor, race
 * course and music patch prefabs from the game asset bundle and applies the course's fog and
 * lightmaps. It then builds the racing, settle and news panels and publishes itself as the static
 * instance. Most public methods forward to the racing panel, and the timed ones run as coroutines
 * on this behaviour. V_Destroy reverses Awake: it restores time scale, destroys panels and spawned
 * objects, unloads sounds, clears the instance and stops all tweens. FixedUpdate drives the settle
 * panel only while it is visible.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Game.Core.Data;
using Game.Racing;
using Game.Core.Scene;

/// <summary>
/// 賽馬
/// </summary>
public class cs_horseracing_main : cs_proc_base
{
    //面板
    private cs_ngui_horseracing_racing _Panelracing;
    private cs_ngui_horseracing_settle _Panelsettle;
    private PanelNewsControl _cs_ngui_news;

    private GameObject _raceCourseObj;
    private GameObject _horseracingMod;

    /// <summary>
    /// 設定
    /// </summary>
    private SceneRenderSettingConfig _sceneRenderSettingConfig;

    public cs_ngui_horseracing_racing getPanelracing
    {
        get { return _Panelracing; }
    }
    public cs_ngui_horseracing_settle getPanelsettle
    {
        get { return _Panelsettle; }
    }
    public PanelNewsControl getNguiNews
    {
        get { return _cs_ngui_news; }
    }

    /// <summary>
    /// Set in Awake and cleared in V_Destroy, so it is null outside the scene's lifetime.
    /// </summary>
    private static cs_horseracing_main _instance = null;

    /// <summary>
    /// 屬性
    /// </summary>
    public static cs_horseracing_main getInstance
    {
        get
        {
            // Only logs, in debug builds, when the instance is missing while the horse racing
            // scene is active. It returns null either way.
            if (_instance == null && cs_main.getInstance.getPM.scene_name == "_InGameHorseRacing")
                if (GameConfig.DEBUG)
                {
                    Debug.LogError("instance == null");
                }
            return _instance;
        }
    }

    void Awake()
    {
        // Loads the prefabs before the panels are built, and applies the course's render settings
        // at the same time.
        LoadPatchData();

        //init race UI
        _Panelracing = new cs_ngui_horseracing_racing();
        _Panelracing.create(DefNguiNameID.HORSERACING_RACING, true);

        //init settle UI
        _Panelsettle = new cs_ngui_horseracing_settle();
        _Panelsettle.create(DefNguiNameID.HORSERACING_SETTLE, true);
        // The settle panel starts hidden. FixedUpdate skips it until it is made visible.
        _Panelsettle.visible = false;

        _cs_ngui_news = new PanelNewsControl(new Vector3(-184f, 190f, 0f), Vector3.one);
        _cs_ngui_news.Create();

        // GetComponent on the object's own GameObject finds this component type, so other classes
        // reach the scene through getInstance.
        _instance = gameObject.GetComponent<cs_horseracing_main>();

        // Marks the shared horse racing control as not coming from the lobby. That control's
        // Initialize sets the flag back to true.
        cs_main.getInstance.getCsHorseRacing.IsFromLobby = false;
    }

    //這邊讀取patch一起處理
    private void LoadPatchData()
    {
        cs_g_assetbundle_manager game_assetbundle_manager = cs_main.getInstance.getCsAM;

        // With no asset manager, no prefab is loaded, no error is logged, and the existing render
        // settings stay in place.
        if (game_assetbundle_manager != null)
        {
            GameObject bundleObj = game_assetbundle_manager.GameBundle.GetGameObject(RealHorseRacingRequest.Key.horse_racing_anchor.ToString());
            if (bundleObj != null)
            {
                _horseracingMod = GameObject.Instantiate(bundleObj);
            }
            else
            {
                Debug.LogError("missing prefab: " + "HorseRacingMod");
            }

            GameObject bundleStyle = game_assetbundle_manager.GameBundle.GetGameObject(RealHorseRacingRequest.Key.scene_c01.ToString());
            if (bundleStyle != null)
            {
                _raceCourseObj = GameObject.Instantiate(bundleStyle);
                _sceneRenderSettingConfig = _raceCourseObj.GetComponent<SceneRenderSettingConfig>();
                // The render settings come from the freshly spawned course instance, not from the
                // bundle asset.
                SetRenderSettingAndLightMap(_sceneRenderSettingConfig);
            }
            else
            {
                Debug.LogError("missing prefab: " + "HorseRacingStyle");
            }

            GameObject bundleMusicObj = game_assetbundle_manager.GameBundle.GetGameObject(RealHorseRacingRequest.Key.patch_music.ToString());
            if (bundleMusicObj != null)
            {
                cs_main.getInstance.getCsAudioM.loadPatchDataHorseracing(bundleMusicObj);
            }
            else
            {
                Debug.LogError("missing prefab: " + "HorseRacingMusicPatch");
            }

            // The bundle buffer is cleared only after all three lookups have run.
            game_assetbundle_manager.clearBuffer();
        }
    }

    protected override void V_Destroy()
    {
        // Time scale is reset only when it lies outside 1.0 to 1.1. Example: 0.5 or 2 become 1,
        // while 1.05 is left alone.
        if (Time.timeScale < 1.0f || Time.timeScale > 1.1f)
        {
            Time.timeScale = 1f;
        }
        cs_player_self_data.getInstance.playerState = 0;
        _Panelracing.destroy();
        _Panelsettle.destroy();
        _cs_ngui_news.Destroy();

        DataContainerManager.Instance.GetRacingSound().UnLoad();

        cs_main.getInstance.getCsAudioM.unloadPatchDataImmediate();
        cs_main.getInstance.getCsMM.checkClearMessage();

        if (_raceCourseObj != null)
        {
            Destroy(_raceCourseObj);
            _raceCourseObj = null;
        }
        if (_horseracingMod != null)
        {
            Destroy(_horseracingMod);
            _horseracingMod = null;
        }

        // Cleared before the tween shutdown so getInstance returns null from here on.
        _instance = null;

        // Pause then Kill act on every HOTween tween, not just ones this scene started.
        HOTween.Pause();
        HOTween.Kill();

        if (GameConfig.DEBUG)
        {
            Debug.Log("horseracing in game was destroyed");
        }
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        if (_Panelsettle.visible)
        {
            _Panelsettle.fixedUpdate();
        }
    }

    public void SetRenderSettingAndLightMap(SceneRenderSettingConfig config)
    {
        RenderSettings.fog = config.Fog;
        RenderSettings.fogColor = config.FogColor;
        RenderSettings.fogMode = config.FogMode;
        RenderSettings.fogDensity = config.FogDensity;
        RenderSettings.fogStartDistance = config.FogStartDistance;
        RenderSettings.fogEndDistance = config.FogEndDistance;

        // Fog is always overwritten. Lightmaps and their mode change only when the config has
        // textures; otherwise the previous lightmaps stay.
        if (config.Textures.Length > 0)
        {
            LightmapSettings.lightmapsMode = config.Mode;
            var lightmapData = new LightmapData[config.Textures.Length];
            for (var i = 0; i < config.Textures.Length; i++)
            {
                var data = config.Textures[i];
                // Each config entry's Far texture becomes the color lightmap and its Near texture
                // becomes the directional lightmap.
                var item = new LightmapData { lightmapColor = data.Far, lightmapDir = data.Near };
                lightmapData[i] = item;
            }
            LightmapSettings.lightmaps = lightmapData;
        }
    }

    /// <summary>
    /// 開始印排名
    /// </summary>
    public void RankingPrint()
    {
        _Panelracing.RankingPrint();
    }
    /// <summary>
    /// 倒數後開始
    /// </summary>
    public void CountDownOnStartCtrl()
    {
        // The coroutine runs on this MonoBehaviour, so it stops when this object is destroyed.
        StartCoroutine(_Panelracing.CountDownOnStartCtrl());
    }
    /// <summary>
    /// 像GG一樣跑馬燈
    /// </summary>
    public void BoxOfBottomBetsCtrlForDoubleLine()
    {
    }
    /// <summary>
    /// 等待後重播
    /// </summary>
    /// <param name="_time"></param>
    public void WaitReplay(int _time, RacingMgr.ReplayReady cb_ready)
    {
        // cb_ready is handed to the panel's ReplayText coroutine, which runs on this behaviour.
        StartCoroutine(_Panelracing.ReplayText(_time, cb_ready));
    }

    /// <summary>
    /// 印最終排名
    /// </summary>
    /// <param name="_horseID"></param>
    public void FinalRankPrint(int _horseID)
    {
        _Panelracing.FinalRankPrint(_horseID);
    }

    /// <summary>
    /// 設定彩金資料，第0格為類型，第1格為開獎紀錄
    /// </summary>
    /// <param name="_data"></param>
    public void saveJPSerialno(List<int> _data)
    {
        // Jackpot data is dropped while the settle panel is showing.
        if (!getInstance.getPanelsettle.visible)
        {
            _Panelracing.saveJPSerialno(_data);
        }
    }
    /// <summary>
    /// 顯示雙倍賠率的橫幅
    /// </summary>
    public void showDoubleOddsBanner()
    {
        _Panelracing.showDoubleOddsBanner();
    }
    /// <summary>
    /// 開始賽馬的時候
    /// </summary>
    public void StartRacing()
    {
        _Panelracing.InitPanel();
        _Panelracing.visible = true;
    }
    /// <summary>
    /// 重置彩金旋轉的角度
    /// </summary>
    /// <param name="_target"></param>
    /// <param name="_tween_target"></param>
    public void checkTicketJPAni(UISprite _target,UITweener _tween_target)
    {
        // Rotation is zeroed and the tween rewound, then disabled so it stays still until
        // something enables it again.
        _target.transform.localRotation = Quaternion.identity;
        _tween_target.ResetToBeginning();
       
        _tween_target.enabled = false;
    }
}
