/*
 * Keeps one instance of each registered data class, created by reflection in Initialize and found
 * by its type in Get. Initialize must run before Get or Clear, because the map starts as null.
 * Clear calls each instance's own Clear and leaves the instances registered, so Get still returns
 * the same objects.
 */
using System;
using System.Collections.Generic;

public class DatasManager {

    private static Dictionary<Type, IDatas> _datas = null;

    public static void Initialize()
    {
        _datas = new Dictionary<Type, IDatas>();
        AddDataMap(typeof(GameTableDatas));
        AddDataMap(typeof(AvaterDatas));//個人資料
        AddDataMap(typeof(DiscountPurchaseDatas));
        AddDataMap(typeof(BufferDatas));//自定義Buffer
    }

    /// <summary>
    /// A null type is ignored. Otherwise the type must be a concrete class that implements IDatas
    /// and has a public parameterless constructor, or this throws; registering a type twice throws
    /// from Dictionary.Add.
    /// </summary>
    private static void AddDataMap(Type dataType) {
        if (dataType != null) {
            System.Reflection.ConstructorInfo tmp = null;

            if (!dataType.IsClass || dataType.IsAbstract) {
                throw new InvalidOperationException("註冊[" + dataType.Name + "]必須是class定義的類別");
            }

            if (!typeof(IDatas).IsAssignableFrom(dataType)) {
                throw new InvalidOperationException("註冊[" + dataType.Name + "]必須實作[IDatas]介面");
            }

            tmp = dataType.GetConstructor(Type.EmptyTypes);

            if (tmp == null) {
                throw new InvalidOperationException("註冊[" + dataType.Name + "]必須有建構式");
            }

            _datas.Add(dataType, (IDatas)(tmp.Invoke(null)));
        }
    }

    /// <summary>
    /// An unregistered type throws instead of returning null.
    /// </summary>
    public static T Get<T>() where T : IDatas {
        Type dataType = typeof(T);
        if (_datas.ContainsKey(dataType)) {
            return (T)_datas[dataType];
        }
        throw new NotSupportedException("沒有對應的資料: " + dataType.Name);
    }

    public static void Clear() {
        foreach (var kvp in _datas) {
            if (GameConfig.DEBUG || GameConfig.IsFC()) {
                UnityEngine.Debug.Log("DatasManager清除: " + kvp.Value.GetType());
            }
            kvp.Value.Clear();
        }
    }
}
