/// <summary>
/// Player menu of the second Mario machine: the Mario menu on its own prefab.
/// </summary>
public class cs_ngui_mario2_menu : cs_ngui_mario_menu
{
	public cs_ngui_mario2_menu() : base(false, false)
	{
		_prefabName = "inGameMario/panel_mario2_menu";
	}
}
