/*
 * Overlay shown during a horse race. InitPanel clears it for a new race. The race code then starts
 * the countdown and replay coroutines, pushes the running order through RankingPrint, and adds
 * finishers one at a time through FinalRankPrint. When the sixth horse finishes, the settlement
 * panel opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Gamble;
using Game.Racing;

/// <summary>
/// Board over the race: the start countdown, the running order, the finishing order, the replay
/// countdown, the double odds banner and the jackpot serial numbers drawn for this race.
/// </summary>
public class cs_ngui_horseracing_racing : cs_ngui_base
{
	const int HORSE_NUM = 6;

	UILabel _label_countdown;
	UILabel _label_replay;
	UILabel _label_serial;
	/// <summary>
	/// One rank label and one final label for each of the six horses, filled in order of position.
	/// </summary>
	UILabel[] _label_rank = new UILabel[HORSE_NUM];
	UILabel[] _label_final = new UILabel[HORSE_NUM];
	GameObject _obj_double_odds;
	int _finalCount;

	public cs_ngui_horseracing_racing() : base(false, false)
	{
		_prefabName = "inGameHorseRacing/panel_racing";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_label_countdown = bindLabel("label_countdown");
		_label_replay = bindLabel("label_replay");
		_label_serial = bindLabel("label_serial");
		for (int i = 0; i < HORSE_NUM; i++)
		{
			_label_rank[i] = bindLabel("group_rank/label_rank_" + (i + 1));
			_label_final[i] = bindLabel("group_final/label_final_" + (i + 1));
		}
		_obj_double_odds = bindGameObject("banner_double_odds");
		setOrder(DefNguiOrder.SLOT_MENU);
		visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	public void InitPanel()
	{
		// Resetting the count lets FinalRankPrint fill the final labels from the first one again
		// in the next race.
		_finalCount = 0;
		_label_countdown.text = string.Empty;
		_label_replay.text = string.Empty;
		_label_serial.text = string.Empty;
		for (int i = 0; i < HORSE_NUM; i++)
		{
			_label_rank[i].text = string.Empty;
			_label_final[i].text = string.Empty;
		}
		_obj_double_odds.SetActive(false);
	}

	/// <summary>The running order as the server ranks it.</summary>
	public void RankingPrint()
	{
		List<int> rank = GambleData.Instance.inGameRank;
		// Labels past the end of the rank list are blanked, so a list of 4 entries leaves labels 5
		// and 6 empty.
		for (int i = 0; i < HORSE_NUM; i++)
			_label_rank[i].text = i < rank.Count ? rank[i].ToString() : string.Empty;
	}

	public IEnumerator CountDownOnStartCtrl()
	{
		// A fixed 3, 2, 1 countdown, one second per number, after which the label is cleared. Like
		// ReplayText, it only runs when the caller starts it as a coroutine.
		for (int sec = 3; sec > 0; sec--)
		{
			_label_countdown.text = sec.ToString();
			yield return new WaitForSeconds(1f);
		}
		_label_countdown.text = string.Empty;
	}

	public IEnumerator ReplayText(int time, RacingMgr.ReplayReady cb_ready)
	{
		for (int sec = time; sec > 0; sec--)
		{
			_label_replay.text = sec.ToString();
			yield return new WaitForSeconds(1f);
		}
		_label_replay.text = string.Empty;
		// The callback, which may be null, runs only after the full countdown has finished and the
		// label is cleared.
		if (cb_ready != null)
			cb_ready();
	}

	/// <summary>Adds the horse that crossed the line; after the last one the settlement opens.</summary>
	public void FinalRankPrint(int horseID)
	{
		// Calls after the sixth finisher are ignored, so the settlement panel is opened only once
		// per race.
		if (_finalCount >= HORSE_NUM)
			return;
		_label_final[_finalCount++].text = horseID.ToString();
		if (_finalCount == HORSE_NUM)
			cs_horseracing_main.getInstance.getPanelsettle.visible = true;
	}

	public void saveJPSerialno(List<int> data)
	{
		string text = string.Empty;
		// Each number is padded to two digits and followed by a space, so {7, 12} shows "07 12 ".
		foreach (int number in data)
			text += number.ToString("00") + " ";
		_label_serial.text = text;
	}

	public void showDoubleOddsBanner()
	{
		_obj_double_odds.SetActive(true);
	}
}
