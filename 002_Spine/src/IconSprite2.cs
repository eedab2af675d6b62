/*
 * Sets a SpriteRenderer's sprite from one of eight sprite arrays, chosen by a type string.
 * SetFrame maps each showType constant to its own array and then shows the requested frame from
 * that array.
 */
using System.Collections.Generic;
using UnityEngine;

public class IconSprite2 : MonoBehaviour
{
	
	public Sprite[] iconListA;
	public Sprite[] iconListB;
	public Sprite[] iconListC;
	public Sprite[] iconListD;
	public Sprite[] iconListE;
	public Sprite[] iconListF;
	public Sprite[] iconListG;
	public Sprite[] iconListH;
	
	private SpriteRenderer _SpRenderer;
	
	//================================================================
	private static Dictionary<string, int> api;

	//====================================
	void Awake()
	{
		this._SpRenderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	private const string showTypeA = "showTypeA";
	private const string showTypeB = "showTypeB";
	private const string showTypeC = "showTypeC";
	private const string showTypeD = "showTypeD";
	private const string showTypeE = "showTypeE";
	private const string showTypeF = "showTypeF";
	private const string showTypeG = "showTypeG";
	private const string showTypeH = "showTypeH";

	public void SetFrame(string type, int frameNum)
	{
		Sprite[] icon ;
		switch (type)
		{
		case showTypeA:
			icon = this.iconListA;
			break;
		case showTypeB:
			icon = this.iconListB;
			break;
		case showTypeC:
			icon = this.iconListC;
			break;
		case showTypeD:
			icon = this.iconListD;
			break;
		case showTypeE:
			icon = this.iconListE;
			break;
		case showTypeF:
			icon = this.iconListF;
			break;
		case showTypeG:
			icon = this.iconListG;
			break;
		case showTypeH:
			icon = this.iconListH;
			break;
		// An unknown or null type string selects iconListA rather than failing.
		default:
			icon = this.iconListA;
			break;
		}

		// The renderer is fetched here if SetFrame runs before Awake has set it.
		if (null == this._SpRenderer)
		{
			this._SpRenderer = base.gameObject.GetComponent<SpriteRenderer>();
		}
		// An index past the end of the chosen array, such as frame 5 on a five-sprite array, logs
		// an error and leaves the current sprite unchanged.
		if (frameNum > (icon.Length - 1))
		{
			Debug.LogError("SetFrame " + frameNum);
			return;
		}

		this._SpRenderer.sprite = icon[frameNum];
	}
}
