/*
 * Keeps the game's numbered background scenes, shows the starting one, and switches between them
 * with a black-cover transition. The constructor maps each scene ID to a background found under
 * the cloned background root. initBG must run after it to show the scene from FH2Data.initSceneID.
 * After a switch, two delayed actions on the main canvas run: at 1.5 seconds every non-current
 * background is hidden, and at 2.5 seconds the scene's music starts. Both read _sceneID, the
 * shared current scene, at the moment they run.
 */
using Holoville.HOTween;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FH2BackgroundManager
{
    private GameObject _oriBG;

    private FH2PlayBlackCover _blackCover;

    private int _sceneID;

    private Dictionary<int, FH2BackgroundBase> _bgList = new Dictionary<int, FH2BackgroundBase>();

    //背景初始化
    public FH2BackgroundManager(GameObject oriBG)
    {
        _oriBG = oriBG;

        // The background's shake tool is published through FH2Tool and left disabled with its
        // shake data preset, so other code only has to enable it.
        FH2Tool.shakeToolInBg = _oriBG.GetComponent<ShakeTool>();
        FH2Tool.shakeToolInBg.enabled = false;
        FH2Tool.shakeToolInBg.SetShakeData(new Vector3(10, 10, 0), Vector3.zero, 0.1f, 8);

        _blackCover = GameObject.Find("MainGame/background(Clone)/mask").GetComponent<FH2PlayBlackCover>();

        // Scene IDs 1 to 7 and 97 to 99 are the only keys; the first ChangeScene overload rejects
        // any other ID.
        _bgList.Add(1, new FH2BGNormal("MainGame/background(Clone)/scene01"));
        _bgList.Add(2, new FH2BGNormal("MainGame/background(Clone)/scene02"));
        _bgList.Add(3, new FH2BGShipwreck("MainGame/background(Clone)/scene03"));
        _bgList.Add(4, new FH2BGSubseaSection("MainGame/background(Clone)/scene04"));
        _bgList.Add(5, new FH2BGDragonPalace("MainGame/background(Clone)/scene05"));
        _bgList.Add(6, new FH2BGTrench("MainGame/background(Clone)/scene06"));
        _bgList.Add(7, new FH2BGShipwreckDiscolor("MainGame/background(Clone)/scene07"));

        _bgList.Add(97, new FH2BGNormal("MainGame/background(Clone)/scene97"));
        _bgList.Add(98, new FH2BGNormal("MainGame/background(Clone)/scene98"));
        _bgList.Add(99, new FH2BGNormal("MainGame/background(Clone)/scene99"));
    }

    public void initBG()
    {
        _sceneID = FH2Data.initSceneID;

        if (false == _bgList.ContainsKey(_sceneID))
        {
            Debug.LogError("[FH2BackgroundManager] _bgList 沒有這個資料, Key : " + _sceneID);
        }

        _bgList[_sceneID].OnShow();

        PlayBGMsuic();
    }

    //切換場景前用
    public void ChangeScene(int nextSceneID, int status)
    {
        if (false == _bgList.ContainsKey(nextSceneID))
        {
            Debug.LogError("沒有此場景ID, ID : " + nextSceneID);
            return;
        }

        // Only a real change of scene runs the cover transition and the delayed music and hiding.
        // The level update below runs even when the scene stays the same.
        if (nextSceneID != _sceneID)
        {
            GameObject currentBg = _bgList[_sceneID].GetMain();
            GameObject nextBg    = _bgList[nextSceneID].GetMain();
            _blackCover.ChangeScene(currentBg, nextBg);
            _sceneID = nextSceneID;
            _bgList[nextSceneID].ReState();
            CoroutineV2.Action(PlayBGMsuic, 2.5f).Start(FH2Data.mainCanvas);
            CoroutineV2.Action(FixPassBg, 1.5f).Start(FH2Data.mainCanvas);            
        }

        if (_bgList[nextSceneID].GetMainLevel() != status)
        {
            _bgList[nextSceneID].SetMainLevel(status);
        }
    }

    public void ChangeScene(int nextSceneID, long createTime)
    {
        // This overload acts only when moving into scene 6 from another scene. It passes
        // createTime to the trench background before calling that background's own ChangeScene.
        if (nextSceneID == 6 && nextSceneID != _sceneID)
        {
            FH2BGTrench bg = (FH2BGTrench)_bgList[nextSceneID];
            GameObject currentBg = _bgList[_sceneID].GetMain();
            GameObject nextBg = _bgList[nextSceneID].GetMain();
            _blackCover.ChangeScene(currentBg, nextBg);
            _sceneID = nextSceneID;            
            bg.ReState();
            bg.SetRunTime(createTime);
            bg.ChangeScene();

            CoroutineV2.Action(PlayBGMsuic, 2.5f).Start(FH2Data.mainCanvas);            
            CoroutineV2.Action(FixPassBg,  1.5f).Start(FH2Data.mainCanvas);
        }
    }

    private void ADDTweenItem(GameObject item, float sec, Vector3 newVector3)
    {
        TweenParms tween = new TweenParms();
        tween.Prop("localPosition", newVector3);
        HOTween.To(item.transform, sec, tween);
    }

    public FH2BGTrench GetBGTrench()
    {
        return (FH2BGTrench)_bgList[6];
    }

    public void OnDestory()
    {
    }

    private void PlayBGMsuic()
    {
        // The music index is derived from the scene ID: 97, 98 and 99 give 26, 27 and 28. An ID up
        // to 10, e.g. 3, gives 15 + 3 = 18, and anything above 10 uses 18 + ID.
        if (_sceneID == 97 ||
            _sceneID == 98 ||
            _sceneID == 99)
        {
            cs_main.getInstance.getCsAudioM.playBGMusic(_sceneID - 71);
        }
        else if (_sceneID <= 10)
        {
            cs_main.getInstance.getCsAudioM.playBGMusic(15 + _sceneID);
        }
        else
        {
            cs_main.getInstance.getCsAudioM.playBGMusic(18 + _sceneID);
        }
    }

    private void FixPassBg()
    {
        // The current scene is read when this runs, so if another switch happened during the
        // 1.5-second delay, the newer scene is the one kept visible.
        foreach (var item in _bgList)
        {
            if (item.Key == _sceneID)
            {
                continue; //現在
            }
            item.Value.OnHide();
        }
    }

}
