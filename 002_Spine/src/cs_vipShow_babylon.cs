/*
 * Plays a reel-change effect. For each reel in the spin result's change set, it fades in one of
 * three prepositioned sprites and then starts that sprite's animation. When the line win is
 * positive, it also shows a base-times-multiplier total after a delay. initShow must run before
 * playMainShow or reset, because it fills the three-element reelShow array that both use, and
 * playMainShow also needs registerVipShow to have stored a result. reset hides the sprites, stops
 * a pending score coroutine and turns the total display off.
 */
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
public class cs_vipShow_babylon : cs_vipShow_base
{
	private const int REEL_SHOW_NUMBER = 3;

	private const string REEL_ITEM_NAME = "babylon";

	private GameObject[] reelShow;

	private Coroutine scoreShow;

	public override void initShow()
	{
		// An empty array means getReplaceSymbolAry reports no replaced positions, unless
		// registerVipShow later builds a new array for a normal VIP packet.
		this._replaceSymbol = new int[0];
		this.reelShow = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Transform anchor = this._mainShowLayer.transform.Find("Anchor/babylon_" + (i + 1));
			this.reelShow[i] = anchor.gameObject;
			// Spaces the sprites 190 units apart starting at x = -312, giving x = -312, -122 and
			// 68, all at y = -300, with z set to 21, 22 and 23.
			this.reelShow[i].transform.localPosition = new Vector3((float)(-312 + i * 190), -300f, (float)(0x15 + i));
			this.reelShow[i].SetActive(false);
		}
		string _parentMessageBoxName = "MessageBox_Root/MessageBox_Camera/MessageBox_Anchor";
		GameObject _MessageBoxCamObj = GameObject.Find(_parentMessageBoxName);
	}

	public override void playMainShow()
	{
		if (this.slot_result == null || this.slot_result.reelChangeInfo == null)
		{
			return;
		}
		this._mainShowLayer.SetActive(true);
		// Position i of this collection selects reelShow[i], so the collection must hold at most
		// three entries, one per prepared sprite.
		int[] reelIndex = SlotsVIPReelChange.GetSingleReelCollection();
		for (int i = 0; i < reelIndex.Length; i++)
		{
			if (SlotsVIPReelChange.Contain(this.slot_result.reelChangeInfo.reels, reelIndex[i]))
			{
				GameObject reelObj = this.reelShow[i];
				reelObj.SetActive(true);
				PackedSprite reelPS = reelObj.GetComponent<PackedSprite>();
				reelPS.StopAnim();
				// Starting at alpha 0 lets the tween fade in to alpha 1 over one second, and the
				// one-second interval lets that fade finish before PlayAnim(0) starts the frame
				// animation.
				reelPS.SetColor(new Color(1f, 1f, 1f, 0f));
				Sequence reelSeq = new Sequence();
				reelSeq.AppendCallback(new TweenDelegate.TweenCallback(delegate
				{
					HOTween.To(reelPS, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));
				}));
				reelSeq.AppendInterval(1f);
				reelSeq.AppendCallback(new TweenDelegate.TweenCallback(delegate
				{
					reelPS.PlayAnim(0);
				}));
				reelSeq.Play();
			}
		}
		// Only a positive line win shows the multiplied total; the handle is kept so reset can
		// stop the coroutine before it fires.
		if (this.slot_result.win_line_value > 0.0)
		{
			this.scoreShow = base.StartCoroutine(this.PlayScoreShow());
		}
		cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
	}

	private IEnumerator PlayScoreShow()
	{
		yield return new WaitForSeconds(1.3f);
		// Recovers the pre-multiplier win, for example a win of 300 with multiplier 3 shows a base
		// of 100 next to 300, 1.3 s after the main show starts.
		double _winBaseValue = this.slot_result.win_line_value / (double)this.slot_result.reelChangeInfo.multiplier;
		cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(true, _winBaseValue, this.slot_result.win_line_value, this.slot_result.reelChangeInfo.multiplier);
		yield break;
	}

	public override void playPlateShow(bool isSpecialSymbol = false)
	{
	}

	public override void playSubShow_before(bool isFastspin = false)
	{
	}

	public override void playSubShow_after(bool isFastspin = false)
	{
	}

	public override void reset()
	{
		for (int i = 0; i < this.reelShow.Length; i++)
		{
			this.reelShow[i].SetActive(false);
		}
		if (this.scoreShow != null)
		{
			base.StopCoroutine(this.scoreShow);
			this.scoreShow = null;
		}
		// Calls with false, zero values and multiplier 1 to turn the total display off, whether or
		// not a score show ran.
		cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(false, 0.0, 0.0, 1);
	}

	/// <summary>
	/// Unlike the base version, leaves _mainShowLayer active, so the reel sprites stay visible
	/// after the symbol and plate layers are hidden.
	/// </summary>
	public override void hideTrueSymbolLayer()
	{
		if (this._symbolLayer.activeSelf)
		{
			this._symbolLayer.SetActive(false);
		}
		if (this._plateShowLayer.activeSelf)
		{
			this._plateShowLayer.SetActive(false);
		}
	}
}
