/*
 * Holds one row of pay settings for a machine: an id, the machine it belongs to, a type, and up to
 * ten pay strings. Values are stored exactly as given and exposed through read-write properties,
 * with no parsing or checks.
 */
using UnityEngine;

public class cs_machine_icon_odds_xml
{
    private int _id;
    private int _slots_id; // 對應哪台機器
    private int _type;
    /// <summary>
    /// Each pay is kept as one raw string; any splitting or number conversion is left to whoever
    /// reads it.
    /// </summary>
    private string _pay_1;
    private string _pay_2;
    private string _pay_3;
    private string _pay_4;
    private string _pay_5;
    private string _pay_6;
    private string _pay_7;
    private string _pay_8;
    private string _pay_9;
    private string _pay_10;

    /// <summary>
    /// Only id, slotsid and type are required. Any pay not passed defaults to an empty string, so a
    /// row with three pays leaves PAY_4 through PAY_10 empty rather than null, unless null is
    /// passed explicitly.
    /// </summary>
    public cs_machine_icon_odds_xml(
        int id,
        int slotsid,
        int type,
        string pay_1 = "",
        string pay_2 = "",
        string pay_3 = "",
        string pay_4 = "",
        string pay_5 = "",
        string pay_6 = "",
        string pay_7 = "",
        string pay_8 = "",
        string pay_9 = "",
        string pay_10 = ""
    )
    {
        this._id = id;
        this._slots_id = slotsid;
        this._type = type;
        this._pay_1 = pay_1;
        this._pay_2 = pay_2;
        this._pay_3 = pay_3;
        this._pay_4 = pay_4;
        this._pay_5 = pay_5;
        this._pay_6 = pay_6;
        this._pay_7 = pay_7;
        this._pay_8 = pay_8;
        this._pay_9 = pay_9;
        this._pay_10 = pay_10;
    }

    /// <summary>
    /// Every property has a public setter, so any holder of the object can change a value after
    /// construction.
    /// </summary>
    public int ID { get { return _id; } set { _id = value; } }
    public int SLOTS_ID { get { return _slots_id; } set { _slots_id = value; } }
    public int TYPE { get { return _type; } set { _type = value; } }
    public string PAY_1 { get { return _pay_1; } set { _pay_1 = value; } }
    public string PAY_2 { get { return _pay_2; } set { _pay_2 = value; } }
    public string PAY_3 { get { return _pay_3; } set { _pay_3 = value; } }
    public string PAY_4 { get { return _pay_4; } set { _pay_4 = value; } }
    public string PAY_5 { get { return _pay_5; } set { _pay_5 = value; } }
    public string PAY_6 { get { return _pay_6; } set { _pay_6 = value; } }
    public string PAY_7 { get { return _pay_7; } set { _pay_7 = value; } }
    public string PAY_8 { get { return _pay_8; } set { _pay_8 = value; } }
    public string PAY_9 { get { return _pay_9; } set { _pay_9 = value; } }
    public string PAY_10 { get { return _pay_10; } set { _pay_10 = value; } }
}
