/*
 * Spins like the base roulette but overshoots the stop angle by a random offset. It then eases
 * back by that offset in 0.3 s and raises onFinished.
 */
using UnityEngine;
using Holoville.HOTween;

public class roulette_classic : roulette_simlpe_base
{
	#region Public field

	public delegate void OnFinished();

	#endregion
	#region Public event

	public event OnFinished onFinished;

	#endregion
	public override void playRotationMode()
	{
		z_tmp = getLocalEulerAngleZ();

		// Random.Range with ints excludes the max, so the divisor is 2 to 5. With 45 degrees per
		// slot the offset is 22, 15, 11 or 9, and its sign is chosen at random.
		offset = (int)(index_angle / Random.Range(2, 6));
		int random = Random.Range(0, 2);
		offset = random == 1 ? offset : - offset;
		float rotateIndexAngle = index_angle * stop_index + z_tmp;
		float rotateAngle = -1080f + (rotateIndexAngle + offset);
		TweenParms tweenParams = new TweenParms();
		tweenParams.Prop("localRotation", new Vector3(0, 0, rotateAngle));
		tweenParams.Ease(EaseType.EaseInOutCirc);
		tweenParams.OnComplete(turnOffset);
		HOTween.To(trans_roulette, stopTime, tweenParams);
	}

	private void turnOffset()
	{
		z_tmp = getLocalEulerAngleZ();
		TweenParms tweenParams = new TweenParms();
		tweenParams.Prop("localRotation", new Vector3(0, 0, z_tmp - offset));
		tweenParams.Ease(EaseType.Linear);
		tweenParams.OnComplete(finish);
		HOTween.To(trans_roulette, .3f, tweenParams);
	}

	private void finish()
	{
		this.onFinished();
	}
}
