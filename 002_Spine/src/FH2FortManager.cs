/*
 * Runs the four seat cannons of a shooting game. The constructor builds one cannon and a queue of
 * 50 bullets for each seat, plus a shared ring of 45 net effects. Each frame, Update turns the
 * local seat's cannon toward the touch point and starts Shoot or LockShoot coroutines, with a
 * cooldown between shots. Shots from other seats come in through ShootByOther and
 * LockShootByOther, which aim that seat's cannon and take bullets from its queue. Hit event 52
 * puts a bullet back in its queue and shows a net where it stopped. _fortState is a bit mask of
 * reasons that pause firing, and OnDestory removes the FH2Event listener that the constructor
 * adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class FH2FortManager
{
    /// <summary>
    /// Read once from FH2Data in the constructor, and used as the index into the per-seat arrays
    /// for every local aim and shot.
    /// </summary>
    private int _ownSeatID = -1;
    /// <summary>
    /// Seconds between local shots. Each burst also spreads its bullets across this time: 0.2 s
    /// with two bullets gives 0.1 s between them.
    /// </summary>
    private float _fireCD = 0.2f;
    /// <summary>
    /// Auto fire shoots every time the cooldown ends, with no press needed.
    /// </summary>
    private bool _bAutoFire;
    /// <summary>
    /// Set only by event 101 and cleared when mouse button 0 is released.
    /// </summary>
    private bool _bPress;
    private bool _bFireCD;
    /// <summary>
    /// While set, local shots go through LockShoot and the cannon ignores the touch angle.
    /// </summary>
    private bool _bLockFire;
    private bool _bLockPress;
    private bool _bPause;
    private bool _bSelect;
    private bool _bSpeedUp;
    /// <summary>
    /// Holds the auto-fire value to restore when a lock, acceleration or event 103 ends.
    /// </summary>
    private bool _bLockBeforeAutoState;
    /// <summary>
    /// Bullets per local shot: 1 normally and 2 while accelerating.
    /// </summary>
    private int _oneFireCount = 1;
    private int _weaponID;
    private int _weaponShootType;
    private float _fireCDTimer;
    /// <summary>
    /// Index of the last net used in the 45-net ring.
    /// </summary>
    private int _nowNet;
    /// <summary>
    /// Bit mask of reasons that block firing. OnMapCannanStart(n) sets bit n, and any nonzero value
    /// pauses the cannon.
    /// </summary>
    private int _fortState;
    private GameObject _oriFort;
    private GameObject _oriBullet;
    private GameObject _oriNet;
    private GameObject _oriEffect;

    private GameObject _fortLayer;
    private GameObject _bulletLayer;
    private GameObject _effectLayer;
    private FH2FishBehavior _lockTargetBehavior;
    private Transform _netLayer;
    private GameObject _aimObj;
    private GameObject _laserEquip;
    private GameObject _drillEquip;
    private GameObject _bombEquip;

    /// <summary>
    /// The per-seat arrays below are indexed by seat 0 to 3.
    /// </summary>
    private GameObject[] _fortGameObjs = new GameObject[4];
    private GameObject[] _fortMain = new GameObject[4];
    private List<GameObject> _netPool = new List<GameObject>();
    /// <summary>
    /// Idle bullets for each seat. A queued bullet is inactive and parked off screen at x 9000.
    /// </summary>
    private Queue<GameObject>[] _bulletPool = new Queue<GameObject>[4];
    /// <summary>
    /// Equip effect shown for each seat, or null when there is none.
    /// </summary>
    private GameObject[] _weaponEquipShow = new GameObject[4];

    /// <summary>
    /// Tween sequence of the latest EquipWeapon; OnCancelMapCannon kills it.
    /// </summary>
    private Sequence _sequence;

    /// <summary>
    /// Skin index for each seat (fort ID minus one), passed to every bullet that seat fires.
    /// </summary>
    private int[] _skinList = new int[4];

    /// <summary>
    /// The layers are found by scene path, so MainGame/Fort, Bullet, effect and Net must exist, and
    /// a missing Net layer throws at .transform.
    /// </summary>
    public FH2FortManager(GameObject oriFort, GameObject oriBullet, GameObject oriNet, GameObject oriEffect)
    {
        _oriFort = oriFort;
        _oriBullet = oriBullet;
        _oriNet = oriNet;
        _oriEffect = oriEffect;

        _ownSeatID = FH2Data.GetSeatID();

        _fortLayer = GameObject.Find("MainGame/Fort");
        _bulletLayer = GameObject.Find("MainGame/Bullet");
        _effectLayer = GameObject.Find("MainGame/effect");
        _netLayer = GameObject.Find("MainGame/Net").transform;

        for (int i = 0; i < 4; i++)
        {
            //塞入砲台實例與子彈實例進入Queue
            _bulletPool[i] = new Queue<GameObject>();
            // FH2Def.FORT_POSITION must have an entry for each of the four seats.
            _fortGameObjs[i] = CloneItem(_oriFort, _fortLayer, FH2Def.FORT_POSITION[i], string.Format("FortSeat_{0}", i));
            _fortGameObjs[i].SetActive(false);

            _fortMain[i] = GMethod.bindGameObject(_fortGameObjs[i], "fortM");
            Animator anim = _fortGameObjs[i].GetComponentInChildren<Animator>();
            // The animator stays off so the cannon shows a still frame until PlayFireAnim turns it
            // on.
            anim.enabled = false;
            // Seats 2 and 3 face the opposite side, so their cannons are turned 180 degrees.
            if (i >= 2)
            {
                _fortGameObjs[i].transform.localEulerAngles = new Vector3(0f, 0f, 180f);
            }
            for (int j = 0; j < 50; j++)
            {
                // Bullets wait at x 9000, off screen, and RecyclingBulletSuccess puts them back at
                // the same spot.
                GameObject bullet = CloneItem(_oriBullet, _bulletLayer, new Vector3(9000, 0, 0), string.Format("Bullet_{0}_{1}", i, j));
                bullet.SetActive(false);
                _bulletPool[i].Enqueue(bullet);
            }
        }

        // Templates for the map-cannon equip effects. EquipWeapon clones them into the effect
        // layer.
        _laserEquip = GMethod.bindGameObject(oriEffect, "mapcannon/laser");
        _drillEquip = GMethod.bindGameObject(oriEffect, "mapcannon/drill");
        _bombEquip = GMethod.bindGameObject(oriEffect, "mapcannon/bomb");

        // The count 45 matches the wrap in NetShowThenRecycling, so changing one means changing
        // the other.
        CreatNetPool(45);
        // This listener is removed only by OnDestory.
        FH2Event.AddEventListener += OnEvent;
    }

    public bool GetLockPressState()
    {
        return _bLockPress;
    }

    /// <summary>
    /// fortFireState always holds the opposite of the pause flag. Pausing dispatches event 214 and
    /// resuming dispatches 215.
    /// </summary>
    private void SetPause(bool bPause)
    {
        _bPause = bPause;

        FH2Data.fortFireState = !bPause;

        if (!FH2Data.fortFireState)
        {
            FH2Event.DispatchEvent(214, null);
        }
        else
        {
            FH2Event.DispatchEvent(215, null);
        }
    }

    /// <summary>
    /// Each frame runs aiming, then auto fire, then pressed fire, then the cooldown tick, and all
    /// of these are skipped while paused. Map-cannon aiming and release handling below still run
    /// during a pause.
    /// </summary>
    public void Update()
    {
        if (!_bPause)
        {
            OnChangeFortAngle();
            if (_bAutoFire && !_bFireCD)
            {
                // If the money check fails, auto fire is turned off and event 219 is dispatched.
                if (!FH2Tool.CheckMoneyAndToPayment())
                {
                    SetAutoState(false);
                    FH2Event.DispatchEvent(219, null);
                }
                // The cooldown is set before the coroutine starts, so the frames that follow
                // cannot start a second shot.
                _bFireCD = true;

                if (_bLockFire)
                {
                    CoroutineV2.Single(LockShoot()).Start(FH2Data.mainCanvas);
                }
                else
                {
                    CoroutineV2.Single(Shoot()).Start(FH2Data.mainCanvas);
                }
            }
            if (!_bAutoFire && _bPress && !_bFireCD)
            {
                // If the money check fails, the cooldown stays off and the check runs again next
                // frame while the press lasts.
                if (FH2Tool.CheckMoneyAndToPayment())
                {
                    _bFireCD = true;
                    if (_bLockFire)
                    {
                        CoroutineV2.Single(LockShoot()).Start(FH2Data.mainCanvas);
                    }
                    else
                    {
                        CoroutineV2.Single(Shoot()).Start(FH2Data.mainCanvas);
                    }
                }
            }
            if (_bFireCD)
            {
                // The timer grows by frame time. At 60 fps (about 0.0167 s per frame), a 0.2 s
                // cooldown ends after about 12 frames.
                _fireCDTimer += Time.deltaTime;
                if (_fireCDTimer >= _fireCD)
                {
                    _bFireCD = false;
                    _fireCDTimer = 0;
                }
            }
        }

        // Records a press made during lock fire; GetLockPressState reports it.
        if (_bPress && _bLockFire)
        {
            _bLockPress = true;
        }

        // While a map-cannon target is being chosen, shoot type 1 copies the cannon's angle onto
        // the aim object and type 2 moves the aim object to the touch point.
        if (_bSelect && _bPress)
        {
            OnMapCannonChangeForAngle();
            switch (_weaponShootType)
            {
                case 1:
                    _aimObj.transform.localEulerAngles = _fortGameObjs[_ownSeatID].transform.localEulerAngles;
                    break;
                case 2:
                    _aimObj.transform.localPosition = FH2Tool.GetTouchPoint();
                    break;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            _bPress = false;
            _bLockPress = false;
        }
    }

    /// <summary>
    /// Only seats that have player data get their cannon shown; the rest stay hidden from
    /// construction.
    /// </summary>
    public void InitGameStart()
    {
        for (int i = 0; i < 4; i++)
        {
            if (FH2Data.GetPlayerDataFromSeatID(i) != null)
            {
                _fortGameObjs[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each event casts its argument to a fixed struct type, and a different type throws. Event 103
    /// also saves its value as the one to restore later.
    /// </summary>
    private void OnEvent(int eventName, EventArgs dataBase)
    {
        switch (eventName)
        {
            case 103:
                FH2EventStruct.FH2EventData skillLockOn = (FH2EventStruct.FH2EventData)dataBase;
                bool CurFortStatus = skillLockOn.argBool1;

                _bLockBeforeAutoState = CurFortStatus;
                SetAutoState(CurFortStatus);
                break;
            case 101:
                _bPress = true;
                break;
            case 52:
                FH2EventStruct.HitFishData hitFishData = (FH2EventStruct.HitFishData)dataBase;
                RecyclingBulletSuccess(hitFishData.GetBullet(), hitFishData.GetBulletScript());
                break;
            case 115:
                OnMapCannonSelectEnd();
                break;
            case 111:
                {
                    FH2EventStruct.ChangeBetData changeBetData = (FH2EventStruct.ChangeBetData)dataBase;
                    FH2Data.playerBet = changeBetData.GetBet();
                }
                break;
        }
    }

    /// <summary>
    /// Saves the current auto-fire state, forces auto fire on and doubles the bullets per shot
    /// until OnAccelerateEnd.
    /// </summary>
    public void OnAccelerate()
    {
        _bLockBeforeAutoState = _bAutoFire;
        _bAutoFire = true;
        _bSpeedUp = true;
        _oneFireCount = 2;
    }

    /// <summary>
    /// Restores the saved auto-fire state and resets the cooldown to 0.2 s. If auto fire ends up
    /// off, event 219 is dispatched.
    /// </summary>
    public void OnAccelerateEnd()
    {
        _bSpeedUp = false;
        _oneFireCount = 1;
        _fireCD = 0.2f;
        _bAutoFire = _bLockBeforeAutoState;

        if (_bAutoFire == false)
        {
            FH2Event.DispatchEvent(219, null);
        }
    }

    public void SetLockTarget(FH2FishBehavior fish)
    {
        _lockTargetBehavior = fish;
    }

    /// <summary>
    /// The target is set separately through SetLockTarget, and LockShoot fires nothing while it is
    /// missing or unlocked.
    /// </summary>
    public void OnSkillLock()
    {
        _bLockBeforeAutoState = _bAutoFire;
        _bAutoFire = true;
        _bLockFire = true;
    }

    /// <summary>
    /// Shows the up board, resets the cannon to fixPosZ and keeps the aim object until the end or
    /// cancel of selection.
    /// </summary>
    public void OnMapCannonSelectStart(GameObject aimObj, int weaponID, int weaponShootType)
    {
        FH2Data.upBoard.SetActive(true);

        _weaponID = weaponID;
        _bSelect = true;
        _aimObj = aimObj;
        _weaponShootType = weaponShootType;

        _fortGameObjs[_ownSeatID].transform.localEulerAngles = new Vector3(0, 0, FH2Data.fixPosZ);

        FH2Event.DispatchEvent(222, null);
    }

    /// <summary>
    /// Sends the server either the cannon's z angle (type 1) or the aim point (type 2), both cast
    /// to int, then clears the weapon selection.
    /// </summary>
    private void OnMapCannonSelectEnd()
    {
        _bSelect = false;
        UnityEngine.Object.Destroy(_aimObj);

        switch (_weaponShootType)
        {
            case 1:
                NetSenderFH2.getInstance.sendRangeShootDirection(_weaponID, (int)_fortGameObjs[_ownSeatID].transform.localEulerAngles.z);
                break;
            case 2:
                NetSenderFH2.getInstance.sendRangeShootPoint(_weaponID, (int)_aimObj.transform.localPosition.x, (int)_aimObj.transform.localPosition.y);
                break;
        }

        _weaponID = 0;
        _weaponShootType = 0;
    }

    /// <summary>
    /// Calls SetPause(false) directly, whatever _fortState holds, and kills the sequence that
    /// EquipWeapon built.
    /// </summary>
    public void OnCancelMapCannon()
    {
        FH2Data.bUseWeapon = false;

        _weaponID = 0;
        _weaponShootType = 0;
        _bSelect = false;

        SetPause(false);
        UnityEngine.Object.Destroy(_aimObj);
        _sequence.Kill();
    }

    public void CheckFortShoot()
    {
        // Any bit set in _fortState pauses firing; only 0 lets the cannon shoot.
        SetPause(!(_fortState == 0));
    }

    public void ResetFortState()
    {
        _fortState = 0;
        CheckFortShoot();
    }

    public void OnMapCannanStart(int nReason)
    {
        // For example, nReason 2 ORs in 1 << 2 = 4, so a state of 0 becomes 4 and firing pauses.
        _fortState |= 1 << nReason;
        CheckFortShoot();
        FH2Event.DispatchEvent(223, null);

        FH2Data.bUseWeapon = true;
    }

    public void OnMapCannanEnd(int nReason)
    {
        // XOR flips the bit, so each End must pair with one Start for the same reason. An unpaired
        // End sets the bit and pauses firing.
        _fortState = _fortState ^ (1 << nReason);
        CheckFortShoot();
        if (_bLockFire)
        {
            FH2Data.upBoard.SetActive(false);
        }

        FH2Data.bUseWeapon = false;
    }

    /// <summary>
    /// Hides the cannon body and clones the effect: weapon 1 is laser, 4 is drill and 5 is bomb.
    /// The effect starts at initPos rotated by fixPosZ at half scale, grows to full size at the
    /// layer origin over 1.4 s (sound 26 plays when that step completes), then moves to the seat's
    /// cannon position over 1.3 s.
    /// </summary>
    public void EquipWeapon(int weaponID, int seatID, Vector3 initPos)
    {
        _fortMain[seatID].SetActive(false);
        GameObject equipObj = null;
        switch (weaponID)
        {
            case 1:
                equipObj = UnityEngine.Object.Instantiate(_laserEquip, _effectLayer.transform);
                break;
            case 4:
                equipObj = UnityEngine.Object.Instantiate(_drillEquip, _effectLayer.transform);
                break;
            case 5:
                equipObj = UnityEngine.Object.Instantiate(_bombEquip, _effectLayer.transform);
                break;
        }
        _weaponEquipShow[seatID] = equipObj;
        equipObj.transform.localPosition = FH2Tool.GetPointRotationAngle(initPos, FH2Data.fixPosZ);
        if (seatID >= 2)
        {
            equipObj.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        else
        {
            equipObj.transform.localEulerAngles = Vector3.zero;
        }

        equipObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        FH2Tool.PlaySound(true, 25);

        _sequence = new Sequence(new SequenceParms());
        _sequence.Append(HOTween.To(equipObj.transform, 1.4f,
            new TweenParms().Prop("localPosition", Vector3.zero).Prop("localScale", Vector3.one).OnStepComplete(OnPlayWeaponEquip)
            ));
        _sequence.Append(HOTween.To(equipObj.transform, 1.3f,
            new TweenParms().Prop("localPosition", FH2Def.FORT_POSITION[seatID]).AutoKill(true)
            ));

        _sequence.Play();
    }

    private void OnPlayWeaponEquip(TweenEvent data)
    {
        FH2Tool.PlaySound(true, 26);
    }

    /// <summary>
    /// Removes the equip effect, if there is one, and shows the cannon body again.
    /// </summary>
    public void OnEquipWeaponEnd(int seatID)
    {
        if (_weaponEquipShow[seatID] != null)
            UnityEngine.Object.Destroy(_weaponEquipShow[seatID]);

        _fortMain[seatID].SetActive(true);
    }

    /// <summary>
    /// Clears the target only on bullets still queued for the local seat; bullets already in flight
    /// keep theirs. The saved auto-fire state is then restored, and event 219 is dispatched if it
    /// is off.
    /// </summary>
    public void OnSkillLockEnd()
    {
        if (_lockTargetBehavior != null)
        {
            _lockTargetBehavior.OnLockEnd();
        }
        foreach (GameObject i in _bulletPool[FH2Data.GetSeatID()])
        {
            i.GetComponent<FH2Bullet>().target = null;
        }
        _bLockFire = false;
        _bAutoFire = _bLockBeforeAutoState;

        if (_bAutoFire == false)
        {
            FH2Event.DispatchEvent(219, null);
        }
    }

    /// <summary>
    /// A bullet that is already queued returns false, so a repeated hit event neither queues it
    /// twice nor shows a second net. Only local bullets lower bulletCount, matching the increments
    /// in Shoot and LockShoot.
    /// </summary>
    public bool RecyclingBulletSuccess(GameObject bullet, FH2Bullet bulletScript)
    {
        int seadID = bulletScript.GetSeadID();
        if (_bulletPool[seadID].Contains(bullet))
        {
            return false;
        }
        if (seadID == FH2Data.GetSeatID())
        {
            FH2Data.bulletCount--;
        }
        NetShowThenRecycling(bullet, seadID);

        bulletScript.Stop();
        _bulletPool[seadID].Enqueue(bullet);
        bullet.transform.localPosition = new Vector3(9000, 0, 0);
        bullet.SetActive(false);

        return true;
    }

    /// <summary>
    /// Wraps the angle to between -180 and 180, so 270 becomes -90. Seats 0 and 1 accept only
    /// angles within 90 degrees of zero, and seats 2 and 3 only beyond 90. Any other angle leaves
    /// the cannon where it was.
    /// </summary>
    private void OnChangeFortAngle()
    {
        if (_bPress && !_bLockFire)
        {
            int angles = GetFortAngle(FH2Tool.GetTouchPoint());
            bool isRotate = false;
            if (angles > 180)
            {
                angles = angles - 360;
            }

            if (angles < -180)
            {
                angles = angles + 360;
            }

            if (_ownSeatID == 0 || _ownSeatID == 1)
            {
                if (Mathf.Abs(angles) < 90)
                {
                    isRotate = true;
                }

            }
            else if (_ownSeatID == 2 || _ownSeatID == 3)
            {
                if (Mathf.Abs(angles) > 90)
                {
                    isRotate = true;
                }
            }
            if (isRotate == true)
            {
                _fortGameObjs[_ownSeatID].transform.localEulerAngles = new Vector3(0, 0, angles);
            }
        }
    }

    /// <summary>
    /// The same angle rule as OnChangeFortAngle, but it also turns the equip effect and does not
    /// check the press itself, because Update does that.
    /// </summary>
    private void OnMapCannonChangeForAngle()
    {
        int angles = GetFortAngle(FH2Tool.GetTouchPoint());
        bool isRotate = false;
        if (angles > 180)
        {
            angles = angles - 360;
        }

        if (angles < -180)
        {
            angles = angles + 360;
        }

        if (_ownSeatID == 0 || _ownSeatID == 1)
        {
            if (Mathf.Abs(angles) < 90)
            {
                isRotate = true;
            }

        }
        else if (_ownSeatID == 2 || _ownSeatID == 3)
        {
            if (Mathf.Abs(angles) > 90)
            {
                isRotate = true;
            }
        }
        if (isRotate == true)
        {
            if (_weaponEquipShow[_ownSeatID] != null)
            {
                _weaponEquipShow[_ownSeatID].transform.localEulerAngles = new Vector3(0, 0, angles);
            }
            _fortGameObjs[_ownSeatID].transform.localEulerAngles = new Vector3(0, 0, angles);
        }
    }

    /// <summary>
    /// Restarts "skinAtk_01" from time 0 on layer 0, so shots close together each replay it from
    /// the start.
    /// </summary>
    private void PlayFireAnim(int seatID)
    {
        Animator anim = _fortGameObjs[seatID].GetComponentInChildren<Animator>();
        if (anim != null)
        {
            anim.enabled = true;
            anim.Play("skinAtk_01", 0, 0);
        }
    }

    /// <summary>
    /// Does nothing when the seat's queue is empty. One message reports the whole burst with token
    /// 0, then one bullet is fired per step, each spaced _fireCD / _oneFireCount apart.
    /// </summary>
    private IEnumerator Shoot()
    {
        if (CheckBulletCanFire(_ownSeatID))
        {
            FH2Tool.PlaySound(true, 3);

            NetSenderFH2.getInstance.sendShootDirection(FH2Data.playerBet, (int)(_fortGameObjs[_ownSeatID].transform.eulerAngles.z), _oneFireCount, 0);

            int i = 0;
            while (i < _oneFireCount)
            {
                PlayFireAnim(_ownSeatID);

                FindBulletAndShoot(_skinList[_ownSeatID], (int)_ownSeatID, FH2Data.playerBet, _bSpeedUp);
                FH2Data.bulletCount++;

                yield return new WaitForSeconds(_fireCD / _oneFireCount);
                i++;
            }
        }
    }

    /// <summary>
    /// Exits if there is no target, it is not locked, or it has no lock point. Otherwise the cannon
    /// aims at the lock point's world position, and the message carries the target's token.
    /// </summary>
    public IEnumerator LockShoot()
    {
        if ((_lockTargetBehavior == null) || (!_lockTargetBehavior.GetLockState()) || (_lockTargetBehavior.GetNowLockPoint() == null))
        {
            yield break;
        }
        FH2Tool.PlaySound(true, 3);

        Transform fishObj = _lockTargetBehavior.transform;
        float lookPosZ = GetFortAngle2(_lockTargetBehavior.GetNowLockPoint().transform.position);
        _fortGameObjs[_ownSeatID].transform.localEulerAngles = new Vector3(0, 0, lookPosZ);

        NetSenderFH2.getInstance.sendShootDirection(FH2Data.playerBet, (int)(_fortGameObjs[_ownSeatID].transform.eulerAngles.z), _oneFireCount, _lockTargetBehavior.GetToken());

        int i = 0;
        while (i < _oneFireCount)
        {
            FH2Data.bulletCount++;

            PlayFireAnim(_ownSeatID);

            FindBulletAndShoot(_skinList[_ownSeatID], (int)_ownSeatID, FH2Data.playerBet, _bSpeedUp, true, fishObj);

            yield return new WaitForSeconds(_fireCD / _oneFireCount);
            i++;
        }
    }

    /// <summary>
    /// Seats 2 and 3 add 180 to the received angle because their cannons are turned around, so 30
    /// becomes 210. Bullets fired here carry bet 0 and are marked as from another seat.
    /// </summary>
    public IEnumerator ShootByOther(FH2EventStruct.ShootData data)
    {
        int seatID = data.GetSeatID();
        int angles = data.GetRotate();
        int count = data.GetCount();
        if (seatID >= 2)
        {
            angles += 180;
        }
        _fortGameObjs[seatID].transform.localEulerAngles = new Vector3(0, 0, angles);

        if (count > 1)
        {
            int i = 0;
            while (i < count)
            {
                PlayFireAnim(seatID);

                FindBulletAndShoot(_skinList[seatID], (int)seatID, 0, _bSpeedUp, false, null, true);

                if (i + 1 <= count)
                {
                    yield return new WaitForSeconds((_fireCD / count));
                }
                i++;
            }
        }
        else
        {
            PlayFireAnim(seatID);

            FindBulletAndShoot(_skinList[seatID], (int)seatID, 0, _bSpeedUp, false, null, true);
        }
    }

    /// <summary>
    /// Aims at the fish's lock point when it has one, or else uses the received angle. Each bullet
    /// gets the fish's transform as its target.
    /// </summary>
    public IEnumerator LockShootByOther(FH2EventStruct.ShootData data, FH2FishBehavior fishCode)
    {
        int seatID = data.GetSeatID();
        int angles = data.GetRotate();
        int count = data.GetCount();
        GameObject lockTarget = fishCode.GetLockPointInScene();
        if (lockTarget != null)
        {
            float lookPosZ = GetFortAngle3(seatID, lockTarget.transform.position);
            _fortGameObjs[seatID].transform.localEulerAngles = new Vector3(0f, 0f, lookPosZ);
        }
        else
        {
            _fortGameObjs[seatID].transform.localEulerAngles = new Vector3(0, 0, angles);
        }

        if (count > 1)
        {
            int i = 0;
            while (i < count)
            {
                PlayFireAnim(seatID);

                FindBulletAndShoot(_skinList[seatID], (int)seatID, 0, _bSpeedUp, true, fishCode.transform, true);

                if (i + 1 <= count)
                {
                    yield return new WaitForSeconds((_fireCD / count));
                }
                i++;
            }
        }
        else
        {
            PlayFireAnim(seatID);
            FindBulletAndShoot(_skinList[seatID], (int)seatID, 0, _bSpeedUp, true, fishCode.transform, true);
        }
    }

    /// <summary>
    /// Places the bullet 75 units along the cannon's facing from the cannon's world position, at z
    /// 201, with the cannon's rotation. It is activated before Fireinit runs, and the method
    /// returns false when the queue is empty.
    /// </summary>
    private bool FindBulletAndShoot(int skinID, int seatID, int betID, bool bSpeedUp, bool bLock = false, Transform target = null, bool bOther = false)
    {
        if (_bulletPool[seatID].Count > 0)
        {
            GameObject ibullet = this._bulletPool[seatID].Dequeue();

            Vector2 realPos1 = FH2Tool.GetPointRotationAngle(new Vector2(0, 75), (int)_fortGameObjs[seatID].transform.eulerAngles.z);
            Vector3 pos2 = new Vector3(_fortGameObjs[seatID].transform.position.x + realPos1.x, _fortGameObjs[seatID].transform.position.y + realPos1.y, 201);
            ibullet.transform.position = pos2;
            ibullet.transform.rotation = _fortGameObjs[seatID].transform.rotation;

            FH2Bullet fh2Bullet = ibullet.GetComponent<FH2Bullet>();

            ibullet.SetActive(true);
            fh2Bullet.Fireinit(skinID, seatID, betID, bSpeedUp, bLock, target, bOther);

            return true;
        }
        return false;
    }

    private bool CheckBulletCanFire(int seatID)
    {
        return _bulletPool[seatID].Count > 0;
    }

    /// <summary>
    /// Rotates the touch point by fixPosZ, measures its angle from the cannon, then subtracts
    /// fixPosZ - 180. With fixPosZ 180, a point straight above the cannon gives 180 and a point to
    /// its left gives -90.
    /// </summary>
    private int GetFortAngle(Vector3 point)
    {
        point = FH2Tool.GetPointRotationAngle(point, FH2Data.fixPosZ);
        // Offset from the cannon; GetAngle measures from straight down, and the sign is flipped
        // for points to the left.
        float lo_PosX = point.x - _fortGameObjs[_ownSeatID].transform.position.x;
        float lo_PosY = point.y - _fortGameObjs[_ownSeatID].transform.position.y;

        float fAngle = GetAngle(new Vector3(lo_PosX, lo_PosY, 0f));
        if (lo_PosX < 0)
            fAngle = -fAngle;

        return (int)fAngle - (FH2Data.fixPosZ - 180);
    }

    /// <summary>
    /// The same as GetFortAngle, but the world point is used without the fixPosZ rotation.
    /// </summary>
    private int GetFortAngle2(Vector3 point)
    {
        float lo_PosX = point.x - _fortGameObjs[_ownSeatID].transform.position.x;
        float lo_PosY = point.y - _fortGameObjs[_ownSeatID].transform.position.y;

        float fAngle = GetAngle(new Vector3(lo_PosX, lo_PosY, 0f));
        if (lo_PosX < 0)
            fAngle = -fAngle;

        return (int)fAngle - (FH2Data.fixPosZ - 180);
    }

    /// <summary>
    /// The same as GetFortAngle2, but for any seat's cannon.
    /// </summary>
    private int GetFortAngle3(int seatID, Vector3 point)
    {
        float lo_PosX = point.x - _fortGameObjs[seatID].transform.position.x;
        float lo_PosY = point.y - _fortGameObjs[seatID].transform.position.y;

        float fAngle = GetAngle(new Vector3(lo_PosX, lo_PosY, 0f));
        if (lo_PosX < 0)
            fAngle = -fAngle;

        return (int)fAngle - (FH2Data.fixPosZ - 180);
    }

    public void EnableFort(int seatID, bool bActive)
    {
        _fortGameObjs[seatID].SetActive(bActive);
    }

    public Vector2 GetFortPosition(int seatID)
    {
        return _fortGameObjs[seatID].transform.localPosition;
    }

    /// <summary>
    /// Returns the raw local z angle, which Unity keeps between 0 and 360.
    /// </summary>
    public float GetFortAngle(int seatID)
    {
        return _fortGameObjs[seatID].transform.localEulerAngles.z;
    }

    public void SetFortAngle(int seatID, int rotate)
    {
        _fortGameObjs[seatID].transform.localEulerAngles = new Vector3(0, 0, (float)rotate);
    }

    /// <summary>
    /// Nets wait off screen at x 10000. The ring wraps at 45, so nets beyond that count are never
    /// used.
    /// </summary>
    public void CreatNetPool(int number)
    {
        for (int i = 0; i < number; i++)
        {
            GameObject obj = UnityEngine.Object.Instantiate(_oriNet, _netLayer);
            obj.transform.localPosition = new Vector3(10000, 0, 0);

            _netPool.Add(obj);
        }
    }

    public void SetAutoState(bool bValue)
    {
        _bAutoFire = bValue;
    }

    public void OnDestory()
    {
        FH2Event.AddEventListener -= OnEvent;

        _bAutoFire = false;
        _bLockFire = false;
    }

    /// <summary>
    /// The index moves before use, so the first net used is index 1. The own seat gets frame 1 and
    /// other seats frame 2.
    /// </summary>
    private void NetShowThenRecycling(GameObject Bullet, int seatID)
    {
        _nowNet++;

        if (_nowNet >= 45)
            _nowNet = 0;

        GameObject net = _netPool[_nowNet];
        int skinFrame = (seatID == FH2Data.GetSeatID()) ? 1 : 2;

        net.GetComponent<IconSprite>().SetFrame(skinFrame);
        net.transform.localPosition = Bullet.transform.localPosition;
        net.GetComponent<Animator>().Play("net_ani");

        TweenParms parms = new TweenParms();
        parms.Delay(0.5f);
        parms.Prop("localPosition", new Vector3(10000, 0, 0));
        // A zero-length tween with a 0.5 s delay moves the net back off screen once its animation
        // has had time to play.
        HOTween.To(net.transform, 0f, parms);
    }

    /// <summary>
    /// Returns the angle in degrees (0 to 180) between b and straight down: (0,-1) gives 0, (1,0)
    /// gives 90 and (0,1) gives 180.
    /// </summary>
    private float GetAngle(Vector3 b)
    {
        float angle = Mathf.Acos(-b.y / b.magnitude) * 57.29578f;

        return angle;
    }

    /// <summary>
    /// Clones under the given parent, then sets its local position and name.
    /// </summary>
    private GameObject CloneItem(GameObject oriGameObj, GameObject parantGameObj, Vector3 position, string name)
    {
        GameObject obj = UnityEngine.Object.Instantiate(oriGameObj, parantGameObj.transform);
        obj.transform.localPosition = position;
        obj.name = name;
        return obj;
    }

    private int GetMySkinID()
    {
        return _skinList[FH2Data.GetSeatID()];
    }

    /// <summary>
    /// Fort ID 0 or a negative seat is ignored. Fort ID n shows frame n-1, and the animator is
    /// turned off so that frame stays.
    /// </summary>
    public void OnChangeFortSkin(FH2EventStruct.FortEquipData data)
    {
        if (data.GetFortID() == 0 || data.GetSeatID() < 0)
        {
            return;
        }

        int seatID = data.GetSeatID();
        int fortID = (int)(data.GetFortID() - 1);
        _fortMain[seatID].GetComponent<Animator>().enabled = false;
        _fortMain[seatID].GetComponent<IconSprite>().SetFrame((int)(fortID));
        _skinList[seatID] = fortID;
    }
}
