/*
 * Holds the widget references that ObjectSimpleTableControl and its subclasses toggle: mask, enter
 * and download buttons, icon, shadow, progress and lock markers.
 */
using UnityEngine;

public class ObjectSimpleTable : UIBaseObject
{
	[HeavyDutyInspector.Comment( "---ObjectSimpleTable---", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public GameObject Mask;
	public UIButtonClickEx ButtonIn;
	public UIButtonClickEx ButtonDownload;
	public GameObject SpriteIcon;
	public UISprite SpriteShadow;
	public UISprite SpriteLockVipLevel;
	public UILabel LabelProgress;
	public UILabel LabelLockLevel;
	public GameObject ObjLockIcon;
}
