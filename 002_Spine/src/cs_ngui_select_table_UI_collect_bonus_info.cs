/*
 * Drives the collect-bonus button. init caches its background, light, time label and coin
 * particle, and adjusts the particle on narrow screens. canNotTake and canTake switch between a
 * disabled countdown look and an enabled, lit claimable look, and playCoinEffect runs the
 * particles.
 */
using UnityEngine;

public sealed partial class cs_ngui_select_table_UI : cs_ngui_select_table_base
{
    public class collect_bonus_info
    {
        GameObject _button;
        UIButton _ui_btn;
        UISprite _bg;
        GameObject _bgLight;
        UILabel _time;
        GameObject _coin_effect;
        /// <summary>
        /// Start lifetime applied to the coin particles, only on narrow screens.
        /// </summary>
        float hSliderValue = 0.68f;

        public GameObject getBtn
        {
            get { return _button; }
        }

        public Vector3 _timeLocalPos
        {
            set { _time.transform.localPosition = value; }
            get { return _time.transform.localPosition; }
        }

        public void init(GameObject CB_btn)
        {
            _button = CB_btn;
            _ui_btn = _button.GetComponent<UIButton>();
            _bg = _button.transform.Find("Background").GetComponent<UISprite>();
            _bgLight = _button.transform.Find("BackgroundLight").gameObject;
            _time = _button.transform.Find("Label_time").GetComponent<UILabel>();
            _coin_effect = _button.transform.Find("Effect_particle").gameObject;
            GMethod.ParticleAdjustRenderQueue(_coin_effect);

            // Below a 1.6 width-to-height ratio the effect is rotated and given hSliderValue as
            // its start lifetime. A 1024×768 screen gives 1.33 and is adjusted; 1920×1080 gives
            // 1.78 and keeps the prefab settings.
            if ((float)Screen.width / (float)Screen.height < 1.6f)
            {
                _coin_effect.transform.localEulerAngles = new Vector3(325.5f, 270, 90);
                var setting = _coin_effect.GetComponent<ParticleSystem>().main;
                setting.startLifetime = hSliderValue;
            }
        }

        public void canNotTake(string time)
        {
            _time.text = time;
            _ui_btn.isEnabled = false;
            _bgLight.SetActive(false);
            _time.effectColor = Color.gray;
        }

        public void canTake()
        {
            _time.text = string.Format(GMethod.getLocalizeString("1106"));
            _ui_btn.isEnabled = true;
            _bgLight.SetActive(true);
            _time.effectColor = Color.white;
        }

        public void playCoinEffect()
        {
            _coin_effect.SetActive(true);
            _coin_effect.GetComponent<ParticleSystem>().Play();
        }
    }
}
