using UnityEngine;

public class launch : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Starts Partytrack tracking once when this object starts; the two arguments are passed
		// exactly as written.
		Partytrack.start(1, "sample");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
