/// <summary>
/// Global message ids; the award message reuses MessageId.unionsbattle_reward.
/// </summary>
public enum GLOBAL_MESSAGE_ID
{
	MSG_PTT_AWARD = MessageId.unionsbattle_reward,
}
