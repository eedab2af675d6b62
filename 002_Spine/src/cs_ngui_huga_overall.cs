/*
 * Displays an overall-prize panel driven by game-state notifications. V_Create indexes the panel's
 * children whose names contain "prize_" and hides them. PLAY_OVERALL_PRIZE scales the panel in and
 * activates one of those children, and STATE_COLLECT_OUT hides that child and the panel again.
 * _current_pirze carries the shown child between the two notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_huga_overall : cs_ngui_base
{
	private TweenScale							_ts_in					= null;
	private Dictionary<string, GameObject>		_prize_list				= null;
	private GameObject							_current_pirze			= null;

	//-------------------------------------------------------------------
	public	cs_ngui_huga_overall(GameObject panelPrefab): base(false, true, panelPrefab)
	{
		if (Application.isPlaying == true)
			panelPrefab.name = "panel_ngui_huga_overall";

		// 이벤트 감지
		attachObesrvCb( GameStateObs.Instance );
	}
	
	//-------------------------------------------------------------------
	override protected void	V_Create()
	{
		_ts_in = _panelGameObj.GetComponent< TweenScale >();
		_prize_list = new Dictionary<string, GameObject>();

		// 게임 종류별 오브젝트 가져오기.
		for(int i=0; i < _panelGameObj.transform.childCount; i++)
		{
			Transform	t	= _panelGameObj.transform.GetChild(i);
			string		o	= t.name;
			if (o.Contains("prize_") == true)
			{
				// The key is the text after "prize_", so a child named "prize_2" gets key "2"; two
				// children with the same suffix would make Dictionary.Add throw.
				string n = t.name.Substring(o.IndexOf("prize_") + 6);
				_prize_list.Add(n, t.gameObject);
				t.gameObject.SetActive(false);
			}
		}

		setOrder( DefNguiOrder.PAYTABLE );
		// visible 상태는 false
		ApplyVisible( false );
	}

	//-------------------------------------------------------------------
	override protected void	V_OnNguiBridge(Subject subject, int notify_kind, ArrayList args)
	{
		if (subject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			switch( notify_kind )
			{
			case (int)NotifyKind.PLAY_OVERALL_PRIZE:
				{
					// args[0] must be a boxed int and is shifted down by one: a value of 3 becomes
					// key "2" and selects child prize_2.
					int prize_kind = (int)args[0] - 1;
					
					// prize 프리팹 이름은 key 값에 _ 값을 추가
					if( _prize_list.ContainsKey( prize_kind.ToString() ) ) {
						_current_pirze = _prize_list[prize_kind.ToString()];

						ApplyVisible( true );
						
						// ngui visible 설정
						_ts_in.ResetToBeginning();
						// Resetting first replays the scale-in from its start even if it already
						// ran.
						_ts_in.PlayForward();

						_current_pirze.SetActive(true);
						// This break leaves the switch directly; the outer break is reached only
						// on the missing-key path.
						break;
					}
					else
					{
						Debug.LogWarning("overall prize not found. key: "+ prize_kind.ToString());
					}
				}
				break;

			case (int)NotifyKind.STATE_COLLECT_OUT:
				{
					// With no prize shown, the notification is ignored and the panel's visibility
					// is left as it is.
					if( _current_pirze != null ) {
						_current_pirze.SetActive( false );
						_current_pirze = null;					
					
						ApplyVisible( false );
					}
				}
				break;
			}
		}
	}

	//-------------------------------------------------------------------
	override protected void	V_postVisible(bool isVisible)
	{
		// hierarchy 상의 ngui 게임 오브젝트 visible 설정
		panelGameObj.SetActive( isVisible );
	}

	//-------------------------------------------------------------------
	override protected void	V_Destroy()
	{

	}
}
