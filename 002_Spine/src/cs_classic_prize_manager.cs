/*
 * Shows win highlights and a big-win particle effect for the reels. Start gathers highlight
 * templates into _prize_buffer and loads the coin and wild effect prefabs.
 * registerClassicPrizeLayer or setPrizeLayer fill _prize_layer with hidden container objects whose
 * template clones sit at _prize_position entries. showPrize, showClassicPrize and hidePrize toggle
 * these containers by index, and clearPrizeLayer destroys them along with the coin effect.
 * showCoin builds the effect and turns on particle groups for one coin type; hideCoin lets them
 * wind down and destroyCoin removes the effect, either when called directly or after a timed
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_classic_prize_manager : MonoBehaviour
{ 
	/// <summary>
	/// Highlight templates indexed by prize number, filled once in Start.
	/// </summary>
	protected GameObject[] _prize_buffer;

    /// <summary>
    /// Local positions per location ID. Both layer builders index it with the location IDs they
    /// receive, so it needs an entry for each of them.
    /// </summary>
    public List<Vector3> _prize_position = new List<Vector3>();

    private int nowRandom;

    private GameObject[] _prize_layer;

    protected GameObject _effect_coin_org;
    private GameObject _effect_coin;
    private GameObject _effect_firework;
    private GameObject _effect_diamond;
    private GameObject _effect_coin_gold;
    private GameObject _effect_coin_silver;
    private GameObject _effect_coin_copper;
    /// <summary>
    /// Last coin type passed to showCoin; hideCoin sets it back to NONE.
    /// </summary>
    protected int _coin_type = -1;
    /// <summary>
    /// Particle groups turned on by the latest showCoin, kept so hideCoin can stop their looping.
    /// The second one is set only for gold and diamond.
    /// </summary>
    private GameObject _effect_coin_now_1;
    private GameObject _effect_coin_now_2;

    private GameObject _effect_wild_org;

    void Start()
    {
        int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID(betID);

        GameObject prize_object = GameObject.Find("prize_object");
        if( prize_object == null ){
            Debug.LogError("prize_object is null");
            return;
        }

        GameObject prize_object_generic = GameObject.Find("prize_generic_object");
        // The array size comes from prize_object alone. Indices 0 to 2 are looked up there and
        // higher ones under prize_generic_object, so with five children, prize3 and prize4 must
        // exist in the generic object.
        int childCount = prize_object.transform.childCount;
        _prize_buffer = new GameObject[childCount];
        for (int ii = 0; ii < childCount; ii++)
        {
            GameObject nPrizGo = null;
            if (ii < 3)
            {
                nPrizGo = prize_object.transform.Find(string.Format("prize{0}", ii)).gameObject;
            }
            else
            {
                nPrizGo = prize_object_generic.transform.Find(string.Format("prize{0}", ii)).gameObject;
            }
            _prize_buffer[ii] = nPrizGo;

            if (nPrizGo == null)
            {
                Debug.LogError(string.Format("prize {0} is null : {1} ", ii < 3 ? string.Empty : "generic", ii));
            }
        }

        // A null load result leaves _effect_coin_org null, and showCoin then returns without doing
        // anything.
        string prize_effect_str = "_prefab/sm2/inGame/other_game_big_win";
        _effect_coin_org = (
                ResourcesBundleLoader.Load(prize_effect_str, typeof(GameObject)) as GameObject
            );

        string wild_effect_str = "_prefab/sm2/inGame/_effect_wild";
        _effect_wild_org = (
                ResourcesBundleLoader.Load(wild_effect_str, typeof(GameObject)) as GameObject
            );
    }

    public void setPrizeLayerNum(int num)
    {
    }

    /// <summary>
    /// Each PrizeInfo picks a template by prize_index and a spot by pos_index. _prize_layer must
    /// already be allocated with a slot at index. The layer starts hidden at local z -20 until
    /// showPrize.
    /// </summary>
    public void setPrizeLayer(int index, PrizeInfo[] prize_buf)
    {
        GameObject prize_layer = new GameObject();

        prize_layer.transform.parent = this.gameObject.transform;
        prize_layer.transform.localScale = new Vector3(1f, 1f, 1f);
        prize_layer.transform.localPosition = new Vector3(0f, 0f, -20f);

        for(int i = 0; i < prize_buf.Length; ++i){
            GameObject prize_object = Instantiate(_prize_buffer[prize_buf[i].prize_index]) ;
            prize_object.transform.parent = prize_layer.transform;
            prize_object.transform.localScale = new Vector3(1f, 1f, 1f);
            prize_object.transform.localPosition = _prize_position[prize_buf[i].pos_index];

            prize_object.SetActive(true);
        }

        prize_layer.SetActive(false);

        _prize_layer[index] = prize_layer;
    }

    /// <summary>
    /// Destroys every layer, then nulls the array so isPrizeLayer reports false. The coin effect is
    /// destroyed whether or not layers existed.
    /// </summary>
    public void clearPrizeLayer()
    {
        if( isPrizeLayer() == true ){
            for(int i = 0; i < _prize_layer.Length; i++){
                Destroy(_prize_layer[i]);
            }
            _prize_layer = null;
        }
        destroyCoin();
    }

    /// <summary>
    /// Each child needs a PackedSprite and a name that starts with "prize" followed by a digit.
    /// </summary>
    public void showPrize(int index)
    {
        _prize_layer[index].SetActive(true);
        for (int ii = 0; ii < _prize_layer[index].transform.childCount; ii++)
        {
            GameObject nPrizGo = _prize_layer[index].transform.GetChild(ii).gameObject;
            PackedSprite nPrizPs = nPrizGo.GetComponent("PackedSprite") as PackedSprite;
            nPrizPs.PlayAnim((int)AnimType.ANI_SHOW_PRIZE);

            // Only one character after "prize" is read. A clone named "prize4(Clone)" gives 4,
            // while "prize12(Clone)" would give 1.
            int nPrizIdx = int.Parse(nPrizGo.name.Substring("prize".Length, 1));
            if (nPrizGo.transform.Find("ani") != null)
            {
                GameObject nAnimGo = nPrizGo.transform.Find("ani").gameObject;
                // Stopping and rewinding to time 0 before Play restarts the clip from its first
                // frame even if it is still running.
                nAnimGo.GetComponent<Animation>().Stop();
                nAnimGo.GetComponent<Animation>()["prize" + nPrizIdx + "_ani"].time = 0f;
                nAnimGo.GetComponent<Animation>().Play("prize" + nPrizIdx + "_ani");
            }
        }
    }

    public void hidePrize(int index)
    {
        _prize_layer[index].SetActive(false);
    }

    public bool isPrizeLayer()
    {
        if (_prize_layer != null)
        {
            return true;
        }

        return false;
    }

    public void registerClassicPrizeLayer(cs_slots_result_data slots_result_data)
    {
        if (slots_result_data.win_line_number > 0)
        {
            // Holds win_line_number + 1 slots. Each loop writes slots i and i + 1, so the ani_type
            // 1 layer for one line is destroyed and replaced by the ani_type 0 layer of the next line.
            _prize_layer = new GameObject[slots_result_data.win_line_number + 1];
            for (int i = 0; i < slots_result_data.win_line_number; i++)
            {
                SlotsWinLineData line_data = slots_result_data.win_line_datas[i];
                if (_prize_layer[i] != null)
                {
                    Destroy(_prize_layer[i]);
                }
                // The ani_type 0 layer highlights every winning location; the ani_type 1 layer
                // highlights only those whose source symbol type is 1.
                _prize_layer[i] = creatClassicPrizeLayer(line_data.win_symbol_number, line_data.win_locIDs, slots_result_data.source_symbol_types, 0);
                _prize_layer[i + 1] = creatClassicPrizeLayer(line_data.win_symbol_number, line_data.win_locIDs, slots_result_data.source_symbol_types, 1);
            }
        }
    }

    /// <summary>
    /// Builds a hidden layer from template ani_type. Type 0 sits at local z -20 and gets a clone
    /// for each of the first symbol_number location IDs. Other types sit at z 10 and keep only
    /// locations whose symbol_type equals ani_type. For example, locIDs {2, 5, 8} with symbol types
    /// {1, 3, 1} at those locations give type 1 clones at 2 and 8 only.
    /// </summary>
    private GameObject creatClassicPrizeLayer(int symbol_number, int[] locIDs, int[] symbol_type, int ani_type)
    {
        GameObject prize_layer = new GameObject();

        prize_layer.transform.parent = this.gameObject.transform;
        prize_layer.transform.localScale = new Vector3(1f, 1f, 1f);
        if (ani_type == 0)
        {
            prize_layer.transform.localPosition = new Vector3(0f, 0f, -20f);
        }
        else
        {
            prize_layer.transform.localPosition = new Vector3(0f, 0f, 10f);
        }
        for (int i = 0; i < symbol_number; ++i)
        {
            if (ani_type != 0)
            {
                if (symbol_type[locIDs[i]] != ani_type)
                {
                    continue;
                }
            }

            GameObject prize_object = Instantiate(_prize_buffer[ani_type]);

            if (prize_object == null)
            {
                Debug.LogError("plate is Null");
                return null;
            }

            prize_object.transform.parent = prize_layer.transform;
            prize_object.transform.localScale = new Vector3(1f, 1f, 1f);
			prize_object.transform.localPosition = _prize_position[locIDs[i]];
            prize_object.SetActive(true);
        }

        prize_layer.SetActive(false);

        return prize_layer;
    }

    public void showClassicPrize(int index, int animID = 0)
    {
        // The layer is activated before the lookup because GetComponentsInChildren skips inactive
        // objects by default, so a hidden layer would yield no sprites.
        _prize_layer[index].SetActive(true);
        PackedSprite[] childs = null;
        childs = _prize_layer[index].GetComponentsInChildren<PackedSprite>();
        if (childs != null)
        {
            PackedSprite prize_sprite;
            for (int i = 0; i < childs.Length; ++i)
            {
                prize_sprite = childs[i];
                prize_sprite.PlayAnim(animID);
            }
        }
    }

    public void showClassicWildScale(int index)
    {
        // Always works on slot 1, whatever the index. The index picks among the TweenScale
        // components under that layer and must be below their count. ResetToBeginning makes each
        // call replay the scale from the start.
        _prize_layer[1].SetActive(true);
        TweenScale[] childs = _prize_layer[1].GetComponentsInChildren<TweenScale>();
        childs[index].ResetToBeginning();
        childs[index].PlayForward();
    }
	
    public void showCoin(int coinType, float coinTime = 0f)
    {
        if (GameConfig.DEBUG == true)
            Debug.Log("showCoin : " + coinType+" (coinType)");
        // NONE means no effect. Each call destroys any earlier instance before creating a new
        // one.
        if (coinType == (int)ANI_COIN_TYPE.NONE)
        {
            return;
        }

        if (_effect_coin_org == null)
        {
            return;
        }

        destroyCoin();

        _coin_type = coinType;

        _effect_coin = GameObject.Instantiate(_effect_coin_org);
        _effect_coin.transform.parent = this.gameObject.transform;
        if (GameConfig.DEBUG == true)
            Debug.Log(_effect_coin.transform.parent);
        int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID(betID);

        // A fixed local offset, rotation and scale relative to this manager, independent of the
        // prefab's own transform.
        _effect_coin.transform.localPosition = new Vector3(0f, 73.33333f, 0f);
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;

        _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
        _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
        _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
        _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;

        // All five groups are switched off first, then only the ones for the coin type are turned
        // on. Copper and silver use one group; gold and diamond add the firework. Any other type
        // shows nothing and leaves both trackers null, so hideCoin returns early.
        _effect_firework.SetActive(false);
        _effect_diamond.SetActive(false);
        _effect_coin_gold.SetActive(false);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);

        _effect_coin_now_1 = null;
        _effect_coin_now_2 = null;
        if (_coin_type == (int)ANI_COIN_TYPE.COPPER)
        {
            _effect_coin_copper.SetActive(true);

            _effect_coin_now_1 = _effect_coin_copper;
        }
        else if (_coin_type == (int)ANI_COIN_TYPE.SILVER)
        {
            _effect_coin_silver.SetActive(true);

            _effect_coin_now_1 = _effect_coin_silver;
        }
        else if (_coin_type == (int)ANI_COIN_TYPE.GOLD)
        {
            _effect_coin_gold.SetActive(true);

            _effect_firework.SetActive(true);

            _effect_coin_now_1 = _effect_coin_gold;
            _effect_coin_now_2 = _effect_firework;
        }
        else if (_coin_type == (int)ANI_COIN_TYPE.DIAMOND)
        {
            _effect_diamond.SetActive(true);

            _effect_firework.SetActive(true);

            _effect_coin_now_1 = _effect_diamond;
            _effect_coin_now_2 = _effect_firework;
         }

        // With zero or negative coinTime no timer runs, and the effect stays until hideCoin or
        // destroyCoin is called.
        if (coinTime > 0f)
        {
            StartCoroutine(IEnumeratorCoin(coinTime));
        }
    }

    public void hideCoin()
    {
        if (_effect_coin == null)
        {
            return;
        }

        if (_effect_coin_now_1 == null)
        {
            return;
        }
        // Turning off loop lets running particles finish their current cycle instead of vanishing.
        // The effect object itself stays until destroyCoin.
        ParticleSystem[] particleSystem_1 = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystem_1.Length; i++)
        {
            var main = particleSystem_1[i].main;
            main.loop = false;
        }

        if (_effect_coin_now_2 != null)
        {
            ParticleSystem[] particleSystem_2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particleSystem_2.Length; i++)
            {
                var main = particleSystem_2[i].main;
                main.loop = false;
            }
        }

        _coin_type = (int)ANI_COIN_TYPE.NONE;
    }

    public void destroyCoin()
    {
        if (_effect_coin == null)
        {
            return;
        }
        Destroy(_effect_coin);
        // Cleared so that later calls to hideCoin and destroyCoin return early.
        _effect_coin = null;
    }

    /// <summary>
    /// For example, coinTime 2 stops the looping after 2 seconds and destroys the effect at 5
    /// seconds, leaving 3 seconds for the particles to fade.
    /// </summary>
    IEnumerator IEnumeratorCoin(float coinTime)
    {
        yield return new WaitForSeconds(coinTime);

        hideCoin();

        yield return new WaitForSeconds(3f);

        destroyCoin();
    }
}
