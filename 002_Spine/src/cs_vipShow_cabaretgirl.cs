/// <summary>
/// Implements each of the six abstract show steps with a stub that only logs its own name as an
/// error when GameConfig.DEBUG is set. Registration, layer handling and hiding all come from the
/// base class, and no animation plays.
/// </summary>
public class cs_vipShow_cabaretgirl : cs_vipShow_base
{
	public override void initShow()
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.LogError("=== initShow ===");
		}
	}

	public override void playMainShow()
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.LogError("=== playMainShow ===");
		}
	}

	public override void playPlateShow(bool isSpecialSymbol = false)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.LogError("=== playPlateShow ===");
		}
	}

	public override void playSubShow_after(bool isFastspin = false)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.LogError("=== playSubShow_after ===");
		}
	}

	public override void playSubShow_before(bool isFastspin = false)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.LogError("=== playSubShow_before ===");
		}
	}

	public override void reset()
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.LogError("=== reset ===");
		}
	}
}
