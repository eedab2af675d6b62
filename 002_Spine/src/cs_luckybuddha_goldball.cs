using UnityEngine;

/// <summary>
/// The gold ball of a lucky buddha plate: the dragon and explosion icons of the collect symbol,
/// and the value the ball carries, drawn by the plate's "NumTarget" digits (Num_0 hundreds, Num_1
/// tens, Num_2 units, Num_X the "x") or, for a jackpot, by its "JP" icon (frames 0..2 for
/// kShowTypeInfo_JP2..JP4). A value of 0 shows nothing.
/// </summary>
public class cs_luckybuddha_goldball
{
    public GameObject _icon_c1;
    public GameObject _icon_c1_dragon;
    public GameObject _icon_c1_dragon_1;
    public GameObject _icon_c1_exploed;

    private GameObject _plate;
    private IconSprite[] _digits;
    private IconSprite _jp;

    private static GameObject child(GameObject parent, string path)
    {
        Transform t = (parent != null) ? parent.transform.Find(path) : null;
        return (t != null) ? t.gameObject : null;
    }

    public void Init(GameObject plate)
    {
        _plate = plate;
        _icon_c1 = child(plate, "icon_c1");
        _icon_c1_dragon = child(plate, "icon_c1_dragon");
        _icon_c1_exploed = child(plate, "icon_c1_exploed");
        _icon_c1_dragon_1 = child(_icon_c1_exploed, "dragon1");
        _digits = new IconSprite[4];
        string[] names = { "NumTarget/Num_0", "NumTarget/Num_1", "NumTarget/Num_2", "NumTarget/Num_X" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject go = child(plate, names[i]);
            _digits[i] = (go != null) ? go.GetComponent<IconSprite>() : null;
        }
        GameObject jp = child(plate, "JP");
        _jp = (jp != null) ? jp.GetComponent<IconSprite>() : null;
    }

    private static void show(IconSprite sprite, int frame)
    {
        if (sprite == null)
            return;
        SpriteRenderer renderer = sprite.GetComponent<SpriteRenderer>();
        if (renderer != null)
            renderer.enabled = frame >= 0;
        if (frame >= 0)
            sprite.SetFrame(frame);
    }

    /// <summary>
    /// Draws the value: a jackpot type on the JP icon, a number as "x" and up to three digits
    /// (leading zeros left out).
    /// </summary>
    public void SetShowTypePicture(int type)
    {
        int jp = type - cs_slot_platebig.kShowTypeInfo_JP2;
        bool is_jp = type >= cs_slot_platebig.kShowTypeInfo_JP2 && type <= cs_slot_platebig.kShowTypeInfo_JP4;
        show(_jp, is_jp ? jp : -1);
        int number = (type > 0 && !is_jp) ? Mathf.Min(type, 999) : 0;
        show(_digits[0], number >= 100 ? number / 100 : -1);
        show(_digits[1], number >= 10 ? number / 10 % 10 : -1);
        show(_digits[2], number > 0 ? number % 10 : -1);
        show(_digits[3], number > 0 ? 0 : -1);
    }

    /// <summary>Tints the ball (grey while other plates win, white again after).</summary>
    public void SetColor(Color color)
    {
        if (_plate == null)
            return;
        foreach (SpriteRenderer renderer in _plate.GetComponentsInChildren<SpriteRenderer>(true))
        {
            if (renderer.gameObject != _plate)
                renderer.color = color;
        }
    }
}
