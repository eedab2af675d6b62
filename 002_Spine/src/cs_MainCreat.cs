using UnityEngine;

public class cs_MainCreat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// The main singleton is created in Awake so other scripts can use it from their Start.
    /// </summary>
    void Awake()
    {

		cs_main.Create();
    }

}
