/*
 * Animates coin sprites flying to the coin counter. ShowForReward creates a new panel and starts
 * Fly on it as a coroutine. Fly clones the hidden template coin count times and tweens each clone
 * to PointTarget. After the last flight it plays the coin sound, destroys the clones and hides the
 * panel for good.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Coins that fly from a reward to the coin counter; the panel destroys itself when the last coin
/// has arrived.
/// </summary>
public class PanelFlyCoinControl : UIBasePanelControl
{
    const int DEFAULT_COUNT = 10;
    const float FLY_TIME = 0.6f;
    const float INTERVAL = 0.05f;

    PanelFlyCoin _panelFlyCoin;

    protected override string PrefabName
    {
        get { return "share/FlyCoin/PanelFlyCoin"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _panelFlyCoin = _uiObj as PanelFlyCoin;
        // The template stays hidden, and only its clones are shown.
        _panelFlyCoin.SpriteCoin.gameObject.SetActive(false);
        _panel.SetOrder(DefNguiOrder.OBTAIN);
    }

    /// <summary>Coins fly one after another, each from the start point to the counter.</summary>
    IEnumerator Fly(FlyCoinType type, Vector3 from, int count)
    {
        yield return Show();
        GameObject template = _panelFlyCoin.SpriteCoin.gameObject;
        Vector3 to = _panelFlyCoin.PointTarget.transform.localPosition;
        List<GameObject> coins = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject coin = template.transform.parent.gameObject.ExAddChild(template, true);
            // The sprite name comes from the lowercased type name, so Gold gives coin_gold.
            coin.GetComponent<UISprite>().spriteName = "coin_" + type.ToString().ToLower();
            coin.transform.localPosition = from;
            coin.SetActive(true);
            coins.Add(coin);
            HOTween.To(coin.transform, FLY_TIME, new TweenParms().Prop("localPosition", to).Ease(EaseType.EaseInQuad));
            // With 10 coins and a 0.05 s gap, the launch loop takes 0.5 s.
            yield return new WaitForSeconds(INTERVAL);
        }
        // Waiting FLY_TIME after the last launch lets its 0.6 s tween finish before the coins are
        // destroyed.
        yield return new WaitForSeconds(FLY_TIME);
        cs_main.getInstance.getCsAudioM.playEffectSound("effect_get_coin", false);
        foreach (GameObject coin in coins)
            GameObject.Destroy(coin);
        yield return Hide(true);
    }

    public static Coroutine ShowForReward(Vector2 from)
    {
        // The Vector2 start widens to a Vector3 with z set to 0, and 10 gold coins are sent.
        return ShowForReward(FlyCoinType.Gold, from, DEFAULT_COUNT);
    }

    public static Coroutine ShowForReward(FlyCoinType type, Vector3 from, int count)
    {
        PanelFlyCoinControl panel = new PanelFlyCoinControl();
        panel.Create();
        return CoroutineV2.Single(panel.Fly(type, from, count)).Start(panel);
    }
}
