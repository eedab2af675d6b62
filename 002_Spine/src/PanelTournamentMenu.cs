/*
 * Holds the scene references for the tournament menu panel: page buttons, ranking header labels,
 * the list and rank page roots, the rank scroll view, and anchors for areas, detail and info, all
 * read by PanelTournamentMenuControl.
 */
using UnityEngine;

public class PanelTournamentMenu : UIBasePanel
{
    public UIButtonClickEx ButtonPageInformaion;
    public UIButtonClickEx ButtonPageRank;
    public UIButtonClickEx ButtonCloseRanking;

    public UILabel LabelRanking;
    public UILabel LabelName;
    public UILabel LabelScore;
    public UILabel LabelMoney;
    public UILabel LabelDescription;

    public GameObject ObjectTournamentsPage;
    public GameObject ObjectTournamentRankPage;

    public UjScrollView RankScrollView;

    public GameObject[] PointAreas;
    public GameObject PointDetail;
    public GameObject PointInfo;
}
