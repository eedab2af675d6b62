// Stand-in for SpriteManager 2 (SpriteRoot, SpriteBase, PackedSprite, UVAnimation, TextureAnim, CSpriteFrame):
// sprites keep their named animations, frame, colour, size and hidden state; animations step over the
// engine's frame clock and call the anim-complete delegate. Textures are blank; nothing is drawn.
using System;
using UnityEngine;

public delegate string GUIDFromPathDelegate(string path);

/// <summary>One frame of a sprite animation: where it sits on the (blank) packed texture.</summary>
[Serializable]
public class CSpriteFrame
{
	public Rect uvs = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>An animation as authored, before packing: its frames and how it plays.</summary>
[Serializable]
public class TextureAnim
{
	public string name = "";
	public int loopCycles = 0;
	public bool loopReverse = false;
	public float framerate = 15f;
	public CSpriteFrame[] spriteFrames = new CSpriteFrame[0];
}

/// <summary>
/// A played animation. loopCycles: 0 plays once, n plays n more times, -1 loops for ever; with
/// loopReverse each cycle runs forward and then back.
/// </summary>
[Serializable]
public class UVAnimation
{
	public string name = "";
	public int loopCycles = 0;
	public bool loopReverse = false;
	public float framerate = 15f;
	public int index = -1;
	public CSpriteFrame[] frames = new CSpriteFrame[0];

	int curFrame = 0;
	int stepDir = 1;
	int numLoops = 0;

	public UVAnimation() { }

	public UVAnimation(TextureAnim anim, int index)
	{
		name = anim.name;
		loopCycles = anim.loopCycles;
		loopReverse = anim.loopReverse;
		framerate = anim.framerate;
		frames = anim.spriteFrames;
		this.index = index;
	}

	public int GetFrameCount() { return frames.Length; }

	public int GetCurPosition() { return curFrame; }

	/// <summary>Seconds one run through the frames takes, loops not counted.</summary>
	public float GetLength() { return framerate > 0f ? frames.Length / framerate : 0f; }

	public void SetCurrentFrame(int f) { curFrame = Mathf.Clamp(f, 0, Mathf.Max(frames.Length - 1, 0)); }

	public void Reset() { curFrame = 0; stepDir = 1; numLoops = 0; }

	/// <summary>Moves to the next frame; false once the last cycle has ended (the frame stays on the last one).</summary>
	public bool GetNextFrame()
	{
		if (frames.Length == 0) return false;
		int next = curFrame + stepDir;
		if (next >= frames.Length || next < 0)
		{
			if (loopReverse && stepDir > 0 && frames.Length > 1)
			{
				stepDir = -1;
				next = frames.Length - 2;
			}
			else
			{
				if (loopCycles != -1 && numLoops >= loopCycles) return false;
				++numLoops;
				stepDir = 1;
				next = loopReverse && frames.Length > 1 ? 1 : 0;
			}
		}
		curFrame = next;
		return true;
	}
}

public abstract class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { UPPER_LEFT, UPPER_CENTER, UPPER_RIGHT, MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT }

	public Color color = Color.white;
	public float width = 0f;
	public float height = 0f;
	[SerializeField] protected bool hidden = false;

	public Color Color { get { return color; } set { SetColor(value); } }

	/// <summary>Pixel size of the shown image; with blank textures this is the sprite's own size.</summary>
	public Vector2 ImageSize { get { return new Vector2(width, height); } }

	public virtual void SetColor(Color c) { color = c; }

	public void SetSize(float w, float h) { width = w; height = h; }

	public virtual void Hide(bool tf)
	{
		hidden = tf;
		Renderer r = GetComponent<Renderer>();
		if (r != null) r.enabled = !tf;
	}

	public bool IsHidden() { return hidden; }
}

public abstract class SpriteBase : SpriteRoot, ISpriteAnimatable
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	protected AnimCompleteDelegate animCompleteDelegate;
	protected UVAnimation curAnim;
	protected bool animating = false;
	protected float timeSinceLastFrame = 0f;

	public ISpriteAnimatable prev { get; set; }
	public ISpriteAnimatable next { get; set; }

	/// <summary>Called (with this sprite) when a played animation has run all its cycles; null clears it.</summary>
	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animCompleteDelegate = del; }

	public UVAnimation GetCurAnim() { return curAnim; }

	protected virtual void Update() { if (animating) StepAnim(Time.deltaTime); }

	/// <summary>Advances the current animation by time seconds; false when it is not (or no longer) playing.</summary>
	public bool StepAnim(float time)
	{
		if (!animating || curAnim == null) return false;
		float frameTime = curAnim.framerate > 0f ? 1f / curAnim.framerate : 0f;
		timeSinceLastFrame += time;
		while (timeSinceLastFrame >= frameTime)
		{
			timeSinceLastFrame -= frameTime;
			if (!curAnim.GetNextFrame())
			{
				// Stopped before the callback runs, so that the callback may play another animation.
				animating = false;
				timeSinceLastFrame = 0f;
				if (animCompleteDelegate != null) animCompleteDelegate(this);
				return false;
			}
			if (frameTime <= 0f) break;
		}
		return true;
	}

	/// <summary>Stops the animation where it is and rewinds it for the next play.</summary>
	public void StopAnim()
	{
		animating = false;
		if (curAnim != null) curAnim.Reset();
	}

	/// <summary>Stops any animation and goes back to the static image.</summary>
	public void RevertToStatic()
	{
		animating = false;
		curAnim = null;
	}
}

public class PackedSprite : SpriteBase
{
	public UVAnimation[] animations = new UVAnimation[0];
	public TextureAnim[] textureAnimations = new TextureAnim[0];

	protected virtual void Awake()
	{
		// Animations authored as TextureAnims become the playable list when none are given directly.
		if (animations.Length == 0 && textureAnimations.Length > 0)
		{
			animations = new UVAnimation[textureAnimations.Length];
			for (int i = 0; i < textureAnimations.Length; ++i) animations[i] = new UVAnimation(textureAnimations[i], i);
		}
		for (int i = 0; i < animations.Length; ++i) animations[i].index = i;
	}

	public UVAnimation GetAnim(string name)
	{
		foreach (UVAnimation a in animations) if (a.name == name) return a;
		return null;
	}

	/// <summary>Plays anim from the given frame; unknown animations are ignored.</summary>
	public void PlayAnim(UVAnimation anim, int frame)
	{
		if (anim == null) return;
		curAnim = anim;
		anim.Reset();
		anim.SetCurrentFrame(frame);
		timeSinceLastFrame = 0f;
		animating = true;
	}

	public void PlayAnim(int index, int frame) { if (index >= 0 && index < animations.Length) PlayAnim(animations[index], frame); }

	public void PlayAnim(int index) { PlayAnim(index, 0); }

	public void PlayAnim(string name, int frame) { PlayAnim(GetAnim(name), frame); }

	public void PlayAnim(string name) { PlayAnim(GetAnim(name), 0); }

	/// <summary>Shows one frame of the named animation without playing it.</summary>
	public void SetFrame(string anim, int frame) { SetFrame(GetAnim(anim), frame); }

	public void SetFrame(int index, int frame) { if (index >= 0 && index < animations.Length) SetFrame(animations[index], frame); }

	void SetFrame(UVAnimation a, int frame)
	{
		if (a == null) return;
		animating = false;
		curAnim = a;
		a.SetCurrentFrame(frame);
	}

	/// <summary>Moves the current animation to the given frame.</summary>
	public void SetCurFrame(int index) { if (curAnim != null) curAnim.SetCurrentFrame(index); }
}
