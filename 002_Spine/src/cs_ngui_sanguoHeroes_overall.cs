/*
 * Shows one prize overlay of a slot game. V_Create instantiates the "fever" object from the game
 * bundle and stores each child whose name contains "prize_" in _prize_list under its name suffix.
 * It hides those children and the panel. Game-state notification 1033 shows the matching prize
 * with a scale-in tween, and 1048 hides it again. _current_pirze records the shown prize between
 * the two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_sanguoHeroes_overall : cs_ngui_slot_overall
{
	private GameObject _obj_blackBg;

	private GameObject _obj_overall_root;

	private TweenScale _ts_in;

	private Dictionary<string, GameObject> _prize_list;

	private GameObject _current_pirze;

	public cs_ngui_sanguoHeroes_overall()
	{
	}

	protected override void V_Create()
	{
		this._obj_overall_root = base.bindGameObject("obj_fullAnchor");
		this._obj_blackBg = base.bindGameObject("black_bg");
		this._obj_blackBg.SetActive(false);
		cs_g_assetbundle_manager getAM = cs_main.getInstance.getCsAM;
		if (getAM != null)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(getAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString()));
			gameObject.transform.parent = this._obj_overall_root.transform;
			gameObject.transform.localPosition = new Vector3(-150f, 50f, -10f);
			gameObject.transform.localScale = Vector3.one;
			this._ts_in = gameObject.GetComponent<TweenScale>();
			this._prize_list = new Dictionary<string, GameObject>();
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				Transform child = gameObject.transform.GetChild(i);
				string name = child.name;
				if (name.Contains("prize_"))
				{
					// The key is the text after "prize_", e.g. "prize_2" gives "2"; two children
					// with the same suffix make Add throw.
					string key = child.name.Substring(name.IndexOf("prize_") + 6);
					this._prize_list.Add(key, child.gameObject);
					child.gameObject.SetActive(false);
				}
			}
		}
		base.setOrder(DefNguiOrder.PAYTABLE);
		base.ApplyVisible(false);
	}

	protected override void V_OnNguiBridge(Subject subject, int notify_kind, ArrayList args)
	{
		if (subject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			if (notify_kind != 1033)
			{
				if (notify_kind == 1048)
				{
					// Only acts when a prize is shown, so a repeated 1048 does nothing.
					if (this._current_pirze != null)
					{
						this._current_pirze.SetActive(false);
						this._current_pirze = null;
						base.ApplyVisible(false);
					}
				}
			}
			else
			{
				// args[0] counts from one and the keys from zero, so 3 selects "prize_2"; a
				// missing key only logs a warning.
				int num = (int)args[0] - 1;
				if (this._prize_list.ContainsKey(num.ToString()))
				{
					this._current_pirze = this._prize_list[num.ToString()];
					base.ApplyVisible(true);
					// Reset first so a replay starts from the tween's initial scale rather than
					// where the last one stopped.
					this._ts_in.ResetToBeginning();
					this._ts_in.PlayForward();
					this._current_pirze.SetActive(true);
				}
				else
				{
					Debug.LogWarning("overall prize not found. key: " + num.ToString());
				}
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		this.panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}
}
