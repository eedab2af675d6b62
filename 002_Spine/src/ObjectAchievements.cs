/*
 * Holds inspector references for the achievements view: a scroll view of achievement kinds, one of
 * achievements, and two source GameObjects.
 */
using HeavyDutyInspector;
using UnityEngine;

public class ObjectAchievements : UIBaseObject
{
    [Comment("成就種類ScrollView", CommentType.Info)]
    public UjScrollView ScrollViewAchKind;

    [Comment("成就ScrollView", CommentType.Info)]
    public UIScrollView ScrollViewAch;

    public GameObject SourceKind;
    public GameObject SourceSubSortBar;
}
