/*
 * Runs the per-seat info panels for the other players at a roulette table. Each panel shows a
 * level label, a player face, a coloured mask and floating "+N" labels. The constructor subscribes
 * to table, player-info and game-state notifications, and V_OnNguiBridge routes each one to the
 * menu_info of the affected seat. bindFromSeatID must register a seat before any notification
 * names it; otherwise isContainsKey logs an error and the update is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class cs_ngui_roulette_other_menu : cs_ngui_base
{
	/// <summary>
	/// Holds the widgets of one seat's panel; _index is the seat id it was bound with.
	/// </summary>
	private class menu_info
	{
		public GameObject _btn_face;

		private ObjectFaceControl _face;

		public UILabel _label_level;

		public GameObject _anim_obj;

		public UISprite _color_mask;

		public int _index;

		/// <summary>
		/// Indexed by _index, so a seat id outside 0..5 fails in init.
		/// </summary>
		private Color[] maskColor = new Color[]
		{
			new Color(1f, 1f, 1f, 1f),
			new Color(0.733333349f, 0.07843138f, 0.733333349f, 1f),
			new Color(0.08627451f, 0.2784314f, 0.882352948f, 1f),
			new Color(0.08235294f, 0.6352941f, 0.09803922f, 1f),
			new Color(0.9215686f, 0.6352941f, 0.06666667f, 1f),
			new Color(0.733333349f, 0.07843138f, 0.06666667f, 1f)
		};

		public menu_info(GameObject btn_face, UILabel label_level, GameObject anim_obj, UISprite color_mask, int index)
		{
			this._btn_face = btn_face;
			// Built once per seat and reused by every init and showFace call.
			this._face = new ObjectFaceControl(this._btn_face, ObjectFaceControl.GotoType.GoToProfile);
			this._face.Create();
			this._label_level = label_level;
			this._anim_obj = anim_obj;
			this._color_mask = color_mask;
			this._index = index;
			this.init();
		}

		/// <summary>
		/// Puts the panel back to its empty look: level "0", face and mask hidden, mask recoloured
		/// for this seat. It runs on construction and when the table sends notification 1001.
		/// </summary>
		public void init()
		{
			this._label_level.text = "0";
			this._btn_face.SetActive(false);
			this._face.Hide(false, null);
			this._color_mask.color = this.maskColor[this._index];
			this._color_mask.gameObject.SetActive(false);
		}

		public void setGold(double num)
		{
		}

		/// <summary>
		/// Always overwrites the level text; a non-zero add_num also spawns a floating label, e.g.
		/// add_num 5 gives "+ 5 XP".
		/// </summary>
		public void setLevel(uint num, int add_num)
		{
			this._label_level.text = string.Empty + num;
			if (add_num != 0)
			{
				string text = "_prefab/jump_label";
				GameObject gameObject = ResourcesBundleLoader.Load(text, typeof(GameObject)) as GameObject;
				if (gameObject == null)
				{
					Debug.LogError(string.Format("missing prefab: {0}", text));
				}
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				// Setting parent keeps the world transform, so the prefab's local scale, position
				// and rotation are copied afterwards to restore its layout under _anim_obj.
				gameObject2.transform.parent = this._anim_obj.transform;
				gameObject2.transform.localScale = gameObject.transform.localScale;
				gameObject2.transform.localPosition = gameObject.transform.localPosition;
				gameObject2.transform.localRotation = gameObject.transform.localRotation;
				UILabel component = gameObject2.transform.Find("Label").GetComponent<UILabel>();
				component.text = "+ " + add_num + " XP";
			}
		}

		/// <summary>
		/// Spawns the same floating label as setLevel, but yellow and showing only the amount, e.g.
		/// 250 gives "+ 250"; zero spawns nothing.
		/// </summary>
		public void showAddGold(double num)
		{
			if (num != 0.0)
			{
				string text = "_prefab/jump_label";
				GameObject gameObject = ResourcesBundleLoader.Load(text, typeof(GameObject)) as GameObject;
				if (gameObject == null)
				{
					Debug.LogError(string.Format("missing prefab: {0}", text));
				}
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				gameObject2.transform.parent = this._anim_obj.transform;
				gameObject2.transform.localScale = gameObject.transform.localScale;
				gameObject2.transform.localPosition = gameObject.transform.localPosition;
				gameObject2.transform.localRotation = gameObject.transform.localRotation;
				UILabel component = gameObject2.transform.Find("Label").GetComponent<UILabel>();
				component.color = Color.yellow;
				component.text = "+ " + num;
			}
		}

		public void showFace(cs_player_full_show_info fullInfo)
		{
			// Mask and face are shown before SetData so the player's data lands on an active face.
			this._color_mask.gameObject.SetActive(true);
			this._btn_face.SetActive(true);
			this._face.Show(null);
			this._face.SetData(fullInfo);
		}
	}

	/// <summary>
	/// Maps seat id to its panel; filled only by bindFromSeatID.
	/// </summary>
	private Dictionary<int, cs_ngui_roulette_other_menu.menu_info> _info_buf = new Dictionary<int, cs_ngui_roulette_other_menu.menu_info>();

	public cs_ngui_roulette_other_menu() : base(false, false, null)
	{
		this._prefabName = "inGameRoulette/panel_roulette_other_menu";
		this._pixelPerfect = false;
		base.attachObesrvCb(InGameTableObs.Instance);
		base.attachObesrvCb(PlayInfoObs.Instance);
		base.attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		base.setOrder(DefNguiOrder.ROULETTE_OTHER_MENU);
	}

	/// <summary>
	/// A table notification 1000 (net id, seat) fills a seat from roulette player data, and a table
	/// 1001 resets a seat. A player-info 1000 updates level and XP gain, and a player-info 1001
	/// passes gold on to setGold. The local player's own updates are ignored.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		SubjectKind subjectKind = suject.getSubjectKind();
		if (subjectKind != SubjectKind.IN_GAME_TABLE)
		{
			if (subjectKind == SubjectKind.PLAYER_INFO)
			{
				if (notify_kind != 1000)
				{
					if (notify_kind == 1001)
					{
						uint num = (uint)args[0];
						if (num != cs_player_self_data.getInstance.net_id)
						{
							// A result of -1 means the net id has no seat, so the update is
							// dropped.
							int seatIdFromNetId = cs_main.getInstance.getCsRc.getSeatIdFromNetId(num);
							if (seatIdFromNetId != -1 && this.isContainsKey(seatIdFromNetId))
							{
								this._info_buf[seatIdFromNetId].setGold((double)args[1]);
							}
						}
					}
				}
				else
				{
					uint num2 = (uint)args[0];
					if (num2 != cs_player_self_data.getInstance.net_id)
					{
						int seatIdFromNetId2 = cs_main.getInstance.getCsRc.getSeatIdFromNetId(num2);
						if (seatIdFromNetId2 != -1 && this.isContainsKey(seatIdFromNetId2))
						{
							this._info_buf[seatIdFromNetId2].setLevel((uint)args[1], (int)args[2]);
						}
					}
				}
			}
		}
		else if (notify_kind != 1000)
		{
			if (notify_kind == 1001)
			{
				int num3 = (int)args[0];
				if (this.isContainsKey(num3))
				{
					this._info_buf[num3].init();
				}
			}
		}
		else
		{
			uint net_id = (uint)args[0];
			int num4 = (int)args[1];
			// Null when the table has no roulette data for this net id, in which case the seat
			// stays unchanged.
			cs_player_data roulettePlayerData = cs_main.getInstance.getCsRc.getRoulettePlayerData(net_id);
			if (roulettePlayerData != null && this.isContainsKey(num4))
			{
				this._info_buf[num4].setGold(roulettePlayerData.full_show_info.money);
				this._info_buf[num4].setLevel(roulettePlayerData.full_show_info.main_level, 0);
				this._info_buf[num4].showFace(roulettePlayerData.full_show_info);
			}
		}
		// Checked separately after the branches above, so game-state notifications are handled
		// only here.
		SubjectKind subjectKind2 = suject.getSubjectKind();
		if (subjectKind2 != SubjectKind.GAME_STATE)
		{
			return;
		}
		if (notify_kind != 999)
		{
			if (notify_kind != 1001)
			{
				return;
			}
			Debug.Log("NotifyKind_Spin");
			int num5 = (int)args[0];
			if (num5 != cs_player_self_data.getInstance.SeatID && this.isContainsKey(num5) && this._info_buf[num5]._btn_face.activeSelf)
			{
			}
		}
		else
		{
			// args hold the seat and the gold amount; the gain is shown only when that seat's face
			// is active, so empty seats show nothing.
			int num6 = (int)args[0];
			if (num6 != cs_player_self_data.getInstance.SeatID)
			{
				double num7 = (double)args[1];
				if (this.isContainsKey(num6))
				{
					if (this._info_buf[num6]._btn_face.activeSelf)
					{
						this._info_buf[num6].showAddGold(num7);
					}
				}
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		this._panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	public void bindFromSeatID(int seat_id, int ui_index)
	{
		// Seat id keys the panel and picks its mask colour, while ui_index picks the widgets. For
		// example, seat 2 with ui_index 0 binds "info_0/..." and "Colormask0" in colour
		// maskColor[2]. A seat id bound twice makes Dictionary.Add throw.
		this._info_buf.Add(seat_id, new cs_ngui_roulette_other_menu.menu_info(base.bindGameObject(string.Format("info_{0}/button_face", ui_index)), base.bindLabel(string.Format("info_{0}/label_level_num", ui_index)), base.bindGameObject(string.Format("info_{0}/anim_root", ui_index)), base.bindSprite(string.Format("Colormask{0}", ui_index)), seat_id));
	}

	private bool isContainsKey(int seat_id)
	{
		if (!this._info_buf.ContainsKey(seat_id))
		{
			// Logs every miss, then returns false so callers skip the update.
			Debug.LogError("_info_buf overflow : " + seat_id);
			return false;
		}
		return true;
	}
}
