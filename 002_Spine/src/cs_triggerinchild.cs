/*
 * Forwards trigger hits and clicks from a child collider to the cs_fishControl found parentNumber
 * levels up the hierarchy, where 0 means this object itself.
 */
using UnityEngine;

public class cs_triggerinchild : MonoBehaviour {

    public GameObject MyParent;
    public cs_fishControl fishcontrol;
    public int parentNumber;

	// Use this for initialization
	void Start () {

        Transform p = this.gameObject.transform;
        for (int i = 0; i < parentNumber; i++)
        {
            p = p.parent;
        }
        MyParent = p.gameObject;

        fishcontrol = MyParent.GetComponent<cs_fishControl>();


	}

    void OnTriggerEnter(Collider other)
    {
       
        if (other.tag == "bullet")
        {
            // Plain bullets always count as a hit.
            fishcontrol.beattack(other);   
        }
        else if (other.tag == "bullet(lock)")
        {
            // Locked bullets hit only when their target is in this fish's LockTargetList, and the
            // break keeps beattack to one call per contact.
            cs_fishhunter_bullet le = other.GetComponent<cs_fishhunter_bullet>();

            for (int i = 0; i < fishcontrol.LockTargetList.Count; i++)
            {
                if (le.target == fishcontrol.LockTargetList[i])
                {
                    fishcontrol.beattack(other);
                    break;
                }
            }
        }
    }

    public void OnClick()
    {
        fishcontrol.OnClick();
    }

     
}
