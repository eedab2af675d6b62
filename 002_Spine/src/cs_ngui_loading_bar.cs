/*
 * Shows download progress as a bar, a percentage label, a warning text and a row of indicators. At
 * create, InitProgress finds which bar sprite the prefab contains and records how progress drives
 * it. SetProgress maps a 0–100 value onto that sprite's width or fill and onto the label.
 * RESOURCE_DOWNLOAD_STATE notifications carry a bool array; the handler first makes the indicator
 * children under rcvState/dynamic match its length by cloning the rcvState/rcv template or
 * destroying extras. It then shows each indicator whose state is false.
 */
using UnityEngine;
using System.Collections;
/// <ul>
/// <li> 資源下載的進度條
/// <ul>
public sealed class cs_ngui_loading_bar : cs_ngui_base
{
    public enum ProgressType
    {
        None = 0,
        ControlWidth,
        ControlFillAmount,
    }

    #region pre fab game object
    private GameObject _loading_bar;
    private GameObject _obj_rcv_state_d;
    private GameObject _obj_rcv_base;
    private UILabel _label_progress;
    private UILabel _warningInfo;
    #endregion

    /// <summary>
    /// InitProgress sets this to the first type whose bar sprite exists. If none is found it stays
    /// None, and SetProgress then updates only the text.
    /// </summary>
    private ProgressType _progressType = ProgressType.None;
    /// <summary>
    /// Full bar width, read from the sprite before any progress is applied. ControlWidth scales
    /// from this value.
    /// </summary>
    private int _barMaxWidth;

    public cs_ngui_loading_bar()
        : base(msg: false, bundle: false)
    {
        _prefabName = "load/panel_loading_bar";
        _pixelPerfect = false;
    }

    /// <summary>
    /// Takes an already loaded panel prefab and places it as a bundle window, unlike the default
    /// constructor, which loads the prefab from resources.
    /// </summary>
    public cs_ngui_loading_bar(GameObject panelPrefab)
        : base(msg: false, bundle: true, panelPrefab: panelPrefab)
    {
        _prefabName = "load/panel_loading_bar";
        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        _obj_rcv_base = bindGameObject("rcvState/rcv");
        _obj_rcv_state_d = bindGameObject("rcvState/dynamic");

        _label_progress = bindLabel("label_progress");
        _warningInfo = bindLabel("warningInfo");

        InitProgress();

        attachObesrvCb(CommonObs.Instance);
        // InitProgress must run before this call, or the width captured as the maximum would
        // already be zero.
        SetProgress(0);
        SetWarningInformation();

        setOrder(DefNguiOrder.BASE - 1);
    }

    private void InitProgress()
    {
        // Enum values are tried in order 0, 1, 2, looking for children named sprite_bar_type0,
        // sprite_bar_type1 and sprite_bar_type2. For example, a prefab holding sprite_bar_type2
        // gets ControlFillAmount.
        foreach (ProgressType target in System.Enum.GetValues(typeof(ProgressType)))
        {
            _loading_bar = GMethod.bindGameObject(_panelGameObj, string.Format("sprite_bar_type{0}", (int)target));
            if (_loading_bar != null)
            {
                _progressType = target;
                _barMaxWidth = _loading_bar.GetComponent<UISprite>().width;

                break;
            }
        }
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {

        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case (int)DefCommonObsMessage.RESOURCE_DOWNLOAD_STATE:
                    {
                        bool[] states = (bool[])args[0];
                        if (_obj_rcv_state_d == null)
                        {
                            UnityEngine.Debug.LogWarning("_obj_rcv_state_d null");
                            return;
                        }

                        // Fewer states than children: children at or past the state count are
                        // destroyed, and the rest are restacked at y = 10 × index and renamed
                        // rcv_00, rcv_01 and so on. More states: clones of rcv fill the missing
                        // indexes. Example: 3 children and 5 states give diff 2, so indexes 3 and
                        // 4 become new clones at y 30 and 40, named rcv_03 and rcv_04.
                        if (_obj_rcv_state_d.transform.childCount != states.Length)
                        {
                            int diff = (states.Length - _obj_rcv_state_d.transform.childCount);

                            if (diff < 0)
                            {
                                for (int i = _obj_rcv_state_d.transform.childCount - 1; i >= 0; --i)
                                {
                                    GameObject target = _obj_rcv_state_d.transform.GetChild(i).gameObject;
                                    if (i >= states.Length)
                                    {
                                        UnityEngine.Debug.LogWarning("should not be here (1)... diff: " + diff);
                                        NGUITools.Destroy(target);
                                        continue;
                                    }

                                    target.transform.localPosition = new Vector3(0, 10 * i, 0);
                                    target.name = "rcv_" + i.ToString("00");
                                }

                            }
                            else if (diff > 0)
                            {
                                for (int i = 0; i < states.Length; ++i)
                                {
                                    GameObject target = null;
                                    if (i >= states.Length - diff)
                                    {
                                        target = NGUITools.AddChild(_obj_rcv_state_d, _obj_rcv_base);
                                    }
                                    else
                                    {
                                        target = _obj_rcv_state_d.transform.GetChild(i).gameObject;
                                        UnityEngine.Debug.LogWarning("should not be here(2)... diff: " + diff);
                                    }

                                    target.transform.localPosition = new Vector3(0, 10 * i, 0);
                                    target.name = "rcv_" + i.ToString("00");
                                }
                            }
                        }

                        // Each child is active only while its state is false. GetChild(i) relies
                        // on the child order matching the state order.
                        for (int i = 0; i < states.Length; ++i)
                        {
                            GameObject tmp = _obj_rcv_state_d.transform.GetChild(i).gameObject;
                            tmp.SetActive(!states[i]);
                        }

                    }
                    break;

                default:
                    break;
            }
        }
        else
        {

        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {

        }
        else
        {

        }
    }

    protected override void V_Destroy()
    {
        destroyObserver();
    }

    public void SetProgress(int num)
    {
        if (_loading_bar != null)
        {
            switch (_progressType)
            {
                case ProgressType.ControlWidth:
                    // num is a percentage and is not clamped. With a 300-wide bar, 45 gives 135
                    // pixels or 0.45 fill; 150 would give 450 or 1.5.
                    int width = (int)((float)num / 100f * _barMaxWidth);
                    _loading_bar.GetComponent<UISprite>().width = width;
                    break;

                case ProgressType.ControlFillAmount:
                    float progress = (float)num / 100f;
                    _loading_bar.GetComponent<UISprite>().fillAmount = progress;
                    break;
            }
        }

        if (_label_progress != null)
        {
            _label_progress.text = string.Format("{0}%", num);
        }
    }

    public void SetWarningInformation()
    {
        var xmlData = cs_xml_data.getInstance;

        // Without string 11610, the label keeps whatever text the prefab had.
        if (xmlData.ContainsStr(11610))
        {
            if (_warningInfo != null)
            {
                _warningInfo.text = xmlData.GetStrV2(11610);
            }
        }
    }

}
