/*
 * Holds one read-only row of layout data for an animated object on a machine, with position, scale
 * and rotation kept as Unity Vector3 values. Everything is fixed by the constructor and read back
 * through getters.
 */
using UnityEngine;

public class cs_slot_animation_setting_data_xml
{
    private int _id;                  // 資料編號
    private int _slot_id;             // 那台機台的ID
    private int _anim_type;           // 動畫種類
    private string _name;             // 物件名稱
    private Vector3 _pos;             // 相對於此轉輪座標位置
    private Vector3 _scale;           // 縮放大小
    private Vector3 _rotation;      // 旋轉角度
    private string _idle_name;        // 待機前輔助動畫的名稱

    /// <summary>
    /// The parameters put name before anim_type, while the fields list them the other way round, so
    /// callers must follow the parameter order.
    /// </summary>
    public cs_slot_animation_setting_data_xml(int id, int slot_id, string name, int anim_type, Vector3 pos, Vector3 scale, Vector3 rotation, string idle_name)
    {
        _id = id;
        _slot_id = slot_id;
        _anim_type = anim_type;
        _name = name;
        _pos = pos;
        _scale = scale;
        _rotation = rotation;
        _idle_name = idle_name;
    }

    public int getId { get { return _id; } }
    public int getSlotID { get { return _slot_id; } }
    public int getAnimType { get { return _anim_type; } }
    public string getName { get { return _name; } }
    public Vector3 getPos { get { return _pos; } }
    public Vector3 getScale { get { return _scale; } }
    public Vector3 getRotation { get { return _rotation; } }
    public string getIdleName { get { return _idle_name; } }
}
