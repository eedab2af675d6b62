/*
 * Puts a wild-scale coin display on the message box anchor and scrolls its value on request. The
 * constructor calls V_Create, which loads and clones the bundled prefab, parents it under
 * MessageBox_Anchor, positions it and hides its scroll label. showCoinScale reveals the label and
 * counts from one value to another over one second, and destroyCoin removes the clone.
 */
using UnityEngine;

public class cs_ngui_message_wild_win : cs_ngui_base
{
    private GameObject _wild_prefab;
    private cs_scroll_value _coin_value;

    private bool _isFull;

    private Vector3 ScorePosition = new Vector3(-150, 0, 0);
    private Vector3 FullScorePosition = new Vector3(0, -50, 0);

    public cs_ngui_message_wild_win(bool isFull)
        : base(false, false)
    {
        _isFull = isFull;

        V_Create();
    }

    protected override void V_Create()
    {
        string wild_prefab_path = "_prefab/ngui/message/panel_message_wild_scale";
        GameObject wild_prefab = ResourcesBundleLoader.Load(wild_prefab_path, typeof(GameObject)) as GameObject;
        _wild_prefab = GameObject.Instantiate(wild_prefab);
        _wild_prefab.transform.gameObject.SetActive(true);

        string parent_path = string.Format("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor");
        GameObject parent = GameObject.Find(parent_path);
        _wild_prefab.transform.parent = parent.transform;

        InitScorePosition();
        _wild_prefab.transform.localEulerAngles = Vector3.zero;
        _wild_prefab.transform.localScale = Vector3.one;

        // The scroll label is searched for only under the clone's first child.
        _coin_value = _wild_prefab.transform.GetChild(0).GetComponentInChildren<cs_scroll_value>();
        _coin_value.transform.gameObject.SetActive(false);
    }

    public void showCoinScale(int _coin, int _targetCoin)
    {
        _coin_value.transform.gameObject.SetActive(true);
        _coin_value.InitDisplayValue(_coin);
        _coin_value.PlayScrollValue(_targetCoin, 1f, true);
    }

    public void destroyCoin()
    {
        GameObject.Destroy(_wild_prefab);
    }

    /// <summary>
    /// Chooses ScorePosition or FullScorePosition by _isFull. It can be called again after creation
    /// to reset the position.
    /// </summary>
    public void InitScorePosition()
    {
        if(_isFull == false)
            _wild_prefab.transform.localPosition = ScorePosition;
        else
            _wild_prefab.transform.localPosition = FullScorePosition;
    }
}
