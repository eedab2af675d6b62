using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// info
/// version
/// independent
/// machine
/// 
/// login
/// auto account
/// 
/// lobby
/// vip
/// 
/// slot_game
/// slot water
/// FH2
/// 
/// in-game
/// Monopoly
/// slot water
/// 
/// other
/// del bundle and refresh 
/// 
/// </summary>
public sealed class cs_ngui_gm : cs_ngui_base
{

    public static string GM_ACCOUNT;                        //給NetAgent的帳號

    public static string GM_GAME_SERVER_IP;                 //給NetAgent的遊戲伺服器IP

    public static int GM_GAME_SERVER_PORT;                 //給NetAgent的遊戲伺服器PORT

    public static string GM_PATH_URL;                       //給PathMng的主機伺服器路徑

    /// <summary>帳號列表</summary>
    private List<string> LIST_GM_ACCOUNT = new List<string>() { 
        "user01", 
        "user02", 
        "user03",
        "user04",
        "user05",
        "user06", 
        "user07", 
        "user08", 
        "user09", 
        "user10", 
        "user11", 
        "user12",
        "user13",
        "user14",
        "user15",
        "user16"
    };

    /// <summary>單人伺服器IP列表</summary>
    private Dictionary<string, string> DIC_TEMP_GAME_SERVER;
    private string _tempDefPlayerPrefsDevServer = string.Empty;

    /// <summary>公用伺服器IP列表</summary>
    private Dictionary<string, string> DIC_GM_PUBLIC_GAME_SERVER = new Dictionary<string, string>() 
    {
        { "FCTS_35_2"   , "10.1.175.35:17411"     },
        { "FCTS_35_3"   , "10.1.175.35:17421"     },

        { "FCTS_77_1"   , "192.168.199.77:17401"     },
        { "FCTS_77_2"   , "192.168.199.77:17411"     },
        { "FCTS_77_3"   , "192.168.199.77:17421"     },

        { "FCTS_95_1"   , "192.168.199.95:17401"   },
        { "FCTS_95_2"   , "192.168.199.95:17411"   },
        { "FCTS_95_3"   , "192.168.199.95:17421" },

        { "FCTS_113_1"       , "192.168.199.113:17401"     },
        { "FCTS_113_2"       , "192.168.199.113:17411"     },
        { "FCTS_113_3"       , "192.168.199.113:19401"     },

        { "FCTS_35_1"       , "10.1.175.35:17401"     },

        { "FCTS_71"    , "192.168.199.71:17401" },
    };

    //自己個人機器(機器ip區段0)
    private Dictionary<string, string> DIC_GM_PRIVATE_GAME_SERVER = new Dictionary<string, string>() 
    { 
        { "user17", "10.1.175.55:17428" },
        { "user18", "10.1.175.137:17401" },
        { "user19", "10.1.175.149:17401" },
        { "user20", "10.1.175.116:17401" },
        { "user21", "10.1.175.54:17422" },
        { "user22", "10.1.175.63:17401" },
        { "user12", "10.1.175.61:17406" },
        { "user23", "10.1.175.53:17401" },
        { "user24", "10.1.175.58:17401" },
        { "user25", "10.1.175.157:17420" },
        { "user15", "10.1.175.144:17405" },
        
        //2019
        { "user26", "10.1.175.56:17401" },
    };

    /// <summary>主機路徑</summary>
    private Dictionary<string, string> DIC_GM_PATH_URL = new Dictionary<string, string>() {
        { "FCTS_35", "http://10.1.175.35/" },
        { "FCTS_76", "http://192.168.199.76/" },
        { "FCTS_77", "http://192.168.199.77/" },
        { "FCTS_95", "https://assets2.example:442/" },            
        { "FCTS_113", "https://assets.example/" },

        { "143測試機", "http://10.1.162.143/" },
    };

    /// <summary>檔案路徑</summary>
    private Dictionary<string, string> DIC_GM_PATH_PORJECT = new Dictionary<string, string>() {
        { "預設", "mlv" },
        { "user18", "mlv_user18" },
        { "user19", "mlv_user19" },
        { "user27", "mlv_user27" },
        { "user07", "mlv_user07" },
        { "user28", "mlv_user28" },
        
        { "user26", "user26" },
        { "user20", "mlv_user20" },
    };

    /// <summary>check box kind</summary>
    public const int CheckKind_Debug_mode = 0;
    public const int CheckKind_Facebook_publish = 1;
    public const int CheckKind_virtual_iap = 2;
    public const int CheckKind_sound = 3;
    public const int CheckKind_GMshow_flag = 4;

    public const int CheckKind_Roll_mode = 99;      //loadmanager測試用

    public const int CheckKind_Max = 5;

    private GameObject _GM_info;
    private GameObject _GM_cmd;
    private GameObject _GM_login;
    private GameObject _GM_lobby;
    private GameObject _GM_ingame;
    private GameObject _GM_slot;
    private GameObject _GM_fh2;
    private GameObject _GM_mario;
    private GameObject _GM_nineSquare;
    private GameObject _GM_blackjack;
    private GameObject _GM_5Poker;
    private GameObject _GM_match3;
    private GameObject _GM_paylineMag;
    private GameObject _GM_pachislot;
    private GameObject _GM_scratch;
    private GameObject _GM_match4;
    private GameObject _GM_sp8;
    private GameObject _GM_fps;

    //水果大亨二
    private GameObject _GM_fillWater;
    //鑽石星塵
    private GameObject _GM_candyplanet;
    //福祿壽
    private GameObject _GM_luckybuddha;
    //MONOPOLY
    private GameObject _GM_monopoly;


    /// <summary>計時器vip調高</summary>
    private PELMEVOTimer _timer_vip_up_num;

    /// <summary>計時器vip調低</summary>
    private PELMEVOTimer _timer_vip_down_num;

    /// <summary>vip累積金額</summary>
    private int _vip_pa_num = 0;

    /// <summary>速度</summary>
    private int _tempInterval = 0;

    private GameObject _button_open;
    private UISprite _sp_open;
    private UILabel _lbl_open;

    /// <summary>playerData.accID</summary>
    private int nPlayerAccID;
    private int nSlotID;

    private GameObject _button_info_x;
    private UILabel _label_info_acc;
    private UILabel _label_info_web_uid;
    private UILabel _label_info_location;
    private UILabel _label_info_version;
    private UILabel _label_info_independent;
    private UILabel _label_info_machine;
    private UILabel _label_info_language;
    private UILabel _label_info_environment;
    private UILabel _label_info_game_server;

    private UILabel _label_info_path_server;

    private UILabel _label_info_path_project;
    private GameObject _button_cmd_enter;

    private UILabel _label_cmd;

    private UIPopupList _popup_list;

    private GameObject _login_list;
    private GameObject _button_acc_num_up;
    private GameObject _button_acc_num_down;
    private GameObject _button_login;
    private GameObject _button_clear_bundle;
    private GameObject _button_clear_data;
    private GameObject _button_clear_all;
    private GameObject _button_server_status;
    private GameObject _button_clear_server_keyin;

    private GameObject _list_game_server;

    private GameObject _list_path_server;

    private GameObject _list_path_project;

    private GameObject[] _check_box = new GameObject[CheckKind_Max];


    private UILabel _label_acc;
    private UILabel _label_acc_num;
    private UILabel _label_game_server;
    private UILabel _label_game_server_status;
    private UILabel _label_path_server;

    private UILabel _label_path_project;
    private UILabel _label_game_server_keyin;
    private UILabel _label_wysiwyg_slot_id;

    private GameObject _button_vip_go;
    private GameObject _button_vip_num_up;
    private GameObject _button_vip_num_down;
    private GameObject _button_vip_pa_up;
    private GameObject _button_vip_pa_down;
    private UILabel _label_vip_num;
    private UILabel _label_vip_pa;

    private GameObject _button_marbles_go;
    private GameObject _button_marbles_power_up;
    private GameObject _button_marbles_power_down;
    private UILabel _label_marbles_power;
    private GameObject _button_marbles_box_up;
    private GameObject _button_marbles_box_down;
    private UILabel _label_marbles_box;

    private GameObject _button_mnpl_go;
    private GameObject _button_mnpl_num_up;
    private GameObject _button_mnpl_num_down;
    private UILabel _label_mnpl_num;
    private GameObject _button_mnpl_pa_up;
    private GameObject _button_mnpl_pa_down;
    private UILabel _label_mnpl_pa;
    private GameObject _obj_mnpl_gm;

    private GameObject _button_iw_go;
    private GameObject _button_iv_go;
    private GameObject _button_ib_go;
    private GameObject _button_ib_num_up;
    private GameObject _button_ib_num_down;
    private GameObject _button_slot;
    private UILabel _label_ib_num;
    private UILabel _label_ib_pa;

    private GameObject _button_if_go;
    private GameObject _button_if_num_up;
    private GameObject _button_if_num_down;
    private UILabel _label_if_num;

    //Mario
    private UILabel _label_mt_odd;
    private GameObject _btn_mt_odd_go;

    private GameObject _button_mt_go;
    private UILabel _label_mt_pa;
    private GameObject _button_ms_go;
    private UILabel _label_ms_pa;
    private GameObject _button_mjp_go;

    //ShineMariowParty3特殊
    private GameObject _button_sm3_mjp_cmd_go;
    private GameObject _button_sm3_mjpclear_cmd_go;

    //水果摩天輪
    private const string BUTTON_SLOT_WATER_PERV  = "button_water_";
    private const string BUTTON_JP_CD_CLEAR      = "button_jp_cd_clear";     //水果摩天輪共用JP CD清除
    private const string BUTTON_FILL_JP_WATER    = "button_fill_jp_water";   //水果摩天輪共用JP 水位填充
    private const string BUTTON_MJP_CD_CLEAR     = "button_mjp_cd_clear";    //水果摩天輪4MJP CD清除 水晶球在內
    private const string BUTTON_FILL_MJP_WATER   = "button_fill_mjp_water";  //水果摩天輪4MJP 水位填充
    private const string BUTTON_GIVE_ME_TEN_B    = "button_give_me_tenB";    //水果摩天輪共用 加100億 set money 10000000000
    private const string BUTTON_CLEAR_MSG_CD     = "button_clear_msg_cd";    //水果摩天輪共用 世界訊息CD
    private const string BUTTON_DUMP_SLOTS_WATER = "button_dump_slots_water";//將水位降到10%
    private const string BUTTON_FILL_UNITED_JP   = "button_fill_united_jp";  //填充聯合JP

    //FH2
    private const string BUTTON_FISH2_ONE_PUNCH           = "button_fish2onepunch";
    private const string BUTTON_FISH2_LIGHING_FISH        = "button_lighting_fish";
    private const string BUTTON_FISH2_ELECTRIC_DRILL_FISH = "button_electric_drill_fish";
    private const string BUTTON_FISH2_THOR_HAMMER_FISH    = "button_thor_hammer_fish";
    private const string BUTTON_FISH2_BOMB_FISH           = "button_bomb_fish";
    private const string BUTTON_FISH2_SERVER_RELOAD       = "button_server_reload";
    private const string BUTTON_FISH2_INTO_GM_SCENE       = "button_into_gm_scene";
    private const string BUTTON_FISH2_EXIT_GM_SCENE       = "button_exit_gm_scene";
    private const string BUTTON_FISH2_EMPTY_SCENE         = "button_empty_scene";
    private const string BUTTON_FISH2_RESET_WIN_BACK      = "button_resetwinback";
    private const string BUTTON_FISH2_INTO_SCENE_2        = "button_into_scene_2";
    private const string BUTTON_FISH2_INTO_SCENE_3_1      = "button_into_scene_3_1";
    private const string BUTTON_FISH2_INTO_SCENE_3_2      = "button_into_scene_3_2";
    private const string BUTTON_FISH2_INTO_SCENE_3_3      = "button_into_scene_3_3";
    private const string BUTTON_FISH2_INTO_SCENE_4_1      = "button_into_scene_4_1";
    private const string BUTTON_FISH2_INTO_SCENE_4_2      = "button_into_scene_4_2";
    private const string BUTTON_FISH2_INTO_SCENE_4_3      = "button_into_scene_4_3";
    private const string BUTTON_FISH2_INTO_SCENE_5        = "button_into_scene_5";
    private const string BUTTON_FISH2_INTO_SCENE_6        = "button_into_scene_6";
    private const string BUTTON_FISH2_INTO_SCENE_6_99     = "button_into_scene_6_99";

    //多富翁 
    private GameObject _button_nfb_go;
    private GameObject _button_nfs_go;
    private GameObject _button_nfull_go;
    private GameObject _button_nfull_fruit_go;
    private GameObject _button_nfull_anyBar_go;
    private GameObject _button_nfull_any7_go;

    private GameObject _button_nfull_num_up;
    private GameObject _button_nfull_num_down;
    private GameObject _button_nineSquare;
    private UILabel _label_full_type;

    //24Carat Lucky Star多功能
    private GameObject _button_bj_go;
    private UILabel[,] _label_bj_pa = new UILabel[6, 2];

    private GameObject _button_vib_num_up;
    private GameObject _button_vib_num_down;
    private GameObject _button_vib_go;
    private GameObject _button_vir_go;
    private UILabel _label_vib_num;
    private UILabel _label_vib_pa;
    private UILabel _label_vir_pa;

    private GameObject _button_m3_combo_num_up;
    private GameObject _button_m3_combo_num_down;
    private GameObject _button_m3_flv_num_up;
    private GameObject _button_m3_flv_num_down;
    private GameObject _button_m3_combo_go;
    private GameObject _button_m3_bin_win_go;
    private UILabel _label_m3_combo;
    private UILabel _label_m3_flv;
    private UILabel _label_m3_win_bet;

    private GameObject _button_gameflow;
    private GameObject _button_waterfull;
    private GameObject _button_jp;
    private UILabel _label_gameflow;
    private UILabel _label_waterfull;
    private UILabel _label_jp;

    private GameObject _button_pd_go;
    private GameObject _button_pd_num_up;
    private GameObject _button_pd_num_down;
    private UILabel _label_pd_num;

    private GameObject _button_pf_go;
    private GameObject _button_pf_num_up;
    private GameObject _button_pf_num_down;
    private UILabel _label_pf_num;

    private GameObject _button_pw_go;

    private GameObject _button_sh_prize_num_up;
    private GameObject _button_sh_prize_num_down;
    private GameObject _button_sh_count_num_up;
    private GameObject _button_sh_count_num_down;
    private GameObject _button_sh_prize_go;
    private GameObject _button_sh_count_go;
    private GameObject _button_sh_share_prize2_go;
    private GameObject _button_sh_share_prize11_go;
    private UILabel _label_sh_prize;
    private UILabel _label_sh_count;

    private GameObject _button_combo;
    private GameObject _button_combo_up;
    private GameObject _button_combo_down;
    private GameObject _button_bonus;
    private GameObject _button_scatter;
    private UILabel _label_m4_combo;
    private UILabel _label_m4_win_bet;

    //水果大亨二
    private GameObject _button_fw_num_up;
    private GameObject _button_fw_num_down;
    private GameObject _button_fw_mjp_num_up;
    private GameObject _button_fw_mjp_num_down;
    private GameObject _button_fw_bet_num_up;
    private GameObject _button_fw_bet_num_down;
    private GameObject _button_fw_go;
    private GameObject _button_fw_mjp_go;
    private GameObject _button_fw_bet_go;
    private GameObject _button_fw_resetCD_go;
    private UILabel _label_fw_num;
    private UILabel _label_fw_mjp_num;
    private UILabel _label_fw_bet_num;
    private int _current_bet_index;

    private GameObject _fw_ns_group;
    private GameObject _button_fw_ns_full_num_up;
    private GameObject _button_fw_ns_full_num_down;
    private GameObject _button_fw_ns_full_go;
    private UILabel _label_fw_ns_full_num;

    //福祿壽GM
    private GameObject _go_1;
    private GameObject _go_2;
    private GameObject _go_3;
    private GameObject _go_4;
    private GameObject _go_5;
    private GameObject _go_6;
    private GameObject _go_7;
    private GameObject _go_8;
    private GameObject _go_9;


    #region override function
    public cs_ngui_gm()
        : base(msg: true, bundle: false, panelPrefab: null)
    {
        _prefabName = "GM/panel_GM_menu";
        _pixelPerfect = false;
    }

    /// <summary>
    /// 抽象類別實做，管生成ngui物件
    /// </summary>
    protected override void V_Create()
    {
        _GM_info = bindGameObject("GM_info");

        _GM_cmd = bindGameObject("GM_cmd");

        _GM_login = bindGameObject("GM_login");

        _GM_lobby = bindGameObject("GM_lobby");
        _GM_slot = bindGameObject("GM_slot");
        _GM_fh2 = bindGameObject("GM_fh2");
        _GM_ingame = bindGameObject("GM_ingame");
        _GM_mario = bindGameObject("GM_mario");
        _GM_nineSquare = bindGameObject("GM_nineSquare");
        _GM_blackjack = bindGameObject("GM_Bj");
        _GM_5Poker = bindGameObject("GM_5Poker");
        _GM_match3 = bindGameObject("GM_match3");
        _GM_paylineMag = bindGameObject("GM_paylinemag");
        _GM_pachislot = bindGameObject("GM_pachislot");
        _GM_scratch = bindGameObject("GM_scratch");
        _GM_match4 = bindGameObject("GM_match4");
        _GM_sp8 = bindGameObject("GM_sp8");
        _GM_monopoly = bindGameObject("GM_Monopoly");

        _GM_fps = bindGameObject("Label_fps");

        _GM_fillWater = bindGameObject("GM_fillWater");
        _GM_candyplanet = bindGameObject("GM_candyplanet");

        _GM_luckybuddha = bindGameObject("GM_luckybuddha");

        _button_open = bindGameObject("button_open");
        _sp_open = _button_open.transform.Find("Background").GetComponent<UISprite>();
        _lbl_open = _button_open.transform.Find("Label").GetComponent<UILabel>();

        _button_info_x = bindGameObject("GM_info/button_x");
        _label_info_acc = bindLabel("GM_info/Label_acc");
        _label_info_web_uid = bindLabel("GM_info/Label_web_uid");
        _label_info_location = bindLabel("GM_info/Label_location");
        _label_info_machine = bindLabel("GM_info/Label_machine");
        _label_info_language = bindLabel("GM_info/Label_language");
        _label_info_environment = bindLabel("GM_info/Label_environment");
        _label_info_game_server = bindLabel("GM_info/Label_game_server");
        _label_info_path_server = bindLabel("GM_info/Label_path_server");
        _label_info_path_project = bindLabel("GM_info/Label_path_project");

        if (GameConfig.ENVIRONMENT == GameDefine.GameEnvironmentType.FC_TS)
        {
            _label_info_environment.text = string.Concat("環境 : ", "FC_TS");
        }
        else if (GameConfig.ENVIRONMENT == GameDefine.GameEnvironmentType.BETA)
        {
            _label_info_environment.text = string.Concat("環境 : ", "BETA");
        }
        else if (GameConfig.ENVIRONMENT == GameDefine.GameEnvironmentType.RELEASE)
        {
            _label_info_environment.text = string.Concat("環境 : ", "外版");
        }
        else if (GameConfig.ENVIRONMENT == GameDefine.GameEnvironmentType.FC_95)
        {
            _label_info_environment.text = string.Concat("環境 : ", "FC_95");
        }
        else if (GameConfig.ENVIRONMENT == GameDefine.GameEnvironmentType.FC_SUBMIT)
        {
            _label_info_environment.text = string.Concat("環境 : ", "送審77");
        }

        _label_info_version = bindLabel("GM_info/Label_version");
        _label_info_version.text = string.Concat("版本 : ", GameConfig.VERSION);

        _label_info_independent = bindLabel("GM_info/Label_independent");

        _label_info_independent.text = string.Concat("目前語言 : ", GMethod.getLanguageFileName());

        _button_cmd_enter = bindGameObject("GM_cmd/button_cmd");
        _label_cmd = bindLabel("GM_cmd/cmd/Label_cmd");
        _popup_list = bindGameObject("GM_cmd/cmd").GetComponent<UIPopupList>();

        _button_vip_go = bindGameObject("GM_lobby/vip_set/button_go");
        _button_vip_num_up = bindGameObject("GM_lobby/vip_set/button_num_up");
        _button_vip_num_down = bindGameObject("GM_lobby/vip_set/button_num_down");
        _button_vip_pa_up = bindGameObject("GM_lobby/vip_set/button_pa_up");
        _button_vip_pa_down = bindGameObject("GM_lobby/vip_set/button_pa_down");
        _label_vip_num = bindLabel("GM_lobby/vip_set/Label_num");
        _label_vip_num.text = "1";
        _label_vip_pa = bindLabel("GM_lobby/vip_set/Label_pa");
        _label_vip_pa.text = "0";

        _button_marbles_go = bindGameObject("GM_lobby/Marbles/button_go");
        _button_marbles_power_up = bindGameObject("GM_lobby/Marbles/button_power_up");
        _button_marbles_power_down = bindGameObject("GM_lobby/Marbles/button_power_down");
        _label_marbles_power = bindLabel("GM_lobby/Marbles/Label_power");
        _label_marbles_power.text = "1";
        _button_marbles_box_up = bindGameObject("GM_lobby/Marbles/button_box_up");
        _button_marbles_box_down = bindGameObject("GM_lobby/Marbles/button_box_down");
        _label_marbles_box = bindLabel("GM_lobby/Marbles/Label_box");
        _label_marbles_box.text = "0";

        //login
        string tempBasePath = "GM_login";
        _login_list = bindGameObject(tempBasePath + "/account/Panel_account/List_account");
        _login_list.GetComponent<UIPopupList>().items = LIST_GM_ACCOUNT;
        _login_list.GetComponent<UIPopupList>().value = PlayerPrefs.GetString("DevAccount", LIST_GM_ACCOUNT[1]);

        _label_acc = bindLabel(tempBasePath + "/account/Panel_account/List_account/Label");

        _list_game_server = bindGameObject(tempBasePath + "/panel_server/List_server");
        _label_game_server = bindLabel(tempBasePath + "/panel_server/List_server/Label");

        _label_game_server_keyin = bindLabel(tempBasePath + "/panel_server/server_keyin/Label");
        _button_clear_server_keyin = bindGameObject(tempBasePath + "/panel_server/button_keyin_clear");

        _button_server_status = bindGameObject(tempBasePath + "/panel_server/button_server_status");
        _label_game_server_status = bindLabel(tempBasePath + "/panel_server/button_server_status/label");
        _label_game_server_status.text = PlayerPrefs.GetString("DevServerStatus", "公用");

        initGameServerList();


        _list_path_server = bindGameObject(tempBasePath + "/panel_path_server/List_server");

        // 給PopupList的字串列表
        List<string> GM_GAME_SERVER_tempItems = new List<string>();
        foreach (KeyValuePair<string, string> item in DIC_GM_PATH_URL)
        {
            GM_GAME_SERVER_tempItems.Add(item.Key);
        }
        _list_path_server.GetComponent<UIPopupList>().items = GM_GAME_SERVER_tempItems;
        _list_path_server.GetComponent<UIPopupList>().fontSize = 40;
        _list_path_server.GetComponent<UIPopupList>().value = PlayerPrefs.GetString("DevPathServer", GM_GAME_SERVER_tempItems[4]);

        _label_path_server = bindLabel(tempBasePath + "/panel_path_server/List_server/Label");

        _label_game_server_keyin.text = PlayerPrefs.GetString("DevPathServerKeyin", string.Empty);

        _list_path_project = bindGameObject(tempBasePath + "/panel_path_project/List_project");

        // 給PopupList的字串列表
        List<string> GM_GAME_PROJECT_tempItems = new List<string>();
        foreach (KeyValuePair<string, string> item in DIC_GM_PATH_PORJECT)
        {
            GM_GAME_PROJECT_tempItems.Add(item.Key);
        }
        _list_path_project.GetComponent<UIPopupList>().items = GM_GAME_PROJECT_tempItems;
        _list_path_project.GetComponent<UIPopupList>().fontSize = 40;
        _list_path_project.GetComponent<UIPopupList>().value = PlayerPrefs.GetString("DevPathProject", GM_GAME_PROJECT_tempItems[0]);

        _label_path_project = bindLabel(tempBasePath + "/panel_path_project/List_project/Label");

        _button_acc_num_up = bindGameObject(tempBasePath + "/account/button_num_up");
        _button_acc_num_down = bindGameObject(tempBasePath + "/account/button_num_down");

        _button_login = bindGameObject(tempBasePath + "/account/button_go");

        _button_clear_bundle = bindGameObject(tempBasePath + "/button_clear_bundle");
        _button_clear_data = bindGameObject(tempBasePath + "/button_clear_data");
        _button_clear_all = bindGameObject(tempBasePath + "/button_clear_all");

        for (int i = 0; i < CheckKind_Max; i++)
        {
            _check_box[i] = bindGameObject(tempBasePath + "/check_box_" + i);

            bool tempReadData = false;
            switch (i)
            {
                case CheckKind_Debug_mode:
                    tempReadData = GameConfig.DEBUG;
                    break;
                case CheckKind_Facebook_publish:
                    tempReadData = GameConfig.FACEBOOK_PUBLISH;
                    break;
                case CheckKind_virtual_iap:
                    tempReadData = GameConfig.VIRTUAL_IAP_LIST;
                    break;
                case CheckKind_sound:
                    if (PlayerPrefs.GetInt("Sound", -1) == 1)
                    {
                        tempReadData = true;
                    }
                    else if (PlayerPrefs.GetInt("Sound", -1) == 0)
                    {
                        tempReadData = false;
                    }
                    else
                    {
#if UNITY_EDITOR
                        tempReadData = false;
#elif UNITY_IOS || UNITY_ANDROID
						tempReadData = true;
#endif
                    }

                    break;
                case CheckKind_GMshow_flag:
                    tempReadData = GameConfig.SHOWFLAG;
                    break;
                case CheckKind_Roll_mode:
                    tempReadData = GameConfig.ROLL_MODE;
                    break;
            }
            _check_box[i].transform.Find("Sprite_x").gameObject.SetActive(tempReadData);
        }
        _label_acc_num = bindLabel(tempBasePath + "/account/Label_num");
        _label_acc_num.text = PlayerPrefs.GetString("DevAccountNum", "1");

        _label_wysiwyg_slot_id = bindLabel(tempBasePath + "/panel_wysiwyg_slot/Label_WYSIWYG_ID");
        bindGameObject(tempBasePath + "/panel_wysiwyg_slot").gameObject.SetActive(false);
        bindGameObject("GM_info/Label_slot_id").gameObject.SetActive(false);

        _button_mnpl_go = bindGameObject ("GM_Monopoly/card_set/button_go");
        _button_mnpl_num_up = bindGameObject ("GM_Monopoly/card_set/button_num_up");
        _button_mnpl_num_down = bindGameObject ("GM_Monopoly/card_set/button_num_down");
        _label_mnpl_num = bindLabel ("GM_Monopoly/card_set/Label_num");
        _button_mnpl_pa_up = bindGameObject ("GM_Monopoly/card_set/button_pa_up");
        _button_mnpl_pa_down = bindGameObject ("GM_Monopoly/card_set/button_pa_down");
        _label_mnpl_pa = bindLabel ("GM_Monopoly/card_set/Label_pa");
        _obj_mnpl_gm = bindGameObject("GM_Monopoly/check_box_4");

        //in-game

        _button_iw_go = bindGameObject("GM_ingame/bigwin_set/button_go");
        _button_iv_go = bindGameObject("GM_ingame/vipAnim_set/button_go");
        _button_ib_go = bindGameObject("GM_ingame/bonus_set/button_go");
        _button_ib_num_up = bindGameObject("GM_ingame/bonus_set/button_num_up");
        _button_ib_num_down = bindGameObject("GM_ingame/bonus_set/button_num_down");
        _button_slot = bindGameObject("GM_ingame/button_slot");
        _label_ib_num = bindLabel("GM_ingame/bonus_set/Label_num");
        _label_ib_num.text = "1";
        _label_ib_pa = bindLabel("GM_ingame/bonus_set/Label_pa");
        _label_ib_pa.text = "300";

        _button_if_go = bindGameObject("GM_ingame/freespin_set/button_go");
        _button_if_num_up = bindGameObject("GM_ingame/freespin_set/button_num_up");
        _button_if_num_down = bindGameObject("GM_ingame/freespin_set/button_num_down");
        _label_if_num = bindLabel("GM_ingame/freespin_set/Label_num");

        //mario
        _btn_mt_odd_go = bindGameObject("GM_mario/odd_set/button_go");
        _label_mt_odd = bindLabel("GM_mario/odd_set/Label_pa");

        _button_mt_go = bindGameObject("GM_mario/train/train_set/button_go");
        _label_mt_pa = bindLabel("GM_mario/train/train_set/Label_pa");
        _label_mt_pa.text = "300";

        _button_ms_go = bindGameObject("GM_mario/scatter/scatter_set/button_go");
        _label_ms_pa = bindLabel("GM_mario/scatter/scatter_set/Label_pa");
        _label_ms_pa.text = "1";

        _button_mjp_go = bindGameObject("GM_mario/jackpot_set/mariojp_set/button_go");

        //ShineMariowParty3特殊
        _button_sm3_mjp_cmd_go = bindGameObject("GM_mario/mari3_set/button_go");
        _button_sm3_mjpclear_cmd_go = bindGameObject("GM_mario/mari3_set/clearcd_go");

        //多富翁
        _button_nfb_go = bindGameObject("GM_nineSquare/btn_go_fever_bell/button_go");
        _button_nfs_go = bindGameObject("GM_nineSquare/btn_go_fever_star/button_go");
        _button_nfull_go = bindGameObject("GM_nineSquare/btn_go_full/button_go");
        _button_nfull_fruit_go = bindGameObject("GM_nineSquare/btn_go_full_fruit/button_go");
        _button_nfull_anyBar_go = bindGameObject("GM_nineSquare/btn_go_full_anyBar/button_go");
        _button_nfull_any7_go = bindGameObject("GM_nineSquare/btn_go_full_any7/button_go");

        _button_nfull_num_up = bindGameObject("GM_nineSquare/btn_full_up");
        _button_nfull_num_down = bindGameObject("GM_nineSquare/btn_full_down");
        _button_nineSquare = bindGameObject("GM_nineSquare/_button_nineSquare");
        _label_full_type = bindLabel("GM_nineSquare/btn_go_full/Label");

        //24Carat Lucky Star多功能
        _button_bj_go = bindGameObject("GM_Bj/button_go");
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                _label_bj_pa[i, j] = bindLabel("GM_Bj/PacketSet_" + i + "/Label_pa" + j);
                _label_bj_pa[i, j].text = "0";
            }
        }

        _button_vib_num_up = bindGameObject("GM_5Poker/bonus_set/button_num_up");
        _button_vib_num_down = bindGameObject("GM_5Poker/bonus_set/button_num_down");
        _button_vib_go = bindGameObject("GM_5Poker/bonus_set/button_go");
        _button_vir_go = bindGameObject("GM_5Poker/reward_set/button_go");
        _label_vib_num = bindLabel("GM_5Poker/bonus_set/Label_num");
        _label_vib_num.text = "1";
        _label_vib_pa = bindLabel("GM_5Poker/bonus_set/Label_pa");
        _label_vib_pa.text = "300";
        _label_vib_pa.enabled = false;
        _label_vir_pa = bindLabel("GM_5Poker/reward_set/Label_pa");
        _label_vir_pa.text = "6";

        _button_m3_combo_num_up = bindGameObject("GM_match3/combo_set/button_combo_up");
        _button_m3_combo_num_down = bindGameObject("GM_match3/combo_set/button_combo_down");
        _button_m3_flv_num_up = bindGameObject("GM_match3/combo_set/button_flv_up");
        _button_m3_flv_num_down = bindGameObject("GM_match3/combo_set/button_flv_down");
        _button_m3_combo_go = bindGameObject("GM_match3/combo_set/button_go");
        _button_m3_bin_win_go = bindGameObject("GM_match3/bigwin_set/button_go");
        _label_m3_combo = bindLabel("GM_match3/combo_set/Label_combo");
        _label_m3_flv = bindLabel("GM_match3/combo_set/Label_flv");
        _label_m3_win_bet = bindLabel("GM_match3/combo_set/Label_winbet");

        _button_gameflow = bindGameObject("GM_pachislot/button_gameflow");
        _button_waterfull = bindGameObject("GM_pachislot/button_waterfull");
        _button_jp = bindGameObject("GM_pachislot/button_jp");
        _label_gameflow = bindLabel("GM_pachislot/PacketSet_0/Label_pa0");
        _label_gameflow.text = "1";
        _label_waterfull = bindLabel("GM_pachislot/PacketSet_1/Label_pa0");
        _label_waterfull.text = "1";
        _label_jp = bindLabel("GM_pachislot/PacketSet_2/Label_pa0");
        _label_jp.text = "2";

        _button_sh_prize_num_up = bindGameObject("GM_scratch/prize_set/content/button_num_up");
        _button_sh_prize_num_down = bindGameObject("GM_scratch/prize_set/content/button_num_down");
        _button_sh_count_num_up = bindGameObject("GM_scratch/count_set/content/button_num_up");
        _button_sh_count_num_down = bindGameObject("GM_scratch/count_set/content/button_num_down");
        _button_sh_prize_go = bindGameObject("GM_scratch/prize_set/button_go");
        _button_sh_count_go = bindGameObject("GM_scratch/count_set/button_go");
        _button_sh_share_prize2_go = bindGameObject("GM_scratch/button_prize2_go");
        _button_sh_share_prize11_go = bindGameObject("GM_scratch/button_prize11_go");
        _label_sh_prize = bindLabel("GM_scratch/prize_set/content/Label_num");
        _label_sh_count = bindLabel("GM_scratch/count_set/content/Label_num");

        _button_pd_go = bindGameObject("GM_paylinemag/dice_set/button_go");
        _button_pd_num_up = bindGameObject("GM_paylinemag/dice_set/button_num_up");
        _button_pd_num_down = bindGameObject("GM_paylinemag/dice_set/button_num_down");
        _label_pd_num = bindLabel("GM_paylinemag/dice_set/Label_num");

        _button_pf_go = bindGameObject("GM_paylinemag/freespin_set/button_go");
        _button_pf_num_up = bindGameObject("GM_paylinemag/freespin_set/button_num_up");
        _button_pf_num_down = bindGameObject("GM_paylinemag/freespin_set/button_num_down");
        _label_pf_num = bindLabel("GM_paylinemag/freespin_set/Label_num");

        _button_pw_go = bindGameObject("GM_paylinemag/bigwin_set/button_go");

        //match_4
        _button_combo = bindGameObject("GM_match4/button_combo");
        _button_combo_up = bindGameObject("GM_match4/button_combo_up");
        _button_combo_down = bindGameObject("GM_match4/button_combo_down");
        _button_bonus = bindGameObject("GM_match4/button_bonus");
        _button_scatter = bindGameObject("GM_match4/button_scatter");
        _label_m4_combo = bindLabel("GM_match4/Label_combo");
        _label_m4_win_bet = bindLabel("GM_match4/Label_winbet");

        //水果大亨二 FillWaterRequest
        _button_fw_num_up = bindGameObject("GM_fillWater/fillWater_set/content/button_num_up");
        _button_fw_num_down = bindGameObject("GM_fillWater/fillWater_set/content/button_num_down");
        _button_fw_mjp_num_up = bindGameObject("GM_fillWater/fillMachineJp_set/content/button_num_up");
        _button_fw_mjp_num_down = bindGameObject("GM_fillWater/fillMachineJp_set/content/button_num_down");
        _button_fw_bet_num_up = bindGameObject("GM_fillWater/fillUnitedJp_set/content/button_num_up");
        _button_fw_bet_num_down = bindGameObject("GM_fillWater/fillUnitedJp_set/content/button_num_down");
        _button_fw_go = bindGameObject("GM_fillWater/fillWater_set/button_go");
        _button_fw_mjp_go = bindGameObject("GM_fillWater/fillMachineJp_set/button_go");
        _button_fw_bet_go = bindGameObject("GM_fillWater/fillUnitedJp_set/button_go");
        _button_fw_resetCD_go = bindGameObject("GM_fillWater/button_resetCD_go");
        _label_fw_num = bindLabel("GM_fillWater/fillWater_set/content/Label_num");
        _label_fw_mjp_num = bindLabel("GM_fillWater/fillMachineJp_set/content/Label_num");
        _label_fw_bet_num = bindLabel("GM_fillWater/fillUnitedJp_set/content/Label_num");

        _fw_ns_group = bindGameObject("GM_fillWater/forDifferenceGame/nineSquare");
        _button_fw_ns_full_num_up = bindGameObject("GM_fillWater/forDifferenceGame/nineSquare/overall_set/content/button_num_up");
        _button_fw_ns_full_num_down = bindGameObject("GM_fillWater/forDifferenceGame/nineSquare/overall_set/content/button_num_down");
        _button_fw_ns_full_go = bindGameObject("GM_fillWater/forDifferenceGame/nineSquare/overall_set/button_go");
        _label_fw_ns_full_num = bindLabel("GM_fillWater/forDifferenceGame/nineSquare/overall_set/content/Label_num");

        _fw_ns_group.SetActive(false);


        //福祿壽
        _go_1 = bindGameObject("GM_luckybuddha/gm_1_go/button_go");
        _go_2 = bindGameObject("GM_luckybuddha/gm_2_go/button_go");
        _go_3 = bindGameObject("GM_luckybuddha/gm_3_go/button_go");
        _go_4 = bindGameObject("GM_luckybuddha/gm_4_go/button_go");
        _go_5 = bindGameObject("GM_luckybuddha/gm_5_go/button_go");
        _go_6 = bindGameObject("GM_luckybuddha/gm_6_go/button_go");
        _go_7 = bindGameObject("GM_luckybuddha/gm_7_go/button_go");
        _go_8 = bindGameObject("GM_luckybuddha/gm_8_go/button_go");
        _go_9 = bindGameObject("GM_luckybuddha/gm_9_go/button_go");

        switchTool(true);

        setOrder(DefNguiOrder.GM_TOOL);
    }

    /// <summary>實作父類別事件監聽的方法</summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        //處理長按事件
        if (e.evnetType == NguiEventType.onPress)
        {
            if (e.fromGameObj.Equals(_button_vip_pa_up))
            {
                if ((bool)e.value)
                {
                    if (_timer_vip_up_num == null)
                    {
                        _timer_vip_up_num = new PELMEVOTimer();
                        _timer_vip_up_num.Elapsed += ContinuedControlNum;
                        _timer_vip_up_num.Interval = 2000; //2秒
                    }
                    _timer_vip_up_num.Enabled = true;
                }
                else
                {
                    _timer_vip_up_num.Enabled = false;
                    _tempInterval = 0;
                    _timer_vip_up_num.Interval = 2000; //2秒
                }
            }
            else if (e.fromGameObj.Equals(_button_vip_pa_down))
            {
                if ((bool)e.value)
                {
                    if (_timer_vip_down_num == null)
                    {
                        _timer_vip_down_num = new PELMEVOTimer();
                        _timer_vip_down_num.Elapsed += ContinuedControlNum;
                        _timer_vip_down_num.Interval = 2000; //2秒
                    }
                    _timer_vip_down_num.Enabled = true;
                }
                else
                {
                    _timer_vip_down_num.Enabled = false;
                    _tempInterval = 0;
                    _timer_vip_down_num.Interval = 2000; //2秒
                }
            }
        }

        if (e.evnetType == NguiEventType.onClick)
        {

            if (_GM_login.activeSelf)
            {
                checkLoginEvent(e);
            }

            //如果在登入前第一頁就能打cmd(v2.7.0)
            if (_GM_cmd.activeSelf)
            {
                checkCmdEvent(e);
            }

            //---如果在遊戲內, 顯示一些遊戲裡的修改方法
            if (_GM_lobby.activeSelf)
            {
                checkLobbyEvent(e);
            }

            if (_GM_ingame.activeSelf)
            {
                checkInGameEvent(e);
            }

            if (_GM_slot.activeSelf)
            {
                checkSlotEvent(e);
            }

            if (_GM_fh2.activeSelf)
            {
                checkFH2Event(e);
            }

            //Mario
            if (_GM_mario.activeSelf)
            {
                checkMarioEvent(e);
            }

            //多富翁
            if(_GM_nineSquare.activeSelf)
            {
                checkNineSquareEvent(e);
            }

            //24多功能
            if(_GM_blackjack.activeSelf)
            {
                checkBlackJackEvent(e);
            }

            //5Poker
            if(_GM_5Poker.activeSelf)
            {
                checkVideoPokerEvent(e);
            }

            //match_3
            if(_GM_match3.activeSelf)
            {
                checkMatch3Event(e);
            }

            //Payline Mag
            if(_GM_paylineMag.activeSelf)
            {
                checkPaylineMagEvent(e);
            }

            //PachiSlot
            if(_GM_pachislot.activeSelf)
            {
                checkPachiSlotEvent(e);
            }

            //刮刮樂
            if(_GM_scratch.activeSelf)
            {
                checkScratchEvent(e);
                                
            }

            //match_4
            if(_GM_match4.activeSelf)
            {
                checkMatch4Event(e);
            }

            //Monopoly
            if (_GM_monopoly.activeSelf)
            {
                checkMonopolyEvent(e);
            }

            //水果大亨二
            if (_GM_fillWater.activeSelf)
            {
                checkFillWaterEvent(e);
            }

            if(_GM_candyplanet.activeSelf)
            {
                checkCandyplanetEvent(e);
            }

            //BggFortune 福祿壽
            if(_GM_luckybuddha.activeSelf)
            {
                checkLuckyBuddHaEvent(e);
            }

            //---離開遊戲內, 結束修改功能之後 ---

            if (e.fromGameObj.Equals(_button_open))
            {
                switchTool(false);
            }
            else if (e.fromGameObj.Equals(_button_info_x))
            {
                switchTool(true);
            }

            return true;

        }

        return false;
    }

    /// <summary>實作父類別確定顯示或隱藏的方法</summary>
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {

        }
        else
        {

        }
    }

    // VVVVV 實做父類別 END  VVVVV

    /// <summary>
    /// 抽象類別實做，摧毀ngui前用
    /// </summary>
    protected override void V_Destroy()
    {
    }
    #endregion

    #region function

    private void initGameServerList()
    {
        List<string> tempList = new List<string>();
        int tempNum = -1;
        switch (_label_game_server_status.text)
        {
            case "公用":
                DIC_TEMP_GAME_SERVER = DIC_GM_PUBLIC_GAME_SERVER;

                _tempDefPlayerPrefsDevServer = "DevPublicServer";

                tempNum = 9;
                break;
            case "個人":
                DIC_TEMP_GAME_SERVER = DIC_GM_PRIVATE_GAME_SERVER;

                tempNum = 0;

                _tempDefPlayerPrefsDevServer = "DevPrivateServer";
                break;
        }

        foreach (KeyValuePair<string, string> item in DIC_TEMP_GAME_SERVER)
        {
            tempList.Add(item.Key);
        }

        _list_game_server.GetComponent<UIPopupList>().items = tempList;
        _list_game_server.GetComponent<UIPopupList>().fontSize = 40;
        _list_game_server.GetComponent<UIPopupList>().value = PlayerPrefs.GetString(_tempDefPlayerPrefsDevServer, tempList[tempNum]);
    }

    private void switchGameServerList()
    {
        List<string> tempList = new List<string>();
        int tempNum = -1;
        switch (_label_game_server_status.text)
        {
            case "公用":
                _label_game_server_status.text = "個人";
                DIC_TEMP_GAME_SERVER = DIC_GM_PRIVATE_GAME_SERVER;

                _tempDefPlayerPrefsDevServer = "DevPrivateServer";
                tempNum = 0;
                break;
            case "個人":
                _label_game_server_status.text = "公用";
                DIC_TEMP_GAME_SERVER = DIC_GM_PUBLIC_GAME_SERVER;

                _tempDefPlayerPrefsDevServer = "DevPublicServer";
                tempNum = 9;
                break;
        }

        foreach (KeyValuePair<string, string> item in DIC_TEMP_GAME_SERVER)
        {
            tempList.Add(item.Key);
        }

        _list_game_server.GetComponent<UIPopupList>().items = tempList;
        _list_game_server.GetComponent<UIPopupList>().fontSize = 40;
        _list_game_server.GetComponent<UIPopupList>().value = PlayerPrefs.GetString(_tempDefPlayerPrefsDevServer, tempList[tempNum]);
    }

    private void checkLoginEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_acc_num_up))
        {
            int tempNum = int.Parse(_label_acc_num.text);
            tempNum++;
            _label_acc_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_acc_num_down))
        {
            int tempNum = int.Parse(_label_acc_num.text);
            tempNum--;
            _label_acc_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_login))
        {
            if (checkKeyinIp())
            {
                CheckSaveWysiwygSlotID();

                cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                comboAccount();

                cs_main.getInstance.getReConnectData.recordLoginBySelf(1, true);

                switchTool(true);
            }
        }
        else if (e.fromGameObj.Equals(_button_clear_bundle))
        {
            if (!GMethod.clearBundle())
            {
                ArrayList tempMsgData = new ArrayList();
                tempMsgData.Add(2);
                tempMsgData.Add("刪除bundle失敗");
                cs_main.getInstance.getCsMM.addMessage(1, tempMsgData, MsgUniqueType.NORMAL, null);
            }
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_clear_data))
        {
            PlayerPrefs.DeleteKey("qpKey");
            PlayerPrefs.DeleteKey("QuickPlayKeys");
            PlayerPrefs.DeleteKey("FirstFacebookPlayer");
            PlayerPrefs.DeleteKey("FirstSMSPlayer");
            PlayerPrefs.DeleteKey("FirstByFlash");
            PlayerPrefs.DeleteKey("LoginTokens");
            PlayerPrefs.DeleteKey("LastLoginType");
            PlayerPrefs.DeleteKey("LastAuthCode");

            var nguiLogin = cs_login_main_2019.getInstance.getNguiLogin;
            nguiLogin.ClearAllData();

            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_clear_all))
        {
            PlayerPrefs.DeleteAll();
            Caching.CleanCache();

            var nguiLogin = cs_login_main_2019.getInstance.getNguiLogin;
            nguiLogin.ClearAllData();

            var nguiAge = cs_login_main_2019.getInstance.getNguiAgeConfirm;
            nguiAge.ClearAllData();

            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_server_status))
        {
            switchGameServerList();
        }
        else if (e.fromGameObj.Equals(_button_clear_server_keyin))
        {
            _label_game_server_keyin.text = string.Empty;
        }
        else
        {
            for (int i = 0; i < CheckKind_Max; i++)
            {
                if (e.fromGameObj.Equals(_check_box[i]))
                {
                    bool tempBool = false;
                    switch (i)
                    {
                        case CheckKind_Debug_mode:
                            GameConfig.DEBUG = !GameConfig.DEBUG;
                            tempBool = GameConfig.DEBUG;
                            break;
                        case CheckKind_Facebook_publish:
                            GameConfig.FACEBOOK_PUBLISH = !GameConfig.FACEBOOK_PUBLISH;
                            tempBool = GameConfig.FACEBOOK_PUBLISH;
                            break;
                        case CheckKind_virtual_iap:
                            GameConfig.VIRTUAL_IAP_LIST = !GameConfig.VIRTUAL_IAP_LIST;
                            tempBool = GameConfig.VIRTUAL_IAP_LIST;
                            break;
                        case CheckKind_sound:
                            if (cs_main.getInstance.getCsAudioM.isOn)
                            {
                                cs_main.getInstance.getCsAudioM.off();
                                PlayerPrefs.SetInt("Sound", 0);
                            }
                            else
                            {
                                cs_main.getInstance.getCsAudioM.on();
                                PlayerPrefs.SetInt("Sound", 1);
                            }

                            tempBool = cs_main.getInstance.getCsAudioM.isOn;

                            PlayerPrefs.Save();
                            break;
                        case CheckKind_GMshow_flag:
                            GameConfig.SHOWFLAG = !GameConfig.SHOWFLAG;
                            tempBool = GameConfig.SHOWFLAG;
                            _sp_open.enabled = tempBool;
                            _lbl_open.enabled = tempBool;
                            _GM_fps.SetActive(tempBool);
                            break;
                        case CheckKind_Roll_mode:
                            GameConfig.ROLL_MODE = !GameConfig.ROLL_MODE;
                            tempBool = GameConfig.ROLL_MODE;
                            break;
                    }
                    _check_box[i].transform.Find("Sprite_x").gameObject.SetActive(tempBool);
                }
            }
        }
    }

    private void checkCmdEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_cmd_enter))
        {
            switchTool(true);

            string tempStrCommand = _label_cmd.text;
            if (!string.IsNullOrEmpty(tempStrCommand))
            {
                _popup_list.items.Add(tempStrCommand);
                if (_popup_list.items.Count > 5)
                    _popup_list.items.RemoveAt(0);
            }

            executeStrCommand(tempStrCommand);
        }
    }

    /// <summary>(Lobby) 檢查按鈕按下的流程事件</summary>
    private void checkLobbyEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_vip_num_up))
        {
            int tempNum = int.Parse(_label_vip_num.text);
            tempNum++;
            if (tempNum > 15)
                tempNum = 1;
            _label_vip_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_vip_num_down))
        {
            int tempNum = int.Parse(_label_vip_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 1;
            _label_vip_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_vip_pa_up))
        {
            int tempNum = int.Parse(_label_vip_pa.text);
            tempNum++;
            _label_vip_pa.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_vip_pa_down))
        {
            int tempNum = int.Parse(_label_vip_pa.text);
            tempNum--;
            if (tempNum < 0)
                tempNum = 0;
            _label_vip_pa.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_vip_go))
        {
            string tempStr = string.Format("VIP 等級: {0} 儲值總金額: {1}", _label_vip_num.text, _label_vip_pa.text);
            if (GameConfig.DEBUG) Debug.Log(tempStr);

            cs_player_self_data.getInstance.vip_level = int.Parse(_label_vip_num.text);
            cs_player_self_data.getInstance.total_pay = int.Parse(_label_vip_pa.text) * 100; //*100 to cash point

            cs_main.getInstance.onVipLevelUp(null);

            //給各遊戲做需要vip線道時呼叫OnPlayerDataSelfChanged。
            CommonSubject.Instance.SubjectNotify(DefNotifyType.PLAYER_DATA_SELF_CHANGED, null);                    

            switchTool(true);
        }

        else if (e.fromGameObj.Equals(_button_marbles_power_up))
        {
            int tempNum = int.Parse(_label_marbles_power.text);
            tempNum++;
            if (tempNum > 3)
                tempNum = 1;
            _label_marbles_power.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_marbles_power_down))
        {
            int tempNum = int.Parse(_label_marbles_power.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 3;
            _label_marbles_power.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_marbles_box_up))
        {
            int tempNum = int.Parse(_label_marbles_box.text);
            tempNum++;
            if (tempNum > 9)
                tempNum = 0;
            _label_marbles_box.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_marbles_box_down))
        {
            int tempNum = int.Parse(_label_marbles_box.text);
            tempNum--;
            if (tempNum < 0)
                tempNum = 9;
            _label_marbles_box.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_marbles_go))
        {
            cs_main.getInstance.getActivityMng.MarblesGM(new object[] { int.Parse(_label_marbles_power.text), int.Parse(_label_marbles_box.text) });
            switchTool(true);
        }
    }

    /// <summary>(InGame) 檢查按鈕按下的流程事件</summary>
    private void checkInGameEvent(aNguiEvent e)
    {
        int tempSlotNum = 3;
        if (cs_player_self_data.getInstance.game_id == 5)   //FH, 初始5段
        {
            tempSlotNum = 5;
        }

        if (e.fromGameObj.Equals(_button_ib_num_up))
        {
            int tempNum = int.Parse(_label_ib_num.text);
            tempNum++;
            if (tempNum > tempSlotNum)
                tempNum = 1;
            _label_ib_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_ib_num_down))
        {
            int tempNum = int.Parse(_label_ib_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = tempSlotNum;
            _label_ib_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_ib_go))
        {

            string tempStr = string.Format("slotsbonus {0} 0 {1}", _label_ib_num.text, _label_ib_pa.text);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_if_num_up))
        {
            int tempNum = int.Parse(_label_if_num.text);
            tempNum++;
            if (tempNum > 3) //福祿壽永遠最多免費3次
                tempNum = 1;
            _label_if_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_if_num_down))
        {
            int tempNum = int.Parse(_label_if_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 3; //福祿壽永遠最多免費3次
            _label_if_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_if_go))
        {
            int tempNum = int.Parse(_label_if_num.text);
            string tempStr = null;
            switch (tempNum)
            {
                case 1:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 9 9 9 10";
                    break;
                case 2:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 10";
                    break;
                case 3:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 2";
                    break;
                default:
                    break;
            }
            if (tempStr != null)
            {
                if (GameConfig.DEBUG)
                    Debug.Log(tempStr);
                cs_net_sender.getInstance.sendStrCommand(tempStr);
                switchTool(true);
            }
        }
        else if (e.fromGameObj.Equals(_button_iw_go)) //大獎
        {
            string tempStr = null;
            float tempFloat = Time.time;
            if ((tempFloat - Mathf.FloorToInt(tempFloat)) > 0.5f)
            {
                //FC福祿壽應亂跳
                tempStr = "slotslayout 1 1 1 4 4 5 8 4 4 4 4 5 9 8";
            }
            else
            {
                //遊戲的上下串燈號為同一圖標主體時，但是圖標外觀為不同圖且遊戲列數為5列時。
                tempStr = "slotslayout 7 7 5 7 7 7 7 7 7 7 6 6 6 6 5";
            }
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_iv_go)) //vip動印
        {
            string tempStr = string.Empty;
            int tempBetID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            int tempSlotID = cs_xml_data.getInstance.getSlotID(tempBetID);
            if (tempSlotID == 48 || tempSlotID == 25)
            {
                tempStr = "slotslayout 1 5 5 1 6 6 1 7 7 8 8 8 9 9 9";
            }
            else if (tempSlotID == 53)
            {
                tempStr = "slotslayout 1 7 7 1 8 8 1 9 9 10 10 10 11 11 11";
            }
            else if (tempSlotID == 58 || tempSlotID == 65)
            {
                tempStr = "slotslayout 7 7 1 8 8 1 9 9 1 10 10 10 11 11 11";
            }
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_slot))
        {
            _GM_ingame.SetActive(false);
            _GM_slot.SetActive(true);
        }
    }

    /// <summary>(InGame) Slot 檢查按鈕按下的流程事件</summary>
    private void checkSlotEvent(aNguiEvent e)
    {
        string tempStr = string.Empty;
        cs_player_self_data tempData = cs_player_self_data.getInstance;
        int tempBetID = (int)tempData.table_Info.getBetID();
        int tempSlotID = cs_xml_data.getInstance.getSlotID(tempBetID);



        //水果摩天輪(共用)

        #region slot water

        if (e.fromGameObj.name.IndexOf(BUTTON_SLOT_WATER_PERV) != -1)
        {
            string tempStrCmd = e.fromGameObj.name;
            string tempGameName = tempStrCmd.Substring(BUTTON_SLOT_WATER_PERV.Length, tempStrCmd.Length - BUTTON_SLOT_WATER_PERV.Length);
            int tempGameID = 0;
            if (int.TryParse(tempGameName, out tempGameID))
            {
                tempStr = "fillslotswater " + nPlayerAccID + " " + tempGameID;
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        #endregion slot water

        #region jp clear

        //JP清除 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_JP_CD_CLEAR) != -1)
        {
            tempStr = "resetslotsjackpotcd 0";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //填充JP水位 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_FILL_JP_WATER) != -1)
        {
            tempStr = "setslotsjackpot 3 1000000000 0";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //清除MJP CD 水果摩天輪4MJP 水晶球在內(Kind 1~3)
        else if (e.fromGameObj.name.IndexOf(BUTTON_MJP_CD_CLEAR) != -1)
        {
            tempStr = "resetslotsjackpotcd 10 1 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "resetslotsjackpotcd 10 2 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "resetslotsjackpotcd 10 3 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "resetslotsjackpotcd 10 4 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            switchTool(true);
        }

        //填充MJP 水位 水果摩天輪4MJP 水晶球在內(Kind 1~4)
        else if (e.fromGameObj.name.IndexOf(BUTTON_FILL_MJP_WATER) != -1)
        {
            tempStr = "fillmachinejackpot 1 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "fillmachinejackpot 2 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "fillmachinejackpot 3 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "fillmachinejackpot 4 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            switchTool(true);
        }
        #endregion jp clear

        #region 加100億

        //加10B 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_GIVE_ME_TEN_B) != -1)
        {
            tempStr = "setmoney 10000000000";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //清除世界訊息CD 
        else if (e.fromGameObj.name.IndexOf(BUTTON_CLEAR_MSG_CD) != -1)
        {
            tempStr = "resetslotsbigwinnewscd " + nPlayerAccID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        //將水位降低10% 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_DUMP_SLOTS_WATER) != -1)
        {
            tempStr = "dumpslotswater " + nPlayerAccID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        //填充聯合JP
        else if (e.fromGameObj.name.IndexOf(BUTTON_FILL_UNITED_JP) != -1)
        {
            tempStr = "fillunitedjackpot";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        

        #endregion 加100億

    }

    /// <summary>(InGame) Mario 檢查按鈕按下的流程事件</summary>
    private void checkMarioEvent(aNguiEvent e)
    {
        cs_player_self_data tempData = cs_player_self_data.getInstance;

        if (e.fromGameObj.Equals(_button_mt_go))
        {

            string tempStr = string.Format("mariotrain {0} {1}", nPlayerAccID.ToString(), _label_mt_pa.text);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_ms_go))
        {
            string tempStr1 = string.Format("marioscatter {0} {1}", nPlayerAccID.ToString(), _label_ms_pa.text);

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_mjp_go))
        {

            string tempStr = "mariojp " + nPlayerAccID.ToString();
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_btn_mt_odd_go))
        {
            string tempStr = string.Format("marionormal {0} {1}", nPlayerAccID, _label_mt_odd.text);

            if (GameConfig.DEBUG)
                Debug.Log(tempStr);

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_sm3_mjp_cmd_go))
        {
            string tempStr = string.Format("fillmariomachinejp");
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_sm3_mjpclear_cmd_go))
        {
            string tempStr = string.Format("resetslotsjackpotcd {0} {1}", 14, 1);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    private void checkCandyplanetEvent(aNguiEvent e)
    {
        string tempStr = string.Empty;
        cs_player_self_data tempData = cs_player_self_data.getInstance;

        if(tempData.game_id != DefGameID.CLUSTER)
        {
            Debug.Log("GameID != DefGameID.CLUSTER (" + DefGameID.CLUSTER + " )");
            switchTool(true);
            return;
        }

        #region candyplanet

        //水果摩天輪共用
        if (e.fromGameObj.name.IndexOf(BUTTON_SLOT_WATER_PERV) != -1)
        {
            string tempStrCmd = e.fromGameObj.name;
            string tempGameName = tempStrCmd.Substring(BUTTON_SLOT_WATER_PERV.Length, tempStrCmd.Length - BUTTON_SLOT_WATER_PERV.Length);
            int tempGameID = 0;
            if (int.TryParse(tempGameName, out tempGameID))
            {
                tempStr = "setcandyplanetlv  " + tempGameID;
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        #endregion candyplanet
    }

    /// <summary>(InGame) FH2 檢查按鈕按下的流程事件</summary>
    private void checkFH2Event(aNguiEvent e)
    {
        string tempStr = string.Empty;
        cs_player_self_data tempData = cs_player_self_data.getInstance;

        //FH2 一發入魂
        if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_ONE_PUNCH) != -1)
        {
            tempStr = "fish2onepunch";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //加10B 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_GIVE_ME_TEN_B) != -1)
        {
            tempStr = "setmoney 10000000000";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //清除世界訊息CD 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_CLEAR_MSG_CD) != -1)
        {
            tempStr = "resetslotsbigwinnewscd " + nPlayerAccID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //Lighing Fish
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_LIGHING_FISH) != -1)
        {
            tempStr = "fish2addfish 6 " + Random.Range(1, 80) + " " + Random.Range(1, 3);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //Fish2 server hot reload
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_SERVER_RELOAD) != -1)
        {
            tempStr = "fish2reloadall";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //Fish2 server into gm scene
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_GM_SCENE) != -1)
        {
            tempStr = "fish2gmscene 99 1";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //Fish2 server exit gm scene
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_EXIT_GM_SCENE) != -1)
        {
            tempStr = "fish2gmscene 1";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //Electric Drill Fish
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_ELECTRIC_DRILL_FISH) != -1)
        {
            tempStr = "fish2addfish 7 " + Random.Range(1, 80) + " " + Random.Range(1, 3);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //Thor hammer Fish
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_THOR_HAMMER_FISH) != -1)
        {
            tempStr = "fish2addfish 10 " + Random.Range(1, 80) + " " + Random.Range(1, 3);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //Bomb Fish
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_BOMB_FISH) != -1)
        {
            tempStr = "fish2addfish 9 " + Random.Range(1, 80) + " " + Random.Range(1, 3);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 empty scene
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_EMPTY_SCENE) != -1)
        {
            tempStr = "fish2gmscene 99 2";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 2
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_2) != -1)
        {
            tempStr = "fish2gmscene 2";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 3_1
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_3_1) != -1)
        {
            tempStr = "fish2gmscene 3 1";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 3_2
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_3_2) != -1)
        {
            tempStr = "fish2gmscene 3 2";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 3_3
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_3_3) != -1)
        {
            tempStr = "fish2gmscene 3 3";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 4_1
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_4_1) != -1)
        {
            tempStr = "fish2gmscene 4 1";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 4_2
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_4_2) != -1)
        {
            tempStr = "fish2gmscene 4 2";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 4_3
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_4_3) != -1)
        {
            tempStr = "fish2gmscene 4 3";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 5
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_5) != -1)
        {
            tempStr = "fish2gmscene 5";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 6
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_6) != -1 && e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_6_99) == -1)
        {
            tempStr = "fish2gmscene 6";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //FH2 scene 6_99
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_INTO_SCENE_6_99) != -1)
        {
            tempStr = "fish2gmscene 99 3";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //回水位補正
        else if (e.fromGameObj.name.IndexOf(BUTTON_FISH2_RESET_WIN_BACK) != -1)
        {
            tempStr = "resetwinback";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>(InGame) 多富翁 檢查按鈕按下的流程事件</summary>
    private void checkNineSquareEvent(aNguiEvent e)
    {
        //多富翁切換
        if (e.fromGameObj.Equals(_button_nfull_num_up))
        {
            int tempNum = int.Parse(_label_full_type.text);
            tempNum++;
            if (tempNum > 13)
                tempNum = 4;
            _label_full_type.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_nfull_num_down))
        {
            int tempNum = int.Parse(_label_full_type.text);
            tempNum--;
            if (tempNum < 4)
                tempNum = 13;
            _label_full_type.text = tempNum + string.Empty;
        }


        else if (e.fromGameObj.Equals(_button_nfb_go)) //chance fever bell 5個鈴鐺集滿
        {
            string tempStr = "slotslayout 5 10 5 10 3 10 9 10 9";
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_nfs_go)) //chance fevev star 3個星集滿
        {
            string tempStr = "slotslayout 5 4 2 13 12 13 2 2 2";
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_nfull_go)) //老虎3B1H
        {
            int tempFullType = int.Parse(_label_full_type.text);
            string tempStr = string.Format("slotslayout {0} {0} {0} {0} {0} {0} {0} {0} {0}", tempFullType);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);

        }
        else if (e.fromGameObj.Equals(_button_nfull_fruit_go)) //韋大4B2H
        {
            string tempStr = "slotslayout 9 10 11 12 13 12 11 10 9";
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);

        }
        else if (e.fromGameObj.Equals(_button_nfull_anyBar_go)) //8 7 6 3anyBar
        {
            string tempStr = "slotslayout 6 7 8 7 6 7 8 8 8";
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);

        }
        else if (e.fromGameObj.Equals(_button_nfull_any7_go)) //7 4 anySeven
        {
            string tempStr = "slotslayout 4 4 4 5 5 5 4 5 4";
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);

        }
        else if (e.fromGameObj.Equals(_button_nineSquare))
        {
            _GM_nineSquare.SetActive(false);
            _GM_slot.SetActive(true);
        }
    }

    //24多功能
    private void checkBlackJackEvent(aNguiEvent e) //24多功能GM
    {
        if (e.fromGameObj.Equals(_button_bj_go))
        {
            // 0：神恩贈送參賽資格，1：遊戲中的神恩禮包，
            // 2：立即單張出牌的（+-）倍數，3：神恩贈送發放的倍數(vip2以上起有效)
            // 4：閃電下注滿額免費幾輪，5：閃電下注免費的出牌幾倍數，
            // 6：B人捐助，7：輸光到剩幾倍歸還
            int[,] allGM = new int[6, 19];

            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 19; j++)
                {
                    if (j == 0 || j == 1)
                    {
                        try
                        {
                            int.Parse(_label_bj_pa[i, j].text);
                        }
                        catch (System.Exception e1)
                        {
                            Debug.Log(e1);
                            return;
                        }
                        allGM[i, j] = int.Parse(_label_bj_pa[i, j].text);
                    }
                    else
                    {
                        allGM[i, j] = 0; // SWITCH_DEBUG_MODE
                    }
                }
            }
            cs_net_sender_blackjack.getInstance.sendGmActive(allGM);
            switchTool(true);
        }
    }
    //5Poker GM, Bonus
    private void checkVideoPokerEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_vib_num_up))
        {
            int tempNum = int.Parse(_label_vib_num.text);
            tempNum++;
            if (tempNum > 5)
                tempNum = 1;
            _label_vib_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_vib_num_down))
        {
            int tempNum = int.Parse(_label_vib_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 5;
            _label_vib_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_vib_go))
        {
            string tempStr = string.Format("fivepk {0} {1}", 0, _label_vib_num.text);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_vir_go))
        {
            int tempNum = 6;
            try
            {
                tempNum = int.Parse(_label_vir_pa.text);
            }
            catch (System.Exception e1)
            {
                Debug.Log(e1);
                return;
            }
            if (tempNum > 10)
                tempNum = 10;
            _label_vir_pa.text = string.Empty + tempNum;
            string tempStr = string.Format("fivepk {0} {1}", 1, _label_vir_pa.text);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    //Match_3
    private void checkMatch3Event(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_m3_combo_num_up))
        {
            int tempNum = int.Parse(_label_m3_combo.text);
            tempNum++;
            if (tempNum > 5)
                tempNum = 1;
            _label_m3_combo.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_m3_combo_num_down))
        {
            int tempNum = int.Parse(_label_m3_combo.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 5;
            _label_m3_combo.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_m3_flv_num_up))
        {
            int tempNum = int.Parse(_label_m3_flv.text);
            tempNum++;
            if (tempNum > 6) //v2.6.1s add flowerID
                tempNum = 0;
            _label_m3_flv.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_m3_flv_num_down))
        {
            int tempNum = int.Parse(_label_m3_flv.text);
            tempNum--;
            if (tempNum < 0) //v2.6.1s add flowerID
                tempNum = 6;
            _label_m3_flv.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_m3_combo_go)) //小獎
        {
            string tempStr = string.Format("setcombo {0} {1} {2}",
                                            _label_m3_combo.text,
                                            _label_m3_flv.text,
                                            _label_m3_win_bet.text);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_m3_bin_win_go)) //大獎
        {
            string tempStr = null;
            float tempFloat = Time.time;
            if ((tempFloat - Mathf.FloorToInt(tempFloat)) > 0.5f)
            {
                tempStr = "setcombo 1 0 400";
            }
            else
            {
                tempStr = "setcombo 1 0 100";
            }
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    private void checkPachiSlotEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_gameflow))
        {
            string tempStr = _label_gameflow.text;

            if (string.IsNullOrEmpty(tempStr))
            {
                return;
            }

            if (GameConfig.DEBUG)
                Debug.Log("gameflow: " + tempStr);
            uint tempAccID = cs_player_self_data.getInstance.full_show_info.accID;
            tempStr = "jumpgameflow " + tempAccID + " " + tempStr;


            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_waterfull))
        {
            string tempStr = _label_waterfull.text;
            if (string.IsNullOrEmpty(tempStr))
            {
                return;
            }
            if (GameConfig.DEBUG)
                Debug.Log("waterfull: " + tempStr);
            uint tempAccID = cs_player_self_data.getInstance.full_show_info.accID;
            tempStr = "fillslotswater " + tempAccID + " " + tempStr;
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_jp))
        {
            string tempStr = "setslotsjackpot " + _label_jp.text + " 20000000 0";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            tempStr = "setslotsjackpotrange " + _label_jp.text + " 20000000 20000000";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            tempStr = "resetslotsjackpotcd";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    private void checkPaylineMagEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_pd_num_up))
        {
            int tempNum = int.Parse(_label_pd_num.text);
            tempNum++;
            if (tempNum > 6)
                tempNum = 1;
            _label_pd_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_pd_num_down))
        {
            int tempNum = int.Parse(_label_pd_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 6;
            _label_pd_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_pd_go))
        {
            string tempStr = string.Format("setdice {0}", _label_pd_num.text);

            if (GameConfig.DEBUG)
                Debug.Log(tempStr);

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_pf_num_up))
        {
            int tempNum = int.Parse(_label_pf_num.text);
            tempNum++;
            if (tempNum > 3)
                tempNum = 1;
            _label_pf_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_pf_num_down))
        {
            int tempNum = int.Parse(_label_pf_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 3;
            _label_pf_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_pf_go))
        {
            int tempNum = int.Parse(_label_pf_num.text);
            string tempStr = null;
            switch (tempNum)
            {
                case 1:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 9 9 9 10";
                    break;
                case 2:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 10";
                    break;
                case 3:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 2";
                    break;
                default:
                    break;
            }
            if (tempStr != null)
            {
                if (GameConfig.DEBUG)
                    Debug.Log(tempStr);
                cs_net_sender.getInstance.sendStrCommand(tempStr);
                switchTool(true);
            }
        }
        else if (e.fromGameObj.Equals(_button_pw_go))
        {
            string tempStr = null;
            float tempFloat = Time.time;
            if ((tempFloat - Mathf.FloorToInt(tempFloat)) > 0.5f)
            {
                //FC福祿壽應亂跳
                tempStr = "slotslayout 1 1 1 4 4 5 8 4 4 4 4 5 9 8";
            }
            else
            {
                //遊戲的上下串燈號為同一圖標主體時，但是圖標外觀為不同圖且遊戲列數為5列時。
                tempStr = "slotslayout 7 7 5 7 7 7 7 7 7 7 6 6 6 6 5";
            }
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    private void checkMatch4Event(aNguiEvent e)
    {
        //精鑽星塵
        if (e.fromGameObj.Equals(_button_combo)) //小獎
        {
            Debug.Log("使用GM指令 Combo ");

            string tempStr = string.Format("setcombo {0} {1}",
                                            _label_m4_combo.text,
                                            _label_m4_win_bet.text);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_combo_up))
        {
            int tempNum = int.Parse(_label_m4_combo.text);
            tempNum++;
            if (tempNum > 15)
                tempNum = 1;
            _label_m4_combo.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_combo_down))
        {
            int tempNum = int.Parse(_label_m4_combo.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 15;
            _label_m4_combo.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_bonus))
        {
            int tempAccID = (int)cs_player_self_data.getInstance.full_show_info.accID;
            string tempStr = string.Format("fillslotswater {0} 14", tempAccID);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_scatter))
        {
            int tempAccID = (int)cs_player_self_data.getInstance.full_show_info.accID;
            string tempStr = string.Format("fillslotswater {0} 11", tempAccID);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    private void checkScratchEvent(aNguiEvent e)
    {
        //若是不再刮刮樂遊戲中 , 則停止執行
        if (cs_scratch_main.getInstance.getNguiTopBar.ScratchState != cs_ngui_scratch_topbar.InGameState)
            return;

        int tempPlayerAccID  = (int)cs_player_self_data.getInstance.full_show_info.accID;
        int tempCurScratchID = cs_scratch_main.getInstance.getCurInGameData.scratchID;

        #region 中間獎項

        if (e.fromGameObj.Equals(_button_sh_prize_num_up)) //設定中獎格數
        {
            int tempNum = int.Parse(_label_sh_prize.text);
            tempNum++;

            if (tempNum > 9)
                tempNum = 1;

            _label_sh_prize.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_sh_prize_num_down))
        {
            int tempNum = int.Parse(_label_sh_prize.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 9;
            _label_sh_prize.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_sh_prize_go))
        {
            string tempStr = string.Format("fillscratchwater {0} {1}",
                                            tempPlayerAccID,
                                            _label_sh_prize.text);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        #endregion
        
        #region 刮刮樂購買數量

        else if (e.fromGameObj.Equals(_button_sh_count_num_up))
        {
            int tempNum = int.Parse(_label_sh_count.text);
            tempNum++;          
            _label_sh_count.text = tempNum + string.Empty;

        }
        else if (e.fromGameObj.Equals(_button_sh_count_num_down))
        {
            int tempNum = int.Parse(_label_sh_count.text);
            tempNum--;
            if (tempNum < 0)
                tempNum = 0;
            _label_sh_count.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_sh_count_go))
        {
            string tempStr = string.Format("addscratch {0} {1} {2} {3}",
                                           tempPlayerAccID,
                                           tempCurScratchID,
                                           cs_scratch_main.getInstance.getCurBet,
                                           _label_sh_count.text);

            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        #endregion

        #region X2 X11狀態

        else if (e.fromGameObj.Equals(_button_sh_share_prize2_go))
        {
            int tempLocaleTempo = cs_player_self_data.getInstance.GetLocaleTempo();
            string tempStr = string.Format("fillscratchcommon {0} 2", tempPlayerAccID);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_sh_share_prize11_go))
        {
            int tempLocaleTempo = cs_player_self_data.getInstance.GetLocaleTempo();
            string tempStr = string.Format("fillscratchcommon {0} 11", tempPlayerAccID);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        #endregion
    }

    /// <summary>(InGame) 大富翁 檢查按鈕按下的流程事件</summary>
    private void checkMonopolyEvent(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_button_mnpl_num_up))
        {
            int tempNum = int.Parse(_label_mnpl_num.text);
            tempNum++;
            if (tempNum > 3)
                tempNum = 3;
            _label_mnpl_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_mnpl_num_down))
        {
            int tempNum = int.Parse(_label_mnpl_num.text);
            tempNum--;
            if (tempNum < 0)
                tempNum = 0;
            _label_mnpl_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_mnpl_pa_up))
        {
            int tempNum = int.Parse(_label_mnpl_pa.text);
            tempNum++;
            _label_mnpl_pa.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_mnpl_pa_down))
        {
            int tempNum = int.Parse(_label_mnpl_pa.text);
            tempNum--;
            _label_mnpl_pa.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_mnpl_go))
        {
            string tempStr = string.Format("setmonopolycard {0} {1}", _label_mnpl_num.text, _label_mnpl_pa.text);
            if (GameConfig.DEBUG)
                Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_obj_mnpl_gm))
        {
            GameConfig.SHOWFLAG = !GameConfig.SHOWFLAG;
            _sp_open.enabled = GameConfig.SHOWFLAG;
            _lbl_open.enabled = GameConfig.SHOWFLAG;
            _obj_mnpl_gm.transform.Find("Sprite_x").gameObject.SetActive(GameConfig.SHOWFLAG);
        }
    }

    /// <summary>
    /// 中大樂透GM事件
    /// </summary>
    /// <param name="e">aNguiEvent</param>
    private void checkLuckyBuddHaEvent(aNguiEvent e)
    {
        string tempStr = string.Empty;
        cs_player_self_data tempData = cs_player_self_data.getInstance;
        int tempBetID = (int)tempData.table_Info.getBetID();
        int tempSlotID = cs_xml_data.getInstance.getSlotID(tempBetID);

        #region 中大樂透GM事件

        if (e.fromGameObj.Equals(_go_1))
        {
            //Scatter 開 wild 米禮盒(bonus)
            string tempStr1 = string.Format("probslotsetpayout 30 42");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_go_2))
        {
            string tempStr1 = string.Format("probslotsetpayout 30 43");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_go_3))
        {
            //超級大獎
            string tempStr1 = string.Format("probslotsetpayout 50 25 26 42");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_go_4))
        {
            string tempStr1 = string.Format("probslotsetprize 2");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_go_5))
        {
            string tempStr1 = string.Format("probslotsetprize 1");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_go_6))
        {
            //Scatter 開 紅包box(bonus)
            string tempStr1 = string.Format("probslotsetpayout 30 44");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_go_7))
        {
            //Scatter 開 大獎
            string tempStr1 = string.Format("probslotsetpayout 30 46");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);

        }
        else if (e.fromGameObj.Equals(_go_8))
        {
            //Scatter 開 大獎
            string tempStr1 = string.Format("probslotsetpayout 300 48");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);

        }
        else if (e.fromGameObj.Equals(_go_9))
        {
            //Scatter 開 1000倍大獎
            string tempStr1 = string.Format("probslotsetpayout 30 40");

            if (GameConfig.DEBUG)
                Debug.Log(tempStr1);

            cs_net_sender.getInstance.sendStrCommand(tempStr1);
            switchTool(true);
        }

        #endregion

        #region JP

        //清除JP冷卻時間 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_JP_CD_CLEAR) != -1)
        {
            tempStr = "resetslotsjackpotcd 0";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //填充JP水位 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_FILL_JP_WATER) != -1)
        {
            tempStr = "setslotsjackpot 3 1000000000 0";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //清除MJP冷卻時間 水果摩天輪4MJP 水晶球在內(Kind 1~3)
        else if (e.fromGameObj.name.IndexOf(BUTTON_MJP_CD_CLEAR) != -1)
        {
            tempStr = "resetslotsjackpotcd 10 1 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "resetslotsjackpotcd 10 2 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "resetslotsjackpotcd 10 3 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "resetslotsjackpotcd 10 4 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            switchTool(true);
        }

        //填充MJP 水位 水果摩天輪4MJP 水晶球在內(Kind 1~4)
        else if (e.fromGameObj.name.IndexOf(BUTTON_FILL_MJP_WATER) != -1)
        {
            tempStr = "fillmachinejackpot 1 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "fillmachinejackpot 2 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "fillmachinejackpot 3 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = "fillmachinejackpot 4 3 " + tempSlotID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            switchTool(true);
        }
        #endregion

        #region 加100億

        //加10B 水果摩天輪共用
        else if (e.fromGameObj.name.IndexOf(BUTTON_GIVE_ME_TEN_B) != -1)
        {
            tempStr = "setmoney 10000000000";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        //清除世界訊息CD 
        else if (e.fromGameObj.name.IndexOf(BUTTON_CLEAR_MSG_CD) != -1)
        {
            tempStr = "resetslotsbigwinnewscd " + nPlayerAccID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        //將水位降低10%
        else if (e.fromGameObj.name.IndexOf(BUTTON_DUMP_SLOTS_WATER) != -1)
        {
            tempStr = "dumpslotswater " + nPlayerAccID;
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        //填充聯合JP
        else if (e.fromGameObj.name.IndexOf(BUTTON_FILL_UNITED_JP) != -1)
        {
            tempStr = "fillunitedjackpot";
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        #endregion 加100億

    }
    
    private void checkFillWaterEvent(aNguiEvent e)
    {
        cs_player_self_data tempData = cs_player_self_data.getInstance;

        int tempPlayerAccID = (int)tempData.full_show_info.accID;
        int tempBetID       = (int)tempData.table_Info.getBetID();
        int tempSlotID      = cs_xml_data.getInstance.getSlotID(tempBetID);
        int LocaleTempoID = tempData.GetLocaleTempo();
        int gameId = tempData.table_Info.game_id;

        //取得play local下注ID
        List<uint> localeBetList = cs_xml_data.getInstance.getBetDataByGM(gameId);

        if (e.fromGameObj.Equals(_button_fw_num_up))
        {
            int tempNum = int.Parse(_label_fw_num.text);
            tempNum++;
            if (tempNum > 16)
                tempNum = 1;
            _label_fw_num.text = tempNum + string.Empty;

        }
        else if (e.fromGameObj.Equals(_button_fw_num_down))
        {
            int tempNum = int.Parse(_label_fw_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 16;
            _label_fw_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_fw_go))
        {
            string tempStr = string.Format("fillslotswater {0} {1}",
                                            tempPlayerAccID,
                                            _label_fw_num.text);
            Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

        else if (e.fromGameObj.Equals(_button_fw_mjp_num_up))
        {
            int tempNum = int.Parse(_label_fw_mjp_num.text);
            tempNum++;
            if (tempNum > 3)
                tempNum = 1;
            _label_fw_mjp_num.text = tempNum + string.Empty;

        }
        else if (e.fromGameObj.Equals(_button_fw_mjp_num_down))
        {
            int tempNum = int.Parse(_label_fw_mjp_num.text);
            tempNum--;
            if (tempNum < 1)
                tempNum = 3;
            _label_fw_mjp_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_fw_mjp_go))
        {
            string tempStr = string.Format("fillmachinejackpot {0} {1} {2}",
                                            _label_fw_mjp_num.text,
                                            LocaleTempoID,
                                            tempSlotID);
            Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if (e.fromGameObj.Equals(_button_fw_resetCD_go))
        {
            string tempStr = string.Format("resetslotsjackpotcd 10 1 {0} {1}",
                                             LocaleTempoID,
                                             tempSlotID);
            Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = string.Format("resetslotsjackpotcd 10 2 {0} {1}",
                                     LocaleTempoID,
                                     tempSlotID);
            Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            tempStr = string.Format("resetslotsjackpotcd 10 3 {0} {1}",
                                     LocaleTempoID,
                                     tempSlotID);
            Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);

            switchTool(true);
        }

        else if (e.fromGameObj.Equals(_button_fw_bet_num_up))
        {
            int count = localeBetList.Count;
            _current_bet_index++;

            if (_current_bet_index >= count)
                _current_bet_index = 0;
   
            _label_fw_bet_num.text = GMethod.conversionCashPoint((double)localeBetList[_current_bet_index], 3, ",");


        }
        else if (e.fromGameObj.Equals(_button_fw_bet_num_down))
        {
            int count = localeBetList.Count;
            _current_bet_index--;

            if (_current_bet_index < 0)
                _current_bet_index = count - 1;

            _label_fw_bet_num.text = GMethod.conversionCashPoint((double)localeBetList[_current_bet_index], 3, ",");
        }
        else if (e.fromGameObj.Equals(_button_fw_bet_go))
        {
            string tempStr = string.Format("fillunitedjackpot {0} {1} {2}", 
                                           gameId, 
                                           LocaleTempoID, 
                                           localeBetList[_current_bet_index].ToString());
            Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        //以下為差異GM==================================================================================
        else if (e.fromGameObj.Equals(_button_fw_ns_full_num_up))
        {
            int tempNum = int.Parse(_label_fw_ns_full_num.text);
            tempNum++;
            if (tempNum > 11)
                tempNum = 6;
            _label_fw_ns_full_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_fw_ns_full_num_down))
        {
            int tempNum = int.Parse(_label_fw_ns_full_num.text);
            tempNum--;
            if (tempNum < 6)
                tempNum = 11;
            _label_fw_ns_full_num.text = tempNum + string.Empty;
        }
        else if (e.fromGameObj.Equals(_button_fw_ns_full_go)) //老虎3B1H
        {
            int tempFullType = int.Parse(_label_fw_ns_full_num.text);
            string tempStr = string.Format("slotslayout {0} {0} {0} {0} {0} {0} {0} {0} {0}", tempFullType);
            Debug.Log(tempStr);
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }

    }

    /* ----- 下面非主流程 ----- */

    private bool checkKeyinIp()
    {
        if (_label_game_server_keyin.text != string.Empty)
        {
            string[] arrayName = _label_game_server_keyin.text.Split(':');
            if (arrayName.Length != 2)
            {
                Debug.LogError("IP 輸入欄位不為空 & 格式不對，拆不出IP和PORT");
                _label_game_server_keyin.text = string.Empty;

                return false;
            }
        }

        return true;
    }

    private void CheckSaveWysiwygSlotID()
    {
        if (_label_wysiwyg_slot_id.text != "0" && _label_wysiwyg_slot_id.text != string.Empty)
        {
            try
            {
                GameConfig.WYSIWYG_SLOT_ID = int.Parse(_label_wysiwyg_slot_id.text);
            }
            catch (System.FormatException)
            {
                Debug.LogError("WYSIWYG_SLOT_ID Format Error.");
            }
        }
    }

    private void comboAccount()
    {
        if (_label_game_server_keyin.text != string.Empty || DIC_TEMP_GAME_SERVER.ContainsKey(_label_game_server.text))
        {
            string[] arrayName = null;
            if (_label_game_server_keyin.text != string.Empty)
            {
                arrayName = _label_game_server_keyin.text.Split(':');
            }
            else if (DIC_TEMP_GAME_SERVER.ContainsKey(_label_game_server.text))
            {
                arrayName = DIC_TEMP_GAME_SERVER[_label_game_server.text].Split(':');
            }

            if (arrayName.Length != 2)
            {
                Debug.LogError("IP格式不對");
                return;
            }


            GM_ACCOUNT = _label_acc.text + _label_acc_num.text;

            GM_GAME_SERVER_IP = arrayName[0];
            GM_GAME_SERVER_PORT = int.Parse(arrayName[1]);


            GM_PATH_URL = DIC_GM_PATH_URL[_label_path_server.text];
            GameConfig.SUB_PATH = DIC_GM_PATH_PORJECT[_label_path_project.text];

            gmInfoSave();

            cs_login_main_2019.getInstance.LoginWithConsole();
        }
        else
        {
            Debug.LogError(string.Format("用 {0} 找不到 GM_GAME_SERVER_NAME", _label_game_server.text));
        }
    }

    private void gmInfoSave()
    {
        PlayerPrefs.SetString("DevAccount", _label_acc.text);
        PlayerPrefs.SetString("DevAccountNum", _label_acc_num.text);
        PlayerPrefs.SetString(_tempDefPlayerPrefsDevServer, _label_game_server.text);   //儲存每一組自己的個人伺服器IP
        PlayerPrefs.SetString("DevServerStatus", _label_game_server_status.text);
        PlayerPrefs.SetString("DevPathServer", _label_path_server.text);
        PlayerPrefs.SetString("DevPathProject", _label_path_project.text);
        PlayerPrefs.SetString("DevPathServerKeyin", _label_game_server_keyin.text);
        PlayerPrefs.SetString("DevWysiwygSlotID", _label_wysiwyg_slot_id.text);
    }

    /// <summary>顯示或隱藏GM工具外觀</summary>
    private void switchTool(bool close)
    {
        if (close)
        {
            //開啟GM物件
            _button_open.SetActive(true);
            _GM_info.SetActive(false);
            _GM_cmd.SetActive(false);
            _GM_login.SetActive(false);
            _GM_lobby.SetActive(false);
            _GM_slot.SetActive(false);
            _GM_ingame.SetActive(false);
            _GM_mario.SetActive(false);
            _GM_nineSquare.SetActive(false);
            _GM_blackjack.SetActive(false);
            _GM_5Poker.SetActive(false);
            _GM_match3.SetActive(false);
            _GM_paylineMag.SetActive(false);
            _GM_pachislot.SetActive(false);
            _GM_scratch.SetActive(false);
            _GM_match4.SetActive(false);
            _GM_sp8.SetActive(false);
            _GM_monopoly.SetActive(false);
            _GM_fillWater.SetActive(false);
            _GM_fh2.SetActive(false);
            _GM_candyplanet.SetActive(false); //精鑽星塵
            _GM_luckybuddha.SetActive(false);

        }
        else
        {
            //開啟GM工具
            _button_open.SetActive(false);
            _GM_info.SetActive(true);

            setPlayerInfo();

            //顯示指定按鈕
            if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._LOGIN))
            {
                _GM_login.SetActive(true);

                //如果不是測試機或開發機就關閉
                if (GameConfig.IsBetaOrRelease())
                {
                    bindGameObject("GM_login/account").SetActive(false);
                    bindGameObject("GM_login/panel_server").SetActive(false);
                    bindGameObject("GM_login/panel_path_server").SetActive(false);
                    bindGameObject("GM_login/panel_path_project").SetActive(false);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._LOBBY))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_lobby.SetActive(true);
                }
            }
            else if (nSlotID == DefSlotInfo.BIGGFORTUNE)   //福祿壽
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_luckybuddha.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_V))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_ingame.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_MARIO))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_mario.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_NINE_SQUARE))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    int tempBetID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                    int tempSlotID = cs_xml_data.getInstance.getSlotID(tempBetID);
                    if (tempSlotID == DefSlotInfo.WATERFULL4GOLD)   // 特判 水果金YY
                    {
                        _GM_fillWater.SetActive(true);
                        _fw_ns_group.SetActive(true);
                    }
                    else
                    {
                        _GM_nineSquare.SetActive(true);
                    }
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_BLACKJACK))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_blackjack.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_FIVE_POKER))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_5Poker.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_MATCH3))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    int tempBetID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                    int tempSlotID = cs_xml_data.getInstance.getSlotID(tempBetID);
                    if (tempSlotID == DefSlotInfo.GHOST || tempSlotID == DefSlotInfo.TITAN_BASKETBALL)
                    {
                        _GM_ingame.SetActive(true);
                    }
                    else
                    {
                        _GM_match3.SetActive(true);
                    }
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_LAT))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_paylineMag.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_PACHISLOT))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_pachislot.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_BINGO))
            {
                _GM_cmd.SetActive(true);
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_CLASSIC))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_ingame.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_SCRATCH))
            {
                //若是不再遊戲中 , 則僅顯示指令輸入
                if (cs_scratch_main.getInstance.getNguiTopBar.ScratchState == 0)
                {
                    _GM_cmd.SetActive(true);
                }
                else
                {
                    _GM_cmd.SetActive(true);

                    if (GameConfig.IsFC())
                    {
                        _GM_scratch.SetActive(true);
                    }
                }

                
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_MATCH4))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_match4.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_MONOPOLY))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_monopoly.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_SUPEREIGHT))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_nineSquare.SetActive(true);
                }
            }
            else if (cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_FH2))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_fh2.SetActive(true);
                }
            }
            else if(cs_main.getInstance.getPM.scene_name.Equals(DefScene._INGAME_CANDYPLANET))
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_candyplanet.SetActive(true);
                }
            }
            else
            {
                _GM_cmd.SetActive(true);

                if (GameConfig.IsFC())
                {
                    _GM_lobby.SetActive(true);
                }
            }


        }
    }

    private void ContinuedControlNum(System.Object source, System.Timers.ElapsedEventArgs e)
    {
        if (source == _timer_vip_up_num)
        {
            if (_tempInterval == 0)
            {
                _tempInterval++;
                _timer_vip_up_num.Interval = 100;
            }
            else
            {
                _tempInterval++;
                _vip_pa_num = _vip_pa_num + (2 * _tempInterval);
                _label_vip_pa.text = _vip_pa_num.ToString();
            }
        }
        else if (source == _timer_vip_down_num)
        {
            if (_tempInterval == 0)
            {
                _tempInterval++;
                _timer_vip_down_num.Interval = 100;
            }
            else
            {
                _tempInterval++;
                _vip_pa_num = _vip_pa_num - (2 * _tempInterval);
                if (_vip_pa_num < 0)
                    _vip_pa_num = 0;
                _label_vip_pa.text = _vip_pa_num.ToString();
            }
        }
    }

    /// <summary>隨著狀態改變 呈現不同的顯示資訊</summary>
    private void setPlayerInfo()
    {
        cs_player_self_data tempData = cs_player_self_data.getInstance;
        if (tempData != null)
        {
            nPlayerAccID = (int)tempData.full_show_info.accID;
            setAccID((int)tempData.full_show_info.accID);
            setWebUID(tempData.full_show_info.login_web_UID);
            setLocation(tempData.Iso3166Code);
            setLanguageLocation(tempData.LanguageLocale);

            setLanguage(GMethod.getLanguageFileName());

            if (tempData.full_show_info.accID > 0)
            {
                int tempSlotID = cs_xml_data.getInstance.getSlotID((int)tempData.table_Info.getBetID());
                nSlotID = tempSlotID;
                if (tempSlotID != -1)
                {
                    setMachine(cs_xml_data.getInstance.getSlotData(tempSlotID).getThemeName);
                }
            }
            if (tempData.full_show_info.login_web_type == 1)
            {
                string tempServerIp = _label_game_server_keyin.text != string.Empty ? _label_game_server_keyin.text : _label_game_server.text;
                setGameServer(tempServerIp);
                setParhServer(_label_path_server.text);
                setPathProject(_label_path_project.text);
            }
        }
    }

    /// <summary>顯示玩家AccID</summary>
    /// <param name="id">玩家AccID</param>
    private void setAccID(int id)
    {
        _label_info_acc.text = "AccID : " + id;
    }

    /// <summary>顯示玩家WebUID</summary>
    /// <param name="webUID">玩家WebUID</param>
    private void setWebUID(string webUID)
    {
        _label_info_web_uid.text = "WebUID : " + webUID;
    }

    /// <summary>顯示地畫（國家，地區，省）</summary>
    /// <param name="str">地畫資訊</param>
    private void setLocation(string str)
    {
        _label_info_location.text = "國家 : " + str;
    }


    /// <summary>顯示玩家登入機台名稱</summary>
    /// <param name="str">玩家機台名稱</param>
    private void setMachine(string str)
    {
        _label_info_machine.text = "機台 : " + str;
    }

    /// <summary>顯示語系</summary>
    /// <param name="str">語系</param>
    private void setLanguageLocation(string str)
    {
        _label_info_language.text = "語言分遊戲區 : " + str;
    }

    /// <summary>顯示語系</summary>
    /// <param name="str">語系</param>
    private void setLanguage(string str)
    {
        _label_info_independent.text = "目前語言 : " + str;
    }

    private void setGameServer(string str)
    {
        _label_info_game_server.text = "遊戲環境 : " + str;

    }

    private void setParhServer(string str)
    {
        _label_info_path_server.text = "資源路徑 : " + str;

    }

    private void setPathProject(string str)
    {
        _label_info_path_project.text = "資源項目 : " + str;

    }

    public void executeStrCommand(string command)
    {
        if (string.IsNullOrEmpty(command))
        {
            return;
        }


        if (command.Length > 2)
        {
            if (command[0].Equals('/'))
            {
                string tempStr = command.Substring(1);

                if (GameConfig.DEBUG)
                    Debug.Log("exec > " + tempStr);

                cs_net_sender.getInstance.sendStrCommand(tempStr);

                if (command.Contains("payevent"))
                {
                    cs_main.getInstance.getCsIAP.bPayEventByGM = true;
                }

                return;
            }
        }

        string[] arrayName = command.Split(" "[0]);
        switch (arrayName[0])
        {
            case "shares":
                if (arrayName.Length < 6)
                {
                    Debug.LogError("Try: shares [seat id:0~3] [value:0~3] [machine:0~2] [coin_num:0~n] [money:0~n]");
                }
                else
                {
                    CommonSubject.Instance.SubjectNotify(DefNotifyType.GM_TEST_SHARES, new ArrayList 
                    {
                        System.Convert.ToInt32(arrayName[1]),
                        System.Convert.ToInt32(arrayName[2]),
                        System.Convert.ToInt32(arrayName[3]),
                        System.Convert.ToInt32(arrayName[4]),
                        System.Convert.ToDouble(arrayName[5])
                    });
                }
                break;
            case "luckypay":
                if (arrayName.Length < 8)
                {
                    Debug.LogError("Try: luckypay [count id:0~] [price:0~] [sec:0~] [remain:0~] [jpg:XXXOOO] [BuyBonus:0~] [VipPayScale:0~]");
                }
                else
                {
                    ArrayList data = new ArrayList();
                    data.Add(System.Convert.ToDouble(arrayName[1]));
                    data.Add(arrayName[2]);
                    data.Add(System.Convert.ToInt32(arrayName[3]));
                    data.Add(System.Convert.ToInt32(arrayName[4]));
                    data.Add(arrayName[5]);
                    data.Add(System.Convert.ToInt32(arrayName[6]));
                    data.Add(System.Convert.ToInt32(arrayName[7]));
                    cs_main.getInstance.getCsMM.addMessage((int)DefLocalMSG.IAP_LUCKYPAY, data, MsgUniqueType.NORMAL, null);
                }
                break;
            case "firstpay":
                ArrayList tempdata = new ArrayList();
                tempdata.Add(new int[]  { 1, 2, 3 });
                tempdata.Add(new string[] { "A", "B", "C" });
                tempdata.Add(100);
                cs_main.getInstance.getCsMM.addMessage((int)DefLocalMSG.IAP_FIRST_PAY, tempdata, MsgUniqueType.NORMAL, null);
                break;
            case "backlobby":
                if (cs_net_sender.getInstance.isNetConnected())
                {
                    cs_net_sender.getInstance.sendClientAction(DefProtocol.CPAT_GAME_2_LOBBY, DefCPatRetValueType.BACK_TO_LOBBY, 0);
                }
                break;
            case "logout":

                ArrayList logoutdata = new ArrayList();
                logoutdata.Add(0);
                logoutdata.Add(DefUILanText.GM_CMD_LOGOUT);
                logoutdata.Add(false);
                cs_main.getInstance.getCsMM.addMessage((int)DefBypassList.CMD_ID, logoutdata, MsgUniqueType.NORMAL, null);
                break;


            case "sendmsg":
                string message = string.Empty;
                for (int i = 1; i < arrayName.Length; i++)
                {
                    message += arrayName[i] + " ";
                }

                break;
            case "sendline":

                string lineUrl = "line://msg/text/";

                for (int i = 1; i < arrayName.Length; i++)
                {
                    lineUrl += arrayName[i] + "%20";
                }

                GMethod.OpenUrl(lineUrl);

                break;
            case "sendskype":
                string skypeUrl = "skype://users?";

                for (int i = 1; i < arrayName.Length; i++)
                {
                    skypeUrl += arrayName[i] + "%20";
                }

                GMethod.OpenUrl(skypeUrl);
                break;
                
            case "sendwhatsapp":
                string whatsAppUrl = "whatsapp://send?text=";

                for (int i = 1; i < arrayName.Length; i++)
                {
                    whatsAppUrl += arrayName[i] + "%20";
                }
                GMethod.OpenUrl(whatsAppUrl);

                break;

            case "sendfb":
                if (arrayName.Length < 3)
                {
                    _label_cmd.text = "sendfb [FID] [TEXT]";
                    switchTool(false);
                    return;
                }
                string tempUrl = "fb://publish/profile/" + arrayName[1] + "?text=";
                for (int i = 2; i < arrayName.Length; i++)
                {
                    tempUrl += arrayName[i] + "%20";
                }
                GMethod.OpenUrl(tempUrl);
                break;
            case "sendfbm":
                if (arrayName.Length < 3)
                {
                    _label_cmd.text = "sendfbm [FID] [TEXT]";
                    switchTool(false);
                    return;
                }
                //fb-messenger://user-thread/{用戶id}?text=[內容]
                string mUrl = "fb-messenger://user-thread/" + arrayName[1] + "/";
                for (int i = 2; i < arrayName.Length; i++)
                {
                    mUrl += arrayName[i] + "%20";
                }
                GMethod.OpenUrl(mUrl);
                break;
                
            case "sendtwitter":
                string twitterUrl = "twitter://post?message=";

                for (int i = 1; i < arrayName.Length; i++)
                {
                    twitterUrl += arrayName[i] + "%20";
                }


                GMethod.OpenUrl(twitterUrl);
                break;

            case "sendthis":
                string thisUrl = string.Empty;
                for (int i = 1; i < arrayName.Length; i++)
                {
                    thisUrl += arrayName[i] + "%20";
                }

                GMethod.OpenUrl(thisUrl);

                break;

            case "disconnect":
                TcpNet.cs_net_agent.getInstance.disconnect(false);

                break;
            case "timeout":
                TcpNet.cs_net_agent.getInstance.forceSetTimeOut();
                break;
        }
    }
    #endregion
}
