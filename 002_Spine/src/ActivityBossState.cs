/// <summary>
/// States of an in-game boss fight (0 none).
/// </summary>
public enum ActivityBossState
{
	END = 3,
}
