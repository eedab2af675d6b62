/*
 * Controls the tournament detail popup, which compares the area leader with the current player.
 * V_Create wires the close button, builds a face widget and fills the static captions once.
 * Callers then push values through UpdateLeaderInfo and UpdatePlayerInfo. In both methods datatype
 * 0 means a club and 1 means a single person. Closing hides the popup and then runs the optional
 * onClose action.
 */
using UnityEngine;
using System;

public class ObjectTournamentDetailControl : UIBaseObjectControl
{
    private ObjectTournamentDetail _panelDetail;
    private ObjectFaceControl _face;
    private Action _onClose;

    public ObjectTournamentDetailControl(GameObject parnet, Action onClose = null) : base(parnet)
    {
        _onClose = onClose;
    }

    /// <summary>
    /// 子类务必实现本方法.<br/>
    /// 自身提供给管理器的资源prefab路径.
    /// </summary>
    protected override string PrefabName { get { return "tournament/ObjectTournamentDetail"; } }

    public ObjectTournamentDetail PanelDetail
    {
        get { return _panelDetail; }
    }

    /// <summary>
    /// UpdateLeaderInfo only toggles the face's visibility and never sets its data, so its contents
    /// have to be supplied through this property.
    /// </summary>
    public ObjectFaceControl Face
    {
        get { return _face; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _panelDetail = (ObjectTournamentDetail)_uiObj;

        _panelDetail.ButtonClose.AddEvent(OnClickClose);

        _face = new ObjectFaceControl(_panelDetail.PointFace, ObjectFaceControl.GotoType.None);
        _face.Create();

        // The leader and player groups reuse the same strings 451 and 450 for their score and
        // prize captions.
        InitStr();
    }

    private void InitStr()
    {
        _panelDetail.BindLabel("group_leader/label_tournamentdetail_title").text = cs_xml_data.getInstance.getStr(466);//競資詳細資訊

        _panelDetail.BindLabel("group_leader/label_tournament_leader_score").text = cs_xml_data.getInstance.getStr(451);//累积掼法
        _panelDetail.BindLabel("group_leader/label_tournament_leader_money").text = cs_xml_data.getInstance.getStr(450);//累积获得

        _panelDetail.BindLabel("group_player/label_tournament_player_score").text = cs_xml_data.getInstance.getStr(451);//累积掼法
        _panelDetail.BindLabel("group_player/label_tournament_player_money").text = cs_xml_data.getInstance.getStr(450);//累积获得
    }

    public void UpdateLeaderInfo(int datatype,double prize, double score, double totalPirze, string name)
    {
        _panelDetail.LabelLeaderPirze.text = GMethod.conversionCash(prize, 1);
        _panelDetail.LabelLeaderScore.text = GMethod.conversionCash(score, 0);
        _panelDetail.LabelAreaPrize.text = GMethod.conversionCashPoint(totalPirze, 3, ",");

        // Both the face and the flag are hidden first, so a datatype other than 0 or 1 leaves
        // neither of them visible.
        _face.Hide();
        _panelDetail.ObjectClubFlag.SetActive(false);
        if (datatype == 1)
        {
            _face.Show();
        }
        else if (datatype == 0)
        {
            _panelDetail.ObjectClubFlag.SetActive(true);
        }
        // The fallback name is built from two localized strings, and any non-empty name replaces
        // it.
        _panelDetail.LabelLeaderName.text = cs_xml_data.getInstance.getStr(470) + cs_xml_data.getInstance.getStr(464);//錦標旅行社+地區
        if(name != string.Empty)
        {
            _panelDetail.LabelLeaderName.text = name;
        }
    }

    public void UpdatePlayerInfo(int rank, int datatype, double allScore, double personScore, string name,double prize)
    {
        _panelDetail.LabelPlayerName.text = name;
        // Only ranks 1 to 999 print the number. Zero, negative and larger ranks fall back to this
        // text.
        string rankString = "No. 999+";
        if (rank < 1000 && rank > 0)
        {
            rankString = "NO. " + rank;
        }

        float contribution = 0;
        string allScoreString = string.Empty;
        // For any datatype other than 0 or 1 the title and contribution label keep whatever the
        // previous call put there.
        if (datatype == 1)
        {
            _panelDetail.LabelPlayerTitle.text = cs_xml_data.getInstance.getStr(471);//玩家
            allScoreString = GMethod.conversionCash(allScore, 0);
            // A person has no contribution share, so that label is hidden. The club branch below
            // never turns it back on.
            _panelDetail.LabelPlayerContribution.transform.gameObject.SetActive(false);
        }
        else if (datatype == 0)
        {
            _panelDetail.LabelPlayerTitle.text = cs_xml_data.getInstance.getStr(467);//旅行社
            if (personScore > 0)
            {
                // Share is truncated to whole percent. Example: 250 of 1000 gives 0.25, then 25,
                // shown as "(…:25% )".
                contribution = (float)(personScore / allScore);
                contribution = (int)(contribution * 100);
                // The percentage is capped at 100 in case the person's score exceeds the total.
                if (contribution > 100)
                {
                    contribution = 100;
                }
            }
            allScoreString = GMethod.conversionCash(allScore, 0);
            _panelDetail.LabelPlayerContribution.text = "(" + cs_xml_data.getInstance.getStr(468) + ":" + contribution + "% )";//貢獻度
        }
        _panelDetail.LabelPlayerPirze.text = GMethod.conversionCash(prize, 1);
        _panelDetail.LabelPlayerScore.text = allScoreString;
        _panelDetail.LabelPlayerRank.text = rankString;
    }

    private void OnClickClose(GameObject button)
    {
        // The popup is hidden before the callback runs, so onClose sees it already closed.
        Hide();
        if (_onClose != null)
        {
            _onClose();
        }
    }
}
