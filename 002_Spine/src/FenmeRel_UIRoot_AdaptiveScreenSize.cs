/*
 * Raises UIRoot.manualHeight once at start when the screen is narrower than the 1600 by 800
 * reference, so the reference width still fits. Screens at or above that ratio keep their existing
 * height.
 */
using UnityEngine;

//自動調整 UIRoot 的 manualHeight, 讓畫面比例維持在16 : 8
[RequireComponent(typeof(UIRoot))]
public class FenmeRel_UIRoot_AdaptiveScreenSize : MonoBehaviour
{
    UIRoot mRoot;

    //調整適應 Screen 大小時的參考
    float _suitableWidth = 1600f;
    float _suitableHeight = 800f;

    void Awake()
    {
        mRoot = this.GetComponent<UIRoot>();
    }

    void Start()
    {
        if (_suitableHeight != 0 && _suitableWidth != 0)
        {
            float proportion = _suitableWidth / _suitableHeight;
            float screen_proportion = Screen.width / (float)Screen.height;

            if (screen_proportion < proportion)
            {
                // Example: a 1280x960 screen gives a ratio of 1.333 against 2, so manualHeight
                // becomes round(800 * 2 / 1.333) = 1200.
                mRoot.manualHeight = Mathf.RoundToInt(_suitableHeight * (proportion / screen_proportion));
            }

            this.PaddingBorder();
        }
    }

    void PaddingBorder()
    {
        // Only logs the screen size, and only for the object named MessageBox_Root when
        // GameConfig.DEBUG is set.
        if (this.gameObject.name == "MessageBox_Root" && GameConfig.DEBUG)
        {            
            Debug.Log(string.Format("螢幕寬度: {0}, 螢幕高度: {1}.", Screen.width, Screen.height));
        }
    }
}
