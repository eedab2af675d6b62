/*
 * Drives one reusable fish object. FishInit resets the fish, parks it far away and starts the
 * GoByTheRoute coroutine, which moves and turns it along a chain of Bezier path segments every
 * frame. Its start point is taken from the server debut time, so a fish created after its debut
 * begins partway along. Speed along the route comes from listFreezeData, a table of speed
 * percentages per 0.1 s that AddFreezeData and MergeSlowData build from freeze records; a zero
 * entry stops the animation and shows ice effects built by PlayFreeze. Trigger callbacks turn
 * bullet contacts into hit flashes, a network hit message and a HitFish event, while Leave,
 * ThrowThis or the end of the route stop movement, run a death sequence chosen by fish size, clear
 * the freeze table and raise RecycleFish from LeaveOutScreen.
 */
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class FH2FishBehavior : MonoBehaviour
{

    /// <summary>
    /// Every collider in the fish's children, collected in Start; PlayFreeze sizes its ice effects
    /// from these and does nothing while this is still null.
    /// </summary>
    private Collider[] _colliders;
    /// <summary>
    /// Speed percentage for each 0.1 s since the fish's debut: 100 is full speed, lower values slow
    /// the fish and 0 stops it. Times past the end of the list count as 100.
    /// </summary>
    private List<int> listFreezeData = new List<int>();     //定格當前所有的數值
    /// <summary>
    /// Template that PlayFreeze instantiates; set on every FishInit.
    /// </summary>
    protected GameObject _oriFreezeEffect;//特效
    /// <summary>
    /// Live ice instances; null means no freeze is showing, which lets PlayFreeze build them once
    /// and StopFreeze tear them all down.
    /// </summary>
    private GameObject[] _freezeEffect;//特效
    /// <summary>
    /// After Start this holds only the renderers whose shader matches one of four names, so
    /// ChangeColor and ChangeBrightness affect only those.
    /// </summary>
    private Renderer[] _fishRenderers;     // 用來新增閃爍的特效
    private SkeletonAnimation _animSpine;
    protected Animation _anim3D;

    protected FH2EventStruct.MapDataStruct _mapData;
    /// <summary>
    /// Death tween for size 3 and ordinary fish; FishInit kills it so a reused fish is not still
    /// moved or shrunk by its previous death.
    /// </summary>
    protected Tweener _deadTween;
    /// <summary>
    /// Set by OnLightingDead, Leave and ThrowThis and cleared in FishInit; OnTriggerEnter ignores
    /// all contacts while it is true.
    /// </summary>
    protected bool _bDead;
    protected FH2XmlDataFish _xmlData;
    private Coroutine _move;
    /// <summary>
    /// Running hit flash; OnHit stops it before starting another.
    /// </summary>
    private Coroutine _coroHitEffect;

    /// <summary>
    /// FishInit and LeaveOutScreen park the fish at x 10000, well outside the ±750 x range that
    /// GetLockPointInScene accepts.
    /// </summary>
    private Vector2 _nextPosition;
    private bool _bLock;
    /// <summary>
    /// Cooldown started by SlowHitEffect and ended by Update after _triggerCD (0.5 s), which also
    /// resets _hitCannon to 0.
    /// </summary>
    private bool _bTriggerCD;
    private float _triggerCD = 0.5f;
    private float _triggerCDTimer;
    /// <summary>
    /// Weapon type of the cannon that last touched the fish.
    /// </summary>
    private int _hitCannon;
    private int _nSlowDataMaxCount;

    /// <summary>
    /// Result of the last GetLockPointInScene search over a non-null lockTargetList, including null
    /// when no point was in range.
    /// </summary>
    private GameObject _nowLockPoint;

    /// <summary>
    /// Points that lock bullets may aim at and that decide whether the fish counts as on stage;
    /// Start adds the fish's own transform when none are assigned.
    /// </summary>
    public List<Transform> lockTargetList = new List<Transform>();
    /// <summary>
    /// Used with height by PlayFreeze to size the ice effect.
    /// </summary>
    public float width;
    public float height;

    /// <summary>
    /// Name of the animation last started; PlayAnimation skips a call with the same name, and
    /// StopAnim sets "stop" so the next "walk" starts again.
    /// </summary>
    private string _animState = "stop";



    /// <summary>
    /// 取得魚條目表
    /// </summary>
    public FH2XmlDataFish GetFishXmlData()
    {
        return _xmlData;
    }

    /// <summary>
    /// 取得ID
    /// </summary>
    /// <returns></returns>
    public int GetFishID()
    {
        return _mapData.GetID();
    }

    /// <summary>
    /// 取得Token
    /// </summary>
    /// <returns></returns>
    public long GetToken()
    {
        return _mapData.GetToken();
    }

    /// <summary>
    /// 取得魚類型
    /// </summary>
    /// <returns></returns>
    public int GetFishType()
    {
        return _mapData.GetFishType();
    }

    /// <summary>
    /// 取得魚大小
    /// </summary>
    /// <returns></returns>
    public int GetFishSize()
    {
        return _xmlData.GetFishSize();
    }

    /// <summary>
    /// 取得魚鎖定狀態
    /// </summary>
    public bool GetLockState()
    {
        return _bLock;
    }

    /// <summary>
    /// 取得命中砲台
    /// </summary>
    public int GetHitWeapon()
    {
        // Weapon type from the last cannon contact, or 0 once the 0.5 s cooldown has run out or
        // the fish has left or been thrown.
        return _hitCannon;
    }

    /// <summary>
    /// 取得魚的死亡狀態
    /// </summary>
    /// <returns></returns>
    public bool GetDeadState()
    {
        return _bDead;
    }

    /// <summary>
    /// 取得當前的鎖定點
    /// </summary>
    /// <returns></returns>
    public GameObject GetNowLockPoint()
    {
        // Value cached by the last GetLockPointInScene call, which FixedUpdate refreshes every
        // physics step while the fish is locked.
        return _nowLockPoint;
    }

    /// <summary>
    /// Runs once when Unity first starts the component, not on every FishInit, so the cached
    /// renderers, animation components and colliders persist across reuses of the fish.
    /// </summary>
    public void Start()
    {
        _fishRenderers = GetComponentsInChildren<Renderer>();
        //為了Zorder功能修改 ，過濾捲軸魚的特效
        List<Renderer> filter_Bubble = new List<Renderer>();
        foreach (var filter in this._fishRenderers)
        {
            // Renderers whose shader name is not one of these four are dropped, so tint and
            // brightness changes never reach them.
            if ((filter.material.shader).name == "Spine/Skeleton Tint_light_InvertColor_shadow"
                || (filter.material.shader).name == "Spine/Skeleton Tint_InvertColor_shadow"
                || (filter.material.shader).name == "Unlit/Transparent Cutout Tint Invert_shadow"
                || (filter.material.shader).name == "Unlit/Transparent Cutout Tint light Invert_shadow")
                filter_Bubble.Add(filter);
        }
        this._fishRenderers = filter_Bubble.ToArray();

        // Only the first SkeletonAnimation and the first Animation found are driven; either may be
        // missing, and PlayAnimation and StopAnim check both for null.
        if (GetComponentsInChildren<SkeletonAnimation>().Length != 0)
        {
            _animSpine = GetComponentsInChildren<SkeletonAnimation>()[0];
        }
        if (GetComponentsInChildren<Animation>().Length != 0)
        {
            _anim3D = GetComponentsInChildren<Animation>()[0];
        }

        _colliders = GetComponentsInChildren<Collider>();
        // With more than one collider, each collider's object gets a report component pointing
        // back to this fish; a single collider gets none.
        if (_colliders.Length > 1)
        {
            for (int i = 0; i < _colliders.Length; i++)
            {
                FH2FishColliderReport colliderScript = _colliders[i].gameObject.AddComponent<FH2FishColliderReport>();
                colliderScript.fishBehavior = this;
            }
        }
        // Fish without assigned lock points fall back to their own transform, so CheckFishInStage
        // has at least one point to test.
        if (lockTargetList.Count == 0)
        {
            lockTargetList.Add(transform);
        }
    }

    /// <summary>
    /// Counts the cannon-contact cooldown; once 0.5 s have passed, SlowHitEffect is armed again and
    /// the recorded weapon type is cleared.
    /// </summary>
    void Update()
    {
        if (_bTriggerCD)
        {
            _triggerCDTimer += Time.deltaTime;
            if (_triggerCDTimer >= _triggerCD)
            {
                _bTriggerCD = false;
                _triggerCDTimer = 0;
                _hitCannon = 0;
            }
        }
    }

    protected void FixedUpdate()
    {
        // The lock is dropped as soon as no lock point lies inside the ±750 by ±350 area; the
        // check also refreshes _nowLockPoint.
        if (_bLock == true && CheckFishInStage() == false)
        {
            OnLockEnd(); // 取消鎖定狀態
            return;
        }
    }
    public void FishInit(FH2EventStruct.MapDataStruct mapData, int fishZ, GameObject freezeEffect)
    {
        // A death tween left from the previous life must be killed before the object is reused, or
        // it would keep changing position and scale.
        if (_deadTween != null)
        {
            _deadTween.Kill();
            _deadTween = null;
        }
        _mapData = mapData;
        // Table data is looked up once by fish ID and kept across later FishInit calls.
        if (_xmlData == null)
        {
            _xmlData = cs_xml_data.getInstance.GetFH2FishData(_mapData.GetID());
        }
        _oriFreezeEffect = freezeEffect;
        // Must run before GoByTheRoute starts, because the route's starting point is computed from
        // listFreezeData.
        InitFreezeDatas();
        transform.localScale = Vector3.one;
        // Parked far away so the fish is neither seen nor lockable until the first route step
        // places it.
        _nextPosition = new Vector2(10000, 0);
        transform.position = new Vector3(10000, 0, fishZ);
        // After a previous LeaveOutScreen the state is "stop", so this "walk" is not skipped.
        PlayAnimation("walk");
        _bDead = false;
        // Grey is the neutral tint that HitEffect also returns to, and 0 is the brightness
        // SlowHitEffect returns to; before Start has run both calls do nothing because
        // _fishRenderers is still null.
        ChangeColor(Color.grey);
        ChangeBrightness(0);
        // Only formation 0 fish are rescaled by depth; because the scale was reset to one just
        // above, the factor never compounds across reuses.
        if (_mapData.GetFormation() == 0)
        {
            float scale = FH2Tool.FixSpriteLayerToFortLayer(fishZ);
            transform.localScale *= scale;
        }
        _move = StartCoroutine(GoByTheRoute());
    }

    /// <summary>
    /// Route time is split evenly among the path segments, and progress is counted in segment
    /// units: 2.5 means halfway through the third segment.
    /// </summary>
    IEnumerator GoByTheRoute()
    {
        FH2PathData[] FH2PathDataTmp = new FH2PathData[(int)_mapData.GetPathCount()];
        for (int i = 0; i < FH2PathDataTmp.Length; i++)
        {
            FH2PathDataTmp[i] = FH2Data.PathDataGroup.GetPath(_mapData.GetPathID()[i]);
        }
        // Lifetime per segment. Example: GetLiveSec() giving 30000 over three paths gives 30, then
        // 10 per segment.
        float fLiveSec = _mapData.GetLiveSec() / 1000;
        fLiveSec /= FH2PathDataTmp.Length;
        // Seconds since the fish's debut on the server clock plus the client timer; a debut still
        // ahead gives a negative value, which is treated as zero.
        float fRealTime = FH2Data.serverTimeStamp - _mapData.GetDebutTime() + FH2Data.clientTimer;
        if (fRealTime < 0)
        {
            fRealTime = 0;
        }
        // Converts elapsed time into distance travelled at full speed, so time spent slowed or
        // frozen counts for less. Example: 1 s with the first five buckets at 50 and the rest at
        // 100 gives 0.75.
        float fPastTimer = GetPastTimeFromRealTime(fRealTime);
        int nParagraph = 0;
        // Example: 10 s per segment and 25 travelled gives 2.5, so segment 2 at parameter 0.5. If
        // the value reaches the segment count, say 3.5 with three segments, nParagraph stays 0 and
        // tParam is 3.5, so the loop is skipped and the fish leaves at once.
        float fixTimer = fPastTimer / fLiveSec;
        if (fixTimer < FH2PathDataTmp.Length)
        {
            nParagraph = (int)fixTimer;
        }
        float tParam = fixTimer - nParagraph;

        float tAccuTime = 0;
        while (tParam < 1)
        {
            // Real time keeps advancing while frozen, so the speed table is always indexed by time
            // since debut rather than by distance.
            fRealTime += Time.deltaTime;
            float fSpeedValue = GetSpeedValue(fRealTime);
            // A zero speed stops the animation and shows the ice; any positive speed restarts the
            // walk and removes the ice. PlayFreeze builds effects only when none exist, and
            // StopFreeze does nothing when none exist.
            if (fSpeedValue <= 0)
            {
                StopAnim();
                PlayFreeze();
            }
            else
            {
                // Because PlayAnimation ignores a repeated name, the Spine rate is set only when
                // the walk restarts after a stop, not on every frame.
                PlayAnimation("walk", false, fSpeedValue);
                StopFreeze();
            }
            if (nParagraph >= FH2PathDataTmp.Length)
            {
                Debug.LogError("分段路徑錯誤");
            }
            // Progress added this frame, in segment units and scaled by speed: at 0.5 speed with
            // 10 s segments, a 0.02 s frame adds 0.001.
            tAccuTime += (Time.deltaTime / fLiveSec) * fSpeedValue;
            // The segment's GetDeltaTParm turns linear progress within the segment, with the speed
            // type, into the curve parameter.
            tParam = FH2PathDataTmp[nParagraph].GetDeltaTParm(fixTimer + tAccuTime - nParagraph, _mapData.GetSpeedType());

            // Crossing 1 moves to the next segment and carries the excess; on the last segment
            // tParam stays above 1, which ends the loop.
            if (tParam > 1 && nParagraph < FH2PathDataTmp.Length - 1)
            {
                nParagraph++;
                tParam -= 1;
            }
            Vector2 _TurnPosition = new Vector2(0, 0);
            // A point 0.01 behind on the curve gives the heading; both points pass the formation,
            // the token difference from the header token and the current z rotation to the
            // segment.
            _TurnPosition = FH2PathDataTmp[nParagraph].GetCubedBezierPathPoint(tParam - 0.01f, FH2Data.fixPosZ, _mapData.GetFormation(), _mapData.GetToken() - _mapData.GetHeaderToken(), transform.localEulerAngles.z);
            _nextPosition = FH2PathDataTmp[nParagraph].GetCubedBezierPathPoint(tParam, FH2Data.fixPosZ, _mapData.GetFormation(), _mapData.GetToken() - _mapData.GetHeaderToken(), transform.localEulerAngles.z);
            
            
            
            float fAngleZ = 0.0f;
			// Rotate mode 1 keeps a fixed angle; every other mode faces along the direction of
			// travel.
			if (_xmlData.GetRotate () == 1) {
                fAngleZ = FH2Data.fixPosZ;
            } else {
                fAngleZ = GetAngle (new Vector2 (_TurnPosition.x, _TurnPosition.y), new Vector2 (_nextPosition.x, _nextPosition.y)) - FH2Data.fixPosZ;
            }
            
            // Mode 2 mirrors the fish vertically by the sign of the segment start's x: negative y
            // scale when it starts at negative x, positive otherwise. The scale is flipped only
            // when its sign differs, so the depth scaling from FishInit is kept.
            if (_xmlData.GetRotate() == 2)
            {
                Vector3 scale = transform.localScale;
                if (FH2PathDataTmp[nParagraph].GetCubedBezierPathPoint(0, FH2Data.fixPosZ, 0, 0, 0).x < 0)
                {
                    if (scale.y > 0)
                    {
                        scale.y *= -1;
                        transform.localScale = scale;
                    }
                }
                else
                {
                    if (scale.y < 0)
                    {
                        scale.y *= -1;
                        transform.localScale = scale;
                    }
                }
            }
            transform.localEulerAngles = new Vector3(0, 0, fAngleZ);
            // The current local z is kept, so movement never changes the fish's depth.
            transform.position = new Vector3(_nextPosition.x, _nextPosition.y, transform.localPosition.z);
            // One route step per frame, taken after rendering.
            yield return new WaitForEndOfFrame();
        }
        // 當角色超過邊界但是沒有正常的離場
        Leave(false, 0);
    }

    /// <summary>
    /// Stops movement and starts the death animation, but neither recycles the fish nor clears its
    /// freeze data.
    /// </summary>
    public void OnLightingDead()
    {
        //要先停止游動
        if (_move != null)
            StopCoroutine(_move);
        _bDead = true;
        // The default arguments queue the Spine "die" after the current animation instead of
        // replacing it.
        PlayAnimation("die");
    }

    public void OnLockTarget()
    {
        _bLock = true;
    }

    public void OnLockEnd()
    {
        _bLock = false;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (_bDead)
        {
            return;
        }
        // Read before the tag check; it is only dereferenced for "bullet(lock)" contacts.
        FH2Bullet bulletCode = other.gameObject.GetComponent<FH2Bullet>();
        switch (other.tag)
        {
            // Plain bullets hit any live fish they touch.
            case "bullet":
                OnHit(other);
                break;

            // A lock bullet hits only its intended fish: while this fish is locked, when its
            // target is one of lockTargetList; otherwise only when GetOtherBullet is true and its
            // lock target token equals this fish's token.
            case "bullet(lock)":
                if (_bLock)
                {
                    for (int i = 0; i < lockTargetList.Count; i++)
                    {
                        if (bulletCode.target == lockTargetList[i])
                        {
                            OnHit(other);
                            break;
                        }
                    }
                }
                else if (bulletCode.GetOtherBullet() && bulletCode.GetOtherLockTargetFishToken() == GetToken())
                {
                    OnHit(other);
                }
                break;
        }

    }

    public void OnTriggerStay(Collider other)
    {
        // Fires every physics step while a "cannon" collider overlaps; SlowHitEffect's cooldown
        // check lets only one run in each 0.5 s do anything.
        switch (other.tag)
        {
            case "cannon":
                StartCoroutine(SlowHitEffect(other));
                break;
        }
    }

    /// <summary>
    /// 命中魚擊
    /// </summary>
    /// <param name="other"></param>
    void OnHit(Collider other)
    {
        FH2Bullet _bullet = other.GetComponent<FH2Bullet>();
        // Bullets for which FH2Tool.CheckBulletShoot returns true are ignored completely: no
        // flash, no network message and no event.
        long nBulletID = _bullet.GetBulletID();

        // 確認是否命中泡泡的魚
        if (FH2Tool.CheckBulletShoot(nBulletID))
        {
            return;
        }
        // The shared bullet ID queue is trimmed before adding, so it holds at most 51 IDs: at 51
        // one is dropped, and the new ID brings it back to 51.
        if (FH2Data.bulletQueue.Count > 50)
        {
            FH2Data.bulletQueue.Dequeue();
        }

        FH2Data.bulletQueue.Enqueue(nBulletID);

        // Only bullets with GetOtherBullet false flash the fish and send a hit message carrying
        // the bet ID and this fish's token.
        if (!_bullet.GetOtherBullet())
        {
            // 如果魚身上有title顯示了，撞到別砲台bullet(lock)顯示了，撞到魚時title不會出現，目前暫時這樣處理
            if (_coroHitEffect != null)
            {
                // Stopping a flash midway could leave the red tint, so the colour is reset to grey
                // before the new flash starts.
                StopCoroutine(_coroHitEffect);
                _coroHitEffect = null;
                ChangeColor(Color.grey);
            }

            _coroHitEffect = StartCoroutine(HitEffect());
            
            NetSenderFH2.getInstance.sendHitFish(
                _bullet.GetBetID(),
                 _mapData.GetToken()
            );
        }
   
        // The HitFish event is raised for every accepted bullet, including those with
        // GetOtherBullet true.
        FH2EventStruct.HitFishData _data = new FH2EventStruct.HitFishData(other.gameObject, nBulletID);
        FH2Event.DispatchEvent((int)EVENT_FH2GAME_TYPE.HitFish, _data);
    }

    public void Leave(bool bDead, int seatID)
    {
        // Death state is set and the lock dropped first, so triggers and the lock check stop
        // reacting to the fish during its death sequence.
        _hitCannon = 0;
        _bDead = true;
        OnLockEnd();
        if (_move != null)
            StopCoroutine(_move);
        if (bDead)
        {
            StopFreeze();
            // Size 3: screen shake, the die animation, and a 1 s tween that moves the fish near
            // the fort of seatID at z 800 while shrinking it to 70 %; OnStruggleFish runs when the
            // tween completes.
            if (GetFishSize() == 3)
            {
                FH2Tool.PlayShake(true);
                Vector3 newPos = new Vector3(FH2Def.FORT_POSITION[seatID].x, FH2Def.FORT_POSITION[seatID].y, transform.localPosition.z);
                // Seats 2 and above aim 130 below their fort position, the other seats 130 above.
                newPos.y = seatID >= 2 ? (newPos.y - 130) : (newPos.y + 130);
                newPos.z = 800;
                PlayAnimation("die", true);
                TweenParms parms = new TweenParms();
                parms.Prop("localPosition", newPos);
                parms.Prop("localScale", new Vector3(transform.localScale.x * 0.7f, transform.localScale.y * 0.7f, transform.localScale.z * 0.7f));
                parms.OnComplete(OnStruggleFish);
                _deadTween = HOTween.To(transform, 1.0f, parms);

                FH2Tool.PlaySound(true, (int)GameAudioType.FH2DragonDead);
            }
            else if (GetFishSize() == 7)
            {
                // Size 7: sound and background shake, then OnStruggleFish scheduled through
                // CoroutineV2.Action with 3.0f, so recycling needs two such scheduled steps.
                FH2Tool.PlaySound(true, (int)GameAudioType.Sound32);  //播放豬公龍魚的聲音
                FH2Tool.PlayShakeInBg(new Vector3(10, 10, 10), Vector3.zero, 0.1f);
                // Fish IDs 30 and 61 stop all animation and play only the 3D "die" clip.
                if (_xmlData.GetID() == 30 || _xmlData.GetID() == 61)
                {
                    PlaySeaBossAnimDie();
                }
                else
                {
                    PlayAnimation("die", true);
                }
                CoroutineV2.Action(OnStruggleFish, 3.0f).Start(FH2Data.mainCanvas);
            }
            else if (GetFishSize() == 9)
            {

                // Size 9: the die animation in place, then LeaveOutScreen scheduled with 3.0f.
                PlayAnimation("die", true);
                CoroutineV2.Action(LeaveOutScreen, 3.0f).Start(FH2Data.mainCanvas);
            }
            else
            {
                // Every other size: after a 0.5 s delay the fish shrinks to zero scale over 1 s,
                // then LeaveOutScreen runs.
                TweenParms parms = new TweenParms();
                parms.Delay(0.5f);
                parms.Prop("localScale", Vector3.zero);
                parms.OnComplete(LeaveOutScreen);
                _deadTween = HOTween.To(transform, 1.0f, parms);
                PlayAnimation("die", true);
            }
        }
        else
        {
            // Not a death: the fish is recycled at once with no animation.
            LeaveOutScreen();
        }
        // Runs in both branches so the next FishInit starts from an empty table instead of
        // inheriting old slowdowns.
        ClearFreezeData();
    }

    /// <summary>
    /// 魚甩出泡泡
    /// </summary>
    public void ThrowThis()
    {
        // The same cleanup as Leave without a death: no animation and immediate recycling.
        _bDead = true;
        _hitCannon = 0;
        OnLockEnd(); // 取消鎖定狀態
        if (_move != null)
            StopCoroutine(_move);
        LeaveOutScreen();
        ClearFreezeData();
    }

    private void OnStruggleFish()
    {
        // Schedules LeaveOutScreen on FH2Data.mainCanvas through CoroutineV2.Action with 3.0f; it
        // ends the size 3 and size 7 death sequences.
        CoroutineV2.Action(LeaveOutScreen, 3.0f).Start(FH2Data.mainCanvas);
    }

    private void LeaveOutScreen()
    {
        // RecycleFish is raised before the fish is parked far away and its animation stopped;
        // setting the state to "stop" lets the next FishInit's walk play.
        FH2EventStruct.FishRecycleData _data = new FH2EventStruct.FishRecycleData(this.gameObject, this);
        FH2Event.DispatchEvent((int)EVENT_FH2GAME_TYPE.RecycleFish, _data);
        _nextPosition = new Vector2(10000, 0);
        transform.position = new Vector3(10000, 0, 0);
        StopAnim();
    }

    /// <summary>
    /// 正常子彈命中效果
    /// </summary>
    /// <returns></returns>
    IEnumerator HitEffect()
    {
        // A 0.05 s delay, a reddish tint for 0.05 s, then back to grey.
        yield return new WaitForSeconds(0.05f);
        ChangeColor(new Color(0.7f, 0.36f, 0.36f, 1));
        yield return new WaitForSeconds(0.05f);
        ChangeColor(Color.grey);
    }

    IEnumerator SlowHitEffect(Collider other)
    {
        // Only the first contact in each cooldown records the weapon type; _bTriggerCD stays set
        // until Update clears it 0.5 s later. For a cannon whose bSelf is set, the fish also
        // brightens for 0.1 s.
        if (!_bTriggerCD)
        {
            _bTriggerCD = true;
            FH2MapCannon mapCannonCode = other.GetComponent<FH2MapCannon>();
            _hitCannon = mapCannonCode.GetWeaponType();
            if (mapCannonCode.bSelf)
            {
                yield return new WaitForSeconds(0.1f);
                ChangeBrightness(1);
                yield return new WaitForSeconds(0.1f);
                ChangeBrightness(0);
                yield return new WaitForSeconds(0.3f);
            }
        }
    }

    private void ChangeColor(Color color)
    {
        // Covers calls made before Start has cached the renderers.
        if (_fishRenderers == null)
        {
            return;
        }
        foreach (Renderer _renderer in _fishRenderers)
        {
            if (_renderer != null)
            {
                // Reading Renderer.material gives each renderer its own material instance, so the
                // tint does not spread to other objects sharing that material.
                _renderer.material.SetColor("_Color", color);
            }
        }
    }

    private void ChangeBrightness(float value)
    {
        if (_fishRenderers == null)
        {
            return;
        }
        foreach (Renderer _renderer in _fishRenderers)
        {
            if (_renderer.material != null)
            {
                // "_Black" is set to 1 during the cannon flash and back to 0 afterwards and on
                // FishInit.
                _renderer.material.SetFloat("_Black", value);
            }
        }
    }

    protected void PlayFreeze()
    {
        if (_colliders == null)
        {
            return;
        }

        // Effects are built once per freeze; while they exist, the repeated calls from
        // GoByTheRoute each frame do nothing.
        if (_freezeEffect == null)
        {
            // Example: width 600 and height 300 give 4, while a width of 900 would give 6 and be
            // capped at 5.
            float fScale = Mathf.Max(width, height) / 150;
            fScale = fScale > 5 ? 5 : fScale;
            // These four types get a single effect on the fish root, scaled by fScale × 50.
            if (GetFishType() == 3 || GetFishType() == 5
                    || GetFishType() == 35 || GetFishType() == 37)
            {
                _freezeEffect = new GameObject[1];
                _freezeEffect[0] = Instantiate(_oriFreezeEffect, transform);
                Vector3 Pos = new Vector3(0, 0, -100);
                _freezeEffect[0].transform.localPosition = Pos;
                GameObject _bg = _freezeEffect[0].bindGameObject("sprite_ice");
               
                float scaleX = _freezeEffect[0].transform.localScale.x * fScale * 50;
                float scaleY = _freezeEffect[0].transform.localScale.y * fScale * 50;
                float scaleZ = _freezeEffect[0].transform.localScale.z * fScale * 50;
                _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                _freezeEffect[0].SetActive(true);
            }
            else if (GetFishType() == 42)//三眼怪魚
            {
                // Type 42 uses a single effect scaled by fScale × 200.
                _freezeEffect = new GameObject[1];
                _freezeEffect[0] = Instantiate(_oriFreezeEffect, transform);
                Vector3 Pos = new Vector3(0, 0, -100);
                _freezeEffect[0].transform.localPosition = Pos;
                GameObject _bg = _freezeEffect[0].bindGameObject("sprite_ice");
                float scaleX = _freezeEffect[0].transform.localScale.x * fScale * 200;
                float scaleY = _freezeEffect[0].transform.localScale.y * fScale * 200;
                float scaleZ = _freezeEffect[0].transform.localScale.z * fScale * 200;
                _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                _freezeEffect[0].SetActive(true);
            }
            else if (GetFishType() == 43)//猴仙魚
            {
                // Type 43 uses fixed factors 180, 180 and 50 and ignores fScale.
                _freezeEffect = new GameObject[1];
                _freezeEffect[0] = Instantiate(_oriFreezeEffect, transform);
                Vector3 Pos = new Vector3(0, 0, -100);
                _freezeEffect[0].transform.localPosition = Pos;
                GameObject _bg = _freezeEffect[0].bindGameObject("sprite_ice");
                float scaleX = _freezeEffect[0].transform.localScale.x * 180;
                float scaleY = _freezeEffect[0].transform.localScale.y * 180;
                float scaleZ = _freezeEffect[0].transform.localScale.z * 50;
                _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                _freezeEffect[0].SetActive(true);
            }
            else if (GetFishType() == 25)
            {
                // Type 25: one effect per capsule collider, parented to that collider at (-100, 0,
                // 100), with x from half the height, y from seven times the radius and z from the
                // radius. Other collider shapes leave their slots null.
                _freezeEffect = new GameObject[_colliders.Length];
                for (int i = 0; i < _colliders.Length; i++)
                {
                    if (_colliders[i].GetType() == typeof(CapsuleCollider))
                    {
                        CapsuleCollider nowUse = ((CapsuleCollider)_colliders[i]);
                        _freezeEffect[i] = Instantiate(_oriFreezeEffect, _colliders[i].transform);
                        Vector3 Pos = new Vector3(-100, 0, 100);
                        _freezeEffect[i].transform.localPosition = Pos;
                        GameObject _bg = _freezeEffect[i].bindGameObject("sprite_ice");
                        float scaleX = _freezeEffect[i].transform.localScale.x * (nowUse).height / 2;
                        float scaleY = _freezeEffect[i].transform.localScale.y * (nowUse).radius * 7;
                        float scaleZ = _freezeEffect[i].transform.localScale.z * (nowUse).radius;
                        _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                        _bg.transform.localEulerAngles = Vector3.zero;
                        _freezeEffect[i].SetActive(true);
                    }
                }
            }
            else if (GetFishType() == 44 || GetFishType() == 45 || GetFishType() == 46 || GetFishType() == 47 || GetFishType() == 48 || GetFishType() == 49 || GetFishType() == 50)
            {
                // Types 44 to 50: one effect per capsule, box or sphere collider, sized from that
                // collider but parented to the fish root at z -100 instead of to the collider.
                _freezeEffect = new GameObject[_colliders.Length];
                for (int i = 0; i < _colliders.Length; i++)
                {
                    if (_colliders[i].GetType() == typeof(CapsuleCollider))
                    {

                        CapsuleCollider nowUse = ((CapsuleCollider)_colliders[i]);
                        _freezeEffect[i] = Instantiate(_oriFreezeEffect, transform);
                        Vector3 Pos = new Vector3(0, 0, -100);
                        _freezeEffect[i].transform.localPosition = Pos;
                        GameObject _bg = _freezeEffect[i].bindGameObject("sprite_ice");
                        float scaleX = _freezeEffect[i].transform.localScale.x * (nowUse).height / 2;
                        float scaleY = _freezeEffect[i].transform.localScale.y * (nowUse).radius * (1.5f);
                        float scaleZ = _freezeEffect[i].transform.localScale.z * (nowUse).radius;
                        _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                        _bg.transform.localEulerAngles = Vector3.zero;
                        _freezeEffect[i].SetActive(true);
                    }
                    if (_colliders[i].GetType() == typeof(BoxCollider))
                    {

                        BoxCollider nowUse = ((BoxCollider)_colliders[i]);
                        _freezeEffect[i] = Instantiate(_oriFreezeEffect, transform);
                        Vector3 Pos = new Vector3(0, 0, -100);
                        _freezeEffect[i].transform.localPosition = Pos;
                        GameObject _bg = _freezeEffect[i].bindGameObject("sprite_ice");
                        // Box effects use half of each size axis; sphere effects use the radius on
                        // all three axes.
                        float scaleX = _freezeEffect[i].transform.localScale.x * (nowUse).size.x / 2;
                        float scaleY = _freezeEffect[i].transform.localScale.y * (nowUse).size.y / 2;
                        float scaleZ = _freezeEffect[i].transform.localScale.z * (nowUse).size.z / 2;
                        _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                        _bg.transform.localEulerAngles = Vector3.zero;
                        _freezeEffect[i].SetActive(true);
                    }
                    if (_colliders[i].GetType() == typeof(SphereCollider))
                    {
                        SphereCollider nowUse = ((SphereCollider)_colliders[i]);
                        _freezeEffect[i] = Instantiate(_oriFreezeEffect, transform);
                        Vector3 Pos = new Vector3(0, 0, -100);
                        _freezeEffect[i].transform.localPosition = Pos;
                        GameObject _bg = _freezeEffect[i].bindGameObject("sprite_ice");
                        float scaleX = _freezeEffect[i].transform.localScale.x * (nowUse).radius;
                        float scaleY = _freezeEffect[i].transform.localScale.y * (nowUse).radius;
                        float scaleZ = _freezeEffect[i].transform.localScale.z * (nowUse).radius;
                        _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                        _bg.transform.localEulerAngles = Vector3.zero;
                        _freezeEffect[i].SetActive(true);
                    }
                }
            }
            else
            {
                // All other types: the same per-collider sizing, but each effect is parented to
                // its own collider at z 100, so it follows that collider's transform.
                _freezeEffect = new GameObject[_colliders.Length];
                for (int i = 0; i < _colliders.Length; i++)
                {

                    if (_colliders[i].GetType() == typeof(CapsuleCollider))
                    {
                        CapsuleCollider nowUse = ((CapsuleCollider)_colliders[i]);
                        _freezeEffect[i] = Instantiate(_oriFreezeEffect, _colliders[i].transform);
                        Vector3 Pos = new Vector3(0, 0, 100);
                        _freezeEffect[i].transform.localPosition = Pos;
                        GameObject _bg = _freezeEffect[i].bindGameObject("sprite_ice");
                        float scaleX = _freezeEffect[i].transform.localScale.x * (nowUse).height / 2;
                        float scaleY = _freezeEffect[i].transform.localScale.y * (nowUse).radius * (1.5f);
                        float scaleZ = _freezeEffect[i].transform.localScale.z * (nowUse).radius;
                        _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                        _bg.transform.localEulerAngles = Vector3.zero;
                        _freezeEffect[i].SetActive(true);
                    }
                    if (_colliders[i].GetType() == typeof(BoxCollider))
                    {
                        BoxCollider nowUse = ((BoxCollider)_colliders[i]);
                        _freezeEffect[i] = Instantiate(_oriFreezeEffect, _colliders[i].transform);
                        Vector3 Pos = new Vector3(0, 0, 100);
                        _freezeEffect[i].transform.localPosition = Pos;
                        GameObject _bg = _freezeEffect[i].bindGameObject("sprite_ice");
                        float scaleX = _freezeEffect[i].transform.localScale.x * (nowUse).size.x / 2;
                        float scaleY = _freezeEffect[i].transform.localScale.y * (nowUse).size.y / 2;
                        float scaleZ = _freezeEffect[i].transform.localScale.z * (nowUse).size.z / 2;
                        _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                        _bg.transform.localEulerAngles = Vector3.zero;
                        _freezeEffect[i].SetActive(true);
                    }
                    if (_colliders[i].GetType() == typeof(SphereCollider))
                    {
                        SphereCollider nowUse = ((SphereCollider)_colliders[i]);
                        _freezeEffect[i] = Instantiate(_oriFreezeEffect, _colliders[i].transform);
                        Vector3 Pos = new Vector3(0, 0, 100);
                        _freezeEffect[i].transform.localPosition = Pos;
                        GameObject _bg = _freezeEffect[i].bindGameObject("sprite_ice");
                        float scaleX = _freezeEffect[i].transform.localScale.x * (nowUse).radius;
                        float scaleY = _freezeEffect[i].transform.localScale.y * (nowUse).radius;
                        float scaleZ = _freezeEffect[i].transform.localScale.z * (nowUse).radius;
                        _bg.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
                        _bg.transform.localEulerAngles = Vector3.zero;
                        _freezeEffect[i].SetActive(true);
                    }
                }
            }
        }
    }

    protected void StopFreeze()
    {
        // All instances are destroyed and the array cleared, so the next PlayFreeze builds fresh
        // ones.
        if (_freezeEffect != null)
        {
            for (int i = 0; i < _freezeEffect.Length; i++)
            {
                Destroy(_freezeEffect[i]);
            }
            _freezeEffect = null;
        }
    }

    /// <summary>
    /// 用_mapData的資料 開始加魚的減速
    /// </summary>
    public void InitFreezeDatas()
    {
        // Each freeze record in the map data is passed to AddFreezeData; where records overlap,
        // the slowest value wins.
        FH2EventStruct.FreezeData[] freezeDatas = _mapData.GetFreezeDatas();
        for (int i = 0; i < _mapData.GetTotalFreezeData(); i++)
        {
            long dlFreezeTime = freezeDatas[i].fStartTime;
            int nFreezeSec = freezeDatas[i].nSec;
            int nSlowValue = freezeDatas[i].nSlowValue;
            AddFreezeData(dlFreezeTime, nFreezeSec, nSlowValue);
        }
    }

    public void AddFreezeData(long dlFreezeTime, int nFreezeSec, int nSlowValue)
    {
        // Example: a freeze starting 2 after the debut and lasting 3 at slow value 50 gives
        // nMaxCount 50, and buckets 20 to 49 are lowered to 50. A start before the debut is logged
        // and clamped to 0, so the slowdown begins at the debut and keeps its full length.
        long nFixFreezeTime = dlFreezeTime - _mapData.GetDebutTime();
        if (nFixFreezeTime < 0)
        {
            Debug.LogError("dlFreezeTime - FH2Data.serverTimeStamp < 0");
            nFixFreezeTime = 0;
        }
        int nMaxCount = (int)((nFixFreezeTime + nFreezeSec) * 10);
        // Tracks the largest end bucket seen so far; ClearFreezeData resets it.
        if (nMaxCount > _nSlowDataMaxCount)
        {
            _nSlowDataMaxCount = nMaxCount;
        }
        MergeSlowData(nFixFreezeTime, nFreezeSec, nSlowValue, nMaxCount);
    }

    /// <summary>
    /// 寫入減速的值
    /// </summary>
    /// <param name="dlFreezeTime"></param>
    /// <param name="nFreezeSec"></param>
    /// <param name="nSlowValue"></param>
    /// <param name="nMaxCount"></param>
    private void MergeSlowData(long dlFreezeTime, int nFreezeSec, int nSlowValue, int nMaxCount)
    {
        // Pads with 100 so every bucket up to the freeze's end exists; existing entries are kept,
        // so the list never shrinks here.
        for (int i = listFreezeData.Count; i < nMaxCount; i++)
        {
            listFreezeData.Add(100);
        }
        for (int i = 0; i < nMaxCount; i++)
        {
            int i1 = (int)(dlFreezeTime * 10);
            int i3 = (int)((dlFreezeTime + nFreezeSec) * 10);
            // Only buckets inside the freeze's half-open range change, and only downward: an
            // existing 50 stays 50 when the new value is 80.
            if (i >= i1 && i < i3)
            {
                if (listFreezeData[i] > nSlowValue)
                {
                    listFreezeData[i] = nSlowValue;
                }
            }
        }
    }

    private void ClearFreezeData()
    {
        // Resets the table so a reused fish starts at full speed.
        _nSlowDataMaxCount = 0;
        listFreezeData.Clear();
    }

    protected float GetSpeedValue(float fTime)
    {
        // Example: 2.37 s reads bucket 23, and a stored 50 returns 0.5. Times before 0 or beyond
        // the table return full speed 1.
        int nCount = (int)(fTime * 10);
        if (nCount >= listFreezeData.Count)
        {
            return 1;
        }
        else if (nCount < 0)
        {
            return 1;
        }
        float fSpeedValue = listFreezeData[nCount] / 100.0f;
        return fSpeedValue;
    }

    private float GetPastTimeFromRealTime(float fTime)
    {
        // Sums the percentages of the whole buckets before fTime and divides by 1000, that is 100
        // per bucket times 10 buckets per second. The fraction of the last bucket is dropped, so
        // 0.99 s counts as 0.9 s.
        int nCount = (int)(fTime * 10);
        int nAccuVelocity = 0;
        for (int i = 0; i < nCount; i++)
        {
            if (i < listFreezeData.Count)
            {
                nAccuVelocity += listFreezeData[i];
            }
            else
            {
                nAccuVelocity += 100;
            }
        }
        float fPastTime = nAccuVelocity / 1000.0f;
        return fPastTime;
    }

    public bool CheckFishInStage()
    {
        // True when at least one lock point lies inside the lock area.
        if (this.GetLockPointInScene() != null)
            return true;
        return false;
    }

    private float GetAngle(Vector2 a, Vector2 b)
    {
        //因為 Atan2 在很小的誤差  90.000000003 / 90.000000001 都會有非常大的誤差問題
		if(a.x == b.x && a.y >= b.y)
			return 0f;

        b -= a;
        // Example: moving right, (1, 0), gives acos(0) = 90 and returns 180; moving left, (-1, 0),
        // returns 0.
        float c = (Mathf.Acos(-b.y / b.magnitude)) * Mathf.Rad2Deg;
        return b.x < 0 ? -c + 90 : c + 90;
    }

    protected void PlayAnimation(string animName, bool bChangeNow = false, float fSlowValue = 1)
    {
        // Repeated calls with the current name return here, so neither the clip nor the Spine rate
        // changes.
        if (_animState == animName)
        {
            return;
        }
        // Spine: bChangeNow replaces the track at once, otherwise the clip is queued after the
        // current one with no delay; it loops either way. The 3D Animation plays at once
        // regardless of bChangeNow and ignores fSlowValue.
        if (_animSpine != null)
        {
            _animSpine.AnimationState.TimeScale = fSlowValue;
            if (bChangeNow)
            {
                _animSpine.AnimationState.SetAnimation(0, animName, true);
            }
            else
            {
                _animSpine.AnimationState.AddAnimation(0, animName, true, 0);
            }
            _animState = animName;
        }
        if (_anim3D != null)
        {
            AnimationState state = _anim3D[animName];
            _anim3D.Play(animName);
            _animState = animName;
        }
    }
	//dd2 海側水怪魚死亡演出
    private void PlaySeaBossAnimDie()
    {
        //這兩種魚的死亡演出，要先把其他動畫停止
        StopAnim();

        // Only the 3D component plays "die"; a Spine component stays stopped at TimeScale 0.
        if (_anim3D != null)
        {
            AnimationState state = _anim3D["die"];
            _anim3D.Play("die");
            _animState = "die";
        }
    }

    protected void StopAnim()
    {
        if (_animSpine != null)
        {
            // Spine is frozen by TimeScale 0 rather than cleared, so it holds its current pose.
            _animSpine.AnimationState.TimeScale = 0;
        }
        if (_anim3D != null)
        {
            _anim3D.Stop();
        }
        _animState = "stop";
    }

    public GameObject GetLockPointInScene()
    {
        // Picks the in-range lock point nearest the world origin. Example: points at (100, 0) and
        // (-50, 20) lie 100 and about 53.9 away, so the second is chosen.
        GameObject _lockPoint = null;
        GameObject _rightLockPoint = null;
        if (lockTargetList != null)
        {
            for (int i = 0; i < lockTargetList.Count; i++)
            {
                Vector3 pos = lockTargetList[i].transform.position;
                // Points outside x -750 to 750 or y -350 to 350 are skipped; the edges themselves
                // count as inside.
                if (pos.x < -750 || pos.x > 750 || pos.y > 350 || pos.y < -350)
                {
                    continue;
                }
                if (_rightLockPoint == null)
                {
                    _rightLockPoint = (lockTargetList[i].gameObject);
                }
                else
                {
                    // Distances use x and y only, because converting a Vector3 to Vector2 drops z.
                    float fCenterDisTmp1 = Vector2.Distance(Vector2.zero, _rightLockPoint.transform.position);
                    float fCenterDisTmp2 = Vector2.Distance(Vector2.zero, lockTargetList[i].transform.position);
                    if (fCenterDisTmp2 < fCenterDisTmp1)
                    {
                        _rightLockPoint = (lockTargetList[i].gameObject);
                    }
                }
            }
            _lockPoint = _rightLockPoint;
            // The result is cached even when it is null.
            _nowLockPoint = _rightLockPoint;
        }
        else
        {
            // A null list logs the fish ID, returns null and leaves the cached point unchanged.
            Debug.LogError("魚的ID : " + GetFishID());
        }
        return _lockPoint;
    }
}
