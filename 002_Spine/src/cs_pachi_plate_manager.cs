using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three pachislot reels (arrow 0 left, 1 middle, 2 right) that cs_pachi_plate_scroll plates
/// roll. Each reel strip comes from pachislot_symbol.xml (ROLLER_NO 1..3, ordered by SYMBOL_POS);
/// a plate that comes round takes the next symbol of its strip. A stopped reel shows its target
/// symbol, and once all three have stopped the server is asked for the next state.
/// </summary>
public class cs_pachi_plate_manager : MonoBehaviour
{
	public const int REEL_NUM = 3;

	/// <summary>Symbol each reel stops on, set from the spin result.</summary>
	public int[] targetSymbols = new int[REEL_NUM];

	private List<int>[] _strips = new List<int>[REEL_NUM];
	private int[] _index = new int[REEL_NUM];
	private bool[] _stopped = new bool[REEL_NUM];
	private cs_pachi_plate_scroll[][] _plates = new cs_pachi_plate_scroll[REEL_NUM][];

	private void Awake()
	{
		SortedDictionary<int, int>[] sorted = new SortedDictionary<int, int>[REEL_NUM];
		for (int i = 0; i < REEL_NUM; i++)
			sorted[i] = new SortedDictionary<int, int>();
		List<cs_pachislot_symbol_data_xml> rows = cs_xml_data.getInstance.getPachiSlotSymbolData();
		if (rows != null)
		{
			foreach (cs_pachislot_symbol_data_xml row in rows)
			{
				if (row.ROLLER_NO >= 1 && row.ROLLER_NO <= REEL_NUM)
					sorted[row.ROLLER_NO - 1][row.SYMBOL_POS] = row.SYMBOL_NO;
			}
		}
		cs_pachi_plate_scroll[] all = GetComponentsInChildren<cs_pachi_plate_scroll>(true);
		for (int i = 0; i < REEL_NUM; i++)
		{
			_strips[i] = new List<int>(sorted[i].Values);
			List<cs_pachi_plate_scroll> plates = new List<cs_pachi_plate_scroll>();
			foreach (cs_pachi_plate_scroll plate in all)
			{
				if (plate.plate_arrow == i)
				{
					plate._pachislot_manager = this;
					plates.Add(plate);
				}
			}
			_plates[i] = plates.ToArray();
		}
	}

	private static string iconName(int symbol)
	{
		return "symbol_" + symbol;
	}

	/// <summary>
	/// The symbol a plate of the reel shows when it comes round: offset 0 moves the reel on by one.
	/// </summary>
	public string getIconID(int arrow, int offset)
	{
		if (arrow < 0 || arrow >= REEL_NUM || _strips[arrow].Count == 0)
			return string.Empty;
		if (offset == 0)
			_index[arrow] = (_index[arrow] + 1) % _strips[arrow].Count;
		return iconName(_strips[arrow][(_index[arrow] + offset + _strips[arrow].Count) % _strips[arrow].Count]);
	}

	/// <summary>The reel has stopped: its plates show the target symbol.</summary>
	public void setDataAndPlate(int arrow)
	{
		if (arrow < 0 || arrow >= REEL_NUM)
			return;
		_stopped[arrow] = true;
		foreach (cs_pachi_plate_scroll plate in _plates[arrow])
		{
			plate._final_plate = targetSymbols[arrow];
			IconSprite icon = plate.GetComponent<IconSprite>();
			if (icon != null)
				icon.SetFrame(targetSymbols[arrow]);
		}
	}

	/// <summary>Turns off the reel's stop effect ("vfx" children of its plates).</summary>
	public void resetVFXPlate(int arrow)
	{
		if (arrow < 0 || arrow >= REEL_NUM)
			return;
		foreach (cs_pachi_plate_scroll plate in _plates[arrow])
		{
			Transform vfx = plate.transform.Find("vfx");
			if (vfx != null)
				vfx.gameObject.SetActive(false);
		}
	}

	/// <summary>Once all reels stopped, asks the server for the next state (and starts over).</summary>
	public void checkIsSendNextPrepareBoxColliderState()
	{
		for (int i = 0; i < REEL_NUM; i++)
		{
			if (!_stopped[i])
				return;
		}
		for (int i = 0; i < REEL_NUM; i++)
			_stopped[i] = false;
		cs_net_sender_pachiSlot.getInstance.sendAction(DefPachiSlot.PACHISLOT_ACT_TYPE_REQUEST_NEXT_STATE, 0, 0);
	}

	/// <summary>A plate of the reel came round: the reel stops when the target symbol is up.</summary>
	private void callbackUpdate(int arrow)
	{
		if (_strips[arrow].Count > 0 && !_stopped[arrow] && _strips[arrow][_index[arrow]] == targetSymbols[arrow])
			setDataAndPlate(arrow);
	}

	public void callbackUpdateL() { callbackUpdate(0); }
	public void callbackUpdateM() { callbackUpdate(1); }
	public void callbackUpdateR() { callbackUpdate(2); }
}
