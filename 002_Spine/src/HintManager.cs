/*
 * Queues pop-up hints into two numbered channels and shows one hint at a time per channel. Each
 * hint type reports its channel, its validity and how to build its panel, and AddHint routes the
 * hint to that channel's queue. An open, idle channel shows the head of its queue and passes
 * DoComplete to the panel as its close callback, which drops the hint and starts the next one.
 * Initialize must run before AddHint, RemoveHint or Switch. Channels start closed, so nothing
 * shows until Switch(true).
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AchievementHint : IHint
{
    public AchievementHint(int achId, bool firstGet, bool showShareWithReward)
    {
        this.AchId = achId;
        this.FirstGet = firstGet;
        this.ShowShareWithReward = showShareWithReward;
    }

    public int AchId { get; private set; }
    public bool FirstGet { get; private set; }
    public bool ShowShareWithReward { get; private set; }

    /// <summary>
    /// Looked up again on every access, so IsValid follows the current achievement data rather than
    /// its state at construction.
    /// </summary>
    public cs_achievement_data_xml XmlData
    {
        get
        {
            return cs_xml_data.getInstance.getAchData(AchId);
        }
    }

    public bool IsValid { get { return this.XmlData != null; } }

    public int Channel { get { return 1; } }

    public int ShowSec { get { return 60; } }

    /// <summary>
    /// Always false, so RemoveHint never drops a queued achievement hint or stops one that is
    /// showing.
    /// </summary>
    public bool Equals(IHint target)
    {
        return false;
    }

    public UIBaseHintControl CreateHintPanel(Action<IHint> onClose)
    {
        return new PanelAchievementHintControl(this, onClose);
    }
}

public class NoticeHint : IHint
{
    private int _showSec;
    public int ActivtiyId { get; private set; }
    public int ContentStrId { get; private set; }
    public int BtnStrId { get; private set; }
    public string ContentStr { get; private set; }
    /// <summary>
    /// Prefers the literal text; only an empty ContentStr falls back to the string-table lookup by
    /// ContentStrId.
    /// </summary>
    public string GetContent()
    {
        if (ContentStr != string.Empty)
            return ContentStr;
        return cs_xml_data.getInstance.GetStrV2(ContentStrId);
    }

    private const int NOTICE_SHOW_TIME = 60;
    private const int BUTTON_STRING_ID = 10651;

    public NoticeHint(int activityId, int contentStrId, int btnStrId, int showSec, string contentStr)
    {
        this.ActivtiyId = activityId;
        this.ContentStrId = contentStrId;
        this.BtnStrId = btnStrId;
        this._showSec = showSec;
        this.ContentStr = contentStr;
    }
    /// <summary>
    /// Builds a notice that shows for 60 seconds with the shared button string and takes its text
    /// from the string table.
    /// </summary>
    public static NoticeHint Default(int activityId, int contentStrId = 1)
    {
        return new NoticeHint(activityId, contentStrId, NoticeHint.BUTTON_STRING_ID, NOTICE_SHOW_TIME, string.Empty);
    }

    //REAL TIME BOSS-HINT
    public static NoticeHint Boss(string contentStr)
    {
        // Carries its text directly and shows for 10 seconds. All boss notices share activity id
        // 14, so removing one removes every queued boss notice.
        return new NoticeHint(14, 0, NoticeHint.BUTTON_STRING_ID, 10, contentStr);
    }

    public bool IsValid { get { return true; } }

    public int Channel { get { return 2; } }

    public int ShowSec { get { return _showSec; } }

    /// <summary>
    /// Matches on activity id alone, so RemoveHint with any notice drops every queued notice of
    /// that activity.
    /// </summary>
    public bool Equals(IHint target)
    {
        return target is NoticeHint && this.ActivtiyId == ((NoticeHint)target).ActivtiyId;
    }

    public UIBaseHintControl CreateHintPanel(Action<IHint> onClose)
    {
        return new PanelNoticeHintControl(this, onClose);
    }
}

public class OverTakeHint : IHint
{
    public cs_game_social_user_data FriendData { get; private set; }
    public int Rank { get; private set; }
    public OverTakeHint(int accId, int rank)
    {
        // The friend is looked up once, here; if none is found, FriendData stays null and IsValid
        // reports false.
        this.FriendData = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID((uint)accId);
        this.Rank = rank;
    }

    public bool IsValid
    {
        get
        {
            if (this.FriendData == null || this.Rank > 50000)
                return false;
            return true;
        }
    }

    public int Channel { get { return 1; } }

    public int ShowSec { get { return 60; } }

    public bool Equals(IHint target)
    {
        return false;
    }

    public UIBaseHintControl CreateHintPanel(Action<IHint> onClose)
    {
        return new PanelOverTakeHintControl(this, onClose);
    }
}

public class HintManager
{
    private static Dictionary<int, Channel> _channels;

    public static void Initialize()
    {
        HintManager._channels = new Dictionary<int, Channel>(){
            { 1, new Channel() },
            { 2, new Channel() },
        };
    }

    public static void Clear()
    {
        if (HintManager._channels != null)
        {
            foreach (var ch in HintManager._channels)
                ch.Value.Clear();
        }
    }

    public static void AddHint(IHint hint)
    {
        // Throws for any channel id other than those created in Initialize, which are 1 and 2.
        if (HintManager._channels.ContainsKey(hint.Channel))
            HintManager._channels[hint.Channel].Add(hint);
        else
            throw new InvalidOperationException("未知的Channel[" + hint.Channel + "]");
    }

    public static void RemoveHint(IHint hint)
    {
        foreach (var ch in HintManager._channels)
        {
            ch.Value.Remove(hint);
        }
    }

    public static void Switch(int channelId, bool isOpen)
    {
        if (HintManager._channels.ContainsKey(channelId))
        {
            HintManager._channels[channelId].Switch(isOpen);
        }
    }

    public static void Switch(bool isOpen)
    {
        foreach (var ch in HintManager._channels)
        {
            ch.Value.Switch(isOpen);
        }
    }

    protected class Channel
    {
        private bool _isOpen;
        private List<IHint> _hints;
        private UIBaseHintControl _playingHint;

        public Channel()
        {
            this._isOpen = false;
            this._hints = new List<IHint>();
            this._playingHint = null;
        }

        public void Switch(bool isOpen)
        {
            if (isOpen)
            {
                this._isOpen = true;
                this.Play();
            }
            else
            {
                this._isOpen = false;
                // Closing destroys the panel that is showing but removes no hint from the queue
                // here, so reopening shows that hint again from the head of the queue.
                this.DestroyHintObj();
            }
        }

        public void Clear()
        {
            // Also closes the channel, so after HintManager.Clear nothing shows until Switch(true)
            // is called again.
            this._isOpen = false;
            this.DestroyHintObj();
            this._hints.Clear();
        }

        public void Add(IHint hint)
        {
            this._hints.Add(hint);
            this.Play();
        }

        public void Remove(IHint hint)
        {
            this._hints = this._hints.Where(x => !x.Equals(hint)).ToList();
            if (this._playingHint != null && this._playingHint.HintData.Equals(hint))
            {
                this.DestroyHintObj();
                this.Play();
            }
        }

        public void Play()
        {
            // One panel per channel at a time. The head hint stays in the list while its panel is
            // showing and is removed only in DoComplete.
            if (this._isOpen && this._playingHint == null && this._hints.Count > 0)
            {
                IHint hint = this._hints[0];
                if (hint.IsValid)
                {
                    this._playingHint = hint.CreateHintPanel(this.DoComplete);
                    this._playingHint.Create().Show(null);
                }
                else
                {
                    // An invalid hint is dropped without a panel, and DoComplete then tries the
                    // next one, so a run of invalid hints is skipped within one call.
                    this.DoComplete(hint);
                }
            }
        }

        private void DoComplete(IHint hint)
        {
            this._hints.Remove(hint);
            this._playingHint = null;
            this.Play();
        }

        private void DestroyHintObj()
        {
            if (this._playingHint != null)
            {
                this._playingHint.Destroy();
                this._playingHint = null;
            }
        }
    }
}
