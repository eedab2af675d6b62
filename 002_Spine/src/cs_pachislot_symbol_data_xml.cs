/*
 * Holds one row of five integers copied as given from the constructor. Each is exposed through a
 * read-write property with no checks, so any holder can change a value after construction.
 */
using UnityEngine;

public class cs_pachislot_symbol_data_xml
{
    private int _id;
    private int _theme_id;
    private int _roller_no;
    private int _symbol_pos;
    private int _symbol_no;

    /// <summary>
    /// Arguments are stored in the order they are passed, and zero or negative values are kept as
    /// they are.
    /// </summary>
    public cs_pachislot_symbol_data_xml(
        int id,
        int themeid,
        int rollerno,
        int symbolpos,
        int symbolno
    )
    {
        this._id = id;
        this._theme_id = themeid;
        this._roller_no = rollerno;
        this._symbol_pos = symbolpos;
        this._symbol_no = symbolno;
    }

    public int ID
    {
        get { return _id; }
        set { _id = value; }
    }
    public int THEME_ID
    {
        get { return _theme_id; }
        set { _theme_id = value; }
    }
    public int ROLLER_NO
    {
        get { return _roller_no; }
        set { _roller_no = value; }
    }
    public int SYMBOL_POS
    {
        get { return _symbol_pos; }
        set { _symbol_pos = value; }
    }
    public int SYMBOL_NO
    {
        get { return _symbol_no; }
        set { _symbol_no = value; }
    }
}
