/*
 * Shows a confirm/cancel message panel whose optional content list and callback are given at
 * construction. V_Create binds the two buttons and, when content exists, hands it to
 * loadMsgContent before setting the message draw order. On OK, the panel runs enterMsgCallback,
 * then a follow-up chosen by the table's game_id and the second content item, then clears itself
 * and reports CONFIRM. On Cancel, it runs cancelMsgCallback, clears itself and several in-game
 * states, and reports CANCEL.
 */
using UnityEngine;
using System;
using System.Collections;

public sealed class cs_ngui_message_TOTO1_OK_CANCEL : cs_ngui_base
{
	// 錯誤訊息
	private UnityEngine.GameObject _btn_ok = null;
	private UnityEngine.GameObject _btn_no = null;
	private UnityEngine.GameObject _btn_x = null;	
    /// <summary>
    /// Optional list from the caller. On OK, item 1 is read as an int message code for Baccarat and
    /// Bingo tables, and the whole list goes to loadMsgContent and the enter/cancel callbacks.
    /// </summary>
    private System.Collections.ArrayList _content = null;

    /// <summary>
    /// Invoked at most once: each button branch sets it to null right after the call, so a later
    /// click reaches no callback.
    /// </summary>
    private DelegateMsgCallback _callback = null;

    /*
     * @post 設置內部變數
     */
    public cs_ngui_message_TOTO1_OK_CANCEL(System.Collections.ArrayList content = null, DelegateMsgCallback callback = null)
        : base(true, false)
    {
        _prefabName = "message/panel_message_TOTO1_OK_CANCEL";
        _pixelPerfect = false;

        _content = content;
        _callback = callback;
        

    }

    /*
     * @post 面板創建後
	 * 
     * 抓取相關物件
     */
    protected override void V_Create()
    {
        _btn_ok		= bindGameObject("button_ok");
        _btn_no     = bindGameObject("button_no");

        // [新增]訊息內容設定        
        if (_content != null)
        {
            loadMsgContent(_content);
        }
        
        int rr = UnityEngine.Random.Range(0, 8);

        // 設置繪圖排序
        setOrder(DefNguiOrder.MESSAGE);
    }

    /*
     * @post nggui的事件觸發.
	 * 
     * 各種事件處理
     */
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Any click is consumed (returns true), even one that hit neither button; other event
        // types return false as unhandled.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_ok))
            {
                    enterMsgCallback(_content);

                // With null content neither game branch runs, so only the panel clear and the
                // callback follow.
                if (_content != null && cs_player_self_data.getInstance.table_Info.game_id == (int)GameType.Baccarat)
                {

                    // Unboxing assumes _content has at least two items and the second is a boxed
                    // int; a shorter list throws here.
                    int mainFunc = (int)_content[1];
                    if (mainFunc == (int)MSG.CONFIRM_CHANGE_ROOM)
                    {
                        cs_main.getInstance.getCsBjc.isChangeRoom = true;
                        cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
                    }

                }
                else if (_content != null && cs_player_self_data.getInstance.table_Info.game_id == (int)GameType.Bingo)
                {
                    // This needs the same two-item content as the Baccarat branch.
                    int mainFunc = (int)_content[1];
                    // On page 1, OK counts as a forced exit unless the code is EXIT_DISCONNECT.
                    // Otherwise a nonzero ItemPackageIndex sends a purchase request for that
                    // package, with 1 as the second argument.
                    if (cs_main.getInstance.getCsBingo.CurPage == 1 && mainFunc != (int)MSG.EXIT_DISCONNECT)
                    {
                        // 如果在遊戲內按下確定屬於強制離開，則送出物品回復
                        cs_net_sender_bingo.getInstance.SendBingoInGameExit(cs_main.getInstance.getCsBingo.BetSelection);
                        cs_main.getInstance.getCsBingo.RemoveResult();
                        cs_main.getInstance.getCsBingo.quitBingoGame();
                    }
                    else if (cs_main.getInstance.getCsBingo.ItemPackageIndex != 0)
                    {
                        // 直接購買道具 回購(或轉購)
                        cs_net_sender_bingo.getInstance.SendBingoBuyItem(cs_main.getInstance.getCsBingo.ItemPackageIndex, 1);
                    }
                }

                // 清掉錯誤訊息面板
                cs_main.getInstance.getCsMM.clearMessage();

                // The callback runs after clearMessage, so the panel is already cleared when the
                // caller receives CONFIRM.
                if (_callback != null)
                {
                    _callback(MsgUserResponse.CONFIRM);
                    _callback = null;
                }

            }
            else if (e.fromGameObj.Equals(_btn_no))
            {

                cancelMsgCallback(_content);

                // 清掉錯誤訊息面板
                cs_main.getInstance.getCsMM.clearMessage();

				// Cancel also backs out of a pending in-game scene change, closes the daily-rank
				// loading view and tells daily-quest observers to close their button, whatever the
				// content was.
				cs_main.getInstance.CancelInGameToChangeScene();
				cs_main.getInstance.getActivityMng.CloseDailyRankLoading();
                DailyQuestSubject.Instance.SubjectNotify(DailyQuestSubject.InfoType.CLOSE_DAILY_QUEST_BUTTON, null);
				
				if(_callback != null)
				{
					_callback(MsgUserResponse.CANCEL);
					_callback = null;
				}
            }

            return true;
        }

        return false;
    }

    /*
     * @post 面板顯示時的變動
     */
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == false)
        {
           
        }
    }

    /*
     * @post 面板關閉後
     */
    protected override void V_Destroy()
    {
       
    }
}
