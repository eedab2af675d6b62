/*
 * Drives a lucky-box opening animation by swapping the box sprite frame by frame. Step 1 resets to
 * the first frame and hides the shine and light. Steps 2 to 5 each replace only the last character
 * of the current sprite name, which assumes a single-digit suffix, and step 5 also turns the shine
 * and light on. On completion, the server is asked to show the lucky box.
 */
using UnityEngine;

public class cs_luckybox_animation_ctrl : MonoBehaviour {
	
	public GameObject _boxShine;
	public GameObject _light;
	public UISprite _spBox;

	private string _firstName;

	void Start(){
		if(_spBox == null){
			Debug.LogError("_spBox == null");
		}
		if(_boxShine == null){
			Debug.LogError("_boxShine == null");
		}
		if(_light == null){
			Debug.LogError("_light == null");
		}
		_firstName = "chest01_0004";
		_boxShine.SetActive(false);
		_light.SetActive(false);
	}

	void Update () {
	
	}

	public void setImgOpenStep1(){
		_spBox.spriteName = _firstName;
		_boxShine.SetActive(false);
		_light.SetActive(false);
	}
	public void changeImgOpenStep2(){
		// For example, from chest01_0004 the prefix is chest01_000, and the new name becomes
		// chest01_0005.
		string prefixName = _spBox.spriteName.Substring(0,_spBox.spriteName.Length - 1);
		_spBox.spriteName = prefixName + "5";
	}
	public void changeImgOpenStep3(){
		string prefixName = _spBox.spriteName.Substring(0,_spBox.spriteName.Length - 1);
		_spBox.spriteName = prefixName + "6";
	}
	public void changeImgOpenStep4(){
		string prefixName = _spBox.spriteName.Substring(0,_spBox.spriteName.Length - 1);
		_spBox.spriteName = prefixName + "7";
	}
	public void changeImgOpenStep5(){
		string prefixName = _spBox.spriteName.Substring(0,_spBox.spriteName.Length - 1);
		_spBox.spriteName = prefixName + "8";
		
		_boxShine.SetActive(true);
		_light.SetActive(true);
	}
	public void onLuckyBoxAnimationComplete(){
		cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.SHOW_LUCKYBOX,0,0);
		ActivityData.isUserToOpen = true;
    }
}
