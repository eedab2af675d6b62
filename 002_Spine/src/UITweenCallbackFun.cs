/*
 * Callback that takes a GameObject and an ArrayList of arguments when a UI tween calls back.
 */
using System.Collections;
using UnityEngine;

public delegate void UITweenCallbackFun(GameObject obj, ArrayList args);
