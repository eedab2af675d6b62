/*
 * Fruit fever panel in which playFever runs a timed intro and a chain of completion callbacks ends
 * the fever. The bell or star clone hops onto a growing stage and lands, which calls
 * playFeverAnim. That plays the clone's sprite animation and registers feverEndDelay.
 * feverEndDelay waits 0.5 s, then calls feverAnimEnd to remove the label copy, hide the panel and
 * invoke cb_feverFinish. playFull opts in to the full-prize background.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Class cs_ns_fever_fruit.
/// </summary>
public class cs_ns_fever_fruit : cs_ns_fever_base
{
	/// <summary>
	/// The _obj_fever_stage
	/// </summary>
	private GameObject _obj_fever_stage;
	/// <summary>
	/// The _obj_fever_blue circle
	/// </summary>
	private GameObject _obj_fever_blueCircle;
	/// <summary>
	/// The _obj_fever_fever img
	/// </summary>
	private GameObject _obj_fever_feverImg;
	/// <summary>
	/// The _obj_fever_label
	/// </summary>
	private GameObject _obj_fever_label;
	public cs_ns_fever_fruit()
	{
	}

	public override void create()
	{
		// Caches the stage, circle, fever image and label nodes that playFever animates, so create
		// must run before playFever.
		_obj_fever_stage = gameObject.transform.Find("scale/bg_stage").gameObject;
		_obj_fever_blueCircle = gameObject.transform.Find("scale/bg_circle").gameObject;
		_obj_fever_feverImg = gameObject.transform.Find("scale/sprite_fever").gameObject;
		_obj_fever_label = gameObject.transform.Find("scale/obj_label").gameObject;
		_sm2ObjParent = gameObject.transform.Find("scale/obj_sm2Anchor").gameObject;
		_sm2ObjParent.SetActive(true);

		if(GameConfig.DEBUG) {Debug.LogError("== cs_ns_fever_fruit create ==");}
	}

	public override void init()
	{
		gameObject.SetActive(false);
		if(GameConfig.DEBUG) {Debug.LogError("== cs_ns_fever_fruit init ==");}
	}

	public override void playFever(int fever_type, GameObject prize_object)
	{
		gameObject.SetActive(true);

		_obj_fever_stage.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		if(GameConfig.DEBUG) {Debug.LogError("== cs_ns_fever_fruit playFever ==");}

		GameObject temp_object = null;
		GameObject temp_label = null;

		// fever_type 1 clones fever_bell and 2 clones fever_star. For any other value nothing is
		// cloned, and the method returns with the panel shown.
		if(fever_type == 1)
		{
			temp_object = GameObject.Instantiate(prize_object.transform.Find("fever_bell").gameObject) as GameObject;
		}
		else if(fever_type == 2)
		{
			temp_object = GameObject.Instantiate(prize_object.transform.Find("fever_star").gameObject) as GameObject;
		}
		if(temp_object != null)
		{
			temp_object.transform.parent = _sm2ObjParent.transform;
			temp_object.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			temp_object.transform.localPosition = new Vector3(0f, -90f, 0f);
			temp_object.layer = 30;
			GMethod.SM2AdjustRenderQueue(temp_object, DefNguiOrder.NINESQUARE_FEVERGET, 1);

			PackedSprite sceneAnim = temp_object.transform.GetComponent<PackedSprite>();
			// Zero-duration tweens set alpha to 0, so the sprite and its label start invisible.
			HOTween.To(sceneAnim, 0f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0)));
			
			// The label is a copy of the clone's wordImg child, moved into the label anchor;
			// feverAnimEnd destroys it later.
			temp_label = GameObject.Instantiate(temp_object.transform.Find("wordImg").gameObject) as GameObject;
			temp_label.transform.parent = _obj_fever_label.transform;
			temp_label.transform.localScale = new Vector3(1f, 1f, 1f);
			temp_label.transform.localPosition = Vector3.zero;
			temp_label.layer = 30;
			GMethod.SM2AdjustRenderQueue(temp_label, DefNguiOrder.NINESQUARE_FEVERGET, 1);
			PackedSprite animLabel = temp_label.transform.GetComponent<PackedSprite>();
			HOTween.To(animLabel, 0f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0)));

			// Independently of the sequence below, at 0.8 s the sprite fades in and grows from
			// 0.01 to full scale in 0.15 s.
			HOTween.To(sceneAnim, 0.15f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1)).Delay(0.8f));
			HOTween.To(temp_object.gameObject.transform, 0.15f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Delay(0.8f));

			// Stage timeline: the stage grows from 0.01 to 1 in 0.6 s. After a 0.1 s pause the
			// sprite rises from y -90 to 100 in 0.25 s, then drops to 0 in 0.15 s, so
			// playFeverAnim fires about 1.1 s in.
			Sequence stageSeq = new Sequence(new SequenceParms());
			stageSeq.Append(HOTween.To(_obj_fever_stage.gameObject.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))));
			stageSeq.Append(HOTween.To(temp_object.gameObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0f, 100f, 0f)).Ease(EaseType.EaseOutCubic).Delay(0.1f)));
			stageSeq.Append(HOTween.To(temp_object.gameObject.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, 0f)).Ease(EaseType.EaseInCubic).OnComplete(playFeverAnim)));
			stageSeq.Play();

			// Runs in parallel: after 1 s the fever image moves to y -65 and then to y -90, and
			// the label fades in, ending at about 1.5 s.
			Sequence lightSeq = new Sequence(new SequenceParms());
			lightSeq.Append(HOTween.To(_obj_fever_feverImg.gameObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(-90f, -65f, -10f)).Delay(1f)));
			lightSeq.Append(HOTween.To(_obj_fever_feverImg.gameObject.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(-90f, -90f, -10f))));
			lightSeq.Append(HOTween.To(animLabel, 0.1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1))));
			lightSeq.Play();
		}
	}

	/// <summary>
	/// Plays the fever anim.
	/// </summary>
	private void playFeverAnim()
	{
		_obj_fever_blueCircle.SetActive(true);

		// The first child is used, so a clone left from an earlier fever would be played unless
		// clear has removed it.
		if(_sm2ObjParent.transform.childCount > 0)
		{
			GameObject animSprite = _sm2ObjParent.transform.GetChild(0).gameObject;
			PackedSprite anim = animSprite.GetComponent<PackedSprite>();
			anim.PlayAnim(0);
			// When the animation completes, feverEndDelay tweens the stage to the scale it already
			// has. That tween acts as the 0.5 s pause before feverAnimEnd.
			anim.SetAnimCompleteDelegate(feverEndDelay);
		}
	}

	/// <summary>
	/// Feverends the delay.
	/// </summary>
	/// <param name="sb">Sb.</param>
	private void feverEndDelay(SpriteBase sb)
	{
		//0.5秒後結束
		HOTween.To(_obj_fever_stage.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).OnComplete(feverAnimEnd));
	}

	/// <summary>
	/// Feverstages the anim end.
	/// </summary>
	private void feverAnimEnd()
	{
		if(GameConfig.DEBUG) {Debug.LogError("== cs_ns_fever_fruit feverAnimEnd ==");}
		// Only the label copy is destroyed here; the fever clone under _sm2ObjParent is left for
		// clear.
		if(_obj_fever_label.transform.childCount > 0)
		{
			GameObject destroyObj = _obj_fever_label.transform.GetChild(0).gameObject;
			destroyObj.transform.parent = null;
			GameObject.Destroy(destroyObj.gameObject);
		}

		//關閉自已
		gameObject.SetActive(false);
		if(cb_feverFinish != null)
		{
			cb_feverFinish();
		}
	}

	/// <summary>
	/// 部份水果中有 full
	/// </summary>
	/// <param name="full_type">Full_type.</param>
	/// <param name="prize_object">Prize_object.</param>
	public override void playFull(int full_type, GameObject prize_object)
	{
		// Enables the background image for full types 7 to 13. Only fullInit resets the flag.
		_isShowFullBg = true;
		base.playFull(full_type, prize_object);
	}
}
