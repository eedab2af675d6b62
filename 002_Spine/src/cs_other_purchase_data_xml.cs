/*
 * Decides whether one purchasable entry is offered in a given area and language. The constructor
 * fixes its ids, level and area mode, and InitLoc and InitLanguages then copy in the area and
 * language lists. IsInThisLoc uses the mode to choose between never, always, allow-list and
 * block-list matching. IsShowInThisLanguage treats a missing or empty language list as matching
 * every language.
 */
using UnityEngine;
using System;

public class cs_other_purchase_data_xml
{
    /// <summary>
    /// Values of _locState are 0 for never open, 1 for open only in listed areas, 2 for open
    /// everywhere except listed areas, and 3 for open everywhere. Any other value makes IsInThisLoc
    /// return false.
    /// </summary>
    private const int ALL_NOT_OPEN = 0;
    private const int PART_OPEN = 1;
    private const int PART_NOT_OPEN = 2;
    private const int ALL_OPEN = 3;
    private int _name;
    private int _openTarget;
    private int _locState;
    private string[] _loc;
    private int _level;

    private string[] _languages;

    public cs_other_purchase_data_xml(int name, int openTarget, int locState, int level)
    {
        this._name = name;
        this._openTarget = openTarget;
        this._level = level;
        this._locState = locState;
    }


    public int Name
    {
        get
        {
            return _name;
        }
    }
    public int OpenTarget
    {
        get
        {
            return _openTarget;
        }
    }
    public int LocState
    {
        get
        {
            return _locState;
        }
    }
    public int Level
    {
        get
        {
            return _level;
        }
    }
    /// <summary>
    /// Copies the elements into a new array, so later changes to the caller's array have no effect;
    /// a null argument throws.
    /// </summary>
    public void InitLoc(string[] loc)
    {
        _loc = new string[loc.Length];
        for (int i = 0; i < loc.Length; i++)
        {
            _loc[i] = loc[i];
        }
    }
    public void InitLanguages(string[] languages)
    {
        _languages = new string[languages.Length];
        for (int i = 0; i < languages.Length; i++)
        {
            _languages[i] = languages[i];
        }
    }
    /// <summary>
    /// Matching uses string.Equals, so it is exact and case-sensitive, and a null entry in the list
    /// throws. Example: mode 2 with the list {"A"} returns false for "A" and true for "B".
    /// </summary>
    public bool IsInThisLoc(string loc)
    {
        switch (_locState)
        {
            case ALL_NOT_OPEN:
                return false;
            case PART_OPEN:
                // Both partial modes need InitLoc to have run with at least one area. Otherwise an
                // error is logged and the entry is treated as closed.
                if (_loc == null || _loc.Length == 0)
                {
                    Debug.LogError("Part of the open areas can not be blank");
                    return false;
                }
                for (int i = 0; i < _loc.Length; i++)
                {
                    if (_loc[i].Equals(loc))
                    {
                        return true;
                    }
                }
                return false;
            case PART_NOT_OPEN:
                if (_loc == null || _loc.Length == 0)
                {
                    Debug.LogError("Part is not open areas can not be blank");
                    return false;
                }
                for (int i = 0; i < _loc.Length; i++)
                {
                    if (_loc[i].Equals(loc))
                    {
                        return false;
                    }
                }
                return true;
            case ALL_OPEN:
                return true;
        }
        return false;
    }

    /// <summary>
    /// A language list is checked only when one was set. For example, with {"A","B"}, "B" returns
    /// true and "C" returns false.
    /// </summary>
    public bool IsShowInThisLanguage(string language)
    {
        if (_languages == null || _languages.Length == 0)
        {
            return true;
        }
        for (int i = 0; i < _languages.Length; i++)
        {
            if (_languages[i].Equals(language))
            {
                return true;
            }
        }
        return false;
    }
}
