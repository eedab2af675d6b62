/*
 * Spins trans_roulette with HOTween to the slot chosen by stop_index. Each slot spans 360/number
 * degrees, computed in Awake.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class roulette_simlpe_base : MonoBehaviour
{
	#region Public fields

	public int number;
	public int stop_index;
	public float stopTime;
	public Transform trans_roulette;

	#endregion
	#region Protected fields

	protected float index_angle;
	protected int offset;
	protected float z_tmp;

	#endregion
	void Awake()
	{
		index_angle = 360f / number;
		offset = 0;
		z_tmp = 0f;
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	public virtual void playRotationMode()
	{
		z_tmp = getLocalEulerAngleZ();

		float rotateIndexAngle = index_angle * stop_index + z_tmp;
		// The target is three full turns backward plus the slot angle, taken from the current z.
		// Example: with 8 slots, stop_index 2 and z 10, the slot angle is 45*2+10 = 100, so the
		// target is -980.
		float rotateAngle = -1080f + rotateIndexAngle;
		TweenParms tweenParams = new TweenParms();
		tweenParams.Prop("localRotation", new Vector3(0, 0, rotateAngle));
		tweenParams.Ease(EaseType.EaseInOutCirc);
		HOTween.To(trans_roulette, stopTime, tweenParams);
	}

	protected float getLocalEulerAngleZ()
	{
		return trans_roulette.localEulerAngles.z;
	}

	private IEnumerator tryRunRoulette()
	{
		yield return new WaitForSeconds(1);
		playRotationMode();
	}
}
