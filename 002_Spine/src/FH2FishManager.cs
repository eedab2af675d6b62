/*
 * Tracks the fish currently in the scene by server token, spawning them from per-type pools of
 * cloned prefabs and recycling or destroying them when they leave. Kill and throw requests for
 * tokens not yet present are put on FH2Data.rcFishQue, and Update retries them every 2 seconds.
 * Update also times the per-seat combo windows: a size-3 kill opens a 5-second combo for that
 * seat, during which kill money is summed and shown, and a master-prize event is dispatched when
 * it ends. The manager also holds one locked target fish and answers queries such as the
 * highest-bet fish or the fish hit by a weapon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FH2FishManager
{
    private GameObject _oriFishGameObj;

    private GameObject _fishLayer;

    private GameObject _oriFishIceEffect;

    private List<Queue<GameObject>> _fishTypePool;

    private List<GameObject> _allFishGameObj;

    /// <summary>
    /// Maps each token to the behaviour of a fish that was spawned and not yet recycled. FishBorn
    /// and FishBornOctopusFeet ignore a token that is already present.
    /// </summary>
    private Dictionary<long, FH2FishBehavior> _fishInScene; //目前場景初無

    private FH2FishBehavior _lockFish;

    float _rcTimer = 0;

    private const float _rcTime = 2f;

    private const float COMBO_TIME = 5f;

    /// <summary>
    /// The three combo arrays hold one slot per seat, indexed by the seat ID from kill data.
    /// </summary>
    private float[] _comboTimer =  new float[4];

    private bool[] _comboMode  = new bool[4];

    private long[] _comboMoney = new long[4];

    /// <summary>
    /// Rolling sort values for the three depth layers; GetFishLayerIndex advances each by 5 within
    /// its own range.
    /// </summary>
    private int _upLayerIndex   = 1000;

    private int _midLayerIndex  = 1400;

    private int _downLayerIndex = 1800;

    public FH2FishManager(GameObject oriFishGameObj)
    {
        _oriFishGameObj  = oriFishGameObj;

        _fishLayer = GameObject.Find("MainGame/Fish");

        _allFishGameObj = new List<GameObject>();

        for (int i = 0; i < _oriFishGameObj.transform.childCount; i++)
        {
            // Children of the original object act as prefabs in fish-type order: type n is cloned
            // from child n-1.
            _allFishGameObj.Add(_oriFishGameObj.transform.GetChild(i).gameObject);
        }

        _fishInScene    = new Dictionary<long, FH2FishBehavior>();

        _fishTypePool   = new List<Queue<GameObject>>();

        int fishTypeCount = cs_xml_data.getInstance.GetFH2FishNumber();

        // Queues are made for 0 through the type count inclusive, so a fish type from 1 up to the
        // count indexes its own queue directly.
        for (int i = 0; i <= fishTypeCount; i++)
        {
            _fishTypePool.Add(new Queue<GameObject>());
        }        
    }

    public bool GetLockFishState()
    {
        if (_lockFish == null)
        {
            return false;
        }
        else
        {
            return _lockFish.GetLockState();
        }
    }

    public FH2FishBehavior GetLockFish()
    {
        return _lockFish;
    }

    public void Update()
    {
        _rcTimer += Time.deltaTime;

        if (_rcTimer >= _rcTime)
        {
            _rcTimer = 0;

            // Only tokens present when the retry starts are processed, and each is dequeued once.
            // A token whose fish still does not exist is dropped rather than queued again.
            if (FH2Data.rcFishQue.Count != 0)
            {
                int queueCount = FH2Data.rcFishQue.Count;

                for (int i = 0; i < queueCount; i++)
                {
                    Int64 frToken = FH2Data.rcFishQue.Dequeue();

                    if (_fishInScene.ContainsKey(frToken))
                    {
                        _fishInScene[frToken].ThrowThis();
                    }
                }
            }
        }

        for (int i = 0; i < _comboTimer.Length; i++)
        {
            if (_comboMode[i])
            {
                _comboTimer[i] += Time.deltaTime;

                // The timer starts with the first size-3 kill and later kills do not reset it, so
                // the window closes 5 seconds after it opened. The prize event then goes out and
                // the seat's total returns to 0.
                if (_comboTimer[i] >= COMBO_TIME)
                {
                    FH2Event.DispatchEvent(FH2ProtocolEnum.KillShowMasterPrize, FH2Tool.CreatFishMasterData(i));
                    _comboMode[i] = false;
                    _comboTimer[i] = 0;
                    _comboMoney[i] = 0;
                }
            }
        }
    }


    public void SetIceEffect(GameObject oriFishIceEffect)
    {
        _oriFishIceEffect = oriFishIceEffect;
    }

    public void FishBorn(FH2EventStruct.MapDataStruct mapData)
    {
        if (_fishInScene.ContainsKey(mapData.GetToken()))
        {
            return;
        }

        FH2XmlDataFish fishData = cs_xml_data.getInstance.GetFH2FishData(mapData.GetID());

        // A non-zero preview ID announces the boss marquee before the fish spawns.
        CheckToPlayBossPreview(fishData.GetPreviewBoss());

        // Sizes 7 and 9 bypass the pool and always get a fresh clone. This matches RecycleFish,
        // which destroys them instead of pooling them.
        GameObject fishGameObj = TakeFishFromPool(mapData.GetFishType(), IsNotRecycleFormFishSize(fishData.GetFishSize()));

        FH2FishBehavior fish = fishGameObj.GetComponent<FH2FishBehavior>();
        _fishInScene.Add(mapData.GetToken(), fish);

        int layer = GetFishLayerIndex(mapData.GetLayer());
        fish.gameObject.SetActive(true);
        fish.FishInit(mapData, layer, _oriFishIceEffect);
    }

    public void FishBornOctopusFeet(FH2EventStruct.MapDataStruct mapData, FH2BGTrench trench)
    {
        if (_fishInScene.ContainsKey(mapData.GetToken()))
        {
            return;
        }

        // Octopus feet always get a fresh clone and are set up through OctopusFeetInit with the
        // trench background.
        GameObject fishGameObj = TakeFishFromPool(mapData.GetFishType(), true);

        var octopusFeet = fishGameObj.GetComponent<FH2OctopusFeetBehavior>();
        _fishInScene.Add(mapData.GetToken(), octopusFeet);

        octopusFeet.OctopusFeetInit(mapData, trench, _oriFishIceEffect);
    }

    public FH2FishBehavior GetFishInScene(long fishToken)
    {
        if (_fishInScene.ContainsKey(fishToken))
        {
            return _fishInScene[fishToken];
        }

        return null;
    }

    public FH2FishBehavior GetHighBetFish()
    {
        int maxBet = 0;
        FH2FishBehavior maxBetFish = null;

        foreach (var item in _fishInScene)
        {
            FH2XmlDataFish fishData = cs_xml_data.getInstance.GetFH2FishData(item.Value.GetFishID());
            
            // The strict comparison keeps the first fish found on ties. Only fish on stage and not
            // dead count, and null is returned if none has a max bet above 0.
            if (maxBet < fishData.GetMaxBet() && item.Value.CheckFishInStage() && !item.Value.GetDeadState())
            {
                maxBet = fishData.GetMaxBet();
                maxBetFish = item.Value;
            }
        }

        return maxBetFish;
    }

    public void SetLockFsh(FH2FishBehavior fishBehavior)
    {
        _lockFish = fishBehavior;
        fishBehavior.OnLockTarget();
    }

    public void UnLockFish()
    {
        // _lockFish stays assigned after this, so GetLockFishState then reports whatever the
        // fish's own lock state has become.
        if (_lockFish != null)
        {
            _lockFish.OnLockEnd();
        }
    }

    public List<Int64> GetHitCannonFishsByWeaponID(int weaponID)
    {
        List<Int64> fishs = new List<Int64>();

        foreach (var item in _fishInScene)
        {
            if (item.Value.GetHitWeapon() == weaponID)
            {
                fishs.Add(item.Key);
            }
        }

        return fishs;
    }

    public void RecycleFish(FH2FishBehavior fishBehavior)
    {
        bool bNotRecycleType = IsNotRecycleFormFishSize(fishBehavior.GetFishXmlData().GetFishSize());

        if (bNotRecycleType)
        {
            if (_fishInScene.ContainsKey(fishBehavior.GetToken()))
            {
                _fishInScene.Remove(fishBehavior.GetToken());

                GameObject.Destroy(fishBehavior.gameObject);//章魚腳不回收
            }

            return;
        }

        int fishType = fishBehavior.GetFishType();

        // Only a fish still registered is pooled, so recycling the same fish twice enqueues it
        // once.
        if (_fishInScene.ContainsKey(fishBehavior.GetToken()))
        {
            _fishTypePool[fishType].Enqueue(fishBehavior.gameObject);
            _fishInScene.Remove(fishBehavior.GetToken());
            fishBehavior.gameObject.SetActive(false);
        }
    }

    public int GetFishIDByToken(long token)
    {
        if (_fishInScene.ContainsKey(token))
        {
            return _fishInScene[token].GetFishID();
        }

        return 0;
    }

    public Vector3 FishDead(FH2EventStruct.KillFishData data)
    {
        long token = data.GetToken();
        Vector3 killFishResult = Vector3.zero;

        // For a known token, a size-3 kill turns on the seat's combo, the money is added while the
        // combo is on, and the fish's world position is returned. For an unknown token, a random
        // point within ±800 by ±400 is returned and the token waits for a retry.
        if (_fishInScene.ContainsKey(token))
        {
            if (_fishInScene[token].GetFishSize() == 3)
            {
                _comboMode[data.GetSeatID()] = true;
            }

            if (_comboMode[data.GetSeatID()])
            {
                _comboMoney[data.GetSeatID()] += data.GetMoney();
                FH2Event.DispatchEvent(FH2ProtocolEnum.ShowKillFishMoney, new FH2EventStruct.KeepKillFishData(data.GetSeatID(), _comboMoney[data.GetSeatID()]));
            }

            killFishResult = _fishInScene[token].transform.position;
            _fishInScene[token].Leave(true, data.GetSeatID());
        }
        else
        {
            killFishResult = new Vector3(UnityEngine.Random.Range(-800, 800), UnityEngine.Random.Range(-400, 400), 0);
            FH2Data.rcFishQue.Enqueue(token);
            // Resetting the timer makes the retry happen a full 2 seconds after the latest
            // unmatched token.
            _rcTimer = 0;
        }

        return killFishResult;
    }

    public void ThrowFish(long[] tokens)
    {
        for (int i = 0; i < tokens.Length; i++)
        {
            if (_fishInScene.ContainsKey(tokens[i]))
            {
                _fishInScene[tokens[i]].ThrowThis();
            }
            else
            {
                FH2Data.rcFishQue.Enqueue(tokens[i]);
                _rcTimer = 0;
            }
        }
    }

    public void ThrowAllFish()
    {
        List<Int64> tokens = new List<Int64>();

        foreach (var item in _fishInScene)
        {
            tokens.Add(item.Key);
        }

        // The tokens are copied first, so ThrowFish works on a snapshot taken at call time rather
        // than on the live dictionary.
        ThrowFish(tokens.ToArray());
    }

    private GameObject TakeFishFromPool(int fishType, bool bBoss = false)
    {
        GameObject fishBehavior;

        if (_fishTypePool[fishType].Count > 0 && !bBoss)
        {
            fishBehavior = _fishTypePool[fishType].Dequeue();
        }
        else
        {
            fishBehavior = GameObject.Instantiate(_allFishGameObj[fishType - 1], _fishLayer.transform) as GameObject;
            fishBehavior.transform.position = Vector3.zero;
        }

        return fishBehavior;
    }

    private int CheckIndex(int min, int max, int index)
    {
        // Only values above max wrap, so max itself is used: 1995 + 5 = 2000 is kept, and the next
        // call gives 2005, which becomes 1800.
        if (index > max)
        {
            index = min;
        }

        return index;
    }

    private int GetFishLayerIndex(int fishLayer)
    {
        int index = 0;

        // Layer 1 maps to 1800–2000, layer 2 to 1400–1600 and layer 3 to 1000–1200. The first call
        // for each layer skips the start value, e.g. layer 1 first returns 1805. Any other layer
        // value returns 0.
        switch (fishLayer)
        {
            case 1:
                _downLayerIndex += 5;
                index = CheckIndex(1800, 2000, _downLayerIndex);
                _downLayerIndex = index;
                break;
            case 2:
                _midLayerIndex += 5;
                index = CheckIndex(1400, 1600, _midLayerIndex);
                _midLayerIndex = index;
                break;
            case 3:
                _upLayerIndex += 5;
                index = CheckIndex(1000, 1200, _upLayerIndex);
                _upLayerIndex = index;
                break;
        }

        return index;
    }

    private void CheckToPlayBossPreview(int id)
    {
        if (id != 0)
        {
            FH2Event.DispatchEvent(FH2ProtocolEnum.PlayBossMarquee, FH2Tool.CreatFishMasterData(id));
        }
    }

    private bool IsNotRecycleFormFishSize(int fishSize)
    {
        // Sizes 7 and 9 mark fish that are never pooled.
        return fishSize == 7 || fishSize == 9;
    }
}
