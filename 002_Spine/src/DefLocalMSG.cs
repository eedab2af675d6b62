/// <summary>
/// Message ids of the GM tool's purchase tests.
/// </summary>
public enum DefLocalMSG
{
	IAP_LUCKYPAY = MessageId.LuckyPay,
	IAP_FIRST_PAY = MessageId.LuckyPayNoReward,
}
