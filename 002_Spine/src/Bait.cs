/*
 * Marks one point on a numbered path: SetPathAndID stores a path number and an ID that are then
 * exposed read-only, and public flags and timers set on the component describe how the point is
 * treated.
 */
using UnityEngine;

public class Bait : MonoBehaviour
{
    private int _path;
    private int _id;
    private bool _used;
    public bool isStartChange;
    public bool isCorner;
    public bool deciPoint;
    public bool slowChangePoint;
    public bool settingPoint;
    
    public float _horseTimer;
    public float _followTimer;


    public bool GallopPoint;

    public bool isFinalRoad;

    public int ID
    {
        get
        {
            return _id;
        }
    }

    public int Path
    {
        get
        {
            return _path;
        }
    }

    /// <summary>
    /// Path and ID are written only here, so both read 0 until this is called.
    /// </summary>
    public void SetPathAndID(int _path, int _id)
    {
        this._path = _path;
        this._id = _id;
    }

    public void SetUsed()
    {
    }
    public void PassThisPoint(int _horseID)
    {
        _used = false;
    }
    public bool CheckUsed()
    {
        return _used;
    }


}
