/*
 * Drives a basketball-themed VIP animation. initShow caches the sprites, resets them and builds
 * two reusable sub-show sequences (normal and fast dribble); playSubShow_before restarts one of
 * them. playMainShow runs a one-shot sequence: the player throws from a height chosen by
 * _specialIconIndex, the basket plays a wild animation chosen by _specialIconID while the player
 * runs off to the right, and then the player fades out. Plate shows look up the symbolLoc_<index>
 * clones that the base class created in the plate layer, and reset returns both players to y =
 * -2000 and hides the baskets.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
public class cs_vipShow_basketball : cs_vipShow_base
{
	private GameObject _mainAnchor;

	private GameObject _mainBasket;

	private PackedSprite _mainBasketPS;

	private GameObject _mainBasketForAnim;

	private PackedSprite _mainBasketForAnimPS;

	private GameObject _mainBasketBallPlayer;

	private PackedSprite _mainBasketBallPlayerPS;

	private GameObject _subBasketPlayer;

	private PackedSprite _subBasketPlayerPS;

	private Sequence _seqSubShowFakeNormal;

	private Sequence _seqSubShowFakeFast;

	public override void initShow()
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogError("=== init Vip Show ===");
		}
		// Initialises HOTween here, before this show creates any sequence or tween.
		HOTween.Init(true, true, true);
		this._mainAnchor = this._mainShowLayer.transform.Find("Anchor").gameObject;
		this._mainBasket = this._mainShowLayer.transform.Find("Anchor/basket").gameObject;
		this._mainBasketPS = this._mainBasket.GetComponent<PackedSprite>();
		this._mainBasketForAnim = this._mainShowLayer.transform.Find("Anchor/basketAnim").gameObject;
		this._mainBasketForAnimPS = this._mainBasketForAnim.GetComponent<PackedSprite>();
		this._mainBasketBallPlayer = this._mainShowLayer.transform.Find("Anchor/basketball_player").gameObject;
		this._mainBasketBallPlayerPS = this._mainBasketBallPlayer.GetComponent<PackedSprite>();
		this.resetMain();
		// AutoKill(false) keeps these sequences alive after they complete, so Restart can replay
		// them on every spin; the main sequence, by contrast, is rebuilt on each call.
		this._seqSubShowFakeNormal = new Sequence(new SequenceParms().AutoKill(false));
		this._seqSubShowFakeFast = new Sequence(new SequenceParms().AutoKill(false));
		this._subBasketPlayer = this._subShowLayer.transform.Find("basketball_player").gameObject;
		this._subBasketPlayerPS = this._subBasketPlayer.GetComponent<PackedSprite>();
		this.setSubShow();
		this.resetSub();
	}

	private void resetMain()
	{
		this._mainBasket.SetActive(false);
		this._mainBasketForAnim.SetActive(false);
		// Parks the player at y = -2000, well away from the heights -498, -300 and -100 that the
		// throw and dribble callbacks use.
		this._mainBasketBallPlayer.transform.localPosition = new Vector3(-485f, -2000f, 0f);
		this._mainBasketBallPlayerPS.StopAnim();
		// Restores full opacity after the fade in _callPlayerDisappear.
		this._mainBasketBallPlayerPS.Color = new Color(1f, 1f, 1f, 1f);
	}

	private void setSubShow()
	{
		// Whenever the sub player's animation completes, its sprite turns transparent; resetSub
		// and the dribble callbacks set it back to opaque.
		this._subBasketPlayerPS.SetAnimCompleteDelegate(delegate(SpriteBase sb)
		{
			sb.SetColor(new Color(1f, 1f, 1f, 0f));
		});
		this._seqSubShowFakeNormal.AppendCallback(new TweenDelegate.TweenCallback(this._callPlayerRunFake));
		this._seqSubShowFakeNormal.AppendInterval(0.1f);
		this._seqSubShowFakeFast.AppendCallback(new TweenDelegate.TweenCallback(this._callPlayerRunFakeFast));
		this._seqSubShowFakeFast.AppendInterval(0.1f);
	}

	private void resetSub()
	{
		this._subBasketPlayerPS.StopAnim();
		this._subBasketPlayerPS.Color = new Color(1f, 1f, 1f, 1f);
		// Reparents the player back to the sub layer, then parks it at y = -2000 and keeps it
		// active.
		this._subBasketPlayer.transform.parent = this._subShowLayer.transform;
		this._subBasketPlayer.transform.localPosition = new Vector3(-485f, -2000f, 0f);
		this._subBasketPlayer.SetActive(true);
	}

	public override void playMainShow()
	{
		this._mainShowLayer.SetActive(true);
		// Moves the whole anchor to _mainShowPos, the cell position that the base registration
		// records for a special symbol (zero if none was recorded).
		this._mainAnchor.transform.localPosition = this._mainShowPos;
		this._mainAnchor.SetActive(true);
		this._mainBasket.SetActive(true);
		this._mainBasketBallPlayer.transform.localPosition = new Vector3(-485f, -2000f, 0f);
		// Timeline: the throw at 0 s, the basket animation and run at 1.1 s, and the fade at 2.5
		// s. The 2.1 s run lasts until 3.2 s, so the player keeps moving while the 0.3 s fade runs
		// from 2.5 to 2.8 s.
		Sequence mainSeq = new Sequence(new SequenceParms().AutoKill(true));
		mainSeq.AppendCallback(new TweenDelegate.TweenCallback(this._callPlayerThrowBall));
		mainSeq.AppendInterval(1.1f);
		mainSeq.AppendCallback(new TweenDelegate.TweenCallback(this._callBasketThrowIn));
		mainSeq.AppendCallback(new TweenDelegate.TweenCallback(this._callPlayerRunaway));
		mainSeq.AppendInterval(1.4f);
		mainSeq.AppendCallback(new TweenDelegate.TweenCallback(this._callPlayerDisappear));
		mainSeq.Play();
	}

	public override void playPlateShow(bool isSpecialSymbol = false)
	{
		this._plateShowLayer.SetActive(true);
		if (isSpecialSymbol)
		{
			this.onSpecialPlateShow();
		}
		else
		{
			this.onOhterPlateShow();
		}
	}

	public override void playSubShow_before(bool isFastspin = false)
	{
		this._subShowLayer.SetActive(true);
		if (isFastspin)
		{
			// Restart replays the sequence from its beginning, so calling it again mid-play begins
			// a fresh dribble.
			this._seqSubShowFakeFast.Restart();
		}
		else
		{
			this._seqSubShowFakeNormal.Restart();
		}
	}

	public override void playSubShow_after(bool isFastspin = false)
	{
	}

	public override void reset()
	{
		this.resetMain();
		this.resetSub();
	}

	public void _callPlayerRunFake()
	{
		this._subBasketPlayer.transform.localPosition = new Vector3(-485f, -300f, 0f);
		this._subBasketPlayerPS.SetColor(new Color(1f, 1f, 1f, 1f));
		// loopCycles = 0 plays the dribble once, so the completion delegate fires and makes the
		// player transparent; the throw animations use the same setting, while run uses -1 to
		// loop.
		this._subBasketPlayerPS.GetAnim("dribble_01").loopCycles = 0;
		this._subBasketPlayerPS.PlayAnim("dribble_01");
	}

	public void _callPlayerRunFakeFast()
	{
		this._subBasketPlayer.transform.localPosition = new Vector3(-485f, -300f, 0f);
		this._subBasketPlayerPS.SetColor(new Color(1f, 1f, 1f, 1f));
		this._subBasketPlayerPS.GetAnim("dribble_02").loopCycles = 0;
		this._subBasketPlayerPS.PlayAnim("dribble_02");
	}

	public void _callPlayerThrowBall()
	{
		// Only cells 6, 7 and 8 start a throw, at y = -498, -300 and -100; any other index leaves
		// the player at y = -2000 with no animation.
		switch (this._specialIconIndex)
		{
		case 6:
			this._mainBasketBallPlayer.transform.localPosition = new Vector3(-485f, -498f, 0f);
			this._mainBasketBallPlayerPS.GetAnim("action_01").loopCycles = 0;
			this._mainBasketBallPlayerPS.PlayAnim("action_01");
			break;
		case 7:
			this._mainBasketBallPlayer.transform.localPosition = new Vector3(-485f, -300f, 0f);
			this._mainBasketBallPlayerPS.GetAnim("action_02").loopCycles = 0;
			this._mainBasketBallPlayerPS.PlayAnim("action_02");
			break;
		case 8:
			this._mainBasketBallPlayer.transform.localPosition = new Vector3(-485f, -100f, 0f);
			this._mainBasketBallPlayerPS.GetAnim("action_03").loopCycles = 0;
			this._mainBasketBallPlayerPS.PlayAnim("action_03");
			break;
		}
	}

	public void _callBasketThrowIn()
	{
		this._mainBasket.SetActive(false);
		this._mainBasketForAnim.SetActive(true);
		string _actionName = string.Empty;
		// Symbol ids 8 to 12 map to symbol_6_wild through symbol_10_wild (id minus two); any other
		// id, including the initial -1, falls back to symbol_6_wild.
		switch (this._specialIconID)
		{
		case 8:
			_actionName = "symbol_6_wild";
			break;
		case 9:
			_actionName = "symbol_7_wild";
			break;
		case 10:
			_actionName = "symbol_8_wild";
			break;
		case 11:
			_actionName = "symbol_9_wild";
			break;
		case 12:
			_actionName = "symbol_10_wild";
			break;
		default:
			_actionName = "symbol_6_wild";
			break;
		}
		this._mainBasketForAnimPS.GetAnim(_actionName).loopCycles = 0;
		this._mainBasketForAnimPS.PlayAnim(_actionName);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
	}

	public void _callPlayerRunaway()
	{
		this._mainBasketBallPlayerPS.GetAnim("run").loopCycles = -1;
		this._mainBasketBallPlayerPS.PlayAnim("run");
		TweenParms _tParms = new TweenParms();
		// Runs right to x = 580 at the current height and z = -5, linearly over 2.1 s.
		_tParms.Prop("localPosition", new Vector3(580f, this._mainBasketBallPlayer.transform.localPosition.y, -5f));
		_tParms.Ease(EaseType.Linear);
		float _duration = 2.1f;
		HOTween.To(this._mainBasketBallPlayer.transform, _duration, _tParms);
	}

	public void _callPlayerDisappear()
	{
		TweenParms _tParms = new TweenParms();
		_tParms.Prop("Color", new Color(1f, 1f, 1f, 0f));
		_tParms.Ease(EaseType.Linear);
		float _duration = 0.3f;
		// Fades only the sprite's alpha; the position stays wherever the run tween has taken it.
		HOTween.To(this._mainBasketBallPlayerPS, _duration, _tParms);
	}

	private void playSpecialPlate(GameObject symbol_anchor)
	{
		Transform _symbol = symbol_anchor.transform.Find("symbol");
		if (_symbol != null)
		{
			symbol_anchor.SetActive(true);
			symbol_anchor.transform.localScale = Vector3.one;
			GameObject _word = _symbol.gameObject;
			PackedSprite _wordPS = _word.GetComponent<PackedSprite>();
			_word.SetActive(true);
			UVAnimation _anim = _wordPS.GetAnim("effect");
			// Jumps straight to the last frame of the effect animation instead of playing it, so
			// the special cell appears already finished.
			_wordPS.SetFrame("effect", _anim.GetFrameCount() - 1);
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 2), false);
		}
	}

	private void playOtherPlate(GameObject symbol_anchor)
	{
		Transform symbol = symbol_anchor.transform.Find("symbol");
		if (symbol != null)
		{
			symbol_anchor.SetActive(true);
			symbol_anchor.transform.localScale = Vector3.one;
			GameObject word = symbol.gameObject;
			PackedSprite wordPS = word.GetComponent<PackedSprite>();
			word.SetActive(true);
			wordPS.PlayAnim("effect");
		}
	}

	private void playPlateWordAnim(GameObject symbol_anchor, bool hasPrizeEffect = true)
	{
		Transform word_effect = symbol_anchor.transform.Find("symbol");
		if (word_effect != null)
		{
			symbol_anchor.SetActive(true);
			symbol_anchor.transform.localScale = Vector3.one;
			GameObject word_object = word_effect.gameObject;
			PackedSprite word_ps = word_object.GetComponent<PackedSprite>();
			word_object.SetActive(true);
			word_ps.PlayAnim("effect");
		}
	}

	private void onSpecialPlateShow()
	{
		// Only the clone named for _specialIconIndex plays; for example, index 7 matches
		// symbolLoc_7, and the initial -1 matches no clone.
		string _specialPath = "symbolLoc_" + this._specialIconIndex;
		for (int i = 0; i < this._plateShowLayer.transform.childCount; i++)
		{
			GameObject symbol_ref_gameobject = this._plateShowLayer.transform.GetChild(i).gameObject;
			if (symbol_ref_gameobject.name == _specialPath)
			{
				this.playSpecialPlate(symbol_ref_gameobject);
			}
		}
	}

	private void onOhterPlateShow()
	{
		for (int i = 0; i < this._plateShowLayer.transform.childCount; i++)
		{
			GameObject symbol_ref_gameobject = this._plateShowLayer.transform.GetChild(i).gameObject;
			string _specialPath = "symbolLoc_" + this._specialIconIndex;
			// Plays every other clone that has a child named word; playOtherPlate then animates
			// that clone's symbol child, and does nothing when there is none.
			if (symbol_ref_gameobject.name != _specialPath && symbol_ref_gameobject.transform.Find("word") != null)
			{
				this.playOtherPlate(symbol_ref_gameobject);
			}
		}
	}

	/// <summary>
	/// Plays the effect on the clone for whichever cell is passed, regardless of the special index.
	/// </summary>
	public override void onPlateShowByIndex(int index)
	{
		string _specialPath = "symbolLoc_" + index;
		for (int i = 0; i < this._plateShowLayer.transform.childCount; i++)
		{
			GameObject symbol_ref_gameobject = this._plateShowLayer.transform.GetChild(i).gameObject;
			if (symbol_ref_gameobject.name == _specialPath)
			{
				this.playPlateWordAnim(symbol_ref_gameobject, true);
			}
		}
	}
}
