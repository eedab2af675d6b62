using System.Collections;
using UnityEngine;

/// <summary>
/// The big-prize show of the scratch table (a LINK or jackpot prize): the "prize_effect" object
/// of the scratch panel shows the prize for a while, then the scene continues claiming with
/// onRewardClear.
/// </summary>
public class cs_scratch_manager : MonoBehaviour
{
	/// <summary>Seconds the first big prize of a card shows; later ones show shorter.</summary>
	public float firstPrizeTime = 4f;
	public float prizeTime = 2.5f;

	private GameObject _effect;
	private UILabel _label_money;

	private void Awake()
	{
		Transform effect = transform.Find("prize_effect");
		if (effect == null)
			return;
		_effect = effect.gameObject;
		Transform label = effect.Find("label_money");
		if (label != null)
			_label_money = label.GetComponent<UILabel>();
	}

	/// <summary>Stops a running show and hides it.</summary>
	public void initState()
	{
		StopAllCoroutines();
		if (_effect != null)
			_effect.SetActive(false);
	}

	public void OnPrizeWin(double prizeMoney, int winType, bool isFirstPrize)
	{
		StopAllCoroutines();
		StartCoroutine(playPrize(prizeMoney, isFirstPrize ? firstPrizeTime : prizeTime));
	}

	private IEnumerator playPrize(double prizeMoney, float time)
	{
		cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		if (_effect != null)
			_effect.SetActive(true);
		if (_label_money != null)
			_label_money.text = "$" + GMethod.conversionCashPoint(prizeMoney, 3, ",");
		yield return new WaitForSeconds(time);
		if (_effect != null)
			_effect.SetActive(false);
		if (cs_scratch_main.getInstance != null)
			cs_scratch_main.getInstance.onRewardClear();
	}
}
