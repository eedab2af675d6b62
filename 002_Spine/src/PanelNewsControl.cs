/*
 * Runs the news ticker: it listens for incoming news and game-state changes, keeps up to ten
 * pending records ordered by weight, and scrolls ObjectNewsItemControl entries across the panel.
 * Run pops a record, builds its item under ObjectPointStart and tweens it left. Once the item has
 * travelled its own width plus a short wait, Run clears _newsContent and starts the next item, so
 * two items can be on screen together. A non-null _newsContent marks an item still in that first
 * phase, and IsCanShow blocks new items while it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class PanelNewsControl : UIBasePanelControl
{
    private const int MaxBufferSize = 10;
    private const float WaitNextItemSec = 0.5f;
    /// <summary>
    /// Seconds per widget unit of travel, so the tween moves at a constant speed of about 167 units
    /// per second.
    /// </summary>
    private const float UnitSec = 0.006f;
    /// <summary>
    /// Set by the game-state notifications; while true, only records with weight 3 or more are
    /// popped.
    /// </summary>
    private bool _isOnlyShowImportant;
    private cs_news_content _newsContent;
    private PanelNews _panelGameObj;
    private Vector3 _localPosition = Vector3.zero;
    private Vector3 _localScale = Vector3.one;
    private List<cs_news_content> _newsBuffer = new List<cs_news_content>();

    public PanelNewsControl(Vector3 localPosition, Vector3 localScale)
        : base()
    {
        _localPosition = localPosition;
        _localScale = localScale;

        AttachObesrvCb(NewsObs.Instance);
        AttachObesrvCb(GameStateObs.Instance);
    }

    protected override string PrefabName
    {
        get
        {
            return "share/News/PanelNews";
        }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _panelGameObj = (PanelNews)_uiObj;
        _panelGameObj.transform.localPosition = _localPosition;
        _panelGameObj.transform.localScale = _localScale;

        _panelGameObj.SetOrder(DefNguiOrder.NEWS);
    }

    /// <summary>
    /// News records are filtered, buffered and, when nothing is in its first phase, shown at once.
    /// Switching to important-only hides the panel when the current record weighs under 3, and
    /// switching back resumes the queue.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.NEWS)
        {
            if (notify_kind == (int)NewsSubject.enNotifyKind.RECEIVE_News)
            {
                var newsContent = (cs_news_content)args[0];

                if (TryHandle(newsContent))
                {
                    PushNews(newsContent);
                    TryShowWnd();
                }
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case (int)GameStateSubject.enNotifyKind.SLOT_SHOW_IMPORTANT_NEWS:
                    _isOnlyShowImportant = true;

                    if (_newsContent != null && _newsContent.GetWeight() < 3)
                    {
                        Hide();
                    }

                    break;
                case (int)GameStateSubject.enNotifyKind.SLOT_SHOW_NORMAL_NEWS:
                    _isOnlyShowImportant = false;
                    TryShowWnd();
                    break;
            }
        }
    }

    private bool IsCanShow()
    {
        // Showing is also blocked while the bingo view's CurPage is 1.
        if (_newsContent != null)
            return false;

        if (_newsBuffer.Count <= 0)
            return false;

        if (cs_main.getInstance.getCsBingo.CurPage == 1)
            return false;

        return true;
    }

    private bool TryHandle(cs_news_content newsContent)
    {
        // Areas whose DefAllAreaNews weight is -1 or 0 are dropped before reaching the buffer.
        if (DefAllAreaNews.GetWeight(newsContent.news_play_area_id) == -1 ||
            DefAllAreaNews.GetWeight(newsContent.news_play_area_id) == 0)
        {
            return false;
        }

        return true;
    }

    private bool TryShowWnd()
    {
        if (IsCanShow() == false)
            return false;

        CoroutineV2.Single(Run()).Start(_uiObj);

        return true;
    }

    /// <summary>
    /// The buffer stays sorted by descending weight, so when it is full, index 9 holds a
    /// lowest-weight record; that record is removed and the new one is always added. List.Sort is
    /// not stable, so records of equal weight may change order.
    /// </summary>
    private void PushNews(cs_news_content newContent)
    {
        if (_newsBuffer.Count >= MaxBufferSize)
        {
            _newsBuffer.RemoveAt(MaxBufferSize - 1);
        }

        _newsBuffer.Add(newContent);

        _newsBuffer.Sort((x, y) => x.GetWeight().CompareTo(y.GetWeight()));
        _newsBuffer.Reverse();
    }

    /// <summary>
    /// In important-only mode, this returns null when the heaviest record is below 3 and leaves the
    /// buffer untouched; since the buffer is sorted, no other record would qualify.
    /// </summary>
    private cs_news_content PopNews()
    {
        if (_newsBuffer.Count > 0)
        {
            if (_isOnlyShowImportant)
            {
                if (_newsBuffer[0].GetWeight() >= 3)
                {
                    return _newsBuffer.ExRemoveAt(0);
                }
            }
            else
            {
                return _newsBuffer.ExRemoveAt(0);
            }
        }

        return null;
    }

    private IEnumerator Run()
    {
        _newsContent = PopNews();

        if (_newsContent != null)
        {
            Show();

            var item = new ObjectNewsItemControl(_panelGameObj.ObjectPointStart, _newsContent);
            item.Create().Show();
            item.SetPosition(0f, 0f);

            _panelGameObj.SpriteBg.spriteName = item.BgSpriteName;

            // sec1 is the time to travel the item's own width plus a 0.5 s gap, and sec2 the time
            // to cross the background. For example, TotalWidth 500 and background width 1000 give
            // 3.5 s and 6 s, and the tween to x = -1500 lasts 9.5 s.
            float sec1 = item.TotalWidth * UnitSec + WaitNextItemSec;
            float sec2 = _panelGameObj.SpriteBg.width * UnitSec;

            HOTween.To(item.UIObj.transform, sec1 + sec2, new TweenParms().Prop("localPosition", new Vector3(-(item.TotalWidth + _panelGameObj.SpriteBg.width), 0f, 0f)).Ease(EaseType.Linear));

            yield return new WaitForSeconds(sec1);

            // Clearing _newsContent after sec1 lets TryShowWnd start the next item while this one
            // is still scrolling.
            _newsContent = null;

            TryShowWnd();

            yield return new WaitForSeconds(sec2);

            item.Destroy();

            // One frame after the destroy, hides the panel only if no other item is still under
            // ObjectPointStart.
            yield return null;

            if (_panelGameObj.ObjectPointStart.transform.childCount == 0)
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// Moves the panel far below view while keeping its z; RestorePositionAndScale puts back the
    /// values given to the constructor.
    /// </summary>
    public void PositionOutOfCamera()
    {
        _panelGameObj.transform.localPosition = new Vector3(0, -10000f, _panelGameObj.transform.localPosition.z);
    }

    public void RestorePositionAndScale()
    {
        _panelGameObj.transform.localPosition = _localPosition;
        _panelGameObj.transform.localScale = _localScale;
    }

    /// <summary>
    /// Emits random sample news of areas 1, 10 or 4 through NewsSubject every 0.5 to 2.5 seconds,
    /// without end.
    /// </summary>
    public static IEnumerator Test()
    {
        while (true)
        {
            yield return new WaitForSeconds(RandomEx.GetFloat(0.5f, 2.5f));

            int newsType = RandomEx.GetInt(0, 3);

            switch (newsType)
            {
                case 0:
                    var newsArea1 = new cs_news_content();
                    newsArea1.news_play_area_id = 1;
                    NewsSubject.Instance.SubjectNotify((int)NewsSubject.enNotifyKind.RECEIVE_News, new ArrayList() { newsArea1 });
                    break;
                case 1:
                    var newsArea10 = new cs_news_content();
                    newsArea10.news_play_area_id = 10;
                    newsArea10.news_param_str = "00:30:15";
                    NewsSubject.Instance.SubjectNotify((int)NewsSubject.enNotifyKind.RECEIVE_News, new ArrayList() { newsArea10 });
                    break;
                case 2:
                    var newsArea4 = new cs_news_content();
                    newsArea4.news_play_area_id = 4;
                    newsArea4.news_acc_id = Convert.ToUInt32("12379");
                    newsArea4.news_param_str = "45646,8888888";
                    NewsSubject.Instance.SubjectNotify((int)NewsSubject.enNotifyKind.RECEIVE_News, new ArrayList() { newsArea4 });
                    break;
            }
        }
    }
}
