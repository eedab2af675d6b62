/*
 * Shows a full-screen fever effect for the local player. On creation it instantiates the fever
 * prefab from the game asset bundle under the full-anchor root, caches its PackedSprite, moves
 * each object under the root onto the NGUI combo layer, and hides the root. When a ShowFever
 * notification names the local seat, it shows the black background and the root, reapplies the
 * layer and render-queue settings, and plays animation 0; fullAnimEnd hides both again. A separate
 * BgObjActive notification toggles only the black background, and changeMode rescales and moves
 * the whole panel between full and reduced layouts.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_slot_overall : cs_ngui_base
{
    private GameObject _obj_blackBg;
    private GameObject _obj_overall;
    private GameObject _obj_overall_root;
    private cs_ns_fever_base _feverCrl;

    private PackedSprite _sprite_overlay; //特效的sprite

    /// <summary>
    /// Subscribes to the game-state subject so V_OnNguiBridge receives its notifications.
    /// </summary>
    public cs_ngui_slot_overall()
        : base(false)
    {
        _prefabName = "inGame/panel_slot_overall";
        _pixelPerfect = false;

        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        _obj_overall_root = bindGameObject("obj_fullAnchor");
        _obj_blackBg = bindGameObject("black_bg");
        _obj_blackBg.SetActive(false);

        cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
        // Without an asset manager no prefab is created, _sprite_overlay stays null and the root
        // is not hidden here; the ShowFever handler then skips PlayAnim.
        if (csAM != null)
        {
            GameObject overall_prefab = (GameObject)GameObject.Instantiate(csAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString()));

            overall_prefab.transform.parent = _obj_overall_root.transform;
            overall_prefab.transform.localPosition = new Vector3(-150, 50, -10);
            overall_prefab.transform.localScale = Vector3.one;

            GameObject overall_sprite = overall_prefab.transform.Find("overall").gameObject;
            _sprite_overlay = overall_sprite.GetComponent<PackedSprite>();

            // Called while the root is still active, because GetComponentsInChildren without
            // includeInactive skips inactive objects and would miss the new children.
            setFullSM2ToNgui();

            _obj_overall_root.SetActive(false);
        }
        setOrder(DefNguiOrder.NINESQUARE_FEVERGET);
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (notify_kind == NotifyKind.NotifyKind_ShowFever)
        {
            int seat_id = (int)args[0];
            if ((int)seat_id == cs_player_self_data.getInstance.SeatID)
            {
                _obj_blackBg.SetActive(true);
                _obj_overall_root.gameObject.SetActive(true);
                // Reapplied after the root is activated, for the same reason: only active objects
                // are returned by GetComponentsInChildren.
                setFullSM2ToNgui();
                if (_sprite_overlay != null)
                {
                    _sprite_overlay.PlayAnim(0);
                }
            }
        }
        else if (notify_kind == NotifyKind.NotifyKind_BgObjActive)
        {
            bool isBlackBgActive = (bool)args[0];
            _obj_blackBg.SetActive(isBlackBgActive);
        }
    }

    public void fullAnimEnd()
    {
        // Unity's object bool check also fails for destroyed objects; each object is hidden only
        // if it is currently active itself.
        if (_obj_blackBg && _obj_blackBg.activeSelf)
            _obj_blackBg.SetActive(false);
        if (_obj_overall_root && _obj_overall_root.activeSelf)
            _obj_overall_root.SetActive(false);
    }

    public void changeMode(bool isFull)
    {
        if (isFull)
        {
            // Full mode uses scale 1 and offset (177, -38); reduced mode scales to 0.89 and sits
            // at the origin. Z is kept in both cases.
            _panelGameObj.transform.localScale = new Vector3(1f, 1f, 1f);
            _panelGameObj.transform.localPosition = new Vector3(177f, -38f, _panelGameObj.transform.localPosition.z);
        }
        else
        {
            _panelGameObj.transform.localScale = new Vector3(0.89f, 0.89f, 0.89f);
            _panelGameObj.transform.localPosition = new Vector3(0, 0, _panelGameObj.transform.localPosition.z);
        }
    }

    /// <summary>
    /// 把全屏的SM2特效改為NGUI的圖層
    /// </summary>
    protected void setFullSM2ToNgui()
    {

        // The array includes the root's own Transform, so the root changes layer too. Each object
        // gets render queue order NINESQUARE_FEVERGET with argument 1, the same order set for the
        // panel in V_Create.
        Transform[] ts = _obj_overall_root.GetComponentsInChildren<Transform>();

        foreach (Transform child in ts)
        {
            child.gameObject.layer = (int)GameConfig.LayerKind.Layer_NGUI_COMBO;
            GMethod.SM2AdjustRenderQueue(child.gameObject, DefNguiOrder.NINESQUARE_FEVERGET, 1);
        }
    }
}
