using UnityEngine;

/// <summary>
/// cs_ngui_dailylogin_move  
/// </summary>
public class cs_ngui_dailylogin_move : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plays the attached tween forward only when the entering collider's object is named exactly
    /// "Trigger"; a UIPlayTween must be present on this object.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Trigger")
        {
            this.gameObject.GetComponent<UIPlayTween>().Play(true);
        }
    } 
}
