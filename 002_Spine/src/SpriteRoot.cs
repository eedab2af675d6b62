/*
 * Delegates that map one string to another for a GUID-to-path lookup, and load an asset by path
 * and type.
 */
using System;
using UnityEngine;

public delegate string PathFromGUIDDelegate(string path);

public delegate UnityEngine.Object LoadAssetDelegate(string path, Type type);
