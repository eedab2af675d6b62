/*
 * Holds one sound row and packs its music and two sound names into a three-element array keyed by
 * the id, which getSoundData returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_pachislot_sound_data
{
    private string _id;
    private string _music;
    private string _sound0;
    private string _sound1;
    private Dictionary<string, string[]> dict_sound = new Dictionary<string, string[]>();

    public cs_pachislot_sound_data(
        string id,
        string music,
        string sound0,
        string sound1
    )
    {
        this._id = id;
        this._music = music;
        this._sound0 = sound0;
        this._sound1 = sound1;

        string[] temp = new string[3];
        temp[0] = music;
        temp[1] = sound0;
        temp[2] = sound1;
        // The dictionary only ever holds this one key. A null id throws ArgumentNullException
        // here, and getSoundData with any other key, including a later ID value, throws
        // KeyNotFoundException.
        dict_sound.Add(id, temp);
    }

    public string ID
    {
        get { return _id; }
        set { _id = value; }
    }
    public string MUSIC
    {
        get { return _music; }
        set { _music = value; }
    }
    public string SOUND0
    {
        get { return _sound0; }
        set { _sound0 = value; }
    }
    public string SOUND1
    {
        get { return _sound1; }
        set { _sound1 = value; }
    }

    public string[] getSoundData(string _key)
    {
        return dict_sound[_key];
    }
}
