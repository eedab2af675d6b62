/*
 * Sets a light object's intensity, position, rotation and scale to per-instance values, then
 * restores fixed defaults. With no Light assigned, Awake takes the parent's "light" child.
 */
using UnityEngine;

public class SpecialParticle : MonoBehaviour 
{
	public GameObject Light = null;

	private Light _light = null;

	public string ParticleName = string.Empty;

	public int[] PlaceReward;

	public int[] PlaceOtherCoinType;

	public Vector3 LightPosition = new Vector3(0f, -443.0f, -913.0151f);

	public Vector3 LightRotation = new Vector3(-35.666f, 0f, 0f);

	public Vector3 LightScale = new Vector3(0.999f, 0.999f, 0.999f);

	public float LightIntensity = 1f;

	private void Awake()
	{
		if(this.Light == null)
		{
			this.Light = base.transform.parent.Find("light").gameObject;
		}
	}

	public void SetLight()
	{
		// ResetLight uses the component cached here, so SetLight must run before it.
		this._light = this.Light.GetComponent<Light>();

		//設定燈光亮度
		this._light.intensity = this.LightIntensity;

		//設定燈光位置
		this.Light.transform.localPosition = this.LightPosition;

		//設定燈光旋轉
		this.Light.transform.localEulerAngles = this.LightRotation;

		// 設定燈光大小
		this.Light.transform.localScale = this.LightScale;
	}

	/// <summary>
	/// Restores the same values as the field initializers, not any values set in the inspector.
	/// </summary>
	public void ResetLight()
	{
		//還原燈光亮度
		this._light.intensity = 1f;

		//還原燈光位置
		this.Light.transform.localPosition = new Vector3(0f, -443.0f, -913.0151f);

		//還原燈光旋轉
		this.Light.transform.localEulerAngles = new Vector3(-35.666f, 0f, 0f);

		//還原燈光大小
		this.Light.transform.localScale = new Vector3(0.999f, 0.999f, 0.999f);
	}
}
