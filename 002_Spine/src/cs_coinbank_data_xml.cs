/// <summary>
/// Coin bank look of one activity theme: the bottle art and the small top-bar sprite.
/// </summary>
public class cs_coinbank_data_xml
{
    private int _theme;
    private string _bottle1;
    private string _little_texture;

    public cs_coinbank_data_xml(int theme, string bottle1, string little_texture)
    {
        _theme = theme;
        _bottle1 = bottle1;
        _little_texture = little_texture;
    }

    /// <summary>
    /// The theme number, which keys the table.
    /// </summary>
    public int getID { get { return _theme; } }
    public string getLittleTexture { get { return _little_texture; } }
}
