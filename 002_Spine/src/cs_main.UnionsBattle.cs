/*
 * Forwards the union-battle server responses received by cs_main to the shared
 * _cs_unionsbattle_control, and exposes that controller through getCsUnionsBattle. It also holds
 * the static process manager and the static cs_main instance field.
 */
using System.Diagnostics;
using System.Security.Cryptography;
using TcpNet;
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using Facebook.Unity;

public partial class cs_main : cs_proc_base
{
    #region unionsbattle

    /// <summary>
    /// Logs when the controller is null but returns it anyway, so callers still have to check the
    /// result.
    /// </summary>
    public cs_unionsbattle_control getCsUnionsBattle
    {
        get
        {
            if (_cs_unionsbattle_control == null)
            {
                UnityEngine.Debug.Log("_cs_unionsbattle_control is null");
            }
            return _cs_unionsbattle_control;
        }
    }

    private void OnUnionsBattleGlobalInfo(FlashResponseBase prt)
    {
        // Each handler passes the packet straight through without a null check, so a response that
        // arrives while the controller is null throws NullReferenceException.
        _cs_unionsbattle_control.OnUnionsBattleGlobalInfo(prt);
    }

    private void OnUnionsBattleInGameInfo(FlashResponseBase prt)
    {
        _cs_unionsbattle_control.OnUnionsBattleInGameInfo(prt);
    }

    private void OnUnionsBattleRankInfo(FlashResponseBase prt)
    {
        _cs_unionsbattle_control.OnUnionsBattleRankInfo(prt);
    }

    private void OnUnionsBattleRecommendInfo(FlashResponseBase prt)
    {
        _cs_unionsbattle_control.OnUnionsBattleRecommendInfo(prt);
    }

    private void OnUnionsBattleAwardInfo(FlashResponseBase prt)
    {
        _cs_unionsbattle_control.OnUnionsBattleAwardInfo(prt);
    }


    #endregion

    #region Process
    static cs_proc_manager _proc_manager = new cs_proc_manager();
    #endregion

    private delegate void ReqHandler(int valueA, int valueB);


    static cs_main instance = null;
    public delegate void DelegateClosePurchase();

}
