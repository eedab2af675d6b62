/*
 * Abstract base for one slot reel component, with subclasses supplying Spin. It holds an ID that
 * may be set only once and fields recording where the reel stops. It also has an optional
 * TextMeshPro label that shows a positive number and can switch among materials from a
 * MaterialList. Until BindShowTypeText finds a label, setting text does nothing and
 * GetComponentFromShowType dereferences null.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public abstract class Plate : MonoBehaviour
    {
        protected bool isIdSet = false;
        int _id;
        public int ID
        {
            get
            {
                return _id;
            }
            // The first assignment is stored; any later one is logged and ignored, keeping the old
            // value.
            set
            {
                if (isIdSet == false)
                {
                    _id = value;
                }
                else
                {
                    Debug.LogError(string.Format("[Plate] plate id 重複設定. 舊id : {0} 新id : {1}.", _id, value));
                }
                isIdSet = true;
            }
        }

        [HideInInspector]
        public int ShowTypeInfo;

        #region show type text
        protected TextMeshPro _showTypeText;
        public TextMeshPro ShowTypeText { get { return _showTypeText; } }
        protected MaterialList _showTypeMaterialList;
        protected virtual void BindShowTypeText(string keyword = "")
        {
            // With a keyword, the first child text whose name contains it is chosen along with its
            // MaterialList, and no match leaves the label unset. Without a keyword, index 0 is
            // used, so at least one child TextMeshPro must exist, and no MaterialList is fetched.
            TextMeshPro[] _stexts = this.GetComponentsInChildren<TextMeshPro>();
            if (_stexts != null)
            {
                if (string.IsNullOrEmpty(keyword) == false)
                {
                    for (int i = 0; i < _stexts.Length; ++i)
                    {
                        if (_stexts[i].name.Contains(keyword))
                        {
                            _showTypeText = _stexts[i];
                            _showTypeMaterialList = _showTypeText.GetComponent<MaterialList>();
                            break;
                        }
                    }
                }
                else
                {
                    _showTypeText = _stexts[0];
                }
                //仿照wordList，將Text清空並關掉
                if (_showTypeText != null)
                {
                    _showTypeText.text = string.Empty;
                    _showTypeText.renderer.enabled = false;
                }
            }
        }
        public virtual void SetShowTypeMaterial(int index)
        {
            if (_showTypeMaterialList == null)
            {
                return;
            }
            // An index outside the list or a null entry leaves the current material unchanged.
            if (index < 0 || index >= _showTypeMaterialList.Materials.Count)
            {
                return;
            }
            if (_showTypeMaterialList.Materials[index] != null)
            {
                _showTypeText.fontSharedMaterial = _showTypeMaterialList.Materials[index];
            }
        }
        private void SetShowTypeText(string str)
        {
            if (_showTypeText != null)
            {
                bool isEmpty = string.IsNullOrEmpty(str);
                _showTypeText.renderer.enabled = !isEmpty;//如果為空渲染關掉
                _showTypeText.text = str;
            }
        }
        public void SetShowTypeInt(int info, bool saveInfo = true)
        {
            if (saveInfo)
            {
                ShowTypeInfo = info;
            }
            // Zero or negative values hide the label instead of showing a number. With saveInfo
            // false the value is only displayed, not stored.
            if (info > 0)
            {
                SetShowTypeText(info.ToString());
            }
            else
            {
                SetShowTypeText(string.Empty);
            }
        }
        /// <summary>
        /// 在BaseNumber上據據以下數量加乘
        /// </summary>
        public void AccumulateShowTypeText(int info)
        {
            // For example, with ShowTypeInfo 2, adding 3 stores and shows 5, while adding -5
            // stores -3 and hides the label.
            ShowTypeInfo += info;
            SetShowTypeInt(ShowTypeInfo);
        }

        public T GetComponentFromShowType<T>()
        {
            return _showTypeText.GetComponent<T>();
        }
        #endregion

        protected Dictionary<int, Animator> _stopEffects = new Dictionary<int, Animator>();//先把"HI"、"PI"jp物件的Animator先找出來，享受新增是會count++，除完會--

        /// <summary>
        /// 對於WildCard的一些限制遞補
        /// </summary>
        public int _vipMode = -1;

        // 最後的獎項，如果在初期使用
        [HideInInspector]
        public int _final_plate = -1;
        [HideInInspector]
        public int _final_plate_first = -1;

        // 目前這一輪停在哪裡
        [HideInInspector]
        public int CurrentPlate = -1;

        public abstract void Spin(bool isFastSpin, bool specialIcon = false);
        /// <summary>
        /// These defaults only log a warning, so subclasses that rely on them must override them.
        /// </summary>
        public virtual void addCycleNum(int cycle){Debug.LogWarning("[Plate] virtual addCycleNum");}
        public virtual void changeFinalEndPlate(){Debug.LogWarning("[Plate] virtual changeFinalEndPlate");}
    }
