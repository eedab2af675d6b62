/*
 * Fills one ranking row from a cs_tournament_rank_data entry. V_Create builds the row's face
 * widget. SetData then shows the rank, score and the prize looked up for that rank. It shows
 * either a club flag or a person face depending on the entry's data type, and it picks a striped
 * background from the row's position in the list.
 */
using UnityEngine;

public class ObjectTournamentRankRowControl : UIBaseObjectControl
{
    private ObjectTournamentRankRow _rankObj;
    private ObjectFaceControl _face;
    private cs_tournament_rank_data _data;
    public ObjectTournamentRankRowControl(GameObject parnet) : base(parnet)
    {
    }

    /// <summary>
    /// 子类务必实现本方法.<br/>
    /// 自身提供给管理器的资源prefab路径.
    /// </summary>
    protected override string PrefabName { get { return "tournament/ObjectTournamentRankRow"; } }

    protected override void V_Create()
    {
        base.V_Create();
        _rankObj = (ObjectTournamentRankRow)_uiObj;

        _face = new ObjectFaceControl(_rankObj.PointFace, ObjectFaceControl.GotoType.None);
        _face.Create();
        // Offsets the face's depth by 2 so it draws relative to the row's other widgets.
        _face.OffsetDepth(2);
    }

    public void SetData(cs_tournament_rank_data data, int index)
    {
        _data = data;

        // Ranks below 4 use an icon named after the rank, such as icon_No2, and hide the numeric
        // label.
        if (_data.Rank < 4)
        {
            _rankObj.SpriteStar.gameObject.SetActive(true);
            _rankObj.SpriteStar.spriteName = string.Format("icon_No{0}", _data.Rank);
            _rankObj.LabelRank.gameObject.SetActive(false);
        }
        else
        {
            _rankObj.SpriteStar.gameObject.SetActive(false);
            _rankObj.LabelRank.text = _data.Rank.ToString();
            _rankObj.LabelRank.gameObject.SetActive(true);
        }    
            _rankObj.LabelScore.text = GMethod.conversionCash( _data.Score,0);
        // The prize comes from the XML table for this rank, not from the row data.
        _rankObj.LabelMoney.text = GMethod.conversionCash(cs_xml_data.getInstance.getTournamentOverRallPrizeRank(_data.Rank), 1);

        // Both visuals are reset first, because rows are refilled. A data type other than 0 or 1
        // leaves both hidden and keeps the old name text.
        _face.Hide();
        _rankObj.ObjectClubFlag.SetActive(false);

        int dataType = _data.DataTpye;
        if(dataType == 0)
        {
            _rankObj.LabelName.text = _data.ClubData.ShowClubName;
            _rankObj.ObjectClubFlag.SetActive(true);
            GMethod.showClubFlag(_rankObj.ObjectClubFlag, (int)_data.ClubData.ShowClubBanner, (int)_data.ClubData.ShowClubPattern, (uint)_data.ClubData.ShowClubColor);
        }
        else if(dataType == 1)
        {
            _rankObj.LabelName.text = _data.PersonData.ShowName;
            _face.Show();
            _face.SetData(_data.PersonData);
        }

        // Row stripes alternate by index: even rows are dark and odd rows are light.
        _rankObj.SpriteBg.spriteName = (index % 2 == 0) ? "tournament_line_DarkBlue" : "tournament_line_LightBlue";
    }
}
