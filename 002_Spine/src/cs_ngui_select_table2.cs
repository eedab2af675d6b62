/*
 * Shows the lobby's table-selection panel for two game types, coded 10000 (roulette assets) and
 * 20000 (blackjack assets). A LOBBY_TABLE notification 1006 opens the panel with the game type in
 * args[0]; SetGameType then sets the title, locks each of the four rooms from the player's
 * main_level against the XML lock levels, fills the min/max bet labels and works out the Play Now
 * room. Clicks on a room or on Play Now join area 5 (type 10000) or 4 (type 20000) with the room
 * number counted from 1. For type 10000, a player with too little money is sent a store message
 * instead. Notifications 1007, 1013 and 1030 hide the panel and delete the level numbers drawn for
 * locked rooms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public sealed class cs_ngui_select_table2 : cs_ngui_base
{
    private GameObject[] Button_LobbyRoom1 = new GameObject[4];
    private GameObject Button_PlayNow;
    private UISprite Text_PlayNow;
    private UISprite Icon;
    private GameObject Text_Roulette;
    private GameObject Text_BlackJack;
    private int _gameType;
    private GameObject[] Lock = new GameObject[4];
    private GameObject[] unLock = new GameObject[4];
    public GameObject[] sprite_unlock_info = new GameObject[4];
    public UILabel[] min_bet = new UILabel[4];
    public UILabel[] max_bet = new UILabel[4];
    /// <summary>
    /// Set to -1 in SetGameType and raised by one for each unlocked room, so Play Now joins room
    /// _playNowBet + 1; it stays -1 if no room is unlocked.
    /// </summary>
    private Int32 _playNowBet = -1;

    public cs_ngui_select_table2() : base(false, false)
    {
        _prefabName = "lobby/panel_select_table2";

        _pixelPerfect = false;

        attachObesrvCb(LobbyTableObs.Instance);
    }

    protected override void V_Create()   //必然會執行
    {
        // Rooms are bound by names Button_LobbyRoom1 to Button_LobbyRoom4, and array index i holds
        // room i + 1.
        for (int i = 0; i < 4; i++)
        {
            Button_LobbyRoom1[i] =
                bindGameObject("Button_LobbyRoom" + (i + 1));
            Lock[i] =
                bindGameObject("Button_LobbyRoom" + (i + 1) + "/Sprite (lock)");
            unLock[i] =
                bindGameObject("Button_LobbyRoom" + (i + 1) + "/Sprite(unlock)");
            sprite_unlock_info[i] =
                bindGameObject("Button_LobbyRoom" + (i + 1) + "/Sprite_unlock_info");
            min_bet[i] =
                bindLabel("Button_LobbyRoom" + (i + 1) + "/NumMin");
            max_bet[i] =
                bindLabel("Button_LobbyRoom" + (i + 1) + "/NumMax");
        }

        Button_PlayNow =
            bindGameObject("Button_PlayNow");
        Text_PlayNow =
            bindSprite("Button_PlayNow/Text_PlayNow");
        Icon =
            bindSprite("Title_Roulette/Icon");
        Text_Roulette =
            bindGameObject("Title_Roulette/Text_Roulette");
        Text_BlackJack =
            bindGameObject("Title_Roulette/Text_BlackJack");

        setOrder(DefNguiOrder.BASE);

        // Stays hidden until notification 1006 arrives.
        _panelGameObj.SetActive(false);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(Button_PlayNow))
            {
                if (_gameType == 10000)
                {
                    // Play Now applies the same buy-in check as the room buttons, but for the room
                    // at index _playNowBet.
                    var player_money = cs_player_self_data.getInstance.full_show_info.money;
                    var game_need_money = cs_main.getInstance.getCsRc._roulette_game_info[_playNowBet].dwMinBuyIn;
                    // If money is below the room's dwMinBuyIn, a message built from the list 0,
                    // 2030, false is queued and the method returns without joining.
                    var go_to_store = (player_money < game_need_money) ? true : false;
                    if (go_to_store)
                    {
                        //Open Store
                        ArrayList list = new ArrayList();
                        list.Add(0);
                        list.Add(2030);
                        list.Add(false);
                        cs_main.getInstance.getCsMM.addMessage(0, list, MsgUniqueType.NORMAL);
                        return true;
                    }
                    cs_main.getInstance.tryJoinGameArea(5, _playNowBet + 1, 0);
                }
                else if (_gameType == 20000)
                {
                    cs_main.getInstance.tryJoinGameArea(4, _playNowBet + 1, 0);
                }
                return true;
            }
            // The loop does not stop at a match, but the room objects are distinct, so at most one
            // join happens per click.
            for (int i = 0; i < Button_LobbyRoom1.Length; i++)
            {
                if (e.fromGameObj.Equals(Button_LobbyRoom1[i]))
                {
                    if (_gameType == 10000)
                    {
                        var player_money = cs_player_self_data.getInstance.full_show_info.money;
                        var game_need_money = cs_main.getInstance.getCsRc._roulette_game_info[i].dwMinBuyIn;
                        var go_to_store = (player_money < game_need_money) ? true : false;
                        if (go_to_store)
                        {
                            //Open Store
                            ArrayList list = new ArrayList();
                            list.Add(0);
                            list.Add(2030);
                            list.Add(false);
                            cs_main.getInstance.getCsMM.addMessage(0, list, MsgUniqueType.NORMAL);
                            return true;
                        }
                        cs_main.getInstance.tryJoinGameArea(5, i + 1, 0);

                    } else if (_gameType == 20000)
                    {
                        cs_main.getInstance.tryJoinGameArea(4, i + 1, 0);
                    }
                }
            }
            // Any click is reported as handled; other event types return false.
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                case 1006:
                    _panelGameObj.SetActive(true);
                    SetGameType((int)args[0]);
                    break;
                case 1007:
                case 1013:
                case 1030:
                    _panelGameObj.SetActive(false);
                    for (int i = 0; i < 4; i++)
                    {
                        // Children are destroyed from the last index down; they are the number
                        // objects that createNumber adds under sprite_unlock_info, which would
                        // otherwise pile up each time the panel reopens.
                        for (int j = sprite_unlock_info[i].transform.childCount - 1; j >=0 ; j--)
                        {
                            UnityEngine.GameObject.Destroy(sprite_unlock_info[i].transform.GetChild(j).gameObject);
                        }
                    }
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()  //必然會執行
    {

    }

    private void SetGameType(int gameType)
    {
        UnityEngine.Debug.LogWarning("SetGameType : " + gameType);
        _gameType = gameType;
        // Lock levels come from the XML data, keyed by room index 0 to 3, and are chosen by game
        // type.
        Dictionary<Int32, Int32> LockLV = new Dictionary<Int32, Int32>();
        if (_gameType == 10000)
        {
            Icon.spriteName = "Title_Roulette_icon";
            Text_Roulette.SetActive(true);
            Text_BlackJack.SetActive(false);
            LockLV = cs_xml_data.getInstance.getRouletteLockLV();
        }
        else if (_gameType == 20000)
        {
            Icon.spriteName = "Title_blackjack_icon";
            Text_Roulette.SetActive(false);
            Text_BlackJack.SetActive(true);
            LockLV = cs_xml_data.getInstance.getBlackJackLockLV();
        }
        Icon.MakePixelPerfect();
        Text_PlayNow.MakePixelPerfect();
        _playNowBet = -1;
        for (int i = 0; i < 4; i++)
        {
            // Example: main_level 12 with lock levels 0, 5, 10, 20 unlocks rooms 1 to 3 and leaves
            // _playNowBet at 2, so Play Now joins room 3, while room 4 shows its level 20.
            if (cs_player_self_data.getInstance.full_show_info.main_level < LockLV[i])    //尚未解鎖
            {
                Button_LobbyRoom1[i].GetComponent<UIButton>().isEnabled = false;
                Lock[i].SetActive(true);
                unLock[i].SetActive(true);
                sprite_unlock_info[i].SetActive(true);
                // Draws the required level as sprites with the "share_no_num" prefix under
                // sprite_unlock_info; these are the children deleted on 1007, 1013 and 1030.
                createNumber("share_no_num", LockLV[i],-1, sprite_unlock_info[i], 8, 0);
            }
            else     //已解鎖 
            {
                _playNowBet++;
                Button_LobbyRoom1[i].GetComponent<UIButton>().isEnabled = true;
                Lock[i].SetActive(false);
                unLock[i].SetActive(false);
                sprite_unlock_info[i].SetActive(false);
            }            
            if (_gameType == 10000)
            {
                // Bet limits come from the roulette or blackjack game info at the same index,
                // formatted with GMethod.conversionCash.
                min_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsRc._roulette_game_info[i].dwMinBet, 0);
                max_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsRc._roulette_game_info[i].dwMaxBet, 0);
            }
            else if (_gameType == 20000)
            {
                min_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsBjc._bj_game_info[i].dwMinBet, 0);
                max_bet[i].text = GMethod.conversionCash(cs_main.getInstance.getCsBjc._bj_game_info[i].dwMaxBet, 0);
            }
        }
    }

}
