/*
 * Maps panel control types to their constructor that takes a single object[] argument. Initialize
 * must run before GetPanel. AddUIMap ignores repeated types, and throws InvalidOperationException
 * for abstract types, types not derived from UIBasePanelControl, or types without that
 * constructor. GetPanel builds a new instance on every call, and for unregistered types it logs a
 * warning and returns null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIManager
{
    private static Dictionary<Type, ConstructorInfo> _uiDatas;

    #region Initial
    public static void Initialize()
    {
        _uiDatas = new Dictionary<Type, ConstructorInfo>();

        AddUIMap<PanelPlayerInfoControl>();
        AddUIMap<PanelRankControl>();
        AddUIMap<PanelAdsControl>();
        AddUIMap<PanelDiscountPurchaseControl>();
        AddUIMap<PanelVipControl>();
    }
    #endregion

    #region AddUI Method
    protected static void AddUIMap<T>()
    {
        Type type = typeof(T);
        if (!_uiDatas.ContainsKey(type))
        {
            if (!type.IsClass || type.IsAbstract)
            {
                throw new InvalidOperationException("註冊[" + type.Name + "]必須是class定義的類別");
            }

            if (!typeof(UIBasePanelControl).IsAssignableFrom(type))
            {
                throw new InvalidOperationException("註冊[" + type.Name + "]必須實作[UIBasePanelControl]介面");
            }

            ConstructorInfo info = type.GetConstructor(new[] { typeof(object[]) });
            if (info == null)
            {
                throw new InvalidOperationException("註冊[" + type.Name + "]必須有建構式");
            }

            _uiDatas.Add(type, info);
        }
    }
    #endregion

    public static T GetPanel<T>(object[] param) where T : UIBasePanelControl
    {
        Type type = typeof(T);
        if (_uiDatas.ContainsKey(type))
        {
            // param is wrapped in an outer array because Invoke takes the argument list, so param
            // reaches the constructor as its single argument.
            return (T)_uiDatas[type].Invoke(new object[] { param });
        }

        Debug.LogWarning("嘗試取得未註冊UI [" + type.Name + "]");
        return (T)null;
    }
}
