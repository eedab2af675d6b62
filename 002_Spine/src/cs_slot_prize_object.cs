/*
 * Unity component exposing a public GameObject array for inspector assignment.
 */
using UnityEngine;

public class cs_slot_prize_object : MonoBehaviour {

	//對應圖標
	public GameObject[] _prize_buffer;
}
