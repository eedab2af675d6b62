/*
 * Runs the monopoly game scene. Awake builds the shared and game-specific NGUI panels, registers
 * this object as the current process and publishes the static instance. V_Start resets the queue
 * state and starts jackpot polling, and V_Destroy tears everything down. Server responses wait in
 * the control's ResponseQ and run from Update through TryDequeue, which spaces runs of different
 * commands by MonopolyDefine.TEMPO seconds. The game UI can hold that queue through the pause and
 * resume listeners wired in loadPatchData.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_monopoly_main : cs_proc_base
{
	#region Private fields

	/// <summary>
	/// Set at the end of Awake and cleared in V_Destroy, so getInstance is null outside that span.
	/// </summary>
	private static cs_monopoly_main _instance = null;

	private DateTime _last_peek_time;
	private DateTime _paused_time;
	/// <summary>
	/// These hold the NetID of the last executed response and of the last peeked one. Together they
	/// decide whether the next response may run in the same frame.
	/// </summary>
	private int _last_exe_cmd;
	private int _peeked_cmd;
	/// <summary>
	/// Set when a different command is next in the queue, which holds execution for TEMPO seconds.
	/// </summary>
	private bool _wait_perform;
	private bool _paused;
	private cs_monopoly_control _monopoly_control;
	private PanelNewsControl _cs_ngui_news;
	private PanelTopBarControl _cs_ngui_top_bar;
	private cs_ngui_side_bar _cs_ngui_side_bar;
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
	private cs_ngui_club _cs_ngui_club;
	private cs_ngui_login_type _cs_ngui_login_type;
	private cs_ngui_phone_login _cs_ngui_phone_login;

	private cs_ngui_monopoly_core _cs_ngui_monopoly_core;
	private cs_ngui_monopoly_map _cs_ngui_monopoly_map;
	private cs_ngui_monopoly_ui _cs_ngui_monopoly_ui;
	private cs_ngui_monopoly_bg _cs_ngui_monopoly_bg;
	private cs_ngui_monopoly_info _cs_ngui_monopoly_info;
	private cs_ngui_paytable _cs_ngui_paytable;

	#endregion
	#region Public fields

	public PanelNewsControl getNguiNews { get { return _cs_ngui_news; } }
	public PanelTopBarControl getNguiTopBar { get { return _cs_ngui_top_bar; } }
	public cs_ngui_side_bar getNguiSideBar { get { return _cs_ngui_side_bar; } }
	public cs_ngui_InAppPurchase getNguiInAppPurchase { get { return _cs_ngui_InAppPurchase; } }
	public cs_ngui_club getNguiClub { get { return _cs_ngui_club; } }
	public static cs_monopoly_main getInstance { get { return cs_monopoly_main._instance; } }

	#endregion
	private void Awake()
	{
		_monopoly_control = cs_main.getInstance.getCsMonopoly;

		_cs_ngui_news = new PanelNewsControl(new Vector3(-3f, 289f, 0f), new Vector3(1f, 0.8f, 1f));
		_cs_ngui_news.Create();

		_cs_ngui_top_bar = new PanelTopBarControl();
		_cs_ngui_top_bar.Create().Show();

		_cs_ngui_side_bar = new cs_ngui_side_bar(true);
		_cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
		cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

		_cs_ngui_login_type = new cs_ngui_login_type(true);
		_cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);

		_cs_ngui_phone_login = new cs_ngui_phone_login(true);
		_cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
		_cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);
		
		_cs_ngui_club = new cs_ngui_club();
		_cs_ngui_club.create(DefNguiNameID.CLUB, true);

		// The game bundle panels are built before the instance is published, so they exist by the
		// time getInstance returns this object.
		loadPatchData();

		cs_main.getInstance.getPM.objProcNow = this;
		_instance = this;
	}

	protected override void V_Start()
	{
		// Resetting the pacing state lets the first queued response run on the next Update without
		// waiting.
		_last_peek_time = DateTime.UtcNow;
		_last_exe_cmd = 0;
		_peeked_cmd = 0;
		_wait_perform = false;
		cs_player_self_data.getInstance.canGetDayReward = false;

		cs_main mainClass = cs_main.getInstance;
		cs_player_self_data playerData = cs_player_self_data.getInstance;

		ArrayList args = new ArrayList
		{
			playerData.net_id,
			playerData.full_show_info.main_level,
			0
		};
		// Notifies subscribers with the player's net id, level and a zero, and then below with the
		// net id and money.
		PlayInfoSubject.Instance.SubjectNotify(1000, args);

		args = new ArrayList
		{
			playerData.net_id,
			playerData.full_show_info.money
		};
		PlayInfoSubject.Instance.SubjectNotify(1001, args);

		// This is an immediate jackpot request; CheckJP then repeats it every second.
		cs_net_sender.getInstance.sendJackpotInfo(3, cs_player_self_data.getInstance.GetLocaleTempo());

		// 查詢JP累積金額
		StartCoroutine(CheckJP());

		#region 快玩
		int quick_play_scratch_id = cs_main.getInstance.getCsScratch.QuickPlayID; // -1 為沒有快玩
		if (quick_play_scratch_id != -1)
		{
		}
		#endregion
		cs_main.getInstance.getCsAudioM.AdjustMonopolyVolume();
	}

	// Update is called once per frame
	private void Update()
	{
		cs_player_self_data.getInstance.canGetDayReward = false;
		if (this._cs_ngui_club != null)
		{
			this._cs_ngui_club.Update();
		}
		// These three panels are created in loadPatchData, which Awake runs before any Update.
		_cs_ngui_monopoly_ui.Update();
		_cs_ngui_monopoly_map.Update();
		_cs_ngui_monopoly_info.Update();

		TryDequeue(false);
	}

	private void TryDequeue(bool allAtOnce = false)
	{
		// Flush mode runs every queued response now, skips the pause and tempo gates, and resets
		// _peeked_cmd.
		if (allAtOnce)
		{
			while (_monopoly_control.ResponseQ.Count > 0)
			{
				ServerResponse earlyResponse = _monopoly_control.ResponseQ.Dequeue();
				_last_exe_cmd = earlyResponse.NetID;
				_peeked_cmd = 0;
				_monopoly_control.ExecuteResponse(earlyResponse.NetID, earlyResponse.prt);
			}
			return;
		}

		// A pause holds the queue for at most 5 s. After that this check passes, even though
		// _paused stays true until ResumeDequeue.
		if (_paused)
		{
			if (DateTime.UtcNow.Subtract(_paused_time).TotalSeconds < 5)
			{
				return;
			}
		}

		// When a run of responses ends on a different command, the next one waits TEMPO seconds
		// from that moment.
		if (_wait_perform)
		{
			if (DateTime.UtcNow.Subtract(_last_peek_time).TotalSeconds < Monopoly.MonopolyDefine.TEMPO)
			{
				return;
			}
			_wait_perform = false;
		}

		if (_monopoly_control.ResponseQ.Count <= 0)
		{
			return;
		}

		ServerResponse resp = _monopoly_control.ResponseQ.Dequeue();
		_last_exe_cmd = resp.NetID;
		_monopoly_control.ExecuteResponse(resp.NetID, resp.prt);

		// Execution continues in the same frame while the next NetID equals the last one, either
		// of them is 5, or the last one was 1. Example: for a queue of 3,3,4, both 3s run, then 4
		// is peeked and the wait is set. The 4 runs once TEMPO seconds have passed.
		while (_monopoly_control.ResponseQ.Count > 0)
		{
			ServerResponse nextResponse = _monopoly_control.ResponseQ.Peek();
			_peeked_cmd = nextResponse.NetID;
			if (_peeked_cmd == _last_exe_cmd || _last_exe_cmd == 5 || _peeked_cmd == 5 || _last_exe_cmd == 1)
			{
				nextResponse = _monopoly_control.ResponseQ.Dequeue();
				_last_exe_cmd = nextResponse.NetID;
				_monopoly_control.ExecuteResponse(nextResponse.NetID, nextResponse.prt);
			}
			else
			{
				_wait_perform = true;
				_last_peek_time = DateTime.UtcNow;
				break;
			}
		}
	}

	private void PauseDequeue()
	{
		this._paused = true;
		this._paused_time = DateTime.UtcNow;
	}

	private void ResumeDequeue()
	{
		this._paused = false;
	}

	void FixedUpdate()
	{
	}

	/// <summary>
	/// Resets the monopoly control and destroys every panel created in Awake and loadPatchData. It
	/// then kills all HOTween tweens and clears the static instance.
	/// </summary>
	protected override void V_Destroy()
	{
		cs_main.getInstance.getCsMonopoly.Initialize();
		_cs_ngui_top_bar.Destroy();
		_cs_ngui_side_bar.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_news.Destroy();
		_cs_ngui_club.destroy();

		_cs_ngui_monopoly_core.destroy();
		_cs_ngui_monopoly_map.destroy();
		_cs_ngui_monopoly_ui.destroy();
		_cs_ngui_monopoly_bg.destroy();
		_cs_ngui_monopoly_info.destroy();
		_cs_ngui_paytable.destroy();
		_cs_ngui_login_type.destroy();
		_cs_ngui_phone_login.destroy();

		cs_main.getInstance.getCsMM.checkClearMessage();
		cs_main.getInstance.getCsAudioM.unloadMonopolyPatchData();
		HOTween.Pause();
		HOTween.Kill();
		cs_main.getInstance.getActivityMng.DestoryActivityUI();
		_instance = null;

		if (GameConfig.DEBUG)
		{
			Debug.Log("in game was destroyed");
		}
	}

	void OnApplicationPause(bool hasFocus)
	{
		// When Unity passes true here, all queued responses run at once through TryDequeue's flush
		// mode.
		if (hasFocus)
		{
			TryDequeue(true);
		}
	}

	private IEnumerator CheckJP()
	{
		// Repeats for the life of the coroutine, which Unity stops when this object is destroyed
		// or deactivated.
		while (true)
		{
			yield return new WaitForSeconds(1);
			cs_net_sender.getInstance.sendJackpotInfo(3, cs_player_self_data.getInstance.GetLocaleTempo());
		}
	}

	private void loadPatchData()
	{
		// Each panel's prefab is fetched from the game bundle by its MonopolyRequest.Key name. The
		// bundle buffer is cleared only after the design object, the last lookup, has been read.
		cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;

		cs_main.getInstance.getCsAudioM.LoadPatchDataMonopoly(am.GameBundle.GetGameObject(MonopolyRequest.Key.monopoly_audio.ToString()));
		_cs_ngui_monopoly_core = new cs_ngui_monopoly_core(am.GameBundle.GetGameObject(MonopolyRequest.Key.panel_mnpl_core.ToString()));
		_cs_ngui_monopoly_core.create(DefNguiNameID.MONOPOLY_CORE, true);
		_cs_ngui_monopoly_map = new cs_ngui_monopoly_map(am.GameBundle.GetGameObject(MonopolyRequest.Key.panel_mnpl_map.ToString()));
		_cs_ngui_monopoly_map.create(DefNguiNameID.MONOPOLY_MAP, true);
		_cs_ngui_monopoly_ui = new cs_ngui_monopoly_ui(am.GameBundle.GetGameObject(MonopolyRequest.Key.panel_mnpl_ui.ToString()));
		_cs_ngui_monopoly_ui.create(DefNguiNameID.MONOPOLY_INFO, true);

		// Lets the game UI pause and resume response execution in TryDequeue.
		_cs_ngui_monopoly_ui.ListenPause(PauseDequeue);
		_cs_ngui_monopoly_ui.ListenResume(ResumeDequeue);

		_cs_ngui_monopoly_bg = new cs_ngui_monopoly_bg(am.GameBundle.GetGameObject(MonopolyRequest.Key.panel_mnpl_bg.ToString()));
		_cs_ngui_monopoly_bg.create(DefNguiNameID.MONOPOLY_BG, true);
		_cs_ngui_monopoly_info = new cs_ngui_monopoly_info(am.GameBundle.GetGameObject(MonopolyRequest.Key.panel_mnpl_info.ToString()));
		_cs_ngui_monopoly_info.create(DefNguiNameID.MONOPOLY_INFO, true);
		_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);
		_cs_ngui_paytable.create(DefNguiNameID.MONOPOLY_PAYTABLE, false);

		_monopoly_control.design = am.GameBundle.GetObject(MonopolyRequest.Key.design.ToString()) as MonopolyDesignData;

		am.clearBuffer();
	}
}
