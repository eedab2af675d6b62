/*
 * Runs a gacha screen made of NGUI objects under one root, binding its children by path and
 * reacting to clicks routed into OnNguiWndEvent. A confirmed purchase goes to
 * NetSenderFH2.sendGacha, and the reward is handed to StartGachaShow, which chains HOTween
 * callbacks to spin the drum, drop a ball, fade the backdrop and lay out reward slots.
 * _nFocusGacha, the offer on screen, drives prices, prize bubbles and the odds list. _GachaData is
 * non-null while a reveal runs, and the pearl count lives only as label text that is parsed back
 * for every price check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FH2EventStruct;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class FH2Gacha
{
    /// <summary>
    /// Root that every bindGameObject path resolves against; it is set once in the constructor.
    /// </summary>
    private readonly GameObject _gameObj;
    /// <summary>
    /// Latest list given to UpdataPlayerGachaData; scroll indexes and the arrow logic are measured
    /// against its GetGachaDatas array.
    /// </summary>
    private GachaList _PlayerGachaData;
    /// <summary>
    /// Offer in focus. It is null until a list arrives, and it is set back to null when its prob
    /// item has no entry in FH2Data.GachaListDatas.
    /// </summary>
    private GachaData _nFocusGacha;
    /// <summary>
    /// Index reported by the scroll view for the focused page; ChangeArrowShow reads it to decide
    /// which arrows to show.
    /// </summary>
    int _nFocusGachaIndex;
    /// <summary>
    /// Draw size chosen by the player: 1 or 10 after a buy button, 0 after cancel. The Again button
    /// reads it to reopen the matching confirm box.
    /// </summary>
    int _nGachaNum;
    /// <summary>
    /// Reward being revealed. It is set by StartGachaShow or RePlayGachaReward and cleared in
    /// PlayerGachaOpend, and while it is non-null both entry points ignore new data.
    /// </summary>
    GachaReward _GachaData;
    /// <summary>
    /// Set when a draw is confirmed and cleared once the get-item button appears. Only when it is
    /// set does the reveal also show the Again button.
    /// </summary>
    bool _IsNewGachaData;

    UjScrollView _GachaMain_ScrollView;
    UjScrollView _ExpoBox_ScrollView;

    GameObject _Mask;

    UILabel _PlayerPearlCount;
    UIWidget _label_prob_w;
    /// <summary>
    /// Odds background height captured after the odds list is filled; ChangeExpoPage sets the
    /// widget to one more or one less than this.
    /// </summary>
    int _WidgetHeightSize;

    GameObject _Reward;
    GameObject _GachaMessageBox_1;
    GameObject _GachaMessageBox_2;
    GameObject _btnMessageBox_Confirm_1;
    GameObject _btnMessageBox_Confirm_2;
    GameObject _btnMessageBox_Cancel;
    GameObject _btnGachaOneTime;
    GameObject _btnGachaTneTime;
    GameObject _btnNextPage;
    GameObject _btnPrevPage;
    GameObject _btnGetItem;
    GameObject _btnAgain;
    GameObject _btnExpoPage;
    GameObject _btnExpoExit;
    GameObject _btnExpoTop_1;
    GameObject _btnExpoTop_2;
    GameObject _btnExit;

    UISpriteAnimationYoYo _GachaAnimation;

    GameObject _PokemonBall;
    GameObject _RewardMask;

    GameObject _BackPlate;
    GameObject _GachaMain;
    GameObject _RewardPlate;
    GameObject _BG;
    GameObject _ExpoBox;
    GameObject _BuyPearl;

    /// <summary>
    /// Ten clones of the Reward/RewardItem template, one per _RewardPos slot. This count caps how
    /// many rewards a reveal can show.
    /// </summary>
    GameObject[] _RewardItems = new GameObject[10];

    /// <summary>
    /// Sprite name of the drum ball chosen in PlayerGachaOut; PlayerGachaShow copies it onto
    /// _PokemonBall so the dropped ball keeps its colour.
    /// </summary>
    string _RewardBallSpriteName = string.Empty;

    /// <summary>
    /// One sequence per prize bubble, matching the four lights of a page; ResetAni kills whichever
    /// are set.
    /// </summary>
    Sequence[] bubble_sqs = new Sequence[4];
    Sequence gacha_sqs = new Sequence();

    /// <summary>
    /// Landing spots for multi-reward reveals, filled by IniRewardPos.
    /// </summary>
    Vector3[] _RewardPos = new Vector3[10];

    /// <summary>
    /// Binds every child by path and sets the starting visibility. The mask, reward layer,
    /// backplate, list and BG start shown; both message boxes, the reward plate, the expo box, the
    /// ball and the reward mask start hidden.
    /// </summary>
    public FH2Gacha(GameObject gameObj)
    {
        _gameObj = gameObj;
        _PlayerGachaData = null;
        _nFocusGacha = null;
        _nFocusGachaIndex = 0;
        _nGachaNum = 0;

        _Mask = bindGameObject("MASK");
        _Mask.SetActive(true);

        _Reward = bindGameObject("Reward");
        _Reward.SetActive(true);

        _GachaMessageBox_1 = bindGameObject("MessageBox_1");
        _GachaMessageBox_1.SetActive(false);
        _GachaMessageBox_2 = bindGameObject("MessageBox_2");
        _GachaMessageBox_2.SetActive(false);

        _BackPlate = bindGameObject("BackPlate");
        _BackPlate.SetActive(true);
        _GachaMain = bindGameObject("scrollbar/Content");
        _GachaMain.SetActive(true);
        _RewardPlate = bindGameObject("RewardPlate");
        _RewardPlate.SetActive(false);
        _BG = bindGameObject("BG");
        _BG.SetActive(true);
        _ExpoBox = bindGameObject("ExpoBox");
        _ExpoBox.SetActive(false);
        _BuyPearl = bindGameObject("BackPlate/btn/BuyPearl");

        _PlayerPearlCount = bindGameObject("BackPlate/pearl_count").GetComponent<UILabel>();

        _btnMessageBox_Confirm_1 = bindGameObject("MessageBox_1/confirm");
        _btnMessageBox_Confirm_2 = bindGameObject("MessageBox_2/confirm");
        _btnMessageBox_Cancel = bindGameObject("MessageBox_1/cancel");
        _btnGachaOneTime = bindGameObject("BackPlate/btn/buyOne");
        _btnGachaTneTime = bindGameObject("BackPlate/btn/buyTen");
        _btnNextPage = bindGameObject("BackPlate/btn/RightArrow");
        _btnPrevPage = bindGameObject("BackPlate/btn/LeftArrow");
        _btnGetItem = bindGameObject("RewardPlate/btn/getitem");
        _btnAgain = bindGameObject("RewardPlate/btn/again");
        _btnExpoPage = bindGameObject("BackPlate/btn/Expo");
        _btnExpoExit = bindGameObject("ExpoBox/exit");
        _btnExpoTop_1 = bindGameObject("ExpoBox/ExpoTop_1");
        _btnExpoTop_2 = bindGameObject("ExpoBox/ExpoTop_2");


        _btnExit = bindGameObject("BackPlate/btn/Exit");

        _PokemonBall = bindGameObject("Reward/PokemonBall");
        _PokemonBall.SetActive(false);
        _RewardMask = bindGameObject("Reward/RewardMask");
        _RewardMask.SetActive(false);

        // The template is instantiated ten times under _Reward, and each copy starts hidden until
        // PlayerGachaOpen activates the ones it needs.
        for (int i = 0; i < 10; i++)
        {
            _RewardItems[i] = MonoBehaviour.Instantiate(bindGameObject("Reward/RewardItem"), _Reward.transform) as GameObject;
            _RewardItems[i].SetActive(false);
        }

        _GachaMain_ScrollView = bindGameObject("scrollbar/Content").GetComponent<UjScrollView>();
        _GachaMain_ScrollView.Reposition(null);
        // After a swipe settles, the scroll view reports the page index to
        // OnDragFinishSwitchGachaData, which moves the focus.
        _GachaMain_ScrollView.onDragFinishIndex = OnDragFinishSwitchGachaData;

        _ExpoBox_ScrollView = bindGameObject("ExpoBox/label_prob/Content").GetComponent<UjScrollView>();
        _ExpoBox_ScrollView.Reposition(null);
        _label_prob_w = bindGameObject("ExpoBox/label_prob/Background").GetComponent<UIWidget>();

        IniRewardPos();
        IniString();
    }

    public bool IsNewGachaData()
    {
        return _IsNewGachaData;
    }

    public void SetNewGachaflag(bool isNew)
    {
        _IsNewGachaData = isNew;
    }

    public void SetVisable(bool value)
    {
        _gameObj.SetActive(value);
    }

    public bool IsVisable()
    {
        return _gameObj.activeSelf;
    }

    /// <summary>
    /// Only click events are handled. The sender is compared with each bound button in turn, and
    /// the first match runs. The buy and Again branches read prices from _nFocusGacha.
    /// </summary>
    public void OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btnExit))
            {
                EscapeHandle();
            }
            else if (e.fromGameObj.Equals(_btnGachaOneTime))
            {
                // The count is stored before anything else so that SetGachaAgainBtn and a later
                // Again click know the draw size. SetAndShowMessageBox then picks the confirm box
                // or the too-few-pearls box by price.
                _nGachaNum = 1;
                SetAndShowMessageBox(true, 0, _nGachaNum, _nFocusGacha.GetDrawOne());
                // Again's price and caption are prepared now, before the server answers, so the
                // reward plate already shows them when it opens.
                SetGachaAgainBtn(_nGachaNum, _nFocusGacha.GetDrawOne());
            }
            else if (e.fromGameObj.Equals(_btnGachaTneTime))
            {
                _nGachaNum = 10;
                SetAndShowMessageBox(true, 1, _nGachaNum, _nFocusGacha.GetDrawTen());
                SetGachaAgainBtn(_nGachaNum, _nFocusGacha.GetDrawTen());
            }
            else if (e.fromGameObj.Equals(_btnMessageBox_Confirm_1))
            {
                // The result arrives through StartGachaShow, and the mask blocks input until the
                // reveal opens.
                NetSenderFH2.getInstance.sendGacha(_nFocusGacha.GetGachaId(), _nGachaNum);
                SetAndShowMessageBox(false);
                MaskActive(true);
                // Marks that this reveal follows a confirmed purchase, so PlayerShowGetItemButton
                // will also offer Again.
                SetNewGachaflag(true);
            }
            else if (e.fromGameObj.Equals(_btnMessageBox_Confirm_2))
            {
                // The second box only tells the player the pearls are too few; confirming closes it.
                SetAndShowMessageBox(false);
            }
            else if (e.fromGameObj.Equals(_btnMessageBox_Cancel))
            {
                // Clearing the count means a later Again click matches neither draw size and opens
                // no box.
                SetAndShowMessageBox(false);
                _nGachaNum = 0;
            }
            else if (e.fromGameObj.Equals(_btnGetItem))
            {
                // Asks for a fresh list, hides the reward plate, and ResetPlate restores the faded
                // backdrop and hides the reward items.
                NetSenderFH2.getInstance.sendAskGachaList();
                _RewardPlate.SetActive(false);
                ResetPlate();
            }
            else if (e.fromGameObj.Equals(_btnAgain))
            {
                NetSenderFH2.getInstance.sendAskGachaList();
                _RewardPlate.SetActive(false);
                ResetPlate();
                // Reopens the confirm box for the same draw size. The price is read again from
                // _nFocusGacha, and the pearl check repeats against the current label.
                if (_nGachaNum == 1)
                {
                    SetAndShowMessageBox(true, 0, _nGachaNum, _nFocusGacha.GetDrawOne());
                    SetGachaAgainBtn(_nGachaNum, _nFocusGacha.GetDrawOne());
                }
                else if (_nGachaNum == 10)
                {
                    SetAndShowMessageBox(true, 1, _nGachaNum, _nFocusGacha.GetDrawTen());
                    SetGachaAgainBtn(_nGachaNum, _nFocusGacha.GetDrawTen());
                }
            }
            else if (e.fromGameObj.Equals(_btnExpoPage))
            {
                // The expo box always opens on page 2, the odds list.
                _ExpoBox.SetActive(true);
                ChangeExpoPage(_ExpoBox, 2);
            }
            else if (e.fromGameObj.Equals(_btnExpoExit))
            {
                _ExpoBox.SetActive(false);
            }
            else if (e.fromGameObj.Equals(_btnExpoTop_1))
            {
                ChangeExpoPage(_ExpoBox, 1);
            }
            else if (e.fromGameObj.Equals(_btnExpoTop_2))
            {
                ChangeExpoPage(_ExpoBox, 2);
            }
            else if (e.fromGameObj.Equals(_btnNextPage))
            {
                // The arrows only move the scroll view. They do not change _nFocusGacha
                // themselves.
                _GachaMain_ScrollView.NextPage();
            }
            else if (e.fromGameObj.Equals(_btnPrevPage))
            {
                _GachaMain_ScrollView.PreviousPage();
            }
            else if (e.fromGameObj.Equals(_BuyPearl))
            {
                DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_10);
            }
        }
    }

    /// <summary>
    /// The label is the only store of the player's pearls: SetAndShowMessageBox and
    /// CheckGachaPearlCount parse it back. The price colours are refreshed right after the write.
    /// </summary>
    public void UpdatePearlCount(int nPearlCount)
    {
        _PlayerPearlCount.text = "" + nPearlCount;
        CheckGachaPearlCount();
    }

    /// <summary>
    /// Colours each price label red when the pearls are below it and white otherwise. Example: 50
    /// pearls with prices 30 and 300 gives a white one-draw price and a red ten-draw price. It does
    /// nothing before a focus exists.
    /// </summary>
    void CheckGachaPearlCount()
    {
        if (_nFocusGacha == null)
            return;

        UILabel _buyOnePearl = bindGameObject("BackPlate/btn/buyOne/pearl_count").GetComponent<UILabel>();
        UILabel _buyTenPearl = bindGameObject("BackPlate/btn/buyTen/pearl_count").GetComponent<UILabel>();
        UILabel _buyAgain = bindGameObject("RewardPlate/btn/again/pearl_count").GetComponent<UILabel>();

        uint _nGachaOne = _nFocusGacha.GetDrawOne();
        uint _nGachaTen = _nFocusGacha.GetDrawTen();
        // The Again price comes from its own label text, so int.Parse needs that label to hold a
        // plain integer.
        int _nGachaAgain = int.Parse(_buyAgain.text);

        int _nPearl = int.Parse(_PlayerPearlCount.text);

        // An int compared with a uint is promoted to long on both sides, so a large uint price is
        // not wrapped negative.
        if (_nPearl < _nGachaOne)
        {
            _buyOnePearl.color = Color.red;
        }
        else
        {
            _buyOnePearl.color = Color.white;
        }

        if (_nPearl < _nGachaTen)
        {
            _buyTenPearl.color = Color.red;
        }
        else
        {
            _buyTenPearl.color = Color.white;
        }

        if (_nPearl < _nGachaAgain)
        {
            _buyAgain.color = Color.red;
        }
        else
        {
            _buyAgain.color = Color.white;
        }
    }

    /// <summary>
    /// Stores the list and shows its pearl count. An existing focus is kept, otherwise the first
    /// offer is focused. If the focus has no odds table the focus is dropped and nothing is laid
    /// out. An empty list only logs a warning.
    /// </summary>
    public void UpdataPlayerGachaData(GachaList data)
    {
        _PlayerGachaData = data;
        _PlayerPearlCount.text = "" + data.GetPearl();

        if (_PlayerGachaData.GetGachaDatas().Length > 0)
        {
            if (_nFocusGacha == null)
            {
                _nFocusGacha = _PlayerGachaData.GetGachaDatas()[0];
                _nFocusGachaIndex = 0;
            }

            int probItemId = _nFocusGacha.GetProbItemId();

            if (!FH2Data.GachaListDatas.ContainsKey(probItemId))
            {
                _nFocusGacha = null;
                _nFocusGachaIndex = 0;
            }

            if (_nFocusGacha == null)
            {
                UnityEngine.Debug.LogWarning("No prob_item Data!");
                return;
            }

            // One page per offer, with SetPlayerGachaData passed as the callback that fills a
            // page.
            _GachaMain_ScrollView.SetContent(_PlayerGachaData.GetGachaDatas().Length, SetPlayerGachaData, true);
        }
        else
        {
            UnityEngine.Debug.LogWarning("No Gacha Data!");
        }
    }

    /// <summary>
    /// Fills one scroll page t at position index. Skin and price colours are applied to every page,
    /// but balls, lights, prices and the odds list are set only when the page holds the focused
    /// offer; other pages keep their current content.
    /// </summary>
    void SetPlayerGachaData(Transform t, int index)
    {
        if (_nFocusGacha == null)
            return;

        // The skin comes from the focused offer, not from this page's offer. Skin 1 maps to case 0
        // and gacha_bg, skin 2 to case 1 and gacha_bg2, and any other value falls back to
        // gacha_bg.
        switch (_nFocusGacha.GetGachaSkin() - 1)
        {
            case 0:
                GMethod.bindGameObject(t.gameObject, "gacha_bg").SetActive(true);
                GMethod.bindGameObject(t.gameObject, "gacha_bg2").SetActive(false);
                break;
            case 1:
                GMethod.bindGameObject(t.gameObject, "gacha_bg").SetActive(false);
                GMethod.bindGameObject(t.gameObject, "gacha_bg2").SetActive(true);
                break;
            default:
                GMethod.bindGameObject(t.gameObject, "gacha_bg").SetActive(true);
                GMethod.bindGameObject(t.gameObject, "gacha_bg2").SetActive(false);
                break;
        }

        CheckGachaPearlCount();

        if (_nFocusGacha.GetGachaId() != _PlayerGachaData.GetGachaDatas()[index].GetGachaId())
        {
            return;
        }

        int nProbItemId = _nFocusGacha.GetProbItemId();

        if (!FH2Data.GachaListDatas.ContainsKey(nProbItemId))
        {
            return;
        }

        UILabel _buyOnePearl = bindGameObject("BackPlate/btn/buyOne/pearl_count").GetComponent<UILabel>();
        UILabel _buyTenPearl = bindGameObject("BackPlate/btn/buyTen/pearl_count").GetComponent<UILabel>();
        UILabel _nGachaId = GMethod.bindGameObject(t.gameObject, "gacha_id").GetComponent<UILabel>();


        _nGachaId.text = "" + _nFocusGacha.GetGachaId();

        // All four lights start at scale 0; only lights that get a prize are grown back by
        // GachaAni_BubbleOut.
        GameObject[] _GachaLight = new GameObject[4];

        for (int i = 0; i < _GachaLight.Length; i++)
        {
            _GachaLight[i] = GMethod.bindGameObject(t.gameObject, "gachalight/light_" + (i + 1).ToString("00"));
            _GachaLight[i].transform.localScale = new Vector3(0, 0, 1);
        }

        // Twelve balls named "ball (0)" through "ball (11)". Each gets a random position from -50
        // to 49 on both axes (the integer Random.Range excludes its maximum), a scale of 0.8 and a
        // random colour.
        GameObject[] _PlayerBall = new GameObject[12];

        for (int i = 0; i < _PlayerBall.Length; i++)
        {
            _PlayerBall[i] = GMethod.bindGameObject(t.gameObject, "gacha_main_test/ball/ball (" + i + ")");
        }

        for (int i = 0; i < _PlayerBall.Length; i++)
        {
            int _RealX = UnityEngine.Random.Range(-50, 50);
            int _RealY = UnityEngine.Random.Range(-50, 50);
            _PlayerBall[i].transform.localPosition = new Vector3(_RealX, _RealY, 0);
            _PlayerBall[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        RandomGachaBallColor(_PlayerBall);

        _buyOnePearl.text = "" + _nFocusGacha.GetDrawOne();
        _buyTenPearl.text = "" + _nFocusGacha.GetDrawTen();

        List<GachaDataSingle> _GachaData = FH2Data.GachaListDatas[nProbItemId];

        int nGachaDataCounts = _GachaData.Count;

        // Capped at four because a page has four lights and bubble_sqs has four slots; extra
        // entries still appear in the odds list.
        if (nGachaDataCounts > 4)
        {
            nGachaDataCounts = 4;
        }

        for (int count = 0; count < nGachaDataCounts; count++)
        {
            GachaDataSingle _nitem = _GachaData[count];
            GameObject _GachaSlot = GMethod.bindGameObject(t.gameObject, "gachalight/light_" + (count + 1).ToString("00") + "/info_slot");
            // SHARD entries fill no slot and start no bubble, so that light stays at scale 0. Any
            // type not listed is skipped the same way.
            switch (_nitem.nType)
            {
                case FH2_GACHA_DATA_TYPE.COIN:
                    SetSlotCoin(_GachaSlot, _nitem.nQty);
                    GachaAni_BubbleOut(_GachaLight[count], count);
                    break;
                case FH2_GACHA_DATA_TYPE.CARD:
                    SetSlotCard(_GachaSlot, _nitem.nItem, _nitem.nQty);
                    GachaAni_BubbleOut(_GachaLight[count], count);
                    break;
                case FH2_GACHA_DATA_TYPE.SHARD:
                    break;
                case FH2_GACHA_DATA_TYPE.PEARL:
                    SetSlotPearl(_GachaSlot, _nitem.nQty);
                    GachaAni_BubbleOut(_GachaLight[count], count);
                    break;
            }
        }

        // The odds list gets a row for every entry, not just the first four. Its background height
        // is read afterwards as the base for ChangeExpoPage.
        _ExpoBox_ScrollView.SetContent(_GachaData.Count, IniGachaListString, true);
        _WidgetHeightSize = _label_prob_w.height;

        // Shows the screen and sets the arrows for the focused index.
        SetVisable(true);
        ChangeArrowShow(_nFocusGachaIndex);
    }

    /// <summary>
    /// The reward mask covers the screen from confirm until PlayerGachaOpend hides it.
    /// </summary>
    public void MaskActive(bool active)
    {
        _RewardMask.SetActive(active);
    }

    /// <summary>
    /// Starts the reveal for a server result; a second call while _GachaData is set only logs. It
    /// finds the page whose gacha_id label equals the focused id, and the last match wins. If none
    /// is found it logs and stops before any tween.
    /// </summary>
    public void StartGachaShow(GachaReward data)
    {
        if (_GachaData != null)
        {
            Debug.LogWarning("_GachaData is Running");
            return;
        }

        // The get-item button sits left of centre here to leave room for Again. RePlayGachaReward
        // centres it at x 0 instead.
        _btnGetItem.transform.localPosition = new Vector3(-220, -300, 0);
        _GachaData = data;

        GameObject _targetGachaMain = null;

        for (int childs = _GachaMain.transform.childCount, i = 0; i < childs; i++)
        {
            // int.Parse needs every page's gacha_id label to hold a plain integer.
            UILabel _nGachaId = GMethod.bindGameObject(_GachaMain.transform.GetChild(i).gameObject, "gacha_id").GetComponent<UILabel>();
            if (_nFocusGacha.GetGachaId() == int.Parse(_nGachaId.text))
            {
                _targetGachaMain = _GachaMain.transform.GetChild(i).gameObject;
            }
        }

        if (_targetGachaMain == null)
        {
            Debug.LogWarning("targetGachaMain is NULL");
            return;
        }

        GameObject _Ball = GMethod.bindGameObject(_targetGachaMain.gameObject, "gacha_main_test/ball");

        // With integer bounds, Random.Range(1, 2) returns 1, so the spin lasts one second. _angel
        // is 1 to 7, so the drum ends between 405 and 675 degrees. Example: 3 gives 360 + 135 =
        // 495.
        int _speed = UnityEngine.Random.Range(1, 2);
        int _angel = UnityEngine.Random.Range(1, 8);
        float _endtime = 1.0f * _speed;
        float _finishAngel = 360f + (_angel * 45f);

        TweenParms parms = new TweenParms();
        parms.Prop("eulerAngles", new Vector3(0, 0, _finishAngel));
        parms.Ease(EaseType.EaseOutCirc);
        // The ball container is passed through TweenEvent.parms so PlayerGachaOut can find the
        // balls after the spin.
        parms.OnComplete(PlayerGachaOut, _Ball);

        HOTween.To(_Ball.transform, _endtime, parms);
    }

    /// <summary>
    /// Picks the ball lowest in world y after the spin. The search starts at 2000, and a tie keeps
    /// the lower index. It remembers that ball's sprite, shrinks it to zero over 0.7 s, then calls
    /// PlayerGachaShow.
    /// </summary>
    private void PlayerGachaOut(TweenEvent data)
    {
        GameObject _Ball = ((object[])data.parms)[0] as GameObject;

        GameObject[] _PlayerBall = new GameObject[12];

        for (int i = 0; i < _PlayerBall.Length; i++)
        {
            _PlayerBall[i] = GMethod.bindGameObject(_Ball, "ball (" + i + ")");
        }

        int breakID = 0;
        float _lowestBall = 2000;

        for (int i = 0; i < _PlayerBall.Length; i++)
        {
            if (_PlayerBall[i].transform.position.y < _lowestBall)
            {
                _lowestBall = _PlayerBall[i].transform.position.y;
                breakID = i;
            }
        }

        _RewardBallSpriteName = _PlayerBall[breakID].GetComponent<UISprite>().spriteName;

        TweenParms parms = new TweenParms();
        parms.Prop("localScale", new Vector3(0, 0, 0));
        parms.Ease(EaseType.Linear);
        parms.OnComplete(PlayerGachaShow);

        HOTween.To(_PlayerBall[breakID].transform, 0.7f, parms);
    }

    /// <summary>
    /// Shows _PokemonBall at half scale just below the drum, then tweens it to full size 55 units
    /// lower with a bounce, alongside a full turn; both take 2 s. Only the turn's completion
    /// continues the chain.
    /// </summary>
    void PlayerGachaShow()
    {
        _PokemonBall.SetActive(true);

        FH2Tool.PlaySound(true, 18);

        gacha_sqs = new Sequence(new SequenceParms().AutoKill(true));

        UISprite _BallSprite = _PokemonBall.GetComponent<UISprite>();

        // Without the replay flag, the random colour is overwritten by _RewardBallSpriteName, so
        // the ball matches the one that left the drum.
        ChangePokemonBallColor(_BallSprite);

        _PokemonBall.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        _PokemonBall.transform.localPosition = new Vector3(10, -155, 0);
        _PokemonBall.transform.localEulerAngles = new Vector3(0, 0, 0);

        TweenParms parmsPos = new TweenParms();
        parmsPos.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));
        parmsPos.Prop("localPosition", new Vector3(10, -210, 0));
        parmsPos.Ease(EaseType.EaseOutBounce);
        HOTween.To(_PokemonBall.transform, 2f, parmsPos);


        TweenParms parms = new TweenParms();
        parms.Prop("localEulerAngles", new Vector3(0, 0, 360));
        parms.Ease(EaseType.EaseOutBack);
        parms.OnComplete(PlayerGachaFadeIn);
        HOTween.To(_PokemonBall.transform, 2f, parms);
    }

    /// <summary>
    /// Fades the backplate, list panel and BG to alpha 0 over 1.2 s. At the same time the ball,
    /// after a 0.2 s delay, grows to 1.2 and moves to the centre. Only the ball tween continues to
    /// PlayerGachaOpen, and ResetPlate later sets the alphas back to 1.
    /// </summary>
    void PlayerGachaFadeIn()
    {
        FH2Tool.PlaySound(true, 19);

        TweenParms parmsFade = new TweenParms();
        parmsFade.Prop("alpha", 0);
        parmsFade.Ease(EaseType.Linear);
        HOTween.To(_BackPlate.GetComponent<UISprite>(), 1.2f, parmsFade);

        TweenParms parmsPlateFade = new TweenParms();
        parmsPlateFade.Prop("alpha", 0);
        parmsPlateFade.Ease(EaseType.Linear);
        HOTween.To(_GachaMain.GetComponent<UIPanel>(), 1.2f, parmsPlateFade);

        TweenParms parmsPlateFade_2 = new TweenParms();
        parmsPlateFade_2.Prop("alpha", 0);
        parmsPlateFade_2.Ease(EaseType.Linear);
        HOTween.To(_BG.GetComponent<UISprite>(), 1.2f, parmsPlateFade_2);

        TweenParms parms = new TweenParms();
        parms.Delay(0.2f);
        parms.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f));
        parms.Prop("localPosition", new Vector3(0, 0, 0));
        parms.Ease(EaseType.EaseOutBack);
        parms.OnComplete(PlayerGachaOpen);
        HOTween.To(_PokemonBall.transform, 1.0f, parms);
    }

    /// <summary>
    /// Fills up to ten reward slots and opens the ball. It plays the ball effect once, fades the
    /// reward plate in, then pops the items out. The clamp keeps the count within the ten pooled
    /// items, so extra rewards are not shown.
    /// </summary>
    void PlayerGachaOpen()
    {

        int rewardCount = _GachaData.GetGachaRewards().Length;
        if (rewardCount > _RewardItems.Length)
        {
            rewardCount = _RewardItems.Length;
        }
        for (int i = 0; i < rewardCount; i++)
        {
            GameObject icon = GMethod.bindGameObject(_RewardItems[i], "info_slot");
            FH2GachaRewardData rewardData = _GachaData.GetGachaRewards()[i];
            if (rewardData.cType == FH2_GACHA_DATA_TYPE.COIN)
            {
                SetSlotCoin(icon, rewardData.dlCount);
            }
            else if (rewardData.cType == FH2_GACHA_DATA_TYPE.CARD)
            {
                SetSlotCard(icon, rewardData.wArgs1, rewardData.dlCount);
            }
            else if (rewardData.cType == FH2_GACHA_DATA_TYPE.SHARD)
            {

            }
            else if (rewardData.cType == FH2_GACHA_DATA_TYPE.PEARL)
            {
                SetSlotPearl(icon, rewardData.dlCount);
            }
            // Both glow sprites follow the reward's rarity; a rarity outside 1 to 4 sets an empty
            // sprite name.
            ChangeRareColor(GMethod.bindGameObject(_RewardItems[i], "Effect").GetComponent<UISprite>(), (int)rewardData.cRare);
            ChangeRareColor(GMethod.bindGameObject(_RewardItems[i], "Effect_2").GetComponent<UISprite>(), (int)rewardData.cRare);
        }

        UISprite _BallSprite = _PokemonBall.GetComponent<UISprite>();
        // The "_open" suffix is appended to whatever name the ball holds, which
        // ChangePokemonBallColor sets fresh before each reveal.
        _BallSprite.spriteName = _BallSprite.spriteName + "_open";
        _BallSprite.MakePixelPerfect();
        GameObject _BallSprite_Effect = bindGameObject("Reward/PokemonBall/Effect");
        UISpriteAnimationYoYo _BallSprite_Effect_YoYo = _BallSprite_Effect.GetComponent<UISpriteAnimationYoYo>();

        _BallSprite_Effect_YoYo.ResetToBeginning();
        _BallSprite_Effect_YoYo.Framerate = 15;
        // Frame rate 15 with no loop, restarted from the first frame so each reveal plays the
        // effect once.
        _BallSprite_Effect_YoYo.loop = false;
        _BallSprite_Effect.SetActive(true);

        _RewardPlate.SetActive(true);
        _RewardPlate.GetComponent<UISprite>().alpha = 0;

        TweenParms parmsFade = new TweenParms();
        parmsFade.Prop("alpha", 1);
        parmsFade.Ease(EaseType.Linear);
        parmsFade.OnComplete(PlayerGachaOpend);
        HOTween.To(_RewardPlate.GetComponent<UISprite>(), 0.5f, parmsFade);

        // Both buttons stay hidden until the last item tween calls PlayerShowGetItemButton.
        _btnGetItem.SetActive(false);
        _btnAgain.SetActive(false);

        if (rewardCount > _RewardItems.Length)
        {
            rewardCount = _RewardItems.Length;
        }
        // A single reward is centred and grows to 1.5. Several rewards fly from the centre to
        // _RewardPos, each 0.07 s after the last; example: item 9 starts after 0.25 + 0.63 = 0.88
        // s. With zero rewards no tween carries the callback, so no button appears.
        if (rewardCount == 1)
        {
            _RewardItems[0].SetActive(true);
            _RewardItems[0].transform.localScale = new Vector3(0, 0, 0);
            _RewardItems[0].transform.localPosition = new Vector3(0, 0, 0);


            TweenParms parmsShow = new TweenParms();
            parmsShow.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f));
            parmsShow.Delay(0.25f);
            parmsShow.OnComplete(PlayerShowGetItemButton);
            parmsShow.Ease(EaseType.EaseOutBack);
            HOTween.To(_RewardItems[0].transform, 0.5f, parmsShow);

        }
        else
        {
            for (int i = 0; i < rewardCount; i++)
            {
                _RewardItems[i].SetActive(true);
                _RewardItems[i].transform.localScale = new Vector3(0, 0, 0);
                _RewardItems[i].transform.localPosition = new Vector3(0, 0, 0);

                TweenParms parmsShow = new TweenParms();
                parmsShow.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));
                parmsShow.Prop("localPosition", _RewardPos[i]);
                parmsShow.Delay(0.25f + 0.07f * i);
                if (i == rewardCount - 1)
                    parmsShow.OnComplete(PlayerShowGetItemButton);
                parmsShow.Ease(EaseType.EaseOutBack);
                HOTween.To(_RewardItems[i].transform, 0.5f, parmsShow);
            }

        }
    }

    /// <summary>
    /// Runs when the reward plate finishes fading in (0.5 s). It hides the ball and its effect,
    /// lifts the reward mask, and clears _GachaData so the next result is accepted, even while
    /// items may still be flying.
    /// </summary>
    private void PlayerGachaOpend()
    {
        _PokemonBall.SetActive(false);
        GameObject _BallSprite_Effect = bindGameObject("Reward/PokemonBall/Effect");
        _BallSprite_Effect.SetActive(false);
        _RewardMask.SetActive(false);

        _GachaData = null;
    }

    /// <summary>
    /// Sends the get-item request once every reward has landed. Again appears only for a reveal
    /// that followed a confirmed draw, and the flag is then cleared so a replay does not inherit
    /// it.
    /// </summary>
    void PlayerShowGetItemButton()
    {
        NetSenderFH2.getInstance.sendGachaGetItem();
        _btnGetItem.SetActive(true);

        if (IsNewGachaData())
            _btnAgain.SetActive(true);

        SetNewGachaflag(false);
    }

    /// <summary>
    /// Replays a known reward without the drum and drop: the ball is placed centred at scale 1.2
    /// with a random colour, the backdrop alphas are set to 0 directly, and PlayerGachaOpen runs at
    /// once. The busy check matches StartGachaShow.
    /// </summary>
    public void RePlayGachaReward(GachaReward data)
    {
        if (_GachaData != null)
        {
            Debug.LogWarning("_GachaData is Running");
            return;
        }

        _btnGetItem.transform.localPosition = new Vector3(0, -300, 0);
        _GachaData = data;

        SetVisable(true);

        _PokemonBall.SetActive(true);

        UISprite _BallSprite = _PokemonBall.GetComponent<UISprite>();

        ChangePokemonBallColor(_BallSprite, true);

        _PokemonBall.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        _PokemonBall.transform.localPosition = new Vector3(0, 0, 0);
        _PokemonBall.transform.localEulerAngles = new Vector3(0, 0, 0);

        _BackPlate.GetComponent<UISprite>().alpha = 0;
        _GachaMain.GetComponent<UIPanel>().alpha = 0;
        _BG.GetComponent<UISprite>().alpha = 0;

        PlayerGachaOpen();
    }

    /// <summary>
    /// Kills the bubble sequences and hides the root; ResetAni touches no other tweens.
    /// </summary>
    public void EscapeHandle()
    {
        ResetAni();
        SetVisable(false);
    }

    /// <summary>
    /// Card slot: solid background, rank frame, icon and small count are shown. The bet label is
    /// shown only when the card's table type is 3 and its nArgs2 is above 0, using conversionCash
    /// in KILO form. Counts above 999 read "999+", so 1500 becomes "999+".
    /// </summary>
    public void SetSlotCard(GameObject _info_slot, int nXmlID, long _nCount)
    {
        GameObject _cardid = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _Eff_bg = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _bg = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _cardCount = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _EffectAni = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _BetCount = GMethod.bindGameObject(_info_slot, "Bet");
        GameObject _cardCountBig = GMethod.bindGameObject(_info_slot, "label_Count_Big");

        _EffectAni.SetActive(false);
        _Eff_bg.SetActive(false);
        _bg.SetActive(true);
        _frame.SetActive(true);
        _icon.SetActive(true);
        _cardCount.SetActive(true);
        _cardid.SetActive(false);
        _cardCountBig.SetActive(false);

        long _nBet = 0;

        if (FH2Data.CardListDatas.ContainsKey(nXmlID))
        {
            if (FH2Data.CardListDatas[nXmlID].nType == 3)
            {
                _nBet = FH2Data.CardListDatas[nXmlID].nArgs2;
            }
        }

        if (_nBet > 0)
        {
            _BetCount.SetActive(true);
        }
        else
        {
            _BetCount.SetActive(false);
        }

        UILabel _cardid_label = _cardid.GetComponent<UILabel>();
        _cardid_label.text = "" + nXmlID;
        UILabel _betCount_label = _BetCount.GetComponent<UILabel>();
        _betCount_label.text = "" + GMethod.conversionCash(_nBet, AmountDecimalType.AmountDecimalType_KILO);
        UILabel _cardCount_label = _cardCount.GetComponent<UILabel>();

        if (_nCount > 999)
        {
            _cardCount_label.text = "999+";
        }
        else
        {
            _cardCount_label.text = "" + _nCount;
        }

        UISprite _icon_Sprite = _icon.GetComponent<UISprite>();
        UISprite _frame_Sprite = _frame.GetComponent<UISprite>();

        ChangeIcon(nXmlID, _icon_Sprite, _frame_Sprite);
    }

    /// <summary>
    /// Coin slot: no frame and no small count; the amount goes in the big label, abbreviated by
    /// FixedDigitsAbbreviation with 4, beside the card_money icon.
    /// </summary>
    public void SetSlotCoin(GameObject _info_slot, long _money)
    {
        GameObject _cardid = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _Eff_bg = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _bg = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _cardCount = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _EffectAni = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _BetCount = GMethod.bindGameObject(_info_slot, "Bet");
        GameObject _cardCountBig = GMethod.bindGameObject(_info_slot, "label_Count_Big");

        _EffectAni.SetActive(false);
        _Eff_bg.SetActive(false);
        _bg.SetActive(true);
        _frame.SetActive(false);
        _icon.SetActive(true);
        _cardCount.SetActive(false);
        _cardid.SetActive(false);
        _BetCount.SetActive(false);
        _cardCountBig.SetActive(true);

        UILabel _cardCountBig_label = _cardCountBig.GetComponent<UILabel>();
        _cardCountBig_label.text = "" + GMethod.FixedDigitsAbbreviation(_money, 4);

        UILabel _cardid_label = _cardid.GetComponent<UILabel>();
        _cardid_label.text = "" + 0;

        UISprite _icon_Sprite = _icon.GetComponent<UISprite>();
        _icon_Sprite.spriteName = "card_money";
        _icon_Sprite.MakePixelPerfect();
    }

    /// <summary>
    /// Pearl slot: like the card slot's count with the same 999+ cap, but without frame or bet, and
    /// with the card_pearlex icon.
    /// </summary>
    public void SetSlotPearl(GameObject _info_slot, long _nCount)
    {
        GameObject _cardid = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _Eff_bg = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _bg = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _cardCount = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _EffectAni = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _BetCount = GMethod.bindGameObject(_info_slot, "Bet");
        GameObject _cardCountBig = GMethod.bindGameObject(_info_slot, "label_Count_Big");

        _EffectAni.SetActive(false);
        _Eff_bg.SetActive(false);
        _bg.SetActive(true);
        _frame.SetActive(false);
        _icon.SetActive(true);
        _cardCount.SetActive(true);
        _cardid.SetActive(false);
        _BetCount.SetActive(false);
        _cardCountBig.SetActive(false);
        UILabel _cardid_label = _cardid.GetComponent<UILabel>();
        _cardid_label.text = "" + 0;

        UILabel _cardCount_label = _cardCount.GetComponent<UILabel>();
        if (_nCount > 999)
        {
            _cardCount_label.text = "999+";
        }
        else
        {
            _cardCount_label.text = "" + _nCount;
        }

        UISprite _icon_Sprite = _icon.GetComponent<UISprite>();
        _icon_Sprite.spriteName = "card_pearlex";
        _icon_Sprite.MakePixelPerfect();
    }

    /// <summary>
    /// Empty slot: only the empty background shows. ChangeIcon(0) gives the default icon and frame
    /// unless id 0 exists in CardListDatas.
    /// </summary>
    public void SetSlotEmpty(GameObject _info_slot)
    {
        GameObject _cardid = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _Eff_bg = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _bg = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _cardCount = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _EffectAni = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _BetCount = GMethod.bindGameObject(_info_slot, "Bet");
        GameObject _cardCountBig = GMethod.bindGameObject(_info_slot, "label_Count_Big");

        _EffectAni.SetActive(false);
        _Eff_bg.SetActive(true);
        _bg.SetActive(false);
        _frame.SetActive(false);
        _icon.SetActive(false);
        _cardCount.SetActive(false);
        _cardid.SetActive(false);
        _BetCount.SetActive(false);
        _cardCountBig.SetActive(false);
        UILabel _cardid_label = _cardid.GetComponent<UILabel>();
        _cardid_label.text = "" + 0;

        UILabel _cardCount_label = _cardCount.GetComponent<UILabel>();
        _cardCount_label.text = "x" + 0;

        UISprite _icon_Sprite = _icon.GetComponent<UISprite>();
        UISprite _frame_Sprite = _frame.GetComponent<UISprite>();

        ChangeIcon(0, _icon_Sprite, _frame_Sprite);
    }

    /// <summary>
    /// Falls back to card_shard and frame_rank_1. A card found in the table uses its icon and a
    /// frame one rank higher than nRank: rank 2 gives frame_rank_3.
    /// </summary>
    void ChangeIcon(int XmlID, UISprite uIicon_Sprite, UISprite uIframe_Sprite)
    {
        string _icon_res = "card_shard";
        string _frame_res = "frame_rank_1";
        if (FH2Data.CardListDatas.ContainsKey(XmlID))
        {
            int RankID = FH2Data.CardListDatas[XmlID].nRank;
            _frame_res = "frame_rank_" + (RankID + 1);
            _icon_res = FH2Data.CardListDatas[XmlID].sIconName;
        }

        uIframe_Sprite.spriteName = _frame_res;
        uIframe_Sprite.MakePixelPerfect();

        uIicon_Sprite.spriteName = _icon_res;
        uIicon_Sprite.MakePixelPerfect();
    }

    /// <summary>
    /// Every path is relative to the screen root, _gameObj.
    /// </summary>
    private GameObject bindGameObject(string path)
    {
        return GMethod.bindGameObject(_gameObj, path);
    }

    /// <summary>
    /// Builds and plays one bubble's sequence. It snaps to 0, grows to 1 over 0.7 + 0.1·i s, then
    /// holds at 1 for (3 − i)·0.1 s. Example: i = 0 gives 0.7 + 0.3 and i = 3 gives 1.0 + 0, so all
    /// four finish growing together at 1.0 s. Next comes a 4 s pulse, then a 1 s shrink to 0.
    /// </summary>
    void GachaAni_BubbleOut(GameObject bubble, int nIndex)
    {
        bubble_sqs[nIndex] = new Sequence(new SequenceParms().AutoKill(true));

        TweenParms beginParms = new TweenParms();
        beginParms.Prop("localScale", new Vector3(0.0f, 0.0f, 0.0f));
        beginParms.Ease(EaseType.EaseOutBack);

        bubble_sqs[nIndex].Append(HOTween.To(bubble.transform, 0.0f, beginParms));

        TweenParms scaleOut = new TweenParms();

        scaleOut.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));
        scaleOut.Ease(EaseType.EaseOutBack);

        bubble_sqs[nIndex].Append(HOTween.To(bubble.transform, 0.7f + ((float)(nIndex)) * 0.1f, scaleOut));

        TweenParms breathIn = new TweenParms();

        breathIn.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));
        breathIn.Ease(EaseType.EaseOutBack);

        bubble_sqs[nIndex].Append(HOTween.To(bubble.transform, ((float)(3 - nIndex)) * 0.1f, breathIn));

        float tiny = 1.02f;
        float stnd = 1.0f;
        float huge = 0.98f;

        Vector3[] _aniPath = new Vector3[7];
        _aniPath[0] = new Vector3(tiny, tiny, tiny);//tiny
        _aniPath[1] = new Vector3(huge, huge, huge);
        _aniPath[2] = new Vector3(tiny, tiny, tiny);//tiny
        _aniPath[3] = new Vector3(huge, huge, huge);
        _aniPath[4] = new Vector3(tiny, tiny, tiny);//tiny
        _aniPath[5] = new Vector3(huge, huge, huge);
        _aniPath[6] = new Vector3(stnd, stnd, stnd);//std

        TweenParms slightlyScale = new TweenParms();

        // The pulse passes through seven scales, alternating 1.02 and 0.98, and ends at 1.0 on a
        // linear path.
        slightlyScale.Prop("localScale", new PlugVector3Path(_aniPath, PathType.Linear));
        slightlyScale.Ease(EaseType.Linear);

        bubble_sqs[nIndex].Append(HOTween.To(bubble.transform, 4, slightlyScale));

        TweenParms scaleIn = new TweenParms();

        scaleIn.Prop("localScale", new Vector3(0.0f, 0.0f, 0.0f));
        scaleIn.Ease(EaseType.EaseInOutExpo);

        bubble_sqs[nIndex].Append(HOTween.To(bubble.transform, 1, scaleIn));

        bubble_sqs[nIndex].Play();
    }

    /// <summary>
    /// Called on escape and on a focus change so bubbles from the previous offer stop; unset slots
    /// are skipped.
    /// </summary>
    void ResetAni()
    {
        for (int i = 0; i < bubble_sqs.Length; i++)
        {
            if (bubble_sqs[i] != null)
                bubble_sqs[i].Kill();
        }
    }

    /// <summary>
    /// Two rows of five spaced 200 apart, at y 100 and y −100; index 0 is top-left and 9 is
    /// bottom-right.
    /// </summary>
    void IniRewardPos()
    {
        _RewardPos[0] = new Vector3(-400, 100, 0);
        _RewardPos[1] = new Vector3(-200, 100, 0);
        _RewardPos[2] = new Vector3(0, 100, 0);
        _RewardPos[3] = new Vector3(200, 100, 0);
        _RewardPos[4] = new Vector3(400, 100, 0);
        _RewardPos[5] = new Vector3(-400, -100, 0);
        _RewardPos[6] = new Vector3(-200, -100, 0);
        _RewardPos[7] = new Vector3(0, -100, 0);
        _RewardPos[8] = new Vector3(200, -100, 0);
        _RewardPos[9] = new Vector3(400, -100, 0);
    }

    /// <summary>
    /// Fills the fixed captions with text from cs_xml_data by string id.
    /// </summary>
    void IniString()
    {
        bindGameObject("BackPlate/btn/buyOne/Spintime").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12001);
        bindGameObject("BackPlate/btn/buyTen/Spintime").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12002);
        bindGameObject("MessageBox_2/confirm/confirm").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12005);
        bindGameObject("MessageBox_1/confirm/confirm").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12005);
        bindGameObject("MessageBox_1/cancel/cancel").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12006);
        bindGameObject("RewardPlate/btn/getitem/Spintime").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12007);
        bindGameObject("ExpoBox/label_expo/label_expo_1").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12008);
        bindGameObject("ExpoBox/label_expo/label_expo_2").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12009);
        bindGameObject("ExpoBox/label_expo/label_expo_3").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12010);
        bindGameObject("ExpoBox/ExpoTop_1/ExpoTop_1_Label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12011);
        bindGameObject("ExpoBox/ExpoTop_2/ExpoTop_2_Label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(12012);
    }

    /// <summary>
    /// One odds row: the entry's text from cs_xml_data, then " X " and the quantity. index comes
    /// from the row count given to SetContent, so it stays below the entry count.
    /// </summary>
    void IniGachaListString(Transform t, int index)
    {
        int nProbItemId = _nFocusGacha.GetProbItemId();

        if (!FH2Data.GachaListDatas.ContainsKey(nProbItemId))
        {
            return;
        }

        List<GachaDataSingle> _GachaData = FH2Data.GachaListDatas[nProbItemId];

        GachaDataSingle _nitem = _GachaData[index];
        t.gameObject.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(_nitem.nStringList) + " X " + _nitem.nQty;
    }

    /// <summary>
    /// With active false, both boxes are hidden. Otherwise the pearl label is compared with the
    /// price: enough pearls opens box 1, with its text chosen by nLeftOrRight (0, 1, or a literal
    /// with nCount); too few opens box 2. Example: 20 pearls against a price of 30 opens box 2.
    /// </summary>
    void SetAndShowMessageBox(bool active, int nLeftOrRight = 0, int nCount = 0, uint nPearlCount = 0)
    {
        if (!active)
        {
            _GachaMessageBox_1.SetActive(active);
            _GachaMessageBox_2.SetActive(active);
        }
        else
        {
            int nPearlCount_InPlayer = int.Parse(_PlayerPearlCount.text);
            if (nPearlCount_InPlayer >= nPearlCount)
            {
                _GachaMessageBox_1.SetActive(active);
                UILabel _box1main = bindGameObject("MessageBox_1/label_expo").GetComponent<UILabel>();
                UILabel _box1pearl = bindGameObject("MessageBox_1/label_pearlcount").GetComponent<UILabel>();
                if (nLeftOrRight == 0)
                {
                    _box1main.text = cs_xml_data.getInstance.getStr(12003);
                }
                else if (nLeftOrRight == 1)
                {
                    _box1main.text = cs_xml_data.getInstance.getStr(12004);
                }
                else
                {
                    _box1main.text = nCount + "抽總共消耗";
                }
                _box1pearl.text = nPearlCount + "";
            }
            else
            {
                _GachaMessageBox_2.SetActive(active);
                UILabel _box1main = bindGameObject("MessageBox_2/label_expo").GetComponent<UILabel>();
                _box1main.text = cs_xml_data.getInstance.getStr(12043);
            }
        }
    }

    /// <summary>
    /// Sets Again's price and caption. Counts 1 and 10 use their own strings, and any other count
    /// shows the number. It also writes _nGachaNum so Again later repeats this size.
    /// </summary>
    void SetGachaAgainBtn(int nCount, uint nPearlCount)
    {
        UILabel _box3pearl = bindGameObject("RewardPlate/btn/again/pearl_count").GetComponent<UILabel>();
        UILabel _box3label = bindGameObject("RewardPlate/btn/again/Spintime").GetComponent<UILabel>();
        _box3pearl.text = nPearlCount + "";
        if (nCount == 1)
        {
            _box3label.text = cs_xml_data.getInstance.getStr(12037);
        }
        else if (nCount == 10)
        {
            _box3label.text = cs_xml_data.getInstance.getStr(12038);
        }
        else
        {
            _box3label.text = "" + nCount;
        }
        _nGachaNum = nCount;
    }

    /// <summary>
    /// Undoes the reveal's fade by setting all three backdrop alphas back to 1, and hides all ten
    /// reward items.
    /// </summary>
    void ResetPlate()
    {
        _BackPlate.GetComponent<UISprite>().alpha = 1;
        _GachaMain.GetComponent<UIPanel>().alpha = 1;
        _BG.GetComponent<UISprite>().alpha = 1;
        for (int i = 0; i < 10; i++)
        {
            _RewardItems[i].SetActive(false);
        }
    }

    /// <summary>
    /// The integer Random.Range(1, 5) yields 1 to 4, one per colour. Only replays keep this random
    /// pick; a normal reveal overwrites it with the drum ball's sprite.
    /// </summary>
    void ChangePokemonBallColor(UISprite uiSprite, bool IsReplay = false)
    {
        int _random = UnityEngine.Random.Range(1, 5);
        if (_random == 1)
        {
            uiSprite.spriteName = "gachaball_blue";
        }
        else if (_random == 2)
        {
            uiSprite.spriteName = "gachaball_green";
        }
        else if (_random == 3)
        {
            uiSprite.spriteName = "gachaball_orange";
        }
        else if (_random == 4)
        {
            uiSprite.spriteName = "gachaball_red";
        }
        else
        {
            uiSprite.spriteName = "gachaball_blue";
        }
        if (!IsReplay)
            uiSprite.spriteName = _RewardBallSpriteName;

        uiSprite.MakePixelPerfect();
    }

    /// <summary>
    /// The scroll index wraps by the offer count: with 5 offers, index 7 selects offer 2. Focus
    /// changes only when the offer id differs, and the bubbles are reset first so old prizes stop.
    /// The unwrapped index is stored for the arrows.
    /// </summary>
    void OnDragFinishSwitchGachaData(int index)
    {
        int _targetIndex = index % _PlayerGachaData.GetGachaDatas().Length;
        if (_nFocusGacha.GetGachaId() != _PlayerGachaData.GetGachaDatas()[_targetIndex].GetGachaId())
        {
            ResetAni();
            _nFocusGacha = _PlayerGachaData.GetGachaDatas()[_targetIndex];
            // Refreshes the pages so SetPlayerGachaData redraws them for the new focus.
            _GachaMain_ScrollView.UpdateContent(null);
            _nFocusGachaIndex = index;
        }
        ChangeArrowShow(_nFocusGachaIndex);
    }

    /// <summary>
    /// One offer or fewer hides both arrows. Index 0 shows only next, the last index shows only
    /// previous, and anything between shows both. Example: 3 offers at index 1 shows both.
    /// </summary>
    void ChangeArrowShow(int index)
    {
        if (_PlayerGachaData.GetGachaDatas().Length <= 1)
        {
            _btnNextPage.SetActive(false);
            _btnPrevPage.SetActive(false);
        }
        else if (index == 0)
        {
            _btnNextPage.SetActive(true);
            _btnPrevPage.SetActive(false);
        }
        else if (index == _PlayerGachaData.GetGachaDatas().Length - 1)
        {
            _btnNextPage.SetActive(false);
            _btnPrevPage.SetActive(true);
        }
        else
        {
            _btnNextPage.SetActive(true);
            _btnPrevPage.SetActive(true);
        }
    }

    /// <summary>
    /// Rarity 1 to 4 maps to a green, blue, purple or orange glow; any other value clears the
    /// sprite.
    /// </summary>
    void ChangeRareColor(UISprite uiSprite, int nRare)
    {
        string _result = string.Empty;
        if (nRare == 1)
        {
            _result = "bubble_green_glow";
        }
        else if (nRare == 2)
        {
            _result = "bubble_blue_glow";
        }
        else if (nRare == 3)
        {
            _result = "bubble_puprle_glow";
        }
        else if (nRare == 4)
        {
            _result = "bubble_orange_glow";
        }
        else
        {
            _result = string.Empty;
        }

        uiSprite.spriteName = _result;
    }

    /// <summary>
    /// Each drum ball independently gets one of four colours from the 1 to 4 roll.
    /// </summary>
    void RandomGachaBallColor(GameObject[] GachaBalls)
    {

        for (int i = 0; i < GachaBalls.Length; i++)
        {
            int _random = UnityEngine.Random.Range(1, 5);
            UISprite uisprite = GachaBalls[i].GetComponent<UISprite>();

            if (_random == 1)
            {
                uisprite.spriteName = "gachaball_blue";
            }
            else if (_random == 2)
            {
                uisprite.spriteName = "gachaball_green";
            }
            else if (_random == 3)
            {
                uisprite.spriteName = "gachaball_orange";
            }
            else if (_random == 4)
            {
                uisprite.spriteName = "gachaball_red";
            }
            else
            {
                uisprite.spriteName = "gachaball_blue";
            }
        }
    }

    /// <summary>
    /// Page 1 shows the text panel and page 2 the odds list, each with its tab in focus. Any other
    /// value hides both panels and all tab states.
    /// </summary>
    void ChangeExpoPage(GameObject ExpoBox, int Page)
    {
        GameObject _ExpoBox_TopLeft_Focus = GMethod.bindGameObject(ExpoBox, "ExpoTop_1/ExpoTop_1_Focus");
        GameObject _ExpoBox_TopLeft_UnFocus = GMethod.bindGameObject(ExpoBox, "ExpoTop_1/ExpoTop_1_UnFocus");
        GameObject _ExpoBox_Left = GMethod.bindGameObject(ExpoBox, "label_expo");

        GameObject _ExpoBox_TopRight_Focus = GMethod.bindGameObject(ExpoBox, "ExpoTop_2/ExpoTop_2_Focus");
        GameObject _ExpoBox_TopRight_UnFocus = GMethod.bindGameObject(ExpoBox, "ExpoTop_2/ExpoTop_2_UnFocus");
        GameObject _ExpoBox_Right = GMethod.bindGameObject(ExpoBox, "label_prob");

        if (Page == 1)
        {
            _ExpoBox_TopLeft_Focus.SetActive(true);
            _ExpoBox_TopLeft_UnFocus.SetActive(false);
            _ExpoBox_Left.SetActive(true);

            _ExpoBox_TopRight_Focus.SetActive(false);
            _ExpoBox_TopRight_UnFocus.SetActive(true);
            _ExpoBox_Right.SetActive(false);

            // The height is nudged off the height captured in SetPlayerGachaData: with 300
            // captured, page 1 sets 301 and page 2 sets 299.
            _label_prob_w.height = _WidgetHeightSize + 1;
        }
        else if (Page == 2)
        {
            _ExpoBox_TopLeft_Focus.SetActive(false);
            _ExpoBox_TopLeft_UnFocus.SetActive(true);
            _ExpoBox_Left.SetActive(false);

            _ExpoBox_TopRight_Focus.SetActive(true);
            _ExpoBox_TopRight_UnFocus.SetActive(false);
            _ExpoBox_Right.SetActive(true);

            _label_prob_w.height = _WidgetHeightSize - 1;
        }
        else
        {
            _ExpoBox_TopLeft_Focus.SetActive(false);
            _ExpoBox_TopLeft_UnFocus.SetActive(false);
            _ExpoBox_Left.SetActive(false);

            _ExpoBox_TopRight_Focus.SetActive(false);
            _ExpoBox_TopRight_UnFocus.SetActive(false);
            _ExpoBox_Right.SetActive(false);
        }
    }
}
