/*
 * Shows one activity from an ActivityDataXml as a message panel and, for game activities,
 * downloads the game and sends the player into it. V_Create binds the buttons, then checkKind uses
 * getParam1 to choose which buttons show. For download kinds, checkKind also subscribes to
 * lobby-table notices and builds a hidden loading overlay. Quick play starts a download keyed by
 * getParam2. Notice 1000 updates the overlay's percent and, on completion, branches by getParam1
 * into a scene load, a settings request or a game-area join. Common notice 1047 locks the
 * gather-information button and closes the panel.
 */
using LitJson;
using System.Collections;
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

/// <summary>
/// 任務 活動.
/// <para>date:15.6.18</para>
/// </summary>
public sealed class cs_ngui_message_activities : cs_ngui_base
{
	/// <summary>
	///	<para>0 : 網頁</para>
	///	<para>1 : 新的老虎機</para>
	///	<para>2 : 活動-蒐集資料</para>
	///	<para>3 : 動態網頁</para>
	/// </summary>
	public const int KIND_NEWS = 0;
	/// <summary>
	/// KIND_NEW_SLOT and every kind not listed in checkKind keep the quick-play button, so those
	/// kinds wire up the download observer and the loading overlay.
	/// </summary>
	public const int KIND_NEW_SLOT = 1;
	public const int KIND_GATHERINFORMATION = 2;
	public const int KIND_WEBGL = 3;
	/// <summary>
	/// KIND_VIEW has no case in checkKind, so a kind of 4 takes the default branch and behaves like
	/// KIND_NEW_SLOT.
	/// </summary>
	public const int KIND_VIEW = 4;

	#region ref_game_obj
	private GameObject _btn_cancel = null;
	private GameObject _btn_quick_play = null;
	private GameObject _btn_gatherinformation = null;
	private UILabel _loading_slot_label = null;
	#endregion

	/// <summary>
	/// getParam1 selects the kind and the completion branch; getParam2 is the game id that is
	/// downloaded and matched against progress notices.
	/// </summary>
	private ActivityDataXml _data = null;
	private string _png_name = null;
	private int _kind = -1;

	public cs_ngui_message_activities(ActivityDataXml data) : base(true, false)
	{
		_prefabName = "message/panel_message_activities";
		_pixelPerfect = false;
		_data = data;


		// The common subscription is what delivers notice 1047 to V_OnNguiBridge, whatever the
		// kind.
		attachObesrvCb(CommonObs.Instance);
	}

	override protected void V_Create()
	{
		// checkKind toggles these buttons, so they must be bound before it runs.
		_btn_cancel = bindGameObject("content/button_cancal");
		_btn_quick_play = bindGameObject("content/button_quick_play");
		_btn_gatherinformation = bindGameObject("content/button_gatherinformation");
		GameObject download = bindGameObject("content/download");
		#region circle
		GameObject bunny_dir = bindGameObject("remove");
		this.createBunnyGirlInCircle(bunny_dir, 29);
		#endregion



		checkKind(_data.getParam1);
		download.name = _data.getPicLink;
		cs_main.getInstance.getCsWS.showActivitiesBG(download);

		setOrder(DefNguiOrder.MESSAGE);
	}

	override protected bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Every click is reported handled, even one from an object that matches none of the
		// buttons; other event types return false.
		if(NguiEventType.onClick == e.evnetType)
		{
			if(e.fromGameObj.Equals(_btn_cancel))
			{
				// clearMessage runs inside hideMsg's callback, so the message manager is cleared
				// only when the hide call reports back.
				GMethod.hideMsg(_panelGameObj, (e2) =>
				{
					cs_main.getInstance.getCsMM.clearMessage();

				});
			}
			else if(e.fromGameObj.Equals(_btn_quick_play))
			{
				// Only the kinds that keep the quick-play button instantiate this child. For any
				// other kind bindGameObject finds nothing here, so this path relies on the
				// quick-play button being visible only for those kinds.
				bindGameObject("content/loading_slots_obj").SetActive(true);
                // Kind 15 downloads under 70000 plus getParam2, while QuickPlayID keeps the bare
                // id; with getParam2 12 the download id is 70012.
                if(_data.getParam1 == 15)
                {
                    int scratchAid = _data.getParam2;

                    cs_main.getInstance.getCsAM.addDownloadFromWeb(70000 + scratchAid, null, null);
                    cs_main.getInstance.getCsScratch.QuickPlayID = scratchAid;
                }
                else
                {
                    cs_main.getInstance.getCsAM.addDownloadFromWeb(_data.getParam2, null, null);
                }
            }
			else if(e.fromGameObj.Equals(_btn_gatherinformation))
			{
				cs_main.getInstance.getCsWS.UjGetGatherInformation();
			}
			return true;
		}

		return false;
	}

	override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if(SubjectKind.LOBBY_TABLE == suject.getSubjectKind())
		{
			switch(notify_kind)
			{
			// args[0] is a download id, args[1] a percent and args[2] the completion flag.
			case 1000:
				int activity_kind = _data.getParam1;
				int slot_id = _data.getParam2;

				// An id equal to slot_id plus 70000 also matches: with slot_id 12, a notice for
				// 70012 gives 70012 - 12 = 70000 and sets this flag, which covers the kind-15
				// download started on quick play.
				bool add_slot_id = false;

				//檢查是背景遊戲
				if((int)args[0] - slot_id == 70000)
				{
					add_slot_id = true;
				}

				//檢查下載id與活動內的遊戲ID
				if(((int)args[0] == slot_id) || (add_slot_id))
				{
                    // _loading_slot_label is assigned only when checkKind loaded the overlay
                    // prefab; a percent of 45 shows as "45 %".
                    _loading_slot_label.text = (int)args[1] + " %";
                    ///下載完成
                    if ((bool)args[2])
                    {
                        // Kind 11 sends notices 1035 and 1010, then closes the panel without
                        // joining a game.
                        if (activity_kind == 11)
                        {
                            #region 關閉朝日賓果彩金領獎資訊和隱藏彩金後倒數
							CommonSubject.Instance.SubjectNotify(1035, null);
							LobbyTableSubject.Instance.SubjectNotify(1010, null);
							#endregion

							GMethod.hideMsg(_panelGameObj, (e2) =>
							{
								cs_main.getInstance.getCsMM.clearMessage();
							});
                        }
						else if (activity_kind == 15)
						{
							UnityEngine.Debug.LogError("// 刮刮卡下載結束進遊戲");
							//送封包得到無限刮遊戲id Playerself.game_id 切到場景

							cs_net_sender.getInstance.sendAskGetScratchAllInfo();

							// Kinds 15 and 16 each set game_id and next_scene before calling
							// runScene; they differ in the target scene and the loader scene.
							cs_player_self_data.getInstance.table_Info.game_id = 15;
							cs_main.getInstance.getPM.next_scene = "_InGameScratch";
							cs_main.getInstance.getPM.runScene("loadScene");
						}
						else if (activity_kind == 16)
						{
							cs_player_self_data.getInstance.table_Info.game_id = 16;
							cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
							cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
						}
						else if (activity_kind == 18)
						{
							// Kind 18 hides the overlay itself, closes the panel, shows the load
							// page with empty text and calls SendMonopolySettings.
							bindGameObject("content/loading_slots_obj").SetActive(false);
							GMethod.hideMsg(_panelGameObj, (e2) =>
							{
								cs_main.getInstance.getCsMM.clearMessage();
							});

							cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
							cs_net_sender.getInstance.SendMonopolySettings();
						}
						else
						{
							// Any other kind joins with the plain getParam2, not the 70000-offset
							// id.
							GMethod.tryJoinGameAreaActivity(activity_kind, slot_id);
						}
					}
                }
				break;
			case 1001:
				// Unlike notice 1000, this check has no 70000 offset, so only an id exactly equal
				// to getParam2 hides the overlay.
				if((int)args[0] == _data.getParam2)
				{
					bindGameObject("content/loading_slots_obj").SetActive(false);
				}
				break;
			}
		}

		else if(SubjectKind.COMMON == suject.getSubjectKind())
		{
			switch(notify_kind)
			{
			case 1047:

				// Disabling the collider stops further clicks. UILocalize is turned off and back
				// on around the key change, so the new key is applied when the component is
				// re-enabled.
				_btn_gatherinformation.GetComponent<BoxCollider>().enabled = false;

				_btn_gatherinformation.GetComponent<UILocalize>().enabled = false;
				_btn_gatherinformation.GetComponent<UILocalize>().key = "43002";
				_btn_gatherinformation.GetComponent<UILocalize>().enabled = true;

				GMethod.hideMsg(_panelGameObj, (e2) =>
				{
                    cs_main.getInstance.getCsMM.clearMessage();
				});
				break;
			}
		}

	}

	override protected void V_postVisible(bool isVisible)
	{
		if(isVisible == true)
		{
		}
	}

	override protected void V_Destroy()
	{
	}

	private void checkKind(int kind)
	{
		switch(kind)
		{
		// News and WebGL leave only the cancel button; they never subscribe to lobby-table notices
		// or build the overlay.
		case KIND_NEWS:
		case KIND_WEBGL:
            _btn_quick_play.SetActive(false);
            _btn_gatherinformation.SetActive(false);
			break;
        case KIND_NEW_SLOT:
        default:
            _btn_gatherinformation.SetActive(false);

			// Only these kinds listen to LOBBY_TABLE, so download notices reach no other kind.
			attachObesrvCb(LobbyTableObs.Instance);
			_btn_quick_play.SetActive(true);
			// The overlay is parented under content, drawn one panel depth above it and kept
			// inactive until quick play. Its name lets bindGameObject find it later at
			// content/loading_slots_obj. If the prefab fails to load, nothing is built.
			GameObject loading = GMethod.loadPrefab("_prefab/ngui/message/loading_slots_obj");
			if (loading != null)
			{
				GameObject loading_inst = GameObject.Instantiate(loading) as GameObject;
				loading_inst.transform.parent = bindGameObject("content").transform;
				loading_inst.transform.localScale = Vector3.one;
				loading_inst.transform.localPosition = loading.transform.localPosition;
				loading_inst.name = "loading_slots_obj";
				loading_inst.transform.GetComponent<UIPanel>().depth = bindGameObject("content").transform.GetComponent<UIPanel>().depth + 1;

				loading_inst.SetActive(false);
				_loading_slot_label = loading_inst.transform.Find("Label").GetComponent<UILabel>();
			}
			break;
		case KIND_GATHERINFORMATION:
			DefGatherinformation.ISACTIVE = true;
			int firstAchievedcalendar = _data.getParam1;
			// When this value is 0 the cancel button is hidden, which leaves gather information as
			// the only visible button.
			if(firstAchievedcalendar == 0)
			{
				_btn_cancel.SetActive(false);
			}
			_btn_quick_play.SetActive(false);
			_btn_gatherinformation.SetActive(true);
			break;
		}
	}

}
