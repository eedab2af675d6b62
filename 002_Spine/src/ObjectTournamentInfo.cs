/*
 * Holds the inspector references for the tournament rules popup: paging buttons, a close button
 * and the club and person intro pages.
 */
using UnityEngine;

public class ObjectTournamentInfo : UIBaseObject
{
    public UIButtonClickEx ButtonBack;
    public UIButtonClickEx ButtonNext;
    public UIButtonClickEx ButtonClose;
    public GameObject ObjectPageClub;
    public GameObject ObjectPagePerson;
}
