/*
 * Runs a pick-a-bed bonus round on ten beds with three lives. Create binds each "BedBtnN" object
 * to a BED wrapper and the "LifeBoard" icons to a LIFE counter. Init then builds the reward source
 * and a cloned running-total board. Each touch opens one bed, and the outcome and score are read
 * by pick order (nowIndex), not by bed number. Losing the last life starts
 * GameAnimationPerformances, which reveals the rest of the board and calls End; Close and Reset
 * restore the beds, lives, flags and cloned scores for the next round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;


public class cs_BonusGameGhost : cs_BonusGameBase
{

	public cs_BonusGameGhost ()
	{
	}

	private cs_BonusRewardGhost _bonusRewardGhost;
	/// <summary>
	/// One wrapper per bed, indexed by the digit at the end of the bed's object name.
	/// </summary>
	private BED[] Bed;
	private LIFE Life;
	/// <summary>
	/// Marks beds already picked, so a second touch on the same bed is ignored.
	/// </summary>
	private bool[] isOpen;
	/// <summary>
	/// Count of values taken from the reward source so far; it decides what the next opened bed
	/// holds, whichever bed is touched.
	/// </summary>
	private int nowIndex;
	private int BED_NUM = 10;

	private UnityEngine.GameObject BoardScore;

	public override void Create ()
	{
		_isStart = false;

		Holoville.HOTween.HOTween.Init (true, true, true);

		Bed = new BED [BED_NUM];
		for (int i = 0; i < Bed.Length; i ++) {
			Bed [i] = new BED ();
			Bed [i].Init (_middle.transform.Find ("BedBtn" + i.ToString ()).gameObject, i);
		}
		
		Life = new LIFE ();
		Life.Init (_foreground.transform.Find ("LifeBoard").gameObject);
		
		
		isOpen = new bool[BED_NUM];
		for (int i = 0; i < isOpen.Length; i ++) {
			isOpen [i] = false;
		}

		nowIndex = 0;

		_isCreate = true;
	}

	/// <summary>
	/// Create runs only once per component; later rounds reuse the beds and lives that Reset
	/// restored.
	/// </summary>
	public override void Init (int gameLevel, int gamePlay, int[] rewardParams,int maxContainerNum)
	{
		if (!_isCreate)
			Create ();
				
		
		if (GameConfig.DEBUG) {
			UnityEngine.Debug.Log ("Play : " + gamePlay);
		}
		
		_bonusRewardGhost = new cs_BonusRewardGhost (gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		base.Init (gameLevel, gamePlay, rewardParams, maxContainerNum);


		// The running total is shown on a clone of the score template, so the template itself
		// stays free for making per-bed popups.
		BoardScore = (GameObject) GameObject.Instantiate (_score, _score.transform.position, _score.transform.rotation);
		ShowScore (BoardScore, _bonusRewardGhost.GetPlayerGotScore ());
		BoardScore.transform.parent = _foreground.transform;
		BoardScore.transform.position = _score.transform.position;
		HideScore (_score, 10);
	}

	public override void Play ()
	{
		_isStart = true;
	}

	public override void TouchAction (cs_TouchBoxParam Param)
	{
		if (!_isStart)
			return;
		
		switch (Param._mouseMode) {
		case "Drag":
			break;
			
		case "Down":
			// The bed number is the last character of the touched object's name, so only single
			// digits 0–9 work, which matches the ten beds.
			int n = int.Parse (Param._gameObject.name.Substring (Param._gameObject.name.Length - 1, 1));
			
			if (Life.GetNowLife () <= 0)
				return;
			
			if (isOpen [n])
				return;
			
			isOpen [n] = true;

			// Gold beds play animation 2 and cost no life. Any other bed plays animation 1 and
			// takes a life; when SubLife reports 0 left (third miss), the finale starts.
			if (_bonusRewardGhost.GetIsGold (nowIndex)) {
				cs_main.getInstance.getCsAudioM.playEffectSound ("bonus_get_monay", false);
				Bed [n].PlayAnime (2);
			} else {
				cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 2), false);
				Bed [n].PlayAnime (1);

				if (Life.SubLife () == 0)
					StartCoroutine ("GameAnimationPerformances");
			}
			
			int num = _bonusRewardGhost.GetGhostScore (nowIndex, false);
			
			_bonusRewardGhost.AddPlayerGotScore (num);
			nowIndex ++;
			// A zero value leaves no popup and does not redraw the total.
			if (num > 0) {
				UnityEngine.GameObject TempScore = (GameObject) GameObject.Instantiate (_score, _score.transform.position, _score.transform.rotation);
				ShowScore (TempScore, num, "PopIn");
				TempScore.transform.parent = _foreground.transform;
				TempScore.transform.position = Bed [n].GetBedPos () - new Vector3 (0, 35, 21);
				//총얻는 돈

				ShowScore (BoardScore, _bonusRewardGhost.GetPlayerGotScore ());
				BoardScore.transform.position = _score.transform.position;
			}
			
			break;
			
		case "Up":
			
			break;
		}
	}

	IEnumerator GameAnimationPerformances() {
		if (_bonusRewardGhost.GetIsHidden ()) {
			yield return new WaitForSeconds (1.0F);

			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);

			yield return new WaitForSeconds (0.3F);
			// BED.PlayAnime(0) acts only on beds whose last animation was 1, so only the missed
			// beds switch and rise by 232.
			for (int n = 0; n < Bed.Length; n ++) {
				if (isOpen [n])
					Bed [n].PlayAnime (0);
			}
		}	
		
		yield return new WaitForSeconds (1.0F);

		// With the hidden prize, steps back over the three ghost picks so their hidden values can
		// be read again; with 3 ghosts among 5 picks, nowIndex goes from 5 to 2.
		if (_bonusRewardGhost.GetIsHidden ())
			nowIndex = nowIndex - 3;
		
		for (int n = 0; n < Bed.Length; n ++) {
			// Without the hidden prize no bed reaches animation 0, so this loop shows nothing. The
			// extra 232 drop puts the popup under the raised bed.
			if (Bed[n].GetPlayedAnime () == 0) {
				UnityEngine.GameObject TempScore = (GameObject) GameObject.Instantiate (_score, _score.transform.position, _score.transform.rotation);
				int tempNum = _bonusRewardGhost.GetGhostScore (nowIndex, true);
				// A zero value is shown as 5.
				if (tempNum == 0) tempNum = 5;
				nowIndex ++;

				ShowScore (TempScore, tempNum, "PopIn");
				TempScore.transform.parent = _foreground.transform;
				TempScore.transform.position = Bed [n].GetBedPos () - new Vector3 (0, 35, 21) - new Vector3 (0, 232, 0);

				if (_bonusRewardGhost.GetIsHidden ())
					_bonusRewardGhost.AddPlayerGotScore (tempNum);
			}

		}
		
		if (_bonusRewardGhost.GetIsHidden ()) {
			ShowScore (BoardScore, _bonusRewardGhost.GetPlayerGotScore ());
			BoardScore.transform.position = _score.transform.position;
		}
		
		yield return new WaitForSeconds (1.0F);
		
		// Unpicked beds take the remaining values in order; with 5 beds picked, they read indexes
		// 5 to 9, so all ten values are used. Their scores count toward the total only with the
		// hidden prize; otherwise they are only shown, recoloured through SetScoreColor.
		for (int n = 0; n < Bed.Length; n ++) {
			if (!isOpen [n]) {
				Bed [n].PlayAnime (2);

				UnityEngine.GameObject TempScore = (GameObject) GameObject.Instantiate (_score, _score.transform.position, _score.transform.rotation);
				int tempNum = _bonusRewardGhost.GetGhostScore (nowIndex, false);
				if (tempNum == 0) tempNum = 5;
				nowIndex ++;

				ShowScore (TempScore, tempNum, "PopIn");
				TempScore.transform.parent = _foreground.transform;
				TempScore.transform.position = Bed [n].GetBedPos () - new Vector3 (0, 35, 21);

				if (_bonusRewardGhost.GetIsHidden ())
					_bonusRewardGhost.AddPlayerGotScore (tempNum);
				else 
					SetScoreColor(TempScore, 2);
			}
		}
		
		if (_bonusRewardGhost.GetIsHidden ()) {
			cs_main.getInstance.getCsAudioM.playEffectSound ("bonus_get_monay", false);
			ShowScore (BoardScore, _bonusRewardGhost.GetPlayerGotScore ());
			BoardScore.transform.position = _score.transform.position;
		}
		
		yield return new WaitForSeconds (1.0F);

		End ();

		yield break;
	}
	
	private void AnimFinished (SpriteBase sp)
	{
	}

	public override void UnityAnimCompleted (UnityEngine.GameObject GObj)
	{
	}

	
	public override void End ()
	{
		// Reports the total and line bet on the end panel, sends the collect message, blocks
		// further touches, then lets CheckSkipEnd handle the auto-spin skip.
		_bonusGame_info.SetEndInfo (_bonusRewardGhost.GetPlayerGotScore (), _bonusRewardGhost.GetLineBet ());
		_bonusGame_info.visible = true;

		cs_net_sender_slots.getInstance.sendCollectBonusGame (_bonusRewardGhost.GetPlayerNowTotalReward ());
		
		_isStart = false;

		StartCoroutine ("CheckSkipEnd");
	}



	public override void Close ()
	{
		// Reset runs while the reward object still exists; the leave message also reads it before
		// it is dropped.
		Reset ();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame (_bonusRewardGhost.GetPlayerNowTotalReward ());

		_bonusRewardGhost = null;

		cs_slot_main.getInstance.ShowSlot();
	}

	public override void Reset ()
	{
		_bonusGame_info.SetStartInfo ();

		for (int i = 0; i < Bed.Length; i ++)
			Bed [i].reInit (i);
		
		Life.reInit ();
		
		for (int i = 0; i < isOpen.Length; i ++)
			isOpen [i] = false;
		
		nowIndex = 0;
		MonoBehaviour.print ("nowIndex nowIndex nowIndex   " + nowIndex + "   nowIndex nowIndex nowIndex");

		// Unity names instantiated copies with a "(Clone)" suffix, so this removes the total board
		// and every popup while keeping the template and the fixed children. It walks from the
		// last child to the first.
		for (int i = _foreground.transform.childCount - 1; i >= 0; i--) {
			GameObject child = _foreground.transform.GetChild (i).gameObject;
			if (child.name.EndsWith ("(Clone)")) {
				GameObject.Destroy (child);
			}
		}
	}



	public override void SetAutoEndScore ()
	{
		_bonusRewardGhost.SetPlayerAutoScore ();
	}



	
	/// <summary>
	/// Wraps one bed button and its sprite, and records the last animation played (-1 for none) so
	/// the finale can find missed beds.
	/// </summary>
	public class BED
	{
		private UnityEngine.GameObject BedOrg;
		private PackedSprite BedScript;
		private int playedAnime;
		
		/// <summary>
		/// Resting local Y for each bed index, used by reInit to undo the shifts from PlayAnime.
		/// </summary>
		private static float[] BED_POS_Y = { 148.2714f, 61.77132f, 2.557632f, -218.5962f, -144.0699f, 194.8217f, -34.37733f, 244.6311f, -54.66f, 268.267f };

		public BED() {}

		public void Init(UnityEngine.GameObject Go, int index) {
			BedOrg = Go;
			BedScript = BedOrg.transform.Find("Bed" + index.ToString()).gameObject.GetComponent<PackedSprite>();
			playedAnime = -1;
		}
		
		public void PlayAnime(int index) {
			// Animation 0 is allowed only after animation 1. It lifts the bed 232 units, animation
			// 1 lifts it 3.6 units, and animation 2 does not move it.
			if (index == 0 && playedAnime != 1) return;
			if (index == 0) BedOrg.transform.position = BedOrg.transform.position + new Vector3 (0, 232.0f, 0);
			if (index == 1) BedOrg.transform.position = BedOrg.transform.position + new Vector3 (0, 3.6f, 0);
			BedScript.PlayAnim (index);
			playedAnime = index;
		}

		public Vector3 GetBedPos() {
			return BedOrg.transform.position;
		}


		public int GetPlayedAnime() {
			return playedAnime;
		}

		
		public void reInit(int index) {
			BedOrg.transform.localPosition = new Vector3 (BedOrg.transform.localPosition.x, BED_POS_Y [index], BedOrg.transform.localPosition.z);
			BedScript.StopAnim ();
			playedAnime = -1;
		}
	}
	
	/// <summary>
	/// Counts the remaining lives and shows them as three icons that reInit sets black and SubLife
	/// tweens to white as each life is lost.
	/// </summary>
	public class LIFE
	{
		private UnityEngine.GameObject LifeOrg;
		private UnityEngine.GameObject[] LifeIcon;
		private PackedSprite[] LifeScript;
		private int LIFE_NUM = 3;
		private int nowLife;
		private float subLifeTime = 1.0F;

		public LIFE() {}
		
		public void Init(UnityEngine.GameObject Go) {
			LifeOrg = Go;
			
			LifeIcon = new UnityEngine.GameObject[LIFE_NUM];
			LifeScript = new PackedSprite[LIFE_NUM];
			
			for (int i = 0; i < LifeIcon.Length; i ++) {
				LifeIcon [i] = LifeOrg.transform.Find ("Life" + i.ToString ()).gameObject;
				LifeScript [i] = LifeIcon [i].GetComponent<PackedSprite> ();
			}
			
			nowLife = LIFE_NUM;
		}

		/// <summary>
		/// Returns the lives left after the loss (2, 1, then 0 for three misses), or -1 without
		/// tweening once the count is already spent.
		/// </summary>
		public int SubLife() {
			nowLife --;
			
			if (nowLife < 0)
				return -1;
	
			HOTween.To (LifeScript [nowLife], subLifeTime, new TweenParms ().Prop ("Color", new Color(1, 1, 1, 1)));
			
			return nowLife;
		}

		public int GetNowLife() {
			return nowLife;
		}
		
		/// <summary>
		/// Puts the board back at its fixed local position, angle and scale, and turns every icon
		/// black again.
		/// </summary>
		public void reInit() {
			LifeOrg.transform.localPosition = new Vector3 (-460.2527f, -319.0F, -2f);
			LifeOrg.transform.localEulerAngles = Vector3.zero;
			LifeOrg.transform.localScale = Vector3.one;
			
			for (int i = 0; i < LifeIcon.Length; i ++) {
				LifeScript [i].Color = new Color(0, 0, 0, 1);
			}
			
			nowLife = LIFE_NUM;
		}
	}
}
