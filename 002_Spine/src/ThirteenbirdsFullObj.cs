/*
 * Sets up the full-prize display for a type from 1 to 13. Each call first resets the icon to
 * visible with all overlays off, and then the switch turns on what that type needs.
 */
using UnityEngine;

public class ThirteenbirdsFullObj : MonoBehaviour
{
	#region Public fields

	public SpriteRenderer SpriteIcon;
	public GameObject ObjAny7;
	public GameObject ObjBgFx;
	public GameObject ObjAny;
	public Sprite[] Symbols;

	#endregion
	public void Play(int fullType)
	{
		SpriteIcon.gameObject.SetActive(true);
		ObjAny7.SetActive(false);
		ObjBgFx.SetActive(false);
		ObjAny.SetActive(false);
		// Types 1 to 10 use Symbols[type-1], and 1 and 7 also show ObjAny. Type 11 hides the icon
		// and shows all three overlays. Types 12 and 13 add ObjBgFx and use Symbols[10] and
		// Symbols[11], so Symbols needs at least 12 entries. Any other value leaves the icon
		// showing its previous sprite.
		switch (fullType)
		{
			case 1:
				ObjAny.SetActive(true);
				SpriteIcon.sprite = Symbols[0];
				break;
			case 2:
				SpriteIcon.sprite = Symbols[1];
				break;
			case 3:
				SpriteIcon.sprite = Symbols[2];
				break;
			case 4:
				SpriteIcon.sprite = Symbols[3];
				break;
			case 5:
				SpriteIcon.sprite = Symbols[4];
				break;
			case 6:
				SpriteIcon.sprite = Symbols[5];
				break;
			case 7:
				ObjAny.SetActive(true);
				SpriteIcon.sprite = Symbols[6];
				break;
			case 8:
				SpriteIcon.sprite = Symbols[7];
				break;
			case 9:
				SpriteIcon.sprite = Symbols[8];
				break;
			case 10:
				SpriteIcon.sprite = Symbols[9];
				break;
			case 11:
				ObjAny7.SetActive(true);
				ObjBgFx.SetActive(true);
				ObjAny.SetActive(true);
				SpriteIcon.gameObject.SetActive(false);
				break;
			case 12:
				ObjBgFx.SetActive(true);
				SpriteIcon.sprite = Symbols[10];
				break;
			case 13:
				ObjBgFx.SetActive(true);
				SpriteIcon.sprite = Symbols[11];
				break;
		}
	}
}
