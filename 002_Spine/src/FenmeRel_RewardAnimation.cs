/*
 * Declares a callback that takes a GameObject and an ArrayList of arguments.
 */
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/FenmeRel/FenmeRel_RewardAnimation")]
public delegate void RewardCallbackFun(GameObject obj, ArrayList args);
