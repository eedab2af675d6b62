/*
 * Fills one personal rank row from a player record and opens that player's profile on click. The
 * row stays hidden from V_Create until SetListInfo, which stores the account id for OnClick; Clear
 * hides and blanks the row again.
 */
using UnityEngine;

public class PersonalRankInfoControl : UIBaseObjectControl {

	ObjectPersonalRankInfo _infoObj;
	public int AccountId { get; private set; }

	public PersonalRankInfoControl(GameObject parnet) : base(parnet) {
		AccountId = -1;
	}

	protected override string PrefabName {
		get { return "share/Rank/ObjectPersonalRankInfo"; }
	}

	protected override void V_Create() {
		base.V_Create();
		_infoObj = (ObjectPersonalRankInfo)_uiObj;
		_infoObj.btn.AddEvent(OnClick);
		_infoObj.gameObject.SetActive(false);
    }

	public void SetListInfo(int rankType, cs_rank_player_info info) {
		AccountId = info._nAccID;
		// Each fill resets the icon, face and arrows, so a reused row keeps nothing from its
		// previous player.
		_infoObj.scoreSprite.spriteName = "icon_coin";
		_infoObj.gameObject.SetActive(true);
		_infoObj.face.SetActive(false);
		_infoObj.arrow_up.SetActive(false);
		_infoObj.arrow_down.SetActive(false);

		// A web UID with a non-zero first character loads the web image by naming the face after
		// the UID; otherwise a non-"Guest" name uses its local image and "Guest" uses local image
		// 98.
		if (info._sWebUID.Length > 0 && info._sWebUID[0] != 0)
		{
			_infoObj.face.name = info._sWebUID;
			cs_main.getInstance.getCsWS.showProfileImage(_infoObj.face, 1);
		}
		else if (info._sNickName.CompareTo("Guest") != 0)
		{
            GMethod.showLocalProfileImage(_infoObj.face, info._profileImage, 1);
        }
		else {
			GMethod.showLocalProfileImage(_infoObj.face, 98, 1);
		}

		_infoObj.id.text = info._sNickName;
		_infoObj.level.text = info._nLevel + "";

		if ((long)info._nAccID == cs_player_self_data.getInstance.full_show_info.accID) {
			_infoObj.order.color = new Color(216.0f / 255.0f, 123.0f / 255.0f, 22.0f / 255.0f);
			_infoObj.score.color = new Color(216.0f / 255.0f, 123.0f / 255.0f, 22.0f / 255.0f);
		}

		_infoObj.order.text = cs_rank_def.GetRankStr((int)info._nRank);
		_infoObj.score.text = GMethod.conversionCash(info._fScore, 0).ToString();

		// Type 0 swaps the coin for a star. Type 1 compares rank with _nRelative: rank 3 against 7
		// shows the up arrow, 9 against 7 the down arrow, and zero or equal values show neither.
		switch (rankType) {
			case 0:
				_infoObj.scoreSprite.spriteName = "icon_star";
				break;
			case 1:
				if (info._nRelative == 0) {
				} else if (info._nRank < info._nRelative) {
					_infoObj.arrow_up.SetActive(true);
				} else if (info._nRank > info._nRelative) {
					_infoObj.arrow_down.SetActive(true);
				} else {
				}
				break;
			default:
				break;
		}
	}

	public void Clear() {
		_infoObj.gameObject.SetActive(false);
		_infoObj.face.SetActive(false);

		_infoObj.id.text = string.Empty;
		_infoObj.level.text = string.Empty;
		_infoObj.order.text = string.Empty;
		_infoObj.score.text = string.Empty;
	}

	void OnClick() {
		// AccountId starts at -1, so clicking a row that was never filled does nothing.
		if (AccountId > 0) {
			PanelPlayerInfoControl.ShowProfile(AccountId);
		}
	}
}
