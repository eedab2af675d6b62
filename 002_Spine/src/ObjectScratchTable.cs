/*
 * Holds the scratch-card widgets of a lobby table tile, on top of the simple table's shared ones:
 * title badge, coming-soon marker, top prize, price and owned-count labels, and the multi-bet
 * overlay. ObjectScratchTableControl fills and toggles them.
 */
using UnityEngine;

public class ObjectScratchTable : ObjectSimpleTable
{
	[HeavyDutyInspector.Comment( "活動Icon", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public UISprite SpriteTitle;
	[HeavyDutyInspector.Comment( "Comingsoon ICON", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public GameObject SpriteComingsoon;
	[HeavyDutyInspector.Comment( "頭獎", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public UILabel LabelMaxPrize;
	[HeavyDutyInspector.Comment( "售價", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public UILabel LabelPrice;
	[HeavyDutyInspector.Comment( "持有", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public UILabel LabelOwn;
	[HeavyDutyInspector.Comment( "多選壓住介面", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public GameObject MultiContent;
	[HeavyDutyInspector.Comment( "最大文字", HeavyDutyInspector.CommentType.NO_INSPECTOR )]
	public GameObject ObjMaxTxt;
}
