/*
 * Animation-event handlers that play an audio object at full volume when game audio is on, or set
 * its volume to zero when it is off. main is cached in Start, so these handlers must not fire
 * before Start has run.
 */
using UnityEngine;

public class cs_sanguoheroes_anim_event : MonoBehaviour {
    public GameObject go_audio;
    public GameObject go_audio2;
    cs_main main;

	// Use this for initialization
	void Start () {
        main = cs_main.getInstance;
	}

    private void playSound()
    {
        if (main.getCsAudioM.isOn)
        {
            go_audio.GetComponent<AudioSource>().volume = 1f;
            go_audio.SetActive(true);
        }
        else
        {
            go_audio.GetComponent<AudioSource>().volume = 0f;
        }
    }

    private void playSound2()
    {
        if (main.getCsAudioM.isOn)
        {
            go_audio2.GetComponent<AudioSource>().volume = 1f;
            go_audio2.SetActive(true);
        }
        else
        {
            go_audio2.GetComponent<AudioSource>().volume = 0f;
        }
        // Unlike playSound, the object is activated in both branches, so with audio off it is
        // enabled at zero volume.
        go_audio2.SetActive(true);
    }
}
