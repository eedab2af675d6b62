/*
 * Keeps one of three octopus-feet fish (map ID 25, 26 or 27) attached to a background trench bone.
 * OctopusFeetInit must run first to store the map data and trench and set the start pose. After
 * that, each FixedUpdate picks a speed from elapsed time, freezes or animates, and rotates the
 * ID's base position by the bone's z angle while turning the fish toward the origin.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;
public class FH2OctopusFeetBehavior : FH2FishBehavior
{
	/// <summary>
	/// Base local positions, one per ID, which are rotated each tick by the bone angle.
	/// </summary>
	Vector3 _fish25Position = new Vector3(0, 900, 1000);
	Vector3 _fish26Position = new Vector3(1000, 0, 1500);
	Vector3 _fish27Position = new Vector3(-1000, -215, 1900);

	private int _bone;

	private FH2BGTrench _trench;
	private int _octopusID;


	void FixedUpdate()
	{
		base.FixedUpdate();
		OctopusFeetRun();
	}

	void OctopusFeetRun()
	{
		if (_bDead) return;		
		
		// Seconds since this fish's debut, from server time plus the client's running timer.
		float run_time = FH2Data.serverTimeStamp - _mapData.GetDebutTime() + FH2Data.clientTimer; 
		float fSv = GetSpeedValue(run_time);

		// A zero or negative speed stops the animation and shows the freeze effect.
		if (fSv <= 0)
		{
			StopAnim();
			PlayFreeze();
		}
		else
		{
			PlayAnimation("idle", false, fSv);
			StopFreeze();
		}

		if (_octopusID == 25)
		{
			Transform bone_position = _trench.GetBoneTransform();
			// The bone angle is cut to whole degrees before the base position is rotated.
			Vector2 v2 = (Vector2)FH2Tool.GetPointRotationAngle(_fish25Position, (int)bone_position.localEulerAngles.z);			
			transform.localPosition = new Vector3(v2.x, v2.y, transform.localPosition.z);
			int a = GetOctopusToCenterAngle(v2);
			// For example, a point straight below the origin gives an angle of 0, so the rotation
			// is -90.
			transform.localEulerAngles = new Vector3(0, 0, a - 90);
		}
		else if (_octopusID == 26)
		{
			Transform bone_position = _trench.GetBoneTransform();
			Vector2 v2 = (Vector2)FH2Tool.GetPointRotationAngle(_fish26Position, (int)bone_position.localEulerAngles.z);			
			transform.localPosition = new Vector3(v2.x, v2.y, transform.localPosition.z);
			transform.localEulerAngles = new Vector3(0, 0, GetOctopusToCenterAngle(v2) - 90);
		}
		else if (_octopusID == 27)
		{
			Transform bone_position = _trench.GetBoneTransform();
			Vector2 v2 = (Vector2)FH2Tool.GetPointRotationAngle(_fish27Position, (int)bone_position.localEulerAngles.z);			
			transform.localPosition = new Vector3(v2.x, v2.y, transform.localPosition.z);
			transform.localEulerAngles = new Vector3(0, 0, GetOctopusToCenterAngle(v2) - 90);
		}
	}
			
	public void OctopusFeetInit(FH2EventStruct.MapDataStruct mapData, FH2BGTrench trench, GameObject freezeEffect)
	{
		// A death tween left from earlier use is killed so it cannot act on the reused object.
		if (_deadTween != null)
		{
			_deadTween.Kill();
			_deadTween = null;
		}

		_oriFreezeEffect = freezeEffect;

		_mapData = mapData;

		//得到怪物原始資訊
		if (_xmlData == null)
			_xmlData = cs_xml_data.getInstance.GetFH2FishData(_mapData.GetID());

		_trench = trench;
		_octopusID = mapData.GetID();

		this.transform.localScale = Vector3.one;
		PlayAnimation("ready", false, 1.0f);
		_bDead = false;

		switch(_octopusID)
		{
		case 25:
			_bone = 1;
			transform.localPosition = _fish25Position;
			transform.localEulerAngles = new Vector3(0,0,90);
			break;
		case 26:
			_bone = 2;
			// ID 26 keeps whatever rotation the object already has.
			transform.localPosition = _fish26Position;
			break;
		case 27:
			_bone = 3;
			transform.localPosition = _fish27Position;
			transform.localEulerAngles = new Vector3(0,0,-164);
			break;
		}
		gameObject.SetActive(true);
		StartCoroutine(PlayIdle());
	}

	private IEnumerator PlayIdle()
	{
		yield return new WaitForSeconds(1.5f);
		PlayAnimation("idle", false, 1.0f);
	}
	

	/// <summary>
	/// Returns the signed angle in degrees between the point and the downward axis: acos(-y/|p|),
	/// negated for negative x. For example, (100,0) gives 90 and (-100,0) gives -90.
	/// </summary>
	private int GetOctopusToCenterAngle(Vector3 point)
	{
		Vector3 p = new Vector3(point.x, point.y, 0);
		float m = p.magnitude;
		float angle = Mathf.Acos(-p.y/m) * Mathf.Rad2Deg;
		if (point.x < 0) angle = -angle;

		return (int)angle;
	}
	
}
