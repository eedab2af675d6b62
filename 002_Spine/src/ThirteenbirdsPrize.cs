/*
 * Prize manager variant that shows nothing for overall prizes. When clearing coins, it destroys
 * each direct child named "other_game_big_win(Clone)", drops the coin effect reference and hides
 * the firework.
 */
using UnityEngine;

public class ThirteenbirdsPrize : cs_nineSquare_prize_manager
{
    public override void showOverall(int overall_type, GameObject obj){}

    //添加本script是為了要順便去除拾獲獎金效果
    public override void destroyCoin()
    {
        if (GMethod.CheckChildInParent("other_game_big_win(Clone)", transform))
        {
            // Destroy is deferred to the end of the frame, so childCount and the indexes stay
            // stable during this loop.
            for (int i = 0; i < transform.childCount; ++i)
            {
                GameObject go = transform.GetChild(i).gameObject;
                if (go.name == "other_game_big_win(Clone)")
                {
                    Destroy(go);
                }
            }
            _effect_coin = null;
        }
        if (_effect_firework != null) _effect_firework.SetActive(false);
    }
}
