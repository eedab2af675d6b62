/*
 * Drives the monopoly background panel from MONOPOLY notifications. A bet picks which of four
 * background textures is enabled. Each next turn plays forward the background for the acting
 * seat's order slot and plays back the previous seat's slot, or the default background on the
 * first turn. Music notifications switch the background music. _lastSeatID, _round and
 * _round_receive_count carry state between notifications, and Init clears them on create and on
 * reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Monopoly;

public class cs_ngui_monopoly_bg : cs_ngui_base
{
	public cs_ngui_monopoly_bg(GameObject obj)
        : base(false, true, obj)
	{
		_prefabName = "panel_mnpl_bg";
		this._pixelPerfect = false;
        this.attachObesrvCb(MonopolyObs.Instance);
	}

	private void Init()
	{
		_lastSeatID = -1;
        _round = 0;
        _round_receive_count = 0;
        _music_speed_factors = Monopoly.MusicSpeedFactors.None;
	}

	protected override void V_Create()
	{

		Init();
		
		_obj_slot = this.bindGameObject("bg_slot");
		
		// Child 4 of the slot is the default background, while children 0 to 3 are read below as
		// the per-order backgrounds.
		_twa_bg_default = _obj_slot.transform.GetChild(4).GetComponent<TweenAlpha>();
		
		_array_bg = new UITexture[4];
		for (int i = 0; i < 4; i++)
		{
            _array_bg[i] = this.bindGameObject("bg" + i).GetComponent<UITexture>();
		}

		_ta_bgs_by_order = new TweenAlpha[4];
		for (int i = 0; i < 4; i++)
		{
			_ta_bgs_by_order[i] = _obj_slot.transform.GetChild(i).GetComponent<TweenAlpha>();
		}


        this.setOrder(DefNguiOrder.MONOPOLY_BG);
	}

	/// <summary>
	/// Returns true only for a click whose source compares equal to null; every other event returns
	/// false.
	/// </summary>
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
				case Monopoly.MonopolyNotifyKind.NotifyKind_ReceiveBet:
					// args[2] holds the seat-to-order table used by later turns, and args[9] holds
					// the bet ID.
					_seatID2Order = (int[])args[2];
					_play_betID = (int)args[9];
					// Only the ContainsKey check uses the table; the loop enables texture betID
					// minus 1 and disables the rest, so bet 3 shows bg2 alone.
					if (_play_betID2BG.ContainsKey(_play_betID))
					{
						for (int _i = 1; _i <= _play_betID2BG.Count; _i++)
						{
							if (_i == _play_betID)
							{
								_array_bg[_i - 1].enabled = true;
							}
							else
							{
								_array_bg[_i - 1].enabled = false;
							}
						}
					}
					else
					{
						Debug.LogWarning("bet to bg index failed.");
					}
				break;

                case Monopoly.MonopolyNotifyKind.NotifyKind_NextTurn:
                    // args[0] is the round and args[1] the seat; a seat outside 0 to 3 logs an
                    // error after _round is already stored and changes nothing else.
                    _round = (int)args[0];
                    int _seatId = (int)args[1];
                    if (_seatId < 0 || _seatId >= 4)
                    {
                        Debug.LogError("[monopoly ngui bg] NotifyKind_NextTurn invalid seatID");
                        return;
                    }
                    if (_lastSeatID < -1 || _seatId >= 4)
                    {
                        Debug.LogError("[monopoly ngui bg] NotifyKind_NextTurn invalid _lastSeatID");
                        return;
                    }
                    // The seat is mapped through the order table before indexing the tweens, so
                    // seat 2 with a table of {1,0,3,2} plays slot 3.
                    _ta_bgs_by_order[_seatID2Order[_seatId]].PlayForward();
                    // A _lastSeatID of -1 means no seat background is showing yet, so the default
                    // background is reversed instead of a seat's slot.
                    if (_lastSeatID == -1)
                    {
                        _twa_bg_default.PlayForward();
                    }
                    else
                    {
                        _ta_bgs_by_order[_seatID2Order[_lastSeatID]].PlayReverse();
                    }
                    _lastSeatID = _seatId;
                    // Only the first turn after Init republishes the stored music speed factor, so
                    // the music is re-evaluated once after each create or reset rather than on
                    // every turn.
                    if (_round_receive_count == 0)
                    {
                        ArrayList _temp = new ArrayList();
                        _temp.Add(_music_speed_factors);
                        MonopolySubject.Instance.SubjectNotify(Monopoly.MonopolyNotifyKind.NotifyKind_MusicSpeedFactorChanged, _temp);
                    }
                    _round_receive_count++;
					break;

				case Monopoly.MonopolyNotifyKind.NotifyKind_Reset:
                     Reset();
					break;

				case Monopoly.MonopolyNotifyKind.NotifyKind_EnterPlayState:
					break;

                case Monopoly.MonopolyNotifyKind.NotifyKind_MusicSpeedFactorChanged:
                     _music_speed_factors = (MusicSpeedFactors)args[0];
                     // Wheel music at 0.7 volume plays only for a nonzero factor once a turn has
                     // set _round above 0; a nonzero factor before the first turn still gets base
                     // music.
                     if ((Int16)_music_speed_factors != 0 && _round > 0)
                     {
                         cs_audio_manager _mgr = cs_main.getInstance.getCsAudioM;
                         _mgr.playBGMusic((int)Monopoly.eBGMusic.BGM_Wheel);
                         _mgr.setCurrentBGMusicVolume(0.7f);
                     }
                     else
                     {
                         cs_main.getInstance.getCsAudioM.playBGMusic((int)Monopoly.eBGMusic.BGM_Base);
                     }
                    break;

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

	private void Reset()
	{
		// A reset fades the last seat's background and restores the default one, and Init clears
		// the last seat so the next turn starts from the default background.
		if (_lastSeatID >= 0)
		{
			_ta_bgs_by_order[_seatID2Order[_lastSeatID]].PlayReverse();
			_twa_bg_default.PlayReverse();
		}

		Init();
	}

    static Dictionary<long, int> _play_betID2BG = new Dictionary<long, int>()
    {
           { 1, 0 },
           { 2, 1 },
           { 3, 2 },
           { 4, 3 }
    };

	/// <summary>
	/// Stays the default order until a bet notification supplies one; it is indexed by seat ID to
	/// give the background slot.
	/// </summary>
	int[] _seatID2Order = MonopolyDefine.DEFAULT_ORDER;

	private int _lastSeatID;
	
	GameObject _obj_slot;
	UITexture[] _array_bg;
	TweenAlpha _twa_bg_default;
	TweenAlpha[] _ta_bgs_by_order;
	int _play_betID;

    int _round;
    /// <summary>
    /// Counts NextTurn notifications since Init; only whether it is zero is ever read.
    /// </summary>
    int _round_receive_count;
    MusicSpeedFactors _music_speed_factors;
	
}
