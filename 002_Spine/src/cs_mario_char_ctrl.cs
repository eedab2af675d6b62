/*
 * Drives a character sprite and four overlay effects (circle, star, light and paper) on one
 * object, using PackedSprite clips and HOTween tweens. Awake looks up the children, makes the
 * background transparent and runs each Init, which caches child objects and hides the effect
 * roots. PlayMarioAnim switches character clips and chains follow-up clips through the sprite's
 * completion delegate. PlayEffectAnim starts an effect only while its lock flag is clear. The
 * circle, star and light effects set that flag and show their root, and the completion of one
 * chosen tween hides the root and clears the flag. The paper effect plays its three groups one
 * after another through sequences that call back into PlayPaperGroupAnim.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_mario_char_ctrl : MonoBehaviour
{
	PackedSprite					MarioPS;
	PackedSprite					_bgPS;

	/// <summary>
	/// Only read to skip a repeated Idle request; callbacks overwrite it with the clip actually
	/// playing.
	/// </summary>
	private string					lastAnim = string.Empty;
	/// <summary>
	/// Set when an effect starts and cleared by its end callback, so PlayEffectAnim ignores a
	/// repeat request while that effect runs.
	/// </summary>
	private bool					animeLockStar;
	private bool					animeLockCircle;
	private bool					animeLockLight;
	private bool					animeLockPaper;
	
	private bool					animeLockBlue;
	
	GameObject						_circleRoot;
	GameObject[]					_circle;
	PackedSprite[]					_circlePS;
	private const int				CIRCLE_NUM = 2;
	
	GameObject						_starRoot;
	GameObject[]					_star;
	PackedSprite[]					_starPS;
	/// <summary>
	/// Target local position per star index, nine entries matching STAR_NUM.
	/// </summary>
	private Vector3[]				_starEndPos = new Vector3[]{
		new Vector3(256.0783f,161.6808f,-0.899996f),
		new Vector3(191.8077f,323.3617f,-0.799992f),
		new Vector3(-16.06767f,304.2813f,-0.70008f),
		new Vector3(-176.7443f,-257.0826f,-0.6004f),
		new Vector3(-289.2179f,124.5244f,-0.5f),
		new Vector3(-301.2687f,-81.34255f,-0.3996f),
		new Vector3(-162.6851f,254.0699f,-0.29992f),
		new Vector3(280.1798f,289.2179f,-0.200008f),
		new Vector3(352.4843f,95.40176f,-0.100004f)
	};
	/// <summary>
	/// Stars 0 to 4 keep scale 1; stars 5 to 8 grow to 1.5 in x and y.
	/// </summary>
	private Vector3[]				_starEndScale = new Vector3[]{
		Vector3.one*1,Vector3.one*1,Vector3.one*1,Vector3.one*1,Vector3.one*1,
		new Vector3(1.5f,1.5f,1f),new Vector3(1.5f,1.5f,1f),new Vector3(1.5f,1.5f,1f),new Vector3(1.5f,1.5f,1f)
	};
	/// <summary>
	/// Per-star mode read in PlayStarAnim: 0 fades out, 1 only moves and spins, 2 also scales, 3
	/// scales and ends the effect; only star 8 is type 3.
	/// </summary>
	private int[]					_starParmType = new int[]{
		0,0,0,1,1,
		2,2,2,3
	};
	private const int				STAR_NUM = 9;
	
	GameObject						_lightRoot;
	[HideInInspector]
	public GameObject[]				_lightGroup;
	public LIGHT[] 					_light;
	private const int				LIGHT_GROUP = 2;
	
	
	
	/// <summary>
	/// One sequence per paper group, used as a 0.4 second timer whose completion starts the next
	/// group.
	/// </summary>
	public Sequence[]				_paperGroupSeq;
	/// <summary>
	/// Index of the next paper group to start; reaching PAPER_GROUP stops the chain.
	/// </summary>
	private int						_nowPaperGroupSeqIndex;

	public PAPER[] 					_paper;
	private	const int				PAPER_GROUP = 3;
	
	[HideInInspector]
	public int						fakeTween;

	void Awake ()
	{
		MarioPS						= gameObject.transform.Find("marioChar").GetComponent<PackedSprite>();
		_bgPS						= gameObject.transform.Find("bg").GetComponent<PackedSprite>();
		_bgPS.Color					= new Color (1.0f, 1.0f, 1.0f, 0f);
		// Each Init finds children by fixed path names, so a missing child makes the following
		// .gameObject access throw.
		InitCircleAnim				();
		InitStarAnim				();
		InitLightAnim				();
		InitPaperAnim				();
	}
	
	public void PlayMarioAnim(string anim)
	{
		// Clears the callback left by the previous clip so a stale follow-up cannot fire after
		// switching; the cases below set a new one where needed.
		MarioPS.SetAnimCompleteDelegate(null);
		switch(anim)
		{
		case "Idle":
			if(lastAnim == "Idle")
			{
				return;
			}
			MarioPS.PlayAnim			("Idle");
			break;
		case "Awake":
			MarioPS.SetAnimCompleteDelegate(ReturnIdle);
			MarioPS.PlayAnim			("Awake");
			break;
		case "NormalRun":
			// The run and jump clips stop the current clip first; Awake and Wait start over it
			// directly.
			MarioPS.StopAnim			();
			MarioPS.SetAnimCompleteDelegate(ReturnIdle);
			MarioPS.PlayAnim			("NormalRun");
			break;
		case "ScatterRun":
			MarioPS.StopAnim			();
			MarioPS.SetAnimCompleteDelegate(ReturnIdle);
			MarioPS.PlayAnim			("ScatterRun");
			break;
		case "Wait":
			MarioPS.SetAnimCompleteDelegate			(Wait0Finished);
			MarioPS.PlayAnim			("Wait0");
			break;
		case "Jump":
			MarioPS.StopAnim			();
			MarioPS.SetAnimCompleteDelegate(Jump0Finished);
			MarioPS.PlayAnim			("Jump0");
			break;
		// Unknown names return here and leave lastAnim unchanged.
		default:
			return;
		}
		// Stores the requested name, e.g. "Wait" although Wait0 is playing; the completion
		// callbacks later replace it with "Wait1", "Jump1" or "Idle".
		lastAnim						= anim;
	}
	
	public void PlayEffectAnim(string anim)
	{
		switch(anim)
		{
		case "Paper":
			if(animeLockPaper)
			{
				return;
			}
			// Each paper request restarts from group 0.
			_nowPaperGroupSeqIndex		= 0;
			PlayPaperGroupAnim			();
			break;
		case "Circle":
			if(animeLockCircle)
			{
				return;
			}
			PlayCirceAnim				();
			break;
		case "Star":
			if(animeLockStar == true)
			{
				return;
			}
			PlayStarAnim				();
			break;
		case "Light":
			if(animeLockLight)
			{
				return;
			}
			PlayLightGroupAnim			();
			break;
		case "Blue":
			if(animeLockBlue)
			{
				return;
			}
			break;
		}
	}
	
	private void Wait0Finished(SpriteBase sp)
	{
		MarioPS.PlayAnim				("Wait1");
		lastAnim						= "Wait1";
	}
	
	private void Jump0Finished(SpriteBase sp)
	{
		// Jump1 gets ReturnIdle, so a jump ends as Jump0, Jump1, then Idle.
		MarioPS.SetAnimCompleteDelegate(ReturnIdle);
		MarioPS.PlayAnim				("Jump1");
		lastAnim						= "Jump1";
	}
	
	private void ReturnIdle(SpriteBase sp)
	{
		// Cleared first so that the looping Idle triggers no further callback.
		MarioPS.SetAnimCompleteDelegate(null);
		MarioPS.PlayAnim				("Idle");
		lastAnim						= "Idle";
	}

	public void InitCircleAnim()
	{
		_circleRoot						= gameObject.transform.Find("circle").gameObject;
		_circle							= new GameObject[CIRCLE_NUM];
		_circlePS						= new PackedSprite[CIRCLE_NUM];
		for(int i = 0; i < CIRCLE_NUM; i++)
		{
			_circle [i]					= gameObject.transform.Find("circle/circle" + i).gameObject;
			_circlePS [i]				= _circle[i].GetComponent<PackedSprite>();
		}
		_circleRoot.SetActive			(false);
	}
	
	/// <summary>
	/// Both rings start opaque at scale 1, then grow to about 3.5 while fading out. Ring 0 takes 2
	/// seconds and ring 1 takes 1 second, and EndCirceAnim hangs on ring 1's scale tween, so the
	/// root hides after 1 second.
	/// </summary>
	public void PlayCirceAnim()
	{
		animeLockCircle					= true;
		_circleRoot.SetActive			(true);
		_circlePS [0].Color				= new Color(1f,1f,1f,1f);
		HOTween.To(_circlePS [0], 2f, new TweenParms().Prop("Color",new Color(1f,1f,1f,0f)).Ease(EaseType.Linear));
		_circlePS [1].Color				= new Color(1f,1f,1f,1f);
		HOTween.To(_circlePS [1], 1f, new TweenParms().Prop("Color",new Color(1f,1f,1f,0f)).Ease(EaseType.Linear));
		_circle [0].transform.localScale	= Vector3.one;
		HOTween.To(_circle [0].transform, 2f, new TweenParms().Prop("localScale",new Vector3(3.499484f, 3.499484f, 1f)).Ease(EaseType.Linear));
		_circle [1].transform.localScale	= Vector3.one;
		HOTween.To(_circle [1].transform, 1f, new TweenParms().Prop("localScale",new Vector3(3.499484f, 3.499484f, 1f)).Ease(EaseType.Linear).OnComplete(EndCirceAnim));
	}
	
	public void EndCirceAnim()
	{
		_circleRoot.SetActive(false);
		animeLockCircle					= false;
	}

	public void InitStarAnim()
	{
		_starRoot						= gameObject.transform.Find("star").gameObject;
		_star							= new GameObject [STAR_NUM];
		_starPS							= new PackedSprite [STAR_NUM];
		for(int i = 0; i < STAR_NUM; i++)
		{
			_star [i]					= gameObject.transform.Find("star/star" + i).gameObject;
			_starPS [i]					= _star[i].GetComponent<PackedSprite>();
			_star [i].transform.localPosition = new Vector3(0f, 0f, _star [i].transform.localPosition.z);
			_star [i].transform.localPosition = Vector3.one;
		}
		_starRoot.SetActive				(false);
	}
	
	public void PlayStarAnim()
	{
		animeLockStar					= true;
		_starRoot.SetActive				(true);
		for(int i = 0; i < STAR_NUM; i++)
		{
			// Each star restarts at the origin with its z kept, then moves to its end position
			// over 2 seconds while spinning.
			_star [i].transform.localPosition = new Vector3(0f, 0f, _star [i].transform.localPosition.z);
			HOTween.To(_star [i].transform, 2f, new TweenParms().Prop("localPosition", _starEndPos [i]).Ease(EaseType.EaseOutSine));
			_star [i].transform.localEulerAngles = Vector3.zero;
			// The z read here was zeroed on the line above, so the spin target is 540 degrees.
			HOTween.To(_star [i].transform, 2f,	new TweenParms().Prop("localEulerAngles",new Vector3(0f, 0f, _star [i].transform.localEulerAngles.z + 540f)).Ease(EaseType.EaseOutSine));
			switch(_starParmType [i])
			{
			case 0:
				// Forced opaque, then faded over 1 second after a 1 second delay, so the fade ends
				// together with the 2 second motion.
				_starPS [i].Color	= new Color(_starPS [i].Color.r, _starPS [i].Color.g, _starPS [i].Color.b, 1f);
				HOTween.To(_starPS [i], 1f, new TweenParms().Prop("Color", new Color(_starPS [i].Color.r, _starPS [i].Color.g, _starPS [i].Color.b, 0f)).Ease(EaseType.Linear).Delay(1f));
				break;
			case 1:
				break;
			case 2:
				_star [i].transform.localScale = Vector3.one;
				HOTween.To(_star [i].transform, 2f, new TweenParms().Prop("localScale", _starEndScale [i]).Ease(EaseType.Linear));
				break;
			case 3:
				_star [i].transform.localScale = Vector3.one;
				// Star 8's 2 second scale tween carries the end callback; every star tween also
				// finishes at 2 seconds.
				HOTween.To(_star [i].transform, 2f, new TweenParms().Prop("localScale", _starEndScale [i]).Ease(EaseType.Linear).OnComplete(EndStarAnim));
				break;
			}
		}
	}
	
	public void EndStarAnim()
	{
		_starRoot.SetActive				(false);
		animeLockStar					= false;
	}

	public void InitLightAnim()
	{
		_lightRoot						= gameObject.transform.Find("light").gameObject;
		_lightGroup						= new GameObject [LIGHT_GROUP];
		for(int i = 0; i < LIGHT_GROUP; i++)
		{
			_lightGroup [i]				= gameObject.transform.Find("light/group" + i).gameObject;
		}
		// Built only when none exist, so repeated calls keep the same LIGHT objects.
		if(_light == null)
		{
			_light						= new LIGHT[LIGHT_GROUP];
			for(int i = 0; i < LIGHT_GROUP; i++)
			{
				_light [i]				= new LIGHT ();
				_light [i].Init			(gameObject, i);
			}
		}
		_lightRoot.SetActive			(false);
	}
	
	public void PlayLightGroupAnim()
	{
		animeLockLight					= true;
		_lightRoot.SetActive			(true);
		// Group 0 turns to +360 degrees and group 1 to -360 degrees over 12 seconds. Only group
		// 1's tween ends the effect.
		TweenParms[] tp					= new TweenParms[]{
			new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360f)).Ease(EaseType.Linear),
			new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -360f)).Ease(EaseType.Linear).OnComplete(EndLightGroupAnim)
		};
		for(int i = 0; i < LIGHT_GROUP; i++)
		{
			_light [i].Alpha			= 255f;
			// Lights stay fully visible for 9 seconds, then fade over 3, so the fade ends together
			// with the 12 second rotation.
			HOTween.To(_light [i], 3f, new TweenParms().Prop("Alpha", 0).Delay(9f));
			_lightGroup [i].transform.localEulerAngles = Vector3.zero;
			HOTween.To(_lightGroup [i].transform, 12f, tp [i]);
		}
	}
	
	public void EndLightGroupAnim()
	{
		_lightRoot.SetActive			(false);
		animeLockLight					= false;
	}
	
	/// <summary>
	/// Holds the four light sprites of one group. Alpha runs on a 0 to 255 scale so HOTween can
	/// tween it by property name.
	/// </summary>
	public class LIGHT
	{
		private static int LIGHT_NUM   = 4;
		private float alpha;
		private GameObject[] light;
		private PackedSprite[] _lightPS;
		
		public LIGHT()
		{
			
		}
		
		public void Init(GameObject parent, int index)
		{
			light						= new GameObject[LIGHT_NUM];
			_lightPS					= new PackedSprite[LIGHT_NUM];
			for(int i = 0; i < LIGHT_NUM; i++)
			{
				light [i]				= parent.transform.Find("light/group" + index + "/light" + i).gameObject;
				_lightPS [i]			= light[i].GetComponent<PackedSprite>();
			}
		}
		
		public float Alpha 
		{
			get 
			{
				return alpha;
			}
			
			set 
			{
				alpha					= value;
				for(int i = 0; i < LIGHT_NUM; i++)
				{
					// Converted to a color alpha, e.g. 127.5 gives 0.5.
					_lightPS [i].Color	= new Color(1f, 1f, 1f, alpha / 255);
				}
			}
		}
	}

	public void InitPaperAnim()
	{
		if(_paper == null)
		{
			_paper						= new PAPER[PAPER_GROUP];
			for(int i = 0; i < PAPER_GROUP; i++)
			{
				_paper [i]				= new PAPER ();
				_paper [i].Init			(gameObject, i);
			}
		}

 		if(_paperGroupSeq == null)
 		{
 			_paperGroupSeq				= new Sequence [PAPER_GROUP];
 			for(int i = 0; i < PAPER_GROUP; i++)
 			{
 				// AutoKill(false) keeps the sequence alive so Restart can replay it. Its
 				// completion calls PlayPaperGroupAnim, which starts the next group.
 				_paperGroupSeq [i]		= new Sequence (new SequenceParms().AutoKill(false).OnComplete(PlayPaperGroupAnim));
 				_paperGroupSeq [i].Append(HOTween.To(this, 0.4f, new TweenParms().Prop("fakeTween", fakeTween).Ease(EaseType.Linear)));
 			}
  		}
	}
	
	/// <summary>
	/// Trace: index 0 starts group 0 and becomes 1. 0.4 seconds later sequence 0 completes and
	/// starts group 1, then group 2. The last completion finds the index at 3 and stops.
	/// </summary>
	public void PlayPaperGroupAnim()
	{
		if(_nowPaperGroupSeqIndex == PAPER_GROUP)
		{
			animeLockPaper				= false;
			return;
		}
		// Reset to -1 so that the tween from -1 to 12 passes every paper index in turn. PAPER_NUM
		// / 10 is integer division, giving 1 second.
		_paper [_nowPaperGroupSeqIndex].PaperAnim = -1;
		HOTween.To(_paper [_nowPaperGroupSeqIndex], PAPER.PAPER_NUM / 10, new TweenParms().Prop("PaperAnim", PAPER.PAPER_NUM).Ease(EaseType.Linear));
		_paperGroupSeq [_nowPaperGroupSeqIndex].Restart();
		_nowPaperGroupSeqIndex++;
	}
	
	/// <summary>
	/// Twelve paper sprites of one group, each with a reusable three-step sequence: fly to a first
	/// point, fall to a second, fade out.
	/// </summary>
	public class PAPER
	{
		public GameObject[] paper;
		public PackedSprite[] _paperPS;
		public UnityEngine.Color[] paperColor;
		public Sequence[] paperSeq;
		public int nowPaperSeqIndex;
		public Vector3[] paperOrgPos;
		public static int PAPER_NUM    = 12;
		/// <summary>
		/// First waypoint per paper; Init scales x by 0.35 and y by -0.35.
		/// </summary>
		public Vector2[] paperStep1Pos = new Vector2[]{
			new Vector2(35.3f,130.4f),
			new Vector2(-58.4f,433.9f),
			new Vector2(516.4f,364.4f),
			new Vector2(22.4f,-107.5f),
			new Vector2(527.8f,17.5f),
			new Vector2(619.8f,193.1f),
			new Vector2(360.9f,-117.9f),
			new Vector2(-165.4f,242.4f),
			new Vector2(295.2f,493.9f),
			new Vector2(-170.4f,17.5f),
			new Vector2(190.9f,291.4f),
			new Vector2(372.3f,124.4f)
		};
		/// <summary>
		/// Second waypoint per paper; Init scales x by 0.35 and y by -0.55.
		/// </summary>
		public Vector2[] paperStep2Pos = new Vector2[]{
			new Vector2(60,390.9f),
			new Vector2(-33.6f,694.4f),
			new Vector2(491.6f,624.9f),
			new Vector2(47.2f,153),
			new Vector2(552.8f,280),
			new Vector2(644.8f,455.6f),
			new Vector2(355.9f,144.6f),
			new Vector2(-190.4f,504.9f),
			new Vector2(270.2f,756.4f),
			new Vector2(-195.4f,280),
			new Vector2(215.9f,553.9f),
			new Vector2(347.3f,386.9f)
		};
		/// <summary>
		/// Step durations come from integer division, e.g. paper 0 flies in for 16 / 10 = 1 second
		/// and falls for 98 / 20 = 4 seconds.
		/// </summary>
		public int fadeinTime  = 16;
		public int[] fallTime  = new int[]{
			98,87,110,100,101,114,93,121,107,94,86,105
		};
		public int fadeoutTime = 8;
		
		public PAPER()
		{
		
		}
		
		public void Init(GameObject parent, int index)
		{
			paper									= new GameObject [PAPER_NUM];
			_paperPS								= new PackedSprite [PAPER_NUM];
			paperColor								= new Color [PAPER_NUM];
			paperOrgPos								= new Vector3 [PAPER_NUM];
			paperSeq								= new Sequence [PAPER_NUM];
			for(int i = 0; i < PAPER_NUM; i++)
			{
				paper [i]							= parent.transform.Find("paper/group" + index + "/paper" + i).gameObject;
				_paperPS [i]						= paper[i].GetComponent<PackedSprite>();
				// The original color is saved, and the sprite stays transparent until its turn.
				paperColor [i]						= _paperPS[i].Color;
				_paperPS [i].Color					= new Color(paperColor [i].r, paperColor [i].g, paperColor [i].b, 0f);
				paperOrgPos [i]						= paper [i].transform.localPosition;
				paperSeq [i]						= new Sequence (new SequenceParms().AutoKill(false));
				// The Euler targets are large multiples of the time value, e.g. paper 0 turns to
				// (4320, 1440, 2880) degrees, giving many spins.
				paperSeq[i].Append					(HOTween.To(paper [i].transform, (fadeinTime - i) / 10, new TweenParms()
					.Prop	("localPosition",		new Vector3(paperStep1Pos[i].x * 0.35f, paperStep1Pos[i].y * -0.35f, paper [i].transform.localPosition.z))
					.Ease	(EaseType.Linear)
					.Prop	("localEulerAngles",	new Vector3((fadeinTime - i) * 270,(fadeinTime - i) * 90,(fadeinTime - i) * 180))));
				paperSeq[i].Append					(HOTween.To(paper [i].transform, fallTime[i] / 20, new TweenParms()
					.Prop	("localPosition",		new Vector3(paperStep2Pos[i].x * 0.35f, paperStep2Pos[i].y * -0.55f, paper [i].transform.localPosition.z))
					.Ease	(EaseType.Linear)
					.Prop	("localEulerAngles",	new Vector3(fallTime[i] * 135, fallTime[i] * 45, fallTime[i] * 90))));
				paperSeq [i].Append					(HOTween.To(_paperPS [i], fadeoutTime / 10, new TweenParms().Prop("Color", new Color(paperColor [i].r, paperColor [i].g, paperColor [i].b, 0f)).Ease(EaseType.Linear)));
			}
			// -1 means no paper has started yet, so a first assignment of 0 counts as a change.
			nowPaperSeqIndex						= -1;
		}
		
		public int PaperAnim 
		{
			get 
			{
				return nowPaperSeqIndex;
			}
			
			set 
			{
				// Repeated values are ignored, so each paper starts once per pass even if the
				// tween sets the same integer several times.
				if(value == nowPaperSeqIndex)
				{
					return;
				}
				nowPaperSeqIndex					= value;
				// The endpoints -1 and 12 are only recorded and start nothing.
				if(nowPaperSeqIndex < 0 || nowPaperSeqIndex >= PAPER_NUM)
				{
					return;
				}
				// Made opaque just before its sequence replays, and the last step fades it back to
				// transparent.
				_paperPS [nowPaperSeqIndex].Color	= new Color(paperColor [nowPaperSeqIndex].r, paperColor [nowPaperSeqIndex].g, paperColor [nowPaperSeqIndex].b, 1f);
				paperSeq[nowPaperSeqIndex].Restart();
			}
		}
	}
}
