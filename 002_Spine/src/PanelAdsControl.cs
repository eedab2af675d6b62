/*
 * Drives a paged, auto-rotating ad carousel panel. V_Create merges the ad lists from two sources.
 * CreateAdContent sorts them, filters by the player's region, app target, login type and level,
 * and builds one image object per ad, with only the first shown. A one-second timer, swipe
 * releases and the arrow buttons all lead to MovePrev or MoveNext, which wrap the index and call
 * MoveAD to tween the panel clip and scroll view; OnTweenToADComplete then resets both so every
 * slide starts from the same base. Pressing an ad or hiding the panel pauses rotation, and
 * clicking an ad acts on its type before hiding the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Holoville.HOTween;
using LitJson;
using Timer = System.Timers.Timer;

public class PanelAdsControl : UIBasePanelControl
{
    /// <summary>
    /// _adData holds every loaded ad, sorted; _adCanShowData is the filtered subset, whose order
    /// matches _aADImage and the page index nPage.
    /// </summary>
    List<ActivityDataXml> _adData;
    List<ActivityDataXml> _adCanShowData;
    UnityEngine.GameObject[] _aADImage;
    int _adNum;
    /// <summary>
    /// Horizontal drag summed during one press; its sign on release picks the swipe direction.
    /// </summary>
    int nDragMoveX;
    PELMEVOTimer _timer;
    /// <summary>
    /// Ticks counted since the last move; bTimerStop pauses counting while an ad is pressed or the
    /// panel is hidden.
    /// </summary>
    int _nTimer;
    bool bTimerStop;
    protected override string PrefabName { get { return "share/Ad/PanelAds"; } }
    protected override bool IsSupportEscape { get { return true; } }
    int nPage;
    /// <summary>
    /// Page shown before the current move, kept active until the slide tween finishes.
    /// </summary>
    int nPervTmpPage;

    const int PANEL_MASK_WIDTH = 1000;

    const int CHANGE_AD_SEC = 3;
    const float AD_TWEEN_TO_SEC = 0.3f;

    const int MOVE_TYPE_PREV = 1;
    const int MOVE_TYPE_NEXT = 2;

    PanelAds _panelAd;

    
    /// <summary>
    /// The param array is not used; the panel's content is built in V_Create.
    /// </summary>
    public  PanelAdsControl(object[] param) : base(false, false, null)
    {
    }
    /// <summary>
    /// Count of all loaded ads before filtering, left at 0 when none were loaded.
    /// </summary>
    public int GetAdNum { get { return _adNum; } }

    protected override void V_Create()
    {
        base.V_Create();

        _panelAd = (PanelAds)_uiObj;

        _panelAd.ButtonClose.AddEvent(OnClickClose);

        _panelAd.ButtonArrowLeft.AddEvent(OnClickArrowLeft);
        _panelAd.ButtonArrowRight.AddEvent(OnClickArrowRight);

        _adData = new List<ActivityDataXml>();
        _adData.AddRange(cs_xml_data.getInstance.GetAdShowList());
        _adData.AddRange(ActivityData.GetOnlyADData());

        // Must run before PageCount is set because it creates _aADImage; with no ads the array
        // stays null and the page count is 0.
        CreateAdContent();

        _panelAd.ScrollPoint.PageCount = _aADImage != null ? _aADImage.Length : 0;

        _panelAd.SetOrder(DefNguiOrder.AD);
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        switch (suject.getSubjectKind())
        {
            case SubjectKind.LOBBY_TABLE:
                switch ((uint)notify_kind)
                {
                    case LOBBY_TABLE_Notify.LOBBY_CHANGE_TABLE_TYPE:
                        // Closes the carousel whenever the lobby table type changes.
                        Hide(false, null);
                        break;
                    default:
                        break;
                }
                break;

            default:
                break;
        }
    }

    void CreateAdContent()
    {
        // With no ads nothing is built and no timer starts.
        if (_adData == null || _adData.Count == 0)
        {
            return;
        }

        _adNum = _adData.Count;

        // Sorted ascending by getADSort, so lower sort values become earlier pages.
        _adData.Sort((ActivityDataXml x, ActivityDataXml y) => { return x.getADSort.CompareTo(y.getADSort); });

        _adCanShowData = new List<ActivityDataXml>();

        for (int i = 0; i < _adData.Count; i++)
        {
            ActivityDataXml adTmp = _adData[i];

            // An ad is shown only if it passes all four checks against the player's data and the
            // build target.
            if (adTmp.isInThisLoc(cs_player_self_data.getInstance.Iso3166Code) &&
                adTmp.isInThisAppType(GameConfig.OPEN_TARGET) &&
                adTmp.isInThisLoginType(cs_player_self_data.getInstance.WebType) &&
                adTmp.isInThisLevel(cs_player_self_data.getInstance.full_show_info.main_level))
            {
                _adCanShowData.Add(adTmp);
            }
        }

        _aADImage = new UnityEngine.GameObject[_adCanShowData.Count];

        for (int i = 0; i < _adCanShowData.Count; i++)
        {
            ObjectAdImageControl ad = null;

            if (_adCanShowData[i].AdIconsName != null)
            {
                // Ads with an icon name use the icon variant; the last argument is true only for
                // the final ad.
                ad = new ObjectAdImageWithIconsControl(_panelAd.PanelScrollView.gameObject, _adCanShowData[i], i + 1 == _adCanShowData.Count);
            }
            else
            {
                ad = new ObjectAdImageControl(_panelAd.PanelScrollView.gameObject, _adCanShowData[i], i + 1 == _adCanShowData.Count);
            }

            ad.Create().Show(null);

            UnityEngine.GameObject g = ad.UIObj.gameObject;

            // Drag, press and click on each image feed the swipe and click handlers below.
            g.GetComponent<UIEventListener>().onDrag = OnDragAd;
            g.GetComponent<UIEventListener>().onPress = OnPressAd;
            g.GetComponent<UIEventListener>().onClick = OnClickAd;

            _aADImage[i] = g;
        }

        // Only the first image starts visible, matching nPage's starting value of 0.
        for (int i = 0; i < _aADImage.Length; i++)
        {
            _aADImage[i].SetActive(false);

            if (i == 0)
            {
                _aADImage[0].SetActive(true);
            }
        }

        // A single ad has nothing to rotate to, so no timer is created.
        if (_adCanShowData.Count <= 1)
        {
            return;
        }

        _timer = new PELMEVOTimer();
        _timer.Elapsed += onSec;
        _timer.Interval = 1000;
        _timer.Enabled = true;
        _timer.Start();
    }

    /// <summary>
    /// Runs once a second from a PELMEVOTimer, which cs_timer's coroutine steps on the main thread. With the
    /// 1000 ms interval, the page advances every third tick, about 3 s.
    /// </summary>
    public void onSec(object source, System.Timers.ElapsedEventArgs e)
    {
        if (bTimerStop)
        {
            return;
        }

        _nTimer++;

        // MoveAD resets _nTimer to 0, so after any move, manual or automatic, a full three ticks
        // pass before the next automatic one.
        if (_nTimer % CHANGE_AD_SEC == 0)
        {
            MoveNext();
        }
    }

    void MovePrev()
    {
        int page = nPage;
        page--;

        // Wraps backwards: with 3 ads and nPage 0, page becomes -1 and then 2.
        if (page < 0)
        {
            page = _adCanShowData.Count - 1;
        }

        MoveAD(page, MOVE_TYPE_PREV);
    }

    void MoveNext()
    {
        int page = nPage;
        page++;

        // Wraps forwards: with 3 ads and nPage 2, page becomes 3 and then 0; with one ad it stays
        // 0.
        if (page > _adCanShowData.Count - 1)
        {
            page = 0;
        }

        MoveAD(page, MOVE_TYPE_NEXT);
    }

    void MoveAD(int index, int type)
    {
        _nTimer = 0;

        int tweenClipPoint = 0;
        int tweenPanelPoint = 0;

        // Next and previous moves use mirrored offsets: the incoming image and clip go one way
        // while the scroll view goes the other.
        switch (type)
        {
            case MOVE_TYPE_NEXT:
                {
                    tweenClipPoint = PANEL_MASK_WIDTH;
                    tweenPanelPoint = -1002;
                }
                break;

            case MOVE_TYPE_PREV:
                {
                    tweenClipPoint = -1002;
                    tweenPanelPoint = PANEL_MASK_WIDTH;
                }
                break;
        }

        // Records the outgoing page before nPage changes so SetADOtherEnable and the completion
        // callback can reach it.
        nPervTmpPage = nPage;

        // The incoming image is placed at the clip offset the tween ends on, so it slides into
        // view as the clip moves.
        _aADImage[index].transform.localPosition = new UnityEngine.Vector3(tweenClipPoint, 0, 0);
        _aADImage[index].SetActive(true);

        SetADOtherEnable(index);

        TweenParms parms = new TweenParms();
        parms.Prop("clipOffset", new UnityEngine.Vector2(tweenClipPoint, 0));
        parms.Ease(Holoville.HOTween.EaseType.Linear);
        parms.OnComplete(OnTweenToADComplete);

        // Both tweens share AD_TWEEN_TO_SEC and linear easing so they finish together; only the
        // clip tween carries the completion callback.
        HOTween.To(_panelAd.PanelScrollView, AD_TWEEN_TO_SEC, parms);


        TweenParms parms2 = new TweenParms();
        parms2.Prop("localPosition", new UnityEngine.Vector3(tweenPanelPoint, _panelAd.ObjectScrollView.transform.localPosition.y, 0));
        parms2.Ease(Holoville.HOTween.EaseType.Linear);

        HOTween.To(_panelAd.ObjectScrollView.transform, AD_TWEEN_TO_SEC, parms2);

        // nPage and the page indicator update at once, not when the tween ends.
        nPage = index;
        _panelAd.ScrollPoint.CurrentPage = nPage;
    }

    void SetADOtherEnable(int index)
    {
        for (int i = 0; i < _aADImage.Length; i++)
        {
            // Keeps only the incoming and outgoing images active so both are visible during the
            // slide.
            if (i == index || i == nPervTmpPage)
            {
                _aADImage[i].SetActive(true);
            }
            else
            {
                _aADImage[i].SetActive(false);
            }
        }
    }

    void OnTweenToADComplete()
    {
        // Moves the new page back to the origin and resets the clip offset and scroll position, so
        // the next move starts from the same base state.
        _aADImage[nPage].transform.localPosition = UnityEngine.Vector3.zero;
        // When the page did not change, as when moving with one ad, its image must stay active.
        if (nPervTmpPage != nPage)
        {
            _aADImage[nPervTmpPage].SetActive(false);
        }

        _panelAd.PanelScrollView.clipOffset = new UnityEngine.Vector2(0, 0);
        _panelAd.ObjectScrollView.transform.localPosition = new UnityEngine.Vector3(-2, _panelAd.ObjectScrollView.transform.localPosition.y, 0);
    }

    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        base.V_PostVisible(isVisible, param);

        // Hiding the panel pauses rotation; showing it again resumes counting from the current
        // _nTimer.
        bTimerStop = !isVisible;
    }

    protected override void V_Destroy()
    {
        if (_timer != null)
        {
            // Stops the rotation timer; with fewer than two ads no timer exists.
            _timer.Stop();
        }
       
    }

    void OnClickClose(UnityEngine.GameObject button)
    {
        // Sends a log entry for the close button, then hides the panel.
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.NewsClose, 0);

        Hide(false, null);
    }

    void OnClickArrowRight(UnityEngine.GameObject button)
    {
        MoveNext();
    }

    void OnClickArrowLeft(UnityEngine.GameObject button)
    {
        MovePrev();
    }

    void OnClickAd(UnityEngine.GameObject target)
    {
        // The clicked image's GameObject name is parsed as the ad ID; Convert.ToInt32 throws if
        // the name isn't numeric.
        int nID = Convert.ToInt32(target.name);

        ActivityDataXml ad = null;

        // Searches all loaded ads, not only the shown ones; with no break, the last ad with a
        // matching ID wins.
        for (int i = 0; i < _adData.Count; i++)
        {
            if (_adData[i].getID == nID)
            {
                ad = _adData[i];
            }
        }

        if (ad != null)
        {
            switch (ad.getADType)
            {
                // Normal ads take no action but still close the panel below.
                case ActivityDataXml.AD_TYPE_NORMAL:
                    {
                    }
                    break;

                case ActivityDataXml.AD_TYPE_GAME:
                    {
						// Game ads carry the game ID and mode in their two params.
						int gameId 	= ad.getParam1;
						int gameMode 	= ad.getParam2;

						GMethod.tryJoinGameAreaActivity(gameId, gameMode);
                    }
                    break;

                case ActivityDataXml.AD_TYPE_ACTIVITY:
                    {
                        // An ID of 0 opens nothing, though the panel still hides.
                        if (nID != 0)
                        {
							cs_main.getInstance.getActivityMng.OpenActUIFromNo(nID, 1);
                        }
                    }
                    break;

                case ActivityDataXml.AD_TYPE_TOURNAMENT:
                    {
                        cs_lobby_main.getInstance.ShowTournamentMenu();
                    }
                    break;

                case ActivityDataXml.AD_TYPE_SHOP:
                    {
                        cs_main.getInstance.getCsIAP.requestPayment();
                    }
                    break;

                case ActivityDataXml.AD_TYPE_GOOGLEPLAY:
                    {
                        GMethod.OpenUrl("https://play.google.com/store/points?pcampaignid=points-TW-playstore-gppenroll-scg-uj070-banner");
                    }
                    break;

                default:
                    break;
            }

            // Any found ad closes the panel after its action; an unknown ID only logs and leaves
            // the panel open.
            Hide(false, null);
        }
        else
        {
            UnityEngine.Debug.Log("找不到此ID外調, ID : " + nID);
        }
    }

    void OnPressAd(UnityEngine.GameObject pnDragArea, bool state)
    {
        if (state == false)
        {
            // Release resumes rotation; a net drag beyond 2 units picks a direction, with a
            // rightward (positive x) drag going to the previous ad.
            bTimerStop = false;

            if (nDragMoveX > 2)
            {
                MovePrev();
            }
            else if (nDragMoveX < -2)
            {
                MoveNext();
            }
            else
            {
                // A drag of at most 2 units either way counts as a tap, so no page changes.
                return;
            }

            nDragMoveX = 0;
        }
        else
        {
            // Holding an ad pauses auto-rotation.
            bTimerStop = true;
        }
    }

    void OnDragAd(UnityEngine.GameObject pnDragArea, UnityEngine.Vector2 loc)
    {
        // Sums the per-event x deltas; the cast to int drops fractional movement from each event.
        nDragMoveX += (int)loc.x;
    }

    public static void ShowUI()
    {
        // Creates the panel through the current proc and shows it only if creation returned this
        // type.
        PanelAdsControl ui = cs_main.getInstance.getPM.objProcNow.CreatePanel<PanelAdsControl>(null) as PanelAdsControl;

        if (ui != null)
        {
            ui.Show(null);
        }
    }
}
