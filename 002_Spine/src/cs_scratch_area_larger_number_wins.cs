using UnityEngine;

/// <summary>
/// Scratch play "larger number wins": the card draws one lucky number, and every area shows one
/// number; an area whose number is larger than the lucky number pays its prize. The lucky number
/// is shown on "content_anchor/lucky_number/label_num".
/// </summary>
public class cs_scratch_area_larger_number_wins : cs_scratch_area_base
{
	public const int MAX_NUMBER = 99;
	private int _luckyNumber = 0;

	protected override void setAreaResult(ScratchAreaInfo area)
	{
		if (area.id == 0)
		{
			_luckyNumber = Random.Range(10, MAX_NUMBER - 9);
			_strLog = _luckyNumber + ";";
		}
		int number = (area.win_money > 0) ? Random.Range(_luckyNumber + 1, MAX_NUMBER + 1) : Random.Range(1, _luckyNumber + 1);
		area.resultList.Add(number);
		_strLog += number + ",";
	}

	protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex)
	{
		Transform label = obj.transform.Find("list_label");
		if (label != null)
		{
			label.gameObject.SetActive(true);
			label.GetComponent<UILabel>().text = ((int)result).ToString();
		}
		return obj;
	}

	protected override void doSomething()
	{
		Transform lucky = _root.transform.Find("content_anchor/lucky_number/label_num");
		if (lucky != null)
			lucky.GetComponent<UILabel>().text = _luckyNumber.ToString();
	}

	protected override bool checkIsWinSymbol(ScratchAreaInfo area, double result)
	{
		return result > _luckyNumber;
	}
}
