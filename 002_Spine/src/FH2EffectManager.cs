/*
 * Spawns the game's visual effects by cloning template objects, taken from an original effect
 * object, into the "MainGame/effect" layer. Each call clones one template, places and rotates it
 * in local space, activates it, and often schedules its destruction after a fixed number of
 * seconds. For shots tagged with a seat ID, the effect component is marked as the local player's
 * own, and as allowed to send events, only when that ID matches FH2Data.GetSeatID(). The two range
 * attacks run as coroutines: each plays a lead-in effect, waits, draws effects along a list of
 * fish and kills them, then dispatches SpecialShootRangeFire with the supplied data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FH2EffectManager
{
    private GameObject _oriEffectGameObj;

    private GameObject _effectLayer;
    private GameObject _summon;
    private GameObject _laser;
    private GameObject _aim;
    private GameObject _aim2;
    private GameObject _fireblast;
    private GameObject _fireblastLine;
    private GameObject _fireblastFishDie;
    private GameObject _thorHammer;
    private GameObject _thorHammerBefore;
    private GameObject _electricDrill;
    private GameObject _bomb;
    private GameObject _bombEffect;
    private GameObject _slow;
    private GameObject _freeze;
    private GameObject _explode;
    private GameObject _seatLight;

    /// <summary>
    /// Templates are looked up once by child name under the original effect object. Every later
    /// method clones them, except GetFreezeEffect, which hands out the template itself.
    /// </summary>
    public FH2EffectManager(GameObject oriEffectGameObj)
    {
        _oriEffectGameObj = oriEffectGameObj;
        _effectLayer = GameObject.Find("MainGame/effect");

        _summon = bindGameObject("summon");
        _laser = bindGameObject("laser");
        _aim = bindGameObject("aim");
        _aim2 = bindGameObject("aim_2");
        _fireblast = bindGameObject("fireblast");
        _fireblastLine = bindGameObject("fireblast_line");
        _fireblastFishDie = bindGameObject("fireblast_fish_die");
        _thorHammer = bindGameObject("thorHammer");
        _thorHammerBefore = bindGameObject("thorHammerBefore");
        _electricDrill = bindGameObject("electricDrill");
        _bomb = bindGameObject("bomb");
        _bombEffect = bindGameObject("bombEffect");
        _slow = bindGameObject("slow");
        _freeze = bindGameObject("freeze");
        _explode = bindGameObject("explode");
        _seatLight = bindGameObject("seatLight");
    }

    public void ShootLaser(Vector2 born, float angle, int seatID)
    {
        GameObject go = Object.Instantiate(_laser, _effectLayer.transform) as GameObject;
        go.transform.localPosition = new Vector3(born.x, born.y, 0);
        go.transform.localEulerAngles = new Vector3(0, 0, angle);
        go.SetActive(true);
        FH2Laser laser = go.GetComponent<FH2Laser>();
        // Both flags use the same test, so a remote player's laser is shown but neither sends
        // events nor counts as the local player's.
        laser.bSendEvent = seatID == FH2Data.GetSeatID();
        laser.bSelf      = seatID == FH2Data.GetSeatID();
        // The clone is removed after 3 seconds regardless of what the laser component does.
        Object.Destroy(go, 3f);
    }

    public void PlaySlow()
    {
        GameObject go = Object.Instantiate(_slow, _effectLayer.transform) as GameObject;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        Object.Destroy(go, 3f);
    }

    public void ShootElectricDrill(Vector2 born, float angle, int seatID)
    {
        GameObject go = Object.Instantiate(_electricDrill, _effectLayer.transform) as GameObject;
        go.transform.localPosition = new Vector3(born.x, born.y, 0);
        go.transform.localEulerAngles = new Vector3(0, 0, angle);
        go.SetActive(true);
        FH2ElectricDrill drill = go.GetComponent<FH2ElectricDrill>();
        drill.bSendEvent = seatID == FH2Data.GetSeatID();
        drill.bSelf      = seatID == FH2Data.GetSeatID();
    }

    public void ShootBomb(Vector2 born, Vector2 target, int seatID)
    {
        GameObject go = Object.Instantiate(_bomb, _effectLayer.transform) as GameObject;
        go.transform.localPosition = new Vector3(born.x, born.y, 0);
        go.SetActive(true);
        FH2Bomb bomb = go.GetComponent<FH2Bomb>();
        bomb.bSendEvent = seatID == FH2Data.GetSeatID();
        bomb.bSelf      = seatID == FH2Data.GetSeatID();
        // The bomb is given the bomb-effect template to play at the target.
        bomb.Play(target, _bombEffect);
    }

    public IEnumerator PlayThorHammer(FH2FishBehavior[] fishs, FH2EventStruct.RangeShootData data)
    {
        // Timing: the charge effect lasts 5 seconds, sound 14 plays at 4.4 seconds, and sound 13
        // plays at 5.0 seconds when the strikes appear.
        PlayHammerBeforeShow();
        yield return new WaitForSeconds(4.4f);
        FH2Tool.PlaySound(true, 14); //電1.2秒
        yield return new WaitForSeconds(0.6f);
        FH2Tool.PlaySound(true, 13); //Cannon 聲音
        // The loop starts at index 1 and checks each fish together with the one before it. A pair
        // is skipped if either fish is missing or lies beyond x 1200, so fishs[0] is never struck
        // here. E.g. with three valid fish, only fishs[1] and fishs[2] get a hammer and die.
        for (int i = 1; i < fishs.Length; i++)
        {
            if (fishs[i] == null || fishs[i - 1] == null || fishs[i].transform.localPosition.x > 1200 || fishs[i - 1].transform.localPosition.x > 1200) continue;
            GameObject go = Object.Instantiate(_thorHammer, _effectLayer.transform) as GameObject;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.GetComponent<FH2ThorHammer>().Play(fishs[i].transform.localPosition, Vector3.zero);
            Object.Destroy(go, 1f);

            fishs[i].OnLightingDead();
        }

        // The range-fire event goes out once, after all strikes are placed, even when every pair
        // was skipped.
        FH2Event.DispatchEvent(FH2ProtocolEnum.SpecialShootRangeFire, data);
    }

    public void PlayHammerBeforeShow()
    {
        GameObject go = Object.Instantiate(_thorHammerBefore, _effectLayer.transform) as GameObject;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = new Vector3(0, 0, FH2Data.fixPosZ);
        go.SetActive(true);        
        FH2Tool.PlaySound(true, 29); //蓄力5秒
        Object.Destroy(go, 5f);
    }

    public void PlayFireBlast()
    {
        GameObject go = Object.Instantiate(_fireblast, _effectLayer.transform) as GameObject;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.SetActive(true);        
        Object.Destroy(go, 2f);
    }

    public IEnumerator PlayFireBlastLine(FH2FishBehavior[] fishs, FH2EventStruct.RangeShootData data)
    {
        PlayFireBlast();
        yield return new WaitForSeconds(2f);
        FH2Tool.PlaySound(true, 13);
        // This uses the same pair test as the hammer, but each segment is drawn from fish i back
        // to fish i-1, forming a chain; five valid fish give four segments.
        for (int i = 1; i < fishs.Length; i++)
        {
            if (fishs[i] == null || fishs[i - 1] == null || fishs[i].transform.localPosition.x > 1200 || fishs[i - 1].transform.localPosition.x > 1200) continue;
            GameObject go = Object.Instantiate(_fireblastLine, _effectLayer.transform) as GameObject;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.GetComponent<FH2FireBlast>().Play(fishs[i].transform.localPosition, fishs[i - 1].transform.localPosition);
            Object.Destroy(go, 1f);

            fishs[i].OnLightingDead();

            GameObject go2 = Object.Instantiate(_fireblastFishDie, _effectLayer.transform) as GameObject;
            go2.transform.localPosition = fishs[i].transform.localPosition;
            
            // The death effect is scaled square by the fish's width value.
            go2.transform.localScale = new Vector2(fishs[i].width, fishs[i].width);
            go2.SetActive(true);
            Object.Destroy(go2, 2f);

            // Each link waits 0.2 seconds, so four links take about 0.8 seconds before the event
            // below fires.
            yield return new WaitForSeconds(0.2f);
        }

        FH2Event.DispatchEvent(FH2ProtocolEnum.SpecialShootRangeFire, data);
    }

    public void PlayDrillEndExplode()
    {
        GameObject go = Object.Instantiate(_explode, _effectLayer.transform) as GameObject;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);        
        Object.Destroy(go, 1.5f);
    }

    public GameObject GetAim(Vector2 born)
    {
        GameObject go = Object.Instantiate(_aim, _effectLayer.transform) as GameObject;
        // Aim markers sit at z 100 in the effect layer. They get no timed destroy and no reference
        // to them is kept here.
        go.transform.localPosition = new Vector3(born.x, born.y, 100);
        go.transform.localEulerAngles = new Vector3(0, 0, FH2Data.fixPosZ);
        go.SetActive(true);
        return go;
    }

    public GameObject GetBombAim(Vector2 born)
    {
        GameObject go = Object.Instantiate(_aim2, _effectLayer.transform) as GameObject;
        go.transform.localPosition = new Vector3(born.x, born.y, 100);
        go.SetActive(true);
        return go;
    }

    public GameObject GetSeatLight()
    {
        GameObject go = Object.Instantiate(_seatLight, _effectLayer.transform) as GameObject;
        // The seat light is placed at the local seat's fort position and rotated by the same
        // fixPosZ angle used for the aim and the hammer charge.
        go.transform.localPosition = FH2Def.FORT_POSITION[FH2Data.GetSeatID()];
        go.transform.localEulerAngles = new Vector3(0, 0, FH2Data.fixPosZ);
        go.SetActive(true);
        return go;
    }

    public GameObject GetSummonBorn(Vector2 born)
    {
        GameObject go = Object.Instantiate(_summon, _effectLayer.transform) as GameObject;
        // The summon clone sits at z 1000. Unlike the aim getters, it is already set to be
        // destroyed after 2 seconds when returned.
        go.transform.localPosition = new Vector3(born.x, born.y, 1000);
        go.SetActive(true);
        Object.Destroy(go, 2f);
        return go;
    }

    public GameObject GetFreezeEffect()
    {
        // Returns the shared template, not a clone, so any change made through it alters the
        // template used as the source.
        return _freeze;
    }

    private GameObject bindGameObject(string path)
    {
        return GMethod.bindGameObject(_oriEffectGameObj, path);
    }
}
