/*
 * Runs a paytable panel that grows from the lower-left corner to the centre and shrinks back,
 * using HOTween on its scale and position. V_Create binds the close button and sets the draw
 * order. creatContent snaps the panel to its hidden state, and later visibility changes or a close
 * click animate it.
 */
using UnityEngine;

using Holoville.HOTween;

public class cs_ngui_paytable_bingo : cs_ngui_base
{
    const float SHOW_TIME = 0.3f;
    const float HIDE_TIME = 0.3f;

    Vector2 StartPos = new Vector2(-600, -171);
    
    private GameObject _btn_close;
    private int _cur_pageID;

    public cs_ngui_paytable_bingo(string prefab_name)
        : base(false, false, null)
    {
        Debug.Log("cs_ngui_paytable_bingo(" + prefab_name + ")");
        _prefabName = "inGame/" + prefab_name;
        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        _btn_close = bindGameObject("Button_close");
        _cur_pageID = 0;
        setOrder(DefNguiOrder.PAYTABLE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Every click counts as handled, but only the close button hides the panel. Other events
        // return false so they are not consumed.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_close))
            {
                Hide();
                
                return true;
            }

            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void creatContent()
    {
        StartHide();
    }

    public void Init()
    {
    }

    /// <summary>
    /// Starts two separate 0.3-second tweens for scale and position that run together. The current
    /// z is reused so only x and y move.
    /// </summary>
    public void Show()
    {
        HOTween.To(_panelGameObj.transform, SHOW_TIME, new TweenParms().Prop("localScale", Vector3.one));
        HOTween.To(_panelGameObj.transform, SHOW_TIME, new TweenParms().Prop("localPosition", new Vector3(0, 0, _panelGameObj.transform.localPosition.z)));
    }

    public void Hide()
    {
        HOTween.To(_panelGameObj.transform, HIDE_TIME, new TweenParms().Prop("localScale", Vector3.zero));
        HOTween.To(_panelGameObj.transform, HIDE_TIME, new TweenParms().Prop("localPosition", new Vector3(-575, -340, _panelGameObj.transform.localPosition.z)));
    }

    /// <summary>
    /// Applies Hide's end state at once with no tween, so the panel starts collapsed at (-575,
    /// -340) before the first Show.
    /// </summary>
    private void StartHide()
    {
        _panelGameObj.transform.localScale = Vector3.zero;
        _panelGameObj.transform.localPosition = new Vector3(-575, -340, _panelGameObj.transform.localPosition.z);
    }
}
