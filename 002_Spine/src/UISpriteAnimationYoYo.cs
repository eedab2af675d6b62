/*
 * Plays a sprite's frames forward and then back, flipping _step at each end; Update moves one
 * frame for every 1/mFPS seconds of time it has stored up.
 */
using UnityEngine;

/// <summary>
/// Sprite animation that runs its frames forward and then back (first, ..., last, ..., first);
/// with loop off it stops after one round trip.
/// </summary>
public class UISpriteAnimationYoYo : UISpriteAnimation
{
    private int _step = 1;

    public int Framerate { get { return framesPerSecond; } set { framesPerSecond = value; } }

    public bool loop { get { return mLoop; } set { mLoop = value; } }

    public new void ResetToBeginning()
    {
        // Restores the forward direction, so a reset part way through the backward pass does not
        // start by playing backward.
        _step = 1;
        base.ResetToBeginning();
    }

    protected override void Update()
    {
        // With one frame, the turn-around index Count - 2 would be -1.
        if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / mFPS;
        // Loops so a long frame time can cover several frames at once.
        while (rate < mDelta && mActive)
        {
            mDelta -= rate;
            int next = mIndex + _step;
            if (next >= mSpriteNames.Count)
            {
                _step = -1;
                // Goes to Count - 2 so the last frame is not shown twice. With frames 0, 1, 2 it
                // plays 0, 1, 2, 1, 0.
                next = mSpriteNames.Count - 2;
            }
            else if (next < 0)
            {
                _step = 1;
                if (!mLoop)
                {
                    mActive = false;
                    break;
                }
                // Goes to frame 1 because frame 0 was just shown.
                next = 1;
            }
            mIndex = next;
            mSprite.spriteName = mSpriteNames[mIndex];
        }
    }
}
