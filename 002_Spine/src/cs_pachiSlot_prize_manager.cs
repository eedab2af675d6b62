using System.Collections;
using UnityEngine;

/// <summary>
/// 記錄 其他玩家播放獲得金錢的效果
/// 
/// 請把此程式腳本 自行掛在 其他玩家 區域的 object 上
/// 並且使用 先更改 也測試
/// 
/// 且 只有執行 show 或 hide 才能顯示東西
/// 且 只有執行 showCoin 才能有正常顯示 _effect_coin 物件 (尚未指定的時候 不能執行 hideCoin 會破錯)
/// 且 只有執行 hideCoin 才能有正常隱藏 _effect_coin 物件 (尚未指定的時候 不能執行 hideCoin 會破錯)
/// </summary>
public class cs_pachiSlot_prize_manager : MonoBehaviour
{
    /// <summary>
    /// 銅色 或 金色 或 紙錢的 物件
    /// </summary>
    GameObject _effect_coin_org;

    /// <summary>
    /// 但爆出來的是 實例化 物件
    /// </summary>
    GameObject _effect_coin;
    GameObject _effect_coin_banknote;
    GameObject _effect_coin_gold;
    GameObject _effect_coin_silver;
    GameObject _effect_coin_copper;

    /// <summary>
    /// 硬幣 粒子 材質
    /// </summary>
    Material _DynamicMat;


    /// <summary>
    /// 記錄 銅幣 金幣 鈔票
    /// </summary>
    int _coin_type = -1;

    // Use this for initialization
    void Start()
    {
        // Loaded once in Start. If the load fails, showCoin returns without doing anything.
        string _effect_coin_org_string = string.Format("_prefab/ngui/inGame/other_game_big_win_for_pachi");
        _effect_coin_org = (ResourcesBundleLoader.Load(_effect_coin_org_string, typeof(GameObject))) as GameObject;
    }

   

    /// <summary>
    /// 噴幣
    /// </summary>
    /// <param name="coinType"></param>
    /// <param name="coinTime"></param>
    public void showCoin(GameObject _parent, int coinType, float coinTime = 0)
    {
        if (GameConfig.DEBUG) Debug.Log("showCoin : " + coinType + " (coinType)");

        // -1 cancels the call before any object is created.
        if (coinType == -1) //比如說 如果傳進來是 "負一" 的意思就是 無效化 此 show 的指令
        {
            return;
        }

        if (_effect_coin_org == null)
        {
            return;
        }

        _coin_type = coinType;

        // Each call destroys any earlier instance before making a new one.
        destroyCoin();
        _effect_coin = (GameObject)Instantiate(_effect_coin_org);
        // With no parent given, the effect attaches to this object.
        if (_parent == null)
        {
            _parent = gameObject;
        }
        _effect_coin.transform.parent = _parent.transform; //挑整 parent
        if(GameConfig.DEBUG) Debug.Log(_effect_coin.transform.parent);

        _effect_coin.transform.localPosition = Vector3.zero;
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;

        _effect_coin_banknote = _effect_coin.transform.Find("Particle_CoinBanknote").gameObject;
        _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
        _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;

        _DynamicMat = _effect_coin_gold.GetComponent<ParticleSystemRenderer>().material;
        // The queue value is set on the gold particle material only; the other particle systems
        // keep their own.
        _DynamicMat.renderQueue = 3002;

        // Only one child is turned on. Types outside 0 to 3 leave all children off but still make
        // the instance.
        if (_coin_type == 0) //銅幣 (實際上是顯示 金幣實例化的動畫)
        {
            _effect_coin_copper.SetActive(true);
        }
        else if (_coin_type == 1) //金幣 (實際上是顯示 大金幣的部分)
        {
            _effect_coin_silver.SetActive(true);
        }
        else if (_coin_type == 2) //jackpot 特殊字母與 特殊金幣
        {
            _effect_coin_gold.SetActive(true);
        }
        else if (_coin_type == 3) //噴鈔票
        {
            _effect_coin_banknote.SetActive(true);
        }

        if (coinTime > 0)
        {
            // With coinTime 0 or less, no timer runs, so the caller must call hideCoin and
            // destroyCoin itself.
            StartCoroutine(IEnumeratorCoin(coinTime));
        }
    }

    /// <summary>
    /// 停止噴幣
    /// </summary>
    public void hideCoin()
    {
        if (_effect_coin == null)
        {
            Debug.LogError("hideCoin() can not find _effect_coin");
            return;
        }

        // Only the first active looping child is stopped, because these checks form an else-if
        // chain. Looping is turned off so particles already shown can finish instead of being cut
        // off.
        if (_effect_coin_copper.activeSelf && _effect_coin_copper.GetComponent<ParticleSystem>().main.loop == true) //銅幣 (實際上是顯示 金幣實例化的動畫)
        {
            ParticleSystem.MainModule mainModule = _effect_coin_copper.GetComponent<ParticleSystem>().main;
            mainModule.loop = false;
        }
        else if (_effect_coin_silver.activeSelf && _effect_coin_silver.GetComponent<ParticleSystem>().main.loop == true) //金幣 (實際上是顯示 大金幣的部分)
        {
            ParticleSystem.MainModule mainModule = _effect_coin_silver.GetComponent<ParticleSystem>().main;
            mainModule.loop = false;
        }
        else if (_effect_coin_gold.activeSelf && _effect_coin_gold.GetComponent<ParticleSystem>().main.loop == true) //jackpot 特殊字母與 特殊金幣
        {
            ParticleSystem.MainModule mainModule = _effect_coin_gold.GetComponent<ParticleSystem>().main;
            mainModule.loop = false;
        }
        else if (_effect_coin_banknote.activeSelf && _effect_coin_banknote.GetComponent<ParticleSystem>().main.loop == true) //噴鈔票
        {
            ParticleSystem.MainModule mainModule = _effect_coin_banknote.GetComponent<ParticleSystem>().main;
            mainModule.loop = false;

            // The banknote effect also has looping child systems, and each one must stop too.
            // Every child must have a ParticleSystem, or this throws.
            for (int i = 0; i < _effect_coin_banknote.transform.childCount; i++)
            {
                ParticleSystem.MainModule temp_mainModule = _effect_coin_banknote.transform.GetChild(i).GetComponent<ParticleSystem>().main;
                temp_mainModule.loop = false;
            }
        }

        _coin_type = -1; //whatever clear tha coin type
    }

    /// <summary>
    /// 為求安全
    /// 提供此指令
    /// </summary>
    public void destroyCoin()
    {
        if (_effect_coin == null)
        {
            return;
        }

        Destroy(_effect_coin);

        //清空
        _effect_coin = null;
    }

    IEnumerator IEnumeratorCoin(float coinTime)
    {
        // Wait the effect time, stop emitting, then allow 3 s for the last particles to fall
        // before destroying the instance.
        GameObject effect = _effect_coin;
        yield return new WaitForSeconds(coinTime);
        if (!object.ReferenceEquals(_effect_coin, effect)) yield break;
        hideCoin();
        yield return new WaitForSeconds(3.0f);
        if (!object.ReferenceEquals(_effect_coin, effect)) yield break;
        destroyCoin();
    }
}
