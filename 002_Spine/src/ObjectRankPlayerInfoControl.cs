/*
 * Drives one pooled leaderboard row below the top three. V_Create loads the row prefab and
 * attaches a profile face, and SetData refills the same row from a player record each time the
 * scroll view reuses it.
 */
using UnityEngine;

public class ObjectRankPlayerInfoControl : UIBaseObjectControl
{
    ObjectRankPlayerInfo ObjScrollview;

    ObjectFaceControl ObjFace;
    
    int RankNumber;

    public ObjectRankPlayerInfoControl(GameObject parent) : base(parent)
    {
        
    }
    protected override string PrefabName
    {
        get
        {
            return "share/Rank/ObjectRankPlayerInfo";
        }
    }

    protected override void V_Create()
    {
        base.V_Create();
        ObjScrollview = (ObjectRankPlayerInfo)_uiObj;

        // Depth offset 5 draws the face above the row, and AddDragScrollView lets a drag that
        // starts on the face still scroll the list.
        ObjFace = new ObjectFaceControl(ObjScrollview.AnchorFace, ObjectFaceControl.GotoType.GoToProfile);
        ObjFace.Create().Show(null);
        ObjFace.OffsetDepth(5);
        ObjFace.AddDragScrollView();
    }

    public void SetData(int DataIndex, cs_rank_player_info PlayerInfo, string SubRankTypeIconName)
    {
        // DataIndex is zero-based, so entry 3 is shown as rank 4.
        RankNumber = DataIndex+1;
        ObjScrollview.LabelRank.text = RankNumber.ToString();
        ObjScrollview.LabelName.text = PlayerInfo._sNickName;
        ObjScrollview.LabelPointNumber.text = GMethod.conversionCashPoint(PlayerInfo._fScore.ToString(), 3, ",");

        // A zero banner means no club, so the plain marker replaces the flag; otherwise the flag
        // is shown and styled from banner, pattern and colour.
        if (PlayerInfo._ClubBanner != 0)
        {
            ObjScrollview.ObjNoneClubFlag.SetActive(false);
            if (ObjScrollview.ObjClubFlag.activeSelf == false)
            {
                ObjScrollview.ObjClubFlag.SetActive(true);
            }
            GMethod.showClubFlag(ObjScrollview.ObjClubFlag, PlayerInfo._ClubBanner, PlayerInfo._ClubPattern, PlayerInfo._ClubColor);
        }
        else
        {
            if (ObjScrollview.ObjClubFlag.activeSelf != false)
            {
                ObjScrollview.ObjClubFlag.SetActive(false);
            }
            ObjScrollview.ObjNoneClubFlag.SetActive(true);
        }

        ObjFace.SetData(PlayerInfo);

        // Rows alternate by parity: entry 3 is light blue, entry 4 dark blue.
        if (DataIndex % 2 != 0)
        {
            ObjScrollview.SpriteBackground.spriteName = "tournament_line_LightBlue";
        }
        else
        {
            ObjScrollview.SpriteBackground.spriteName = "tournament_line_DarkBlue";
        }
    }


}
