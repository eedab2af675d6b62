using UnityEngine;

/// <summary>
/// A big plate of the lucky buddha machine: a slot plate that carries a gold ball
/// (cs_luckybuddha_goldball) whose value is a number or one of the jackpot types.
/// </summary>
public class cs_slot_platebig : cs_slot_plate
{
    public const int kShowTypeInfo_JP2 = 1002;
    public const int kShowTypeInfo_JP3 = 1003;
    public const int kShowTypeInfo_JP4 = 1004;

    public GameObject _icon_c1;
    public GameObject _icon_c1_dragon;
    public GameObject _icon_c1_dragon_1;
    public GameObject _icon_c1_exploed;

    private cs_luckybuddha_goldball _goldball = new cs_luckybuddha_goldball();

    public void Init()
    {
        _goldball.Init(gameObject);
        SetShowTypePicture(0);
    }

    public void SetShowTypePicture(int type)
    {
        _goldball.SetShowTypePicture(type);
    }

    public void ResetPosition()
    {
        resetPosition();
    }
}
