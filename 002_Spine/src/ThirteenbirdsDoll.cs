/*
 * Plays Spine animations on this object's SkeletonAnimation, picking a random clip name from the
 * list for each mood. Idle loops and every other mood plays once. The Complete handler hooked up
 * in Awake then sends any finished non-looping track back to idle.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

[RequireComponent(typeof(SkeletonAnimation))]
public class ThirteenbirdsDoll : MonoBehaviour
{
	#region Public fields

	public string[] IdleNames;
	public string[] SadNames;
	public string[] HappyNames;
	public string[] AngryNames;
	public string[] ShockNames;

	#endregion
	#region Private fields

	private SkeletonAnimation _skeletonAnimation;

	#endregion
	private void Awake()
	{
		_skeletonAnimation = GetComponent<SkeletonAnimation>();
		_skeletonAnimation.state.Complete += OnPlayDollComplete;
	}

	public void PlayIdle()
	{
		Play(IdleNames, true);
	}

	public void PlaySad()
	{
		Play(SadNames, false);
	}

	public void PlayHappy()
	{
		Play(HappyNames, false);
	}

	public void PlayAngry()
	{
		Play(AngryNames, false);
	}

	public void PlayShock()
	{
		Play(ShockNames, false);
	}

	private void Play(string[] names, bool loop)
	{
		// An empty list falls back to string.Empty instead of indexing. Only a name that passes
		// the check below replaces what plays on track 0.
		var animName = names.Length > 0 ? names[RandomEx.GetInt(0, names.Length)] : string.Empty;
		if (!animName.ExIsNullOrEmpty())
		{
			_skeletonAnimation.AnimationState.SetAnimation(0, animName, loop);
		}
	}

	private void OnPlayDollComplete(TrackEntry trackEntry)
	{
		if (!trackEntry.Loop)
		{
			PlayIdle();
		}
	}
}
