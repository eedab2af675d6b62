/*
 * Builds and drives the prize display for one slot machine. After a spin, registerPrizeLayer turns
 * the result into hidden layer objects: one per win line, or a single one for a bonus or scatter.
 * Each layer holds icon copies placed at reel locations, plus looping wild effects. saveOtherShow
 * must run before any show method, because those methods clone the templates it caches from the
 * scene object prize_object. A free-spin wild layer lives in the last _prize_layer slot, and its
 * Animators are cached in ani for the free-spin wild methods to share. The other show methods
 * spawn one-off effects under this manager, and clearEffect removes them in bulk.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class cs_slot_prize_manager_spookynight : cs_slot_prize_manager {
    /// <summary>
    /// Symbol type per reel location from the result's first symbol set. creatPrizeLayer reads it
    /// to decide whether a wild icon swaps to its second child.
    /// </summary>
    private int[] slots_result_data_first = null;

    /// <summary>
    /// Animators of the free-spin wild layer, gathered by createFreeSpinWildsAni. Ids passed to
    /// setFreeSpinWildsAni index this array, and null means no free-spin layer is active.
    /// </summary>
    private Animator[] ani = null;
    /// <summary>
    /// Animator of the most recent gun effect from showGunFx, so dissGunFx can end it. Earlier gun
    /// instances are no longer reachable here.
    /// </summary>
    private Animator _fx_gun = null;

    private GameObject _prize_effect = null;
    private GameObject _prize_boy = null;
    private GameObject _prize_gun = null;
    private GameObject _fx_bullet = null;

    private GameObject _fx_gun_p = null;
    private GameObject _fx_gun_g = null;
    private GameObject _fx_gun_o = null;

    /// <summary>
    /// Caches template objects that are direct children or paths under prize_object. If any name is
    /// not found, Find returns null and the .gameObject access throws.
    /// </summary>
    public override void saveOtherShow() {
        var emptyObject = GameObject.Find("prize_object");
        _prize_effect = emptyObject.transform.Find(string.Format("prize{0}", 99)).gameObject;
        _prize_boy = emptyObject.transform.Find(string.Format("boyCorssOver")).gameObject;
        _prize_gun = emptyObject.transform.Find(string.Format("fx_gun")).gameObject;
        _fx_bullet = emptyObject.transform.Find(string.Format("fx_bullet_list")).gameObject;
        _fx_gun_p = emptyObject.transform.Find(string.Format("fx_gun_p_bg")).gameObject;
        _fx_gun_g = emptyObject.transform.Find(string.Format("fx_gun_g_bg")).gameObject;
        _fx_gun_o = emptyObject.transform.Find(string.Format("fx_gun_o_bg")).gameObject;
    }

    public override void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId) {
        slots_result_data_first = null;
        // Kept before any layer is built, because creatPrizeLayer reads this field while placing
        // wild icons.
        slots_result_data_first = slots_result_data.source_symbol_types_first;

        if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null) // 創建 free spin 圖層
        {
            _reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
            _reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
        }
        // Only one branch runs, with bonus taking precedence over scatter and scatter over win
        // lines. Bonus layers pass symbol 2 and scatter layers pass symbol 1, so only scatter
        // layers get the wild effect from createPrizeEffect.
        if (slots_result_data.bonus) {
            SlotsWinBonusData bonus_data = slots_result_data.win_bonus_data;
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(bonus_data.loc.Length, 2, bonus_data.loc);
        }
        else if (slots_result_data.scatter) {
            SlotsWinScatterData scatter_data = slots_result_data.win_scatter_data;
            _prize_layer = new GameObject[1];
            _prize_layer[0] = creatPrizeLayer(scatter_data.loc.Length, 1, scatter_data.loc);
        }
        else if (slots_result_data.win_line_number > 0) {
            // One extra slot beyond the win lines is left null here. createFreeSpinWildsAni writes
            // its layer into the last slot, so it does not overwrite a line layer.
            _prize_layer = new GameObject[slots_result_data.win_line_number + 1];
            // Stays null on this machine, so creatPrizeLayer skips no locations.
            List<int> hideIconIds = null;
            for (int i = 0; i < slots_result_data.win_line_number; i++) {
                // Advances the shared counter by at least one per line. creatPrizeLayer takes it
                // modulo 4 to pick a replacement icon, so different lines tend to get different
                // icons.
                nowRandom = nowRandom + Mathf.FloorToInt(UnityEngine.Random.value * 3) + 1;
                SlotsWinLineData line_data = slots_result_data.win_line_datas[i];
                // win_symbol is converted from 1-based to the 0-based index used by the prefab
                // buffers.
                _prize_layer[i] = creatPrizeLayer(line_data.win_symbol_number, line_data.win_symbol - 1, line_data.win_locIDs, slots_result_data.source_symbol_types, false, hideIconIds);
                //繪製
            }
        }
    }

    protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null) {
        // Layer container placed at z -20 under this manager. Each icon for the line becomes its
        // child, so one SetActive call shows or hides the whole line.
        GameObject _empty_object = new GameObject();
        _empty_object.transform.parent = gameObject.transform;
        _empty_object.transform.localScale = Vector3.one;
        _empty_object.transform.localPosition = new Vector3(0, 0, -20);

        for (int i = 0; i < symbol_number; ++i) {
            if (hideIconIds != null && hideIconIds.Contains(locIDs[i])) {
                continue;
            }
            GameObject prize_gameObject = null;
            bool newDic = false;


            //match3使用BUFF字典
            int targetSymbol = 0;
            // Without source symbols, symbols 0 to 2 keep their own prefab. Any higher symbol gets
            // a pseudo-random one from 3 to 6, e.g. symbol 5 with nowRandom 10 becomes 3 + 10 % 4
            // = 5.
            if (source_symbol_types == null) {
                if (symbol > 2) {
                    targetSymbol = 3 + nowRandom % 4;
                }
                else {
                    targetSymbol = symbol;
                }
            }
            else {
                // With source symbols, the actual symbol at the location is used, 1-based to
                // 0-based. A symbol above 2 that has its own entry in _prize_buffer_common keeps
                // it. Otherwise it falls back to the same 3 + nowRandom % 4 pick, e.g. source 8
                // gives 7, and if 7 is absent with nowRandom 9 it becomes 4.
                targetSymbol = source_symbol_types[locIDs[i]] - 1;
                if (targetSymbol > 2) {
                    if (_prize_buffer_common != null && _prize_buffer_common.ContainsKey(targetSymbol)) { //是否有換图
                        newDic = true;
                    }
                    else {
                        targetSymbol = 3 + nowRandom % 4;
                    }
                }
            }
            if (newDic) {
                prize_gameObject = Instantiate<GameObject>(_prize_buffer_common[targetSymbol]);
            }
            else if (_prize_buffer != null && targetSymbol < _prize_buffer.Length) {
                prize_gameObject = Instantiate<GameObject>(_prize_buffer[targetSymbol]);
            }

            // A missing prefab logs and returns null for the whole layer. No later locations are
            // placed and no wild effect is added.
            if (prize_gameObject == null) {
                Debug.LogError("plate is Null");
                return null;
            }
            prize_gameObject.transform.parent = _empty_object.transform;
            prize_gameObject.transform.localScale = Vector3.one;
            // _prize_position is indexed by location id, so each icon lands on its reel cell.
            prize_gameObject.transform.localPosition = _prize_position[locIDs[i]];
            prize_gameObject.SetActive(true);

            if (symbol > 2 && prize_gameObject.transform.childCount > 0) {
                var childName = prize_gameObject.transform.GetChild(0).name;
                // A wild icon (target 0) whose location held symbol type 2 in the first result
                // swaps to its alternate child.
                if (childName.Equals("wild_ani") && targetSymbol == 0 && slots_result_data_first != null) {
                    if (slots_result_data_first[locIDs[i]] == 2) {
                        prize_gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        prize_gameObject.transform.GetChild(1).gameObject.SetActive(true);
                    }
                }
                // For non-wild prefabs, the grandchild's IconSprite is set to the line's symbol
                // index so the shown frame matches the win.
                if (prize_gameObject.transform.GetChild(0) != null && !childName.Equals("wild_ani")) {
                    GameObject wildChild = prize_gameObject.transform.GetChild(0).gameObject;
                    if (wildChild.transform.GetChild(0) != null) {
                        GameObject Zhuan = wildChild.transform.GetChild(0).gameObject;
                        IconSprite icon = Zhuan.GetComponent("IconSprite") as IconSprite;
                        icon.SetFrame(symbol);
                    }
                }
            }

        }
        // Receives the line symbol rather than the per-location target, so the effect depends only
        // on what the caller passed.
        createPrizeEffect(_empty_object, locIDs, symbol);
        // Built hidden. The caller decides when each layer becomes visible.
        _empty_object.SetActive(false);
        return _empty_object;
    }

    public void createFreeSpinWildsAni(List<int> data) {
        if (_prize_layer == null) {
            // When no spin layers exist, a single slot is made so the free-spin layer still has a
            // last slot to occupy.
            _prize_layer = new GameObject[1];
        }
        var newData = new int[data.Count];
        for (int i = 0; i < newData.Length; ++i) {
            newData[i] = data[i];
        }
        // Symbol 1 makes creatPrizeLayer add the looping wild effect at every location as well.
        _prize_layer[_prize_layer.Length - 1] = creatPrizeLayer(newData.Length, 1, newData);
        // GetComponentsInChildren skips inactive objects by default, so the layer is enabled just
        // long enough to collect its Animators and then hidden again.
        _prize_layer[_prize_layer.Length - 1].SetActive(true);
        ani = _prize_layer[_prize_layer.Length - 1].GetComponentsInChildren<Animator>();
        _prize_layer[_prize_layer.Length - 1].SetActive(false);
    }

    private void createPrizeEffect(GameObject _empty_object, int[] locIDs, int targetSymbol) {
        //增加wild特效
        if (targetSymbol > 1) {
            return;
        }
        // Iterates the whole locIDs array, one effect instance per location, each looping
        // fx_cycle.
        for (int i = 0; i < locIDs.Length; ++i) {
            GameObject effect_prize_gameObject = null;
            effect_prize_gameObject = Instantiate<GameObject>(_prize_effect);
            effect_prize_gameObject.transform.parent = _empty_object.transform;
            effect_prize_gameObject.transform.localScale = Vector3.one;
            effect_prize_gameObject.transform.localPosition = _prize_position[locIDs[i]];
            Animator _animator = effect_prize_gameObject.transform.GetComponent<Animator>();
            effect_prize_gameObject.SetActive(true);
            _animator.Play("fx_cycle");
        }
    }

    public void setFreeSpinWildsAni(int id, int which) {
        // Requires createFreeSpinWildsAni first, so that ani and the last layer are populated.
        _prize_layer[_prize_layer.Length - 1].SetActive(true);

        // Codes 108, 109 and 110 map to prize3, prize4 and prize0, and any other code falls back
        // to prize1.
        switch (which) {
            case 108:
                ani[id].Play("prize3");
                break;
            case 109:
                ani[id].Play("prize4");
                break;
            case 110:
                ani[id].Play("prize0");
                break;
            default:
                ani[id].Play("prize1");
                break;
        }

        // Disabled right after Play, so the requested state does not advance until showAllWildsAni
        // re-enables every animator in ani.
        ani[id].enabled = false;
    }

    public void showAllWildsAni() {
        // After hideFreeSpinWildsAni, or before any free-spin layer exists, this does nothing.
        if (ani == null) {
            return;
        }
        for (int i = 0; i < ani.Length; ++i) {
            ani[i].enabled = true;
        }
        _prize_layer[_prize_layer.Length - 1].SetActive(true);
    }

    public void hideFreeSpinWildsAni() {
        // Clearing ani turns later showAllWildsAni calls into no-ops until createFreeSpinWildsAni
        // rebuilds it.
        ani = null;
        _prize_layer[_prize_layer.Length - 1].SetActive(false);
    }

    /// <summary>
    /// One-shot bomb effect at a location, parented directly to this manager and destroyed after
    /// one second.
    /// </summary>
    public void showFreeSpinWildsEffect(int loc) {
        GameObject effect_prize_gameObject = null;
        effect_prize_gameObject = Instantiate<GameObject>(_prize_effect);
        effect_prize_gameObject.transform.parent = gameObject.transform;
        effect_prize_gameObject.transform.localScale = Vector3.one;
        effect_prize_gameObject.transform.localPosition = _prize_position[loc];
        Animator _animator = effect_prize_gameObject.transform.GetComponent<Animator>();
        effect_prize_gameObject.SetActive(true);
        _animator.Play("fx_bomb");
        Destroy(effect_prize_gameObject, 1f);
    }

    public void showShotEffect(int loc) {
        // The container carries the cell position and the effect sits at its origin. Destroying
        // the container removes both.
        GameObject _empty_object = new GameObject();
        _empty_object.transform.parent = gameObject.transform;
        _empty_object.transform.localScale = Vector3.one;
        _empty_object.transform.localPosition = _prize_position[loc];

        GameObject shot_prize_gameObject = null;
        shot_prize_gameObject = Instantiate<GameObject>(_prize_effect);
        shot_prize_gameObject.transform.parent = _empty_object.transform;
        shot_prize_gameObject.transform.localScale = Vector3.one;
        shot_prize_gameObject.transform.localPosition = Vector3.zero;
        var _animator = shot_prize_gameObject.transform.GetComponent<Animator>();
        shot_prize_gameObject.SetActive(true);

        // The clip cycles with the location id, e.g. loc 7 gives 7 % 3 = 1 and plays fx_shot2.
        if (loc % 3 == 0) {
            _animator.Play("fx_shot");
        }
        if (loc % 3 == 1) {
            _animator.Play("fx_shot2");
        }
        if (loc % 3 == 2) {
            _animator.Play("fx_shot3");
        }

        Destroy(_empty_object, .7f);//0.7秒後刪除
    }

    public void showUpIconEffect(Vector3 loc, string light_name) {
        GameObject effect_prize_gameObject = null;

        GameObject _empty_object = new GameObject(); //設置容器位置
        _empty_object.transform.parent = gameObject.transform;
        _empty_object.transform.localScale = Vector3.one;
        // The cycle effect sits 20 units forward and any other effect 10, so cycle draws in front
        // of the rest. The clip name is "fx_" plus light_name, e.g. "fx_cycle". Nothing destroys
        // it here; clearEffect does.
        if (light_name.Equals("cycle")) { 
            _empty_object.transform.localPosition = new Vector3(loc.x, loc.y, loc.z - 20);
        }
        else {
            _empty_object.transform.localPosition = new Vector3(loc.x, loc.y, loc.z - 10);
        }
        effect_prize_gameObject = Instantiate<GameObject>(_prize_effect); //容器放值
        effect_prize_gameObject.transform.parent = _empty_object.transform;
        effect_prize_gameObject.transform.localScale = Vector3.one;
        effect_prize_gameObject.transform.localPosition = Vector3.zero;

        var _animator = effect_prize_gameObject.transform.GetComponent<Animator>();
        effect_prize_gameObject.SetActive(true);
        _animator.Play("fx_" + light_name);
    }

    public void showUpIconAni(Vector3 loc, int type) {
        GameObject gun_pp_gameObject = null;
        GameObject _empty_object = new GameObject();
        _empty_object.transform.parent = gameObject.transform;//設置容器位置
        _empty_object.transform.localScale = Vector3.one;
        _empty_object.transform.localPosition = new Vector3(loc.x, loc.y, loc.z - 10);

        GameObject _objAni = null;
        // Codes 108, 109 and 110 pick the g, p and o backgrounds, and any other code falls back to
        // g. The clone sits at z -20 inside a container already at loc.z - 10.
        switch (type) {
            case 108:
                _objAni = _fx_gun_g;
                break;
            case 109:
                _objAni = _fx_gun_p;
                break;
            case 110:
                _objAni = _fx_gun_o;
                break;
            default:
                _objAni = _fx_gun_g;
                break;
        }

        gun_pp_gameObject = Instantiate<GameObject>(_objAni);
        gun_pp_gameObject.transform.parent = _empty_object.transform;
        gun_pp_gameObject.transform.localScale = Vector3.one;
        gun_pp_gameObject.transform.localPosition = new Vector3(0, 0, -20);

        gun_pp_gameObject.SetActive(true);
    }

    /// <summary>
    /// Spawns a copy of the boyCorssOver template at a fixed spot. It hands the four state numbers
    /// to its Animator and sets pass false, and the controller's transitions act on these.
    /// </summary>
    public void showBoyCorssOver(int stateA, int stateB, int stateC, int stateLoop) {
        GameObject boyCorssOver_gameObject = null;
        boyCorssOver_gameObject = Instantiate<GameObject>(_prize_boy);
        boyCorssOver_gameObject.transform.parent = gameObject.transform;
        boyCorssOver_gameObject.transform.localScale = Vector3.one;
        boyCorssOver_gameObject.transform.localPosition = new Vector3(390, -130, -20);
        var _animator = boyCorssOver_gameObject.transform.GetComponent<Animator>();
        boyCorssOver_gameObject.SetActive(true);
        _animator.SetInteger("stateA", stateA);
        _animator.SetInteger("stateB", stateB);
        _animator.SetInteger("stateC", stateC);
        _animator.SetInteger("stateLoop", stateLoop);
        _animator.SetBool("pass", false);
    }

    public void showGunFx(string type) {
        string gunName = string.Empty;
        GameObject gun_Fx_gameObject = null;
        gun_Fx_gameObject = Instantiate<GameObject>(_prize_gun);
        gun_Fx_gameObject.transform.parent = gameObject.transform;
        gun_Fx_gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        Animator _animator = gun_Fx_gameObject.transform.GetComponent<Animator>();

        // Each gun type gets its own depth (-20, -22, -24), so guns of different types stacked
        // together keep a fixed draw order. Unknown types behave as typeG.
        switch (type) {
            case "typeG":
                gunName = "fx_G";
                gun_Fx_gameObject.transform.localPosition = new Vector3(415, 40, -20);
                break;
            case "typeO":
                gunName = "fx_O";
                gun_Fx_gameObject.transform.localPosition = new Vector3(415, 40, -22);
                break;
            case "typeP":
                gunName = "fx_P";
                gun_Fx_gameObject.transform.localPosition = new Vector3(415, 40, -24);
                break;
            default:
                gunName = "fx_G";
                gun_Fx_gameObject.transform.localPosition = new Vector3(415, 40, -20);
                break;
        }
        gun_Fx_gameObject.SetActive(true);
        _animator.Play(gunName);
        _fx_gun = null;
        _fx_gun = _animator;
    }

    /// <summary>
    /// Must follow showGunFx. Before that, _fx_gun is null.
    /// </summary>
    public void dissGunFx() {
        _fx_gun.SetBool("pass", true);
    }

    public void showRayLight(int type) {
        string gunName = string.Empty;
        GameObject rayLight_gameObject = null;
        rayLight_gameObject = Instantiate<GameObject>(_fx_bullet);
        rayLight_gameObject.transform.parent = gameObject.transform;
        rayLight_gameObject.transform.localScale = Vector3.one;
        rayLight_gameObject.transform.localPosition = new Vector3(265, -104, -20);
        Animator _animator = rayLight_gameObject.transform.Find("fx_bullet").GetComponent<Animator>();

        Animator _animator2 = rayLight_gameObject.transform.Find("fx_bullet_up").GetComponent<Animator>();
        Animator _animator3 = rayLight_gameObject.transform.Find("fx_bullet_down").GetComponent<Animator>();
        // The up and down bullet animators start disabled. Only type 2 (fx_bullet_P) turns them
        // on, and types other than 0, 1 and 2 play fx_bullet_G.
        _animator2.enabled = false;
        _animator3.enabled = false;
        rayLight_gameObject.SetActive(true);

        switch (type) {
            case 0:
                gunName = "fx_bullet_G";
                break;
            case 1:
                gunName = "fx_bullet_O";
                break;
            case 2:
                gunName = "fx_bullet_P";
                _animator2.enabled = true;
                _animator3.enabled = true;
                break;
            default:
                gunName = "fx_bullet_G";
                break;
        }
        _animator.Play(gunName);
    }

    public void clearEffect()//增加一個清除方法(在載入新壹盤時先清空舊資料，防止有Effect增加時被應復)
    {
        GameObject parentObject = gameObject;
        // Destroy is deferred to the end of the frame, so removing children does not disturb this
        // loop. It also removes every prize layer, which are children of this object.
        foreach (Transform childTransform in parentObject.transform) {
            Destroy(childTransform.gameObject);
        }

    }
}
