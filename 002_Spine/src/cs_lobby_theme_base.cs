using UnityEngine;

/// <summary>
/// Base component for lobby theme prefabs; it has no behaviour of its own.
/// </summary>
public class cs_lobby_theme_base : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
