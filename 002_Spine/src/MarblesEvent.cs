/*
 * Runs the marbles mini-game activity as a chain of server round trips driven by coroutines.
 * ShowGame first waits for the pay-item reply when payment is supported, then runs GetInfo.
 * GetInfo waits for a MarblesData packet and, unless the game type is CanNotPlay, runs GetReward
 * before handing the data back. Each pending request sits in a static field that the matching
 * OnRecv handler fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;

public class MarblesEvent : ActivityEventBase
{
    /// <summary>
    /// Fail and Power values are paired 10 apart, so Power1 is 11, Power2 is 12 and Power3 is 13;
    /// RunGM relies on this offset.
    /// </summary>
    public enum Spring
    {
        Fail1 = 1,
        Fail2,
        Fail3,
        Power1 = 10 + Fail1,
        Power2 = 10 + Fail2,
        Power3 = 10 + Fail3,
    }

    public enum GameType
    {
        CanNotPlay,
        Free,
        Pay,
    }

    /// <summary>
    /// The member count sets how many reward items MarblesData reads per packet, and White is the
    /// default reward until GetReward answers.
    /// </summary>
    public enum Reward
    {
        Red,
        Yellow,
        Blue,
        Green,
        White
    }

    /// <summary>
    /// Sub-operation codes sent as the second request argument: GET_INFO and GET_REWARD go with
    /// MARBLES_INFO, while GET_PAY_ITEM and CAN_PAY go with MARBLES_BUY.
    /// </summary>
    public const int GET_INFO = 0;
    public const int GET_REWARD = 1;
    public const int PLAYING = 2;
    public const int PLAY_END = 3;
    public const int GET_PAY_ITEM = 4;
    public const int CAN_PAY = 5;

    private MarblesData _data;

    public MarblesEvent(int nId) : base(nId)
    {
        _nguiContent = new PanelMarblesControl();
        (_nguiContent as PanelMarblesControl).Create();
    }

    #region 產生到哪個 Activity 面板
    public override void Show()
    {
        CoroutineV2.Single(ShowGame()).Start();
    }
    public override void Hide()
    {
    }
    public override void FixedUpdate()
    {
    }

    private IEnumerator ShowGame()
    {
        // The false argument differs from the other events' checkPaymentSupport(true), and
        // unavailable payment does not abort here; it only skips the pay-item step.
        var isCanBuy = cs_main.getInstance.getCsIAP.checkPaymentSupport(false);
        if (isCanBuy)
        {
            if (_reqPayItem == null)
            {
                _reqPayItem = new WaitForRequest<bool>();
                cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.MARBLES_BUY, GET_PAY_ITEM, 0);
                yield return _reqPayItem;
            }

            _reqPayItem = null;
        }

        var req = new WaitForRequest<MarblesData>();
        yield return CoroutineV2.Single(GetInfo(req)).Start();
        if (req.ResultData != null && req.ResultData.IsReady)
        {
            (_nguiContent as PanelMarblesControl).Show(new object[] { req.ResultData });
        }
        else
        {
            // Shown both for a missing reply and for data whose IsReady is false; with no
            // argument, 15011 is the message used.
            MsgActivityReady();
        }
    }
    #endregion

    #region 開發用
    /// <summary>
    /// param[0] is taken as a Fail value and gets +10 to select the matching Power member, e.g. 2
    /// becomes 12, Power2. param[1] passes through to RunAll, and both elements must be boxed ints
    /// or the casts throw.
    /// </summary>
    public void RunGM(object[] param)
    {
        var target = (int)param[0] + 10;
        (_nguiContent as PanelMarblesControl).RunAll((Spring)target, (int)param[1]);
    }
    #endregion

    #region 訊息面板

    public static void MsgCanNotBuy()
    {
        var msgBox = new ArrayList();
        msgBox.Add((int)MSG_MSGBOX_TYPE.CONFIRM);
        msgBox.Add(15009);
        msgBox.Add(false);
        cs_main.getInstance.getCsMM.addMessage(
            (int)cs_message_handle.MESSAGE_TYPE.MSGBOX, msgBox, MsgUniqueType.NORMAL);
    }

    public static void MsgActivityReady(bool isGetReward = false)
    {
        var msgBox = new ArrayList();
        msgBox.Add((int)MSG_MSGBOX_TYPE.CONFIRM);
        msgBox.Add(isGetReward ? 15010 : 15011);
        msgBox.Add(false);
        cs_main.getInstance.getCsMM.addMessage(
            (int)cs_message_handle.MESSAGE_TYPE.MSGBOX, msgBox, MsgUniqueType.NORMAL);
    }
    #endregion


    #region network

    /// <summary>
    /// These are static so the static OnRecv handlers can reach them without an instance; a
    /// non-null field means that request is in flight, and a second call will not send again.
    /// </summary>
    private static WaitForRequest<MarblesData> _reqGetInfo = null;
    private static WaitForRequest<int> _reqGetReward;
    private static WaitForRequest<bool> _reqPayItem;
    private static WaitForRequest<bool> _reqIsCanPay;

    /// <summary>
    /// If a request is already pending, this call does nothing and req is never filled. Otherwise
    /// req receives data only after the nested GetReward has set GetReword and IsBallReady, a step
    /// skipped for CanNotPlay.
    /// </summary>
    public static IEnumerator GetInfo(WaitForRequest<MarblesData> req)
    {
        if (_reqGetInfo == null)
        {
            _reqGetInfo = new WaitForRequest<MarblesData>();
            cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.MARBLES_INFO, GET_INFO, 0);
            yield return _reqGetInfo;
            if (_reqGetInfo.ResultData != null)
            {
                MarblesData data = _reqGetInfo.ResultData;
                if (data.Type != GameType.CanNotPlay)
                {
                    yield return CoroutineV2.Single(GetReward(data)).Start();
                }
                req.SetResultData(data);
            }
            _reqGetInfo = null;
        }
    }
    /// <summary>
    /// A non-negative reply is cast to Reward, e.g. 2 gives Blue, and marks the ball ready. A
    /// negative reply keeps the parsed White default and clears IsBallReady.
    /// </summary>
    public static IEnumerator GetReward(MarblesData data)
    {
        if (_reqGetReward == null)
        {
            _reqGetReward = new WaitForRequest<int>();
            cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.MARBLES_INFO, GET_REWARD, 0);
            yield return _reqGetReward;
            if (_reqGetReward.ResultData >= 0)
            {
                data.GetReword = (Reward)_reqGetReward.ResultData;
                data.IsBallReady = true;
            }
            else
            {
                data.IsBallReady = false;
            }
            _reqGetReward = null;
        }
    }
    public static IEnumerator IsCanPay(WaitForRequest<bool> req)
    {
        if (_reqIsCanPay == null)
        {
            _reqIsCanPay = new WaitForRequest<bool>();
            cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.MARBLES_BUY, CAN_PAY, 0);
            yield return _reqIsCanPay;
            req.SetResultData(_reqIsCanPay.ResultData);
            _reqIsCanPay = null;
        }
    }
    #endregion

    #region net recv
    public static void OnRecvGetInfo(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG) Debug.Log("OnRecv: PRT_MARBLES_INFO ");

        if (_reqGetInfo != null)
        {
            _reqGetInfo.SetResultData(new MarblesData(prt));
        }
    }
    public static void OnRecvGetReward(int valueA, int valueB)
    {
        if (GameConfig.DEBUG) Debug.Log("OnRecv: REQ_TYPE_MARBLES_GET_REWARD ");

        if (_reqGetReward != null)
        {
            _reqGetReward.SetResultData(valueA);
        }
    }
    public static void OnRecvPayItem(bool isCorrect)
    {
        if (GameConfig.DEBUG) Debug.Log("OnRecv: PRT_PAYMENT");

        if (_reqPayItem != null)
        {
            _reqPayItem.SetResultData(isCorrect);
        }
    }
    /// <summary>
    /// Not tied to a pending request: it looks up the marbles activity and reads one bool from the
    /// packet only if that activity exists.
    /// </summary>
    public static void OnRecvUpdateAfterBuy(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG) Debug.Log("OnRecv: PRT_MARBLES_BUY");
        var activity = cs_main.getInstance.getActivityMng.GetEventByActNo(cs_activity.ActivityID.MARBLES);
        if (activity != null)
        {
            ((MarblesEvent)activity).OnBuyComplete(prt.readC_BOOL());
        }
    }
    public static void OnRecvIsCanPay(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG) Debug.Log("OnRecv: PRT_MARBLES_CAN_PAY");

        if (_reqIsCanPay != null)
        {
            _reqIsCanPay.SetResultData(prt.readC_BOOL());
        }
    }
    public static void OnRecvClose(int valueA, int valueB)
    {
        if (GameConfig.DEBUG) Debug.Log("OnRecv: REQ_TYPE_MARBLES_CLOSE ");
        var activity = cs_main.getInstance.getActivityMng.GetEventByActNo(cs_activity.ActivityID.MARBLES);
        if (activity != null)
        {
            ((MarblesEvent)activity).OnForceClose(valueA > 0);
        }
    }
    #endregion

    public void OnBuyComplete(bool isComplete)
    {
        if (IsNguiContentVisible())
        {
            (_nguiContent as PanelMarblesControl).OnBuyComplete(isComplete);
        }
    }

    /// <summary>
    /// Only while the panel is visible does it show the ready message and then hide the panel;
    /// otherwise the close is ignored.
    /// </summary>
    public void OnForceClose(bool isGetReward)
    {
        if (IsNguiContentVisible())
        {
            MsgActivityReady(isGetReward);
            (_nguiContent as PanelMarblesControl).Hide(false);
        }
    }
}
