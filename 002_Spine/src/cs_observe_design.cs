/*
 * Observer pattern for game-wide notifications. A Subject keeps an ordered list of Observers, and
 * SubjectNotify calls ObsUpdate on each one. ObsUpdate in turn calls every named callback
 * registered on that observer with the subject, an int kind and an argument list. SUBJECT_KIND
 * supplies the kind codes, which callers cast to int. Attaching an observer or callback name that
 * is already present, or detaching one that is absent, changes nothing and only warns in debug
 * builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//SubjectKind
public enum SUBJECT_KIND
{
    ADD_ACCESSORIES = 1000,     //收到飾品
    NEW_ACHIEVEMENT = 1001,     //完成成就
    COINS_FULL = 1002,          //金幣上限
    FST_BUY_OK = 1003,          //首購成功
    SELF_MOVE_TO_NEW_TABLE = 1004, //登入換位
    MOVE_TO_NEW_TABLE = 1005, //登入換位
    PLAYER_VIP = 1006, //會員VIP等級發生變化
    JP_OVERFLOW = 1007,             //JP爆倉
    UNION_DONATE = 1008,                //公會捐獻
    UNION_LEVEL_UP = 1009,              //公會升級
    UNION_JOIN_ACTIVATION = 1010,       //公會入會動畫
    UNION_CHANGE_PRIVILEGES = 1011,     //公會權限改變
    UNION_UPDATE_MAIL = 1012,           //公會有新郵件通知
    TEST_FINAL_FANTASY_GATE = 10000, //本地測試:最終試煉劇本
};

#region new Observe

public abstract class Subject
{
    private string _nameID = string.Empty;

    public string nameID
    {
        get { return _nameID; }
    }

    public Subject(string nameID)
    {
        _observers = new List<Observer>();

        _nameID = nameID;
    }

    public void attachObserver(Observer obs)
    {
        if (_observers.Contains(obs))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("already has observer");
            return;
        }

        _observers.Add(obs);
    }

    public void detachObserver(Observer obs)
    {
        if (!_observers.Contains(obs))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("observers hasn't this observer");
            return;
        }

        _observers.Remove(obs);
    }

    //将kind提取出来
    public void SubjectNotify(int subjectKind, ArrayList args = null)
    {
        // Iterates the live list, so a callback must not attach or detach observers on this
        // subject while a notification runs. List enumeration throws InvalidOperationException
        // when the list changes.
        foreach (Observer obs in _observers)
        {
            obs.ObsUpdate(this, subjectKind, args);
        }
    }

    /// <summary>
    /// Wraps a single value in a one-element list, so callbacks read it as args[0]. Passing
    /// (ArrayList)null selects the other overload instead.
    /// </summary>
    public void SubjectNotify(int subjectKind, object arg)
    {
        ArrayList args = new ArrayList();
        args.Add(arg);
        SubjectNotify(subjectKind, args);
    }

    public abstract SubjectKind getSubjectKind();

    private List<Observer> _observers;
}

public abstract class Observer
{
    public delegate void cbOpUpdate(Subject suject, int notifyKind, ArrayList args);

    private Dictionary<string, cbOpUpdate> _registCB;

    public Observer()
    {
        _registCB = new Dictionary<string, cbOpUpdate>();
    }

    public void ObsUpdate(Subject suject, int notifyKind, ArrayList args)
    {
        // Iterates a copy, so callbacks may attach or detach callbacks on this observer during the
        // loop; such changes take effect from the next notification.
        Dictionary<string, cbOpUpdate> tempMap = new Dictionary<string, cbOpUpdate>(_registCB);
        foreach (KeyValuePair<string, cbOpUpdate> cbPair in tempMap)
        {
            if (cbPair.Value != null)
                cbPair.Value(suject, notifyKind, args);
        }
    }

    /// <summary>
    /// Names are keys: a second callback under an existing name is ignored and the first one stays.
    /// </summary>
    public void AttachOpCb(string cb_name, cbOpUpdate cb)
    {
        if (_registCB.ContainsKey(cb_name))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("Observer::AttachOpCb: cb=" + cb_name);
            return;
        }

        _registCB.Add(cb_name, cb);
    }

    public void DetachOpCb(string cb_name)
    {
        if (!_registCB.ContainsKey(cb_name))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("Observer::DetachOpCb: cb=" + cb_name);
            return;
        }

        _registCB.Remove(cb_name);
    }

    public List<string> GetAllCb()
    {
        return new List<string>(_registCB.Keys);
    }
}
#endregion
