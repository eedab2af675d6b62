using System.Collections;
using UnityEngine;

/// <summary>
/// Same shape as RewardCallbackFun but a separate type, so the two do not convert.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/FenmeRel/FenmeRel_UITweenAnimation")]
public delegate void UITweenCallbackFun(GameObject obj, ArrayList args);
