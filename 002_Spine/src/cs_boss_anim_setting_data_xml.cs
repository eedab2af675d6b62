using UnityEngine;

/// <summary>
/// Where a boss model sits in the 3D boss scene and which idle action it plays; one row per boss.
/// </summary>
public class cs_boss_anim_setting_data_xml
{
    private int _id;
    private int _boss_id;
    private string _obj_name;       // child object name under the 3D root
    private Vector3 _pos;
    private Vector3 _scale;
    private Vector3 _rotation;      // euler angles
    private string _idle_name;

    public cs_boss_anim_setting_data_xml(int id, int boss_id, string obj_name, Vector3 pos, Vector3 scale, Vector3 rotation, string idle_name)
    {
        _id = id;
        _boss_id = boss_id;
        _obj_name = obj_name;
        _pos = pos;
        _scale = scale;
        _rotation = rotation;
        _idle_name = idle_name;
    }

    public int getBossId { get { return _boss_id; } }
    public string getObjName { get { return _obj_name; } }
    public Vector3 getPos { get { return _pos; } }
    public Vector3 getScale { get { return _scale; } }
    public Vector3 getRotation { get { return _rotation; } }
    public string getIdleName { get { return _idle_name; } }
}
