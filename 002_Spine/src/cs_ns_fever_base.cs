/*
 * Shared base for the fever and full-prize panels. Subclasses implement create, init and
 * playFever, and this class builds and drives the full-screen prize display. fullInit must run
 * before any play method, because it sets the anchor, the background image and the parent that
 * clones go under. Each play method activates the anchor and clones a child of the given prize
 * object under that parent. It then pops the clone's scale in and calls setFullSM2ToNgui, which
 * moves everything under the anchor onto layer 30 and the fever render order. clearFull hides the
 * anchor and destroys the first clone, and clear does the same for the subclass's _sm2ObjParent.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Class cs_ns_fever_base.
/// </summary>

public abstract class cs_ns_fever_base : MonoBehaviour
{
	/// <summary>
	/// The _sm2 obj parent
	/// </summary>
	protected GameObject _sm2ObjParent;
	/// <summary>
	/// The cb_fever finish
	/// </summary>
	public DelegateFinished cb_feverFinish;
	/// <summary>
	/// 全版面使用
	/// </summary>
	protected GameObject _sm2ObjParent_full;
	/// <summary>
	/// The _obj_fullAnchor
	/// </summary>
	protected GameObject _obj_fullAnchor;
	/// <summary>
	/// The _obj_img background
	/// </summary>
	protected GameObject _obj_imgBg;
	/// <summary>
	/// The _is show full background
	/// </summary>
	protected bool _isShowFullBg;

	/// <summary>
	/// Creates this instance.
	/// </summary>
	public abstract void create();

	/// <summary>
	/// Inits this instance.
	/// </summary>
	public abstract void init();

	/// <summary>
	/// Plays the fever.
	/// </summary>
	/// <param name="fever_type">Type of the fever.</param>
	/// <param name="prize_object">Prize_object.</param>
	public abstract void playFever(int fever_type, GameObject prize_object);

	/// <summary>
	/// Fulls the init.
	/// </summary>
	/// <param name="obj_parent">Object parent.</param>
	public virtual void fullInit(GameObject obj_parent)
	{
		_obj_fullAnchor = obj_parent;

		//fever image pattern背景
		string path = "_prefab/sm2/inGame/panel_nineSquare_overall";
		// Loads the nine-square overlay prefab and places it under the anchor at half scale,
		// offset by (-70, 20, -10). The background and image children are then looked up by path
		// under its scale node.
		GameObject temp_prefab = (ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject);
		GameObject temp_object = (GameObject)MonoBehaviour.Instantiate(temp_prefab);
		temp_object.transform.parent = _obj_fullAnchor.transform;
		temp_object.transform.localPosition = new Vector3(-70f, 20f, -10f);
		temp_object.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		_obj_imgBg = temp_object.transform.Find("scale/sprite_imageBg").gameObject;
		_obj_imgBg.SetActive(false);
		_sm2ObjParent_full = temp_object.transform.Find("scale/sprite_image").gameObject;

		//圖示
		_isShowFullBg = false;
		// The anchor stays hidden until a play method activates it. _isShowFullBg is reset here,
		// so a subclass has to opt in again.
		_obj_fullAnchor.SetActive(false);
	}

	/// <summary>
	/// Plays the fulluse icon sprite.
	/// </summary>
	/// <param name="full_type">Full_type.</param>
	/// <param name="prize_object">Prize_object.</param>
	public virtual void playFulluseIconSprite(int full_type, GameObject prize_object)
	{
		// Only the prize object's child named normal is used, and its IconSprite frame selects the
		// icon.
		GameObject prefab_object = prize_object.transform.Find("normal").gameObject;
		GameObject temp_object = MonoBehaviour.Instantiate(prefab_object) as GameObject;

		IconSprite temp_sprite = temp_object.GetComponent<IconSprite>();

		_obj_fullAnchor.SetActive(true);
		_obj_imgBg.SetActive(false);

		// full_type 1 is swapped for a language-specific value: Chinese or Simplified becomes 12
		// and any other language 13. After the minus one below, that shows frame 11 or 12. Other
		// types map directly, so type 5 shows frame 4.
		if(full_type == 1)
		{
			if(Localization.language == "Chinese" || Localization.language == "Simplified")
			{
				full_type = 12;
			}
			else
			{
				full_type = 13;
			}
		}
		temp_sprite.SetFrame(full_type - 1);

		temp_object.transform.parent = _sm2ObjParent_full.transform;
		temp_object.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		temp_object.transform.localPosition = Vector3.zero;

		// Pop-in: scale grows from 0.1 to 1.2 in 0.25 s, then settles at 0.89 in 0.1 s, taking
		// 0.35 s in all.
		Sequence seq = new Sequence(new SequenceParms());
		seq.Append(HOTween.To(temp_object.gameObject.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(EaseType.EaseOutCubic)));
		seq.Append(HOTween.To(temp_object.gameObject.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(0.89f, 0.89f, 0.89f)).Ease(EaseType.EaseOutBack)));
		seq.Play();

		// This runs after the anchor and background states are set. Inactive objects are not
		// returned by GetComponentsInChildren, so they would keep their old layer and render
		// order.
		setFullSM2ToNgui();
	}

	/// <summary>
	/// Plays the full.
	/// </summary>
	/// <param name="full_type">Full_type.</param>
	/// <param name="prize_object">Prize_object.</param>
	public virtual void playFull(int full_type, GameObject prize_object)
	{
		//isshowBg
		_obj_fullAnchor.SetActive(true);

		GameObject prefab_object = null;
		GameObject temp_object;
		// Type 1 uses the normal_fruit child, plays no animation and leaves the background image
		// as it was. Types 2 to 13 use the normal child and call PlayAnim(0, full_type minus 2),
		// so type 9 passes 7. Any other value still clones and tweens the object but starts no
		// animation.
		if(full_type == 1)
		{
			prefab_object = prize_object.transform.Find("normal_fruit").gameObject;
			temp_object = MonoBehaviour.Instantiate(prefab_object) as GameObject;
		}
		else
		{
			prefab_object = prize_object.transform.Find("normal").gameObject;
			temp_object = MonoBehaviour.Instantiate(prefab_object) as GameObject;
			PackedSprite temp_anim = temp_object.GetComponent<PackedSprite>();
			
			_obj_imgBg.SetActive(false);
			switch(full_type)
			{
			case 2:
				temp_anim.PlayAnim(0, 0);
				break;
			case 3:
				temp_anim.PlayAnim(0, 1);
				break;
			case 4:
				temp_anim.PlayAnim(0, 2);
				break;
			case 5:
				temp_anim.PlayAnim(0, 3);
				break;
			case 6:
				temp_anim.PlayAnim(0, 4);
				break;
			case 7:
				// From type 7 upward, the background image is shown only when a subclass has set
				// _isShowFullBg.
				if(_isShowFullBg)
				{
					_obj_imgBg.SetActive(true);
				}
				temp_anim.PlayAnim(0, 5);
				break;
			case 8:
				if(_isShowFullBg)
				{
					_obj_imgBg.SetActive(true);
				}
				temp_anim.PlayAnim(0, 6);
				break;
			case 9:
				if(_isShowFullBg)
				{
					_obj_imgBg.SetActive(true);
				}
				temp_anim.PlayAnim(0, 7);
				break;
			case 10:
				if(_isShowFullBg)
				{
					_obj_imgBg.SetActive(true);
				}
				temp_anim.PlayAnim(0, 8);
				break;
			case 11:
				if(_isShowFullBg)
				{
					_obj_imgBg.SetActive(true);
				}
				temp_anim.PlayAnim(0, 9);
				break;
			case 12:
				if(_isShowFullBg)
				{
					_obj_imgBg.SetActive(true);
				}
				temp_anim.PlayAnim(0, 10);
				break;
			case 13:
				if(_isShowFullBg)
				{
					_obj_imgBg.SetActive(true);
				}
				temp_anim.PlayAnim(0, 11);
				break;
			default:
				break;
			}
		}
		temp_object.transform.parent = _sm2ObjParent_full.transform;
		temp_object.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		temp_object.transform.localPosition = Vector3.zero;
		
		// This is the same 0.1 to 1.2 to 0.89 pop-in as in playFulluseIconSprite.
		Sequence seq = new Sequence(new SequenceParms());
		seq.Append(HOTween.To(temp_object.gameObject.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(EaseType.EaseOutCubic)));
		seq.Append(HOTween.To(temp_object.gameObject.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(0.89f, 0.89f, 0.89f)).Ease(EaseType.EaseOutBack)));
		seq.Play();

		setFullSM2ToNgui();
	}

	/// <summary>
	/// Plays the fulls m2_ anim.
	/// </summary>
	/// <param name="sm2Obj">Sm2 object.</param>
	public void playFull_SM2Anim(GameObject sm2Obj)
	{
		_obj_fullAnchor.SetActive(true);

		GameObject temp_object = MonoBehaviour.Instantiate(sm2Obj) as GameObject;
		temp_object.transform.parent = _sm2ObjParent_full.transform;
		temp_object.transform.localScale = Vector3.one;
		// Unlike the other play methods, this clone keeps unit scale with no pop-in and sits at
		// (22, 1, 0).
		temp_object.transform.localPosition = new Vector3(22f, 1f, 0f);
		PackedSprite temp_anim = temp_object.GetComponent<PackedSprite>();
		// Without a PackedSprite, the clone stays parented but its layer and render order are not
		// adjusted; only an error is logged.
		if(temp_anim != null)
		{
			temp_anim.PlayAnim(0);
			setFullSM2ToNgui();
		}
		else
		{
			Debug.LogError("sm2Obj: " + sm2Obj.name + " 沒有 PackedSprite script");
		}
	}

	/// <summary>
	/// Sets the fulls m2_ to ngui.
	/// </summary>
	protected void setFullSM2ToNgui()
	{
		// GetComponentsInChildren includes the anchor itself. The anchor and every active
		// descendant therefore get layer 30 and the NINESQUARE_FEVERGET render-queue setting.
		Transform[] childrens = _obj_fullAnchor.GetComponentsInChildren<Transform>();
		for(int i = 0; i < childrens.Length; i++)
		{
			childrens[i].gameObject.layer = 30;
			GMethod.SM2AdjustRenderQueue(childrens[i].gameObject, DefNguiOrder.NINESQUARE_FEVERGET, 1);
		}
	}

	/// <summary>
	/// Clear this instance.
	/// </summary>
	public void clear()
	{
		// Only the first child is removed. Detaching it first drops it from childCount at once,
		// since Destroy only takes effect at the end of the frame.
		if(_sm2ObjParent != null && _sm2ObjParent.transform.childCount > 0)
		{
			GameObject destroyObj = _sm2ObjParent.transform.GetChild(0).gameObject;
			destroyObj.transform.parent = null;
			GameObject.Destroy(destroyObj.gameObject);
		}
	}

	/// <summary>
	/// 全版面使用
	/// </summary>
	public void clearFull()
	{
		// _obj_fullAnchor is used without a null check, so fullInit must have run before
		// clearFull.
		_obj_fullAnchor.SetActive(false);
		if(_sm2ObjParent_full != null && _sm2ObjParent_full.transform.childCount > 0)
		{
			GameObject destroyObj = _sm2ObjParent_full.transform.GetChild(0).gameObject;
			destroyObj.transform.parent = null;
			GameObject.Destroy(destroyObj.gameObject);
		}
	}
	/// <summary>
	/// Callback type for cb_feverFinish, which a subclass invokes with no arguments when its fever
	/// sequence ends.
	/// </summary>
	public delegate void DelegateFinished();
}
