/// <summary>
/// Client action types of the activity requests, and the phases of an ad reward.
/// </summary>
public class cs_net_protocol
{
    public enum TYPE_REQUEST
    {
        ACCUMULATE_PAYMENT = 150,
        AD_REWARD = 151,
        LOGIN_BONUS_INFO = 82, // the login bonus query of LoginBonusManager (valueA the bonus type)
        MARBLES_BUY = 93, // the marbles window's steps, one action as its play sends them (PanelMarblesControl)
        MARBLES_INFO = 93,
        QUEST_FETCHUIDATA = 155,
        ReqLevelBankAllInfo = 156,
        SHOW_LUCKYBOX = 157,
        UNION_BAT = 81,
    }

    public enum AD_REWARD_PHASE
    {
        BEGIN = 0,
        END = 1,
    }
}
