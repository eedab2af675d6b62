/*
 * Receives event strings, logs each one with the current time, and passes reward-related events to
 * the advertising manager reached through cs_main.getInstance.getCsADM. Hidden and stopped videos
 * call manager methods, and reward outcomes set its RewardStatus. Branches match by substring in
 * the order written, so only the first match runs.
 */
using UnityEngine;
using System;


public class AppLovinListener : MonoBehaviour
{
    void onAppLovinEventReceived(string ev)
    {
        Debug.Log("  ! onAppLovinEventReceived : " + ev);
        Debug.Log (DateTime.Now.ToString ());
        // Order matters: REWARDAPPROVEDINFO is tested before REWARDAPPROVED, because every string
        // that contains the first also contains the second.
        if (ev.Contains ("LOADEDREWARDED")) {
		} 
        else if (ev.Contains ("LOADREWARDEDFAILED")) {
		} 
        else if (ev.Contains ("DISPLAYEDREWARDED")) {
		} 
        else if (ev.Contains ("HIDDENREWARDED")) {
            cs_main.getInstance.getCsADM.HiddenRewardedVideo();
		} 
        else if (ev.Contains ("VIDEOBEGAN")) {
		} 
        else if (ev.Contains ("VIDEOSTOPPED")) {
            cs_main.getInstance.getCsADM.RewardChecking();
		} 
        else if (ev.Contains ("REWARDAPPROVEDINFO")) {
            // The fields are pipe-separated, for example "REWARDAPPROVEDINFO|10|coins" gives an
            // amount of 10 and a currency of "coins". Fewer than three fields, or a non-numeric
            // amount, throws here.
            char[] splitter = {'|'};
            string[] separated = ev.Split (splitter);

            double amount = double.Parse (separated [1]);
            string currencyName = separated [2];

            Debug.Log("  ! amount : " + amount + ", currencyName : " + currencyName);

            cs_main.getInstance.getCsADM.RewardStatus = cs_advertising_manager.REWARD_STATUS.APPROVED;
		} 
        else if (ev.Contains ("REWARDAPPROVED")) {
            cs_main.getInstance.getCsADM.RewardStatus = cs_advertising_manager.REWARD_STATUS.APPROVED;
		} 
        else if (ev.Contains ("REWARDREJECTED")) {
            cs_main.getInstance.getCsADM.RewardStatus = cs_advertising_manager.REWARD_STATUS.REJECTED;
		} 
        else if (ev.Contains ("REWARDTIMEOUT")) {
            cs_main.getInstance.getCsADM.RewardStatus = cs_advertising_manager.REWARD_STATUS.TIMEOUT;
		} 
        else if (ev.Contains ("USERCLOSEDEARLY")) {
            cs_main.getInstance.getCsADM.RewardStatus = cs_advertising_manager.REWARD_STATUS.USER_CLOSED_EARLY;
		} 
        else if (ev.Contains ("CLICKED")) {
		}
    }
}
