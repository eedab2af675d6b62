/*
 * Sets up one row of a ranking list. Only the row's background is set: it is shown on odd indices
 * and hidden on even ones, which gives alternating stripes.
 */
using UnityEngine;

public class RankingSample : MonoBehaviour {
    [SerializeField]
    private UILabel _labelOrder;
    [SerializeField]
    private UILabel _labelName;
    [SerializeField]
    private UILabel _labelScores;
    [SerializeField]
    private UILabel _labelReward;
    [SerializeField]
    private UISprite _spriteBg;

    public void SetRankingMsg(int index)
    {
        SetBg(index);
    }

    private void SetEmpty()
    {
        _labelOrder.text = string.Empty;
        _labelName.text = string.Empty;
        _labelScores.text = string.Empty;
        _labelReward.text = string.Empty;
    }

    private void SetBg(int index)
    {
        // Example: index 3 shows the sprite and index 4 hides it; a negative odd index gives a
        // remainder of -1 and also hides it.
        if (index % 2 == 1)
        {
            SetBgBright(true);
        }
        else
        {
            SetBgBright(false);
        }
    }

    private void SetBgBright(bool bright)
    {
        _spriteBg.gameObject.SetActive(bright);
    }
}
