/// <summary>
/// Called with the player's answer when a message box closes.
/// </summary>
public delegate void DelegateMsgCallback(MsgUserResponse response);

/// <summary>
/// Builds the message text for one login-bonus reward.
/// </summary>
public delegate string DelegateMessageContent(LoginBonusItemData itemData);

/// <summary>
/// Builds the reward quantity text for one login-bonus reward.
/// </summary>
public delegate string DelegateRewardContent(LoginBonusItemData itemData);

/// <summary>
/// Called when a FenmeRel_HOTweenAnimation show or hide ends.
/// </summary>
public delegate void HOTweenCallbackFun(HOTweenAnimEvent e);
