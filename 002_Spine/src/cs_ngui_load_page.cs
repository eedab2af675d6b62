/*
 * Shows a loading panel with a text label and a character prefab. showLoadPage sets the text and,
 * if none exists, creates the character under PointImg, using the grow-up variant when
 * DefCommon.Growup is set. It then shows the panel and pauses EscapeManager. hideLoadPage clears
 * the text, destroys the character and resumes EscapeManager, so the two calls are paired.
 */
using UnityEngine;

/// <ul>
/// <li> 載入的畫面類別
/// 1.在起始畫面
/// 2.在主流程跳轉畫面時
/// <ul>
public sealed class cs_ngui_load_page : cs_ngui_base
{
    #region pre fab game object
    private UILabel label;
    private GameObject _pointImg;
    private GameObject _BunnyGirlInCircle;
    #endregion

    public cs_ngui_load_page()
        : base(msg: true, bundle: false)
    {
        _prefabName = "share/panel_load_page";
        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        label = bindLabel("Label");

        _pointImg = bindGameObject("PointImg");

        setOrder(DefNguiOrder.LOAD_PAGE);
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    /// <ul>
    /// <li> 设定讀取畫面顯示文字
    /// <ul>
    public void showLoadPage(string lab = "")
    {
        label.text = lab;

        if (_BunnyGirlInCircle == null)
        {
            string prefabPath = "_prefab/ngui/BunnyGirlInCircle";

            if (DefCommon.Growup)
            {
                prefabPath = "_prefab/ngui/BunnyGirlGrowInCircle";
            }

            GameObject prefab = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;
            // A missing prefab is only logged. The page still shows with text alone, and the next
            // call tries the load again.
            if (prefab == null)
            {
                UnityEngine.Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
            }
            else
            {
                _BunnyGirlInCircle = _pointImg.ExAddChild(prefab);
                NGUITools.SetLayer(_BunnyGirlInCircle, 29);
            }
        }

        visible = true;
        EscapeManager.Instance.PauseHandle();
    }

    public void hideLoadPage()
    {
        label.text = "";

        if (_BunnyGirlInCircle != null)
        {
            // Because the character is destroyed rather than hidden, the next show reloads the
            // prefab and picks up any change to DefCommon.Growup.
            Object.Destroy(_BunnyGirlInCircle);
            _BunnyGirlInCircle = null;
        }
        visible = false;
        EscapeManager.Instance.ContinueHandle();
    }
}
