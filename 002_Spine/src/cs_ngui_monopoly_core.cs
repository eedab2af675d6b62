/*
 * Shows the dice as two three-symbol slot reels and tracks when their spin finishes. A dice
 * notification spins each reel to the symbol mapped from its point. Roll-ended notifications are
 * counted per seat until six arrive; then the middle symbol of a reel showing 8 or 9 may be
 * hidden, dice-ended is published and the roll sound stops. diceHideFlag remembers which symbols
 * were hidden, so the next dice notification shows them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_monopoly_core : cs_ngui_base
{
    public cs_ngui_monopoly_core(GameObject obj)
        : base(false, true, obj)
	{
		_prefabName = "panel_mnpl_core";
		this._pixelPerfect = false;
        this.attachObesrvCb(MonopolyObs.Instance);
	}


    protected override void V_Create()
	{
        // Seats 0 to 3 each get their own roll-ended counter, indexed by the seat from the
        // notification.
        _rollEndedCount = new int[4] {0, 0, 0, 0};
        _slots = new List<List<UISprite>>(2);
        for (int i = 0; i < 2; ++i)
        {
            List<UISprite> _slot = new List<UISprite>(3);
            // Index 1 of each slot is the symbol that UpdateDicePoint spins to the point, while
            // indexes 0 and 2 spin with -1.
            _slot.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_00", i)));
            _slot.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_01", i)));
            _slot.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_02", i)));
            _slots.Add(_slot);
        }

        // Points 1 to 9 map to symbol IDs 0 to 8; UpdateDicePoint rejects any other point.
        _pointToID = new Dictionary<int, int>(9);
        _pointToID.Add(1, 0);
        _pointToID.Add(2, 1);
        _pointToID.Add(3, 2);
        _pointToID.Add(4, 3);
        _pointToID.Add(5, 4);
        _pointToID.Add(6, 5);
        _pointToID.Add(7, 6);
        _pointToID.Add(8, 7);
        _pointToID.Add(9, 8);

        // Bit 0 and bit 1 mark that the middle symbol of slot 0 or slot 1 is hidden.
        diceHideFlag = 0;

        this.setOrder(DefNguiOrder.MONOPOLY_CORE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(null))
			{
				return true;
			}
		}

		return false;

	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.MONOPOLY)
		{
			switch (notify_kind)
			{
                case Monopoly.MonopolyNotifyKind.NotifyKind_ReceiveDice:
                    {
                        // args[0] is the seat, args[1] the dice count and args[2] the points; the
                        // count must not exceed the two slots or the length of the points list.
                        int _mdice = (int)args[0];
                        int _num = (int)args[1];
                        _dice_points = (List<int>)args[2];
                        for (int i = 0; i < _num; ++i)
                        {
                            UpdateDicePoint(i, _dice_points[i], _mdice);
                        }

                        // Middle symbols hidden at the end of the previous roll are shown again as
                        // this roll starts, and all hide bits are cleared.
                        if ((diceHideFlag & (1 << 0)) != 0)
                        {
                            _slots[0][1].enabled = true;
                        }

                        if ((diceHideFlag & (1 << 1)) != 0)
                        {
                            _slots[1][1].enabled = true;
                        }
                        diceHideFlag = 0;

                        // Restarting the seat's count means only roll-ended notifications after
                        // this dice notification count toward six.
                        _rollEndedCount[_mdice] = 0;
                        cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_sl_02");
                        break;
                    }
                case Monopoly.MonopolyNotifyKind.NotifyKind_RollEnded:
                    {
                        int _mdice = (int)args[0];
                        _rollEndedCount[_mdice] += 1;
                        // Six equals the two slots times three symbols spun per roll. Example:
                        // points 9 and 3 hide slot 0's middle symbol, and 3 and 8 hide slot 1's.
                        // Equal points such as 8 and 8 hide none, and 9 and 8 hide only slot 0
                        // because the first die is checked first.
                        if (_rollEndedCount[_mdice] == 6)
                        {
                            if (_dice_points[0] != _dice_points[1])
                            {
                                if (_dice_points[0] == 9 || _dice_points[0] == 8)
                                {
                                    _slots[0][1].enabled = false;
                                    diceHideFlag |= (1 << 0);
                                }
                                else if (_dice_points[1] == 9 || _dice_points[1] == 8)
                                {
                                    _slots[1][1].enabled = false;
                                    diceHideFlag |= (1 << 1);
                                }
                            }

                            MonopolySubject.Instance.SubjectNotify(Monopoly.MonopolyNotifyKind.NotifyKind_PlayDiceEnded, null);
                            _rollEndedCount[_mdice] = 0;
                            
                            cs_main.getInstance.getCsAudioM.stopEffectSound("au_sl_02");
                        }
                        break;
                    }
                case Monopoly.MonopolyNotifyKind.NotifyKind_EnterPlayState:
                    {
                        break;
                    }
                case Monopoly.MonopolyNotifyKind.NotifyKind_GotoScene:
                    {
                        break;
                    }
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{

	}

	protected override void V_Destroy()
	{
	}

    public void Init()
    {
    }

    /// <summary>
    /// Spins all three symbols of one slot for the given seat, the middle one to the point's symbol
    /// ID, so point 5 spins to ID 4. An unknown point logs an error and spins none of that slot's
    /// symbols.
    /// </summary>
    void UpdateDicePoint(int diceID, int point, int seatID)
    {
        if (!_pointToID.ContainsKey(point))
        {
            Debug.LogError(String.Format("Invalid Point: [{0}] {1}", diceID, point));
            return;
        }
        _slots[diceID][0].GetComponent<cs_symbol>().Spin(false, -1, false, seatID);
        _slots[diceID][1].GetComponent<cs_symbol>().Spin(false, _pointToID[point], false, seatID);
        _slots[diceID][2].GetComponent<cs_symbol>().Spin(false, -1, false, seatID);
    }

    private Dictionary<int, int> _pointToID;

    private int diceHideFlag;

	private int[] _rollEndedCount;

    private List<List<UISprite>> _slots;

    private List<int> _dice_points;
}
