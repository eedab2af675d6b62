/*
 * Forwards notifications from any number of Observer objects to one replaceable delegate.
 * Attaching registers the private OnBridge method on an observer under a key built from the unique
 * string. OnBridge calls OnSubjectNotify when it is set, and detaching removes the callback under
 * the same key. Instances built with the same unique string produce the same key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObserverImpl
    {
        string _uniqueString = null;//持相同註冊值的物件將有相同的值
        string _observerCallbackKey = string.Empty;
        List<Observer> _observers = new List<Observer>();

        #region Method
        public ObserverImpl(string uniqueString)
        {
            _uniqueString = uniqueString;
        }
        public delegate void SubjectNotiyfyDelegate(Subject subject, int notify_kind, ArrayList args);
        /// <summary>
        /// The getter is private, so only OnBridge invokes the delegate. It is read at notify time,
        /// so assigning it after observers are attached still takes effect.
        /// </summary>
        public SubjectNotiyfyDelegate OnSubjectNotify { private get; set; }

        /// <summary>
        /// 整理後請用這個
        /// </summary>
        public void AttachObesrvCb(Observer ujObsrv)
        {
            _observerCallbackKey = _uniqueString + "_cbOp_Bridge";
            // An observer already in the list is not attached twice; the warning is logged only
            // when GameConfig.DEBUG is set.
            if (_observers.Contains(ujObsrv))
            {
                if (GameConfig.DEBUG) Debug.LogWarning("attach observer duplicate, Observer = " + ujObsrv);
                return;
            }
            _observers.Add(ujObsrv);
            ujObsrv.AttachOpCb(_observerCallbackKey, OnBridge);//觀察+Observer.cbOpUpdate
        }

        //中間函式必須存在
        void OnBridge(Subject subject, int notify_kind, ArrayList args)
        {
            if (OnSubjectNotify != null)
            {
                OnSubjectNotify(subject, notify_kind, args);
            }
        }

        /// <summary>
        /// 清除該單人中所有與管線連接的東西
        /// </summary>
        public void DestroyAllObserver()
        {
            foreach (Observer observer in _observers)
            {
                observer.DetachOpCb(_observerCallbackKey);
            }
            // The list is cleared after the loop, since removing items inside the foreach would
            // break the enumeration.
            _observers.Clear();
        }

        /// <summary>
        /// This removes the callback and drops the observer from the list, so it can be attached
        /// again.
        /// </summary>
        public void DetachObserver(Observer obs)
        {
            if (_observers.Contains(obs))
            {
                obs.DetachOpCb(_observerCallbackKey);
                _observers.Remove(obs);
            }
        }
        #endregion
    }
