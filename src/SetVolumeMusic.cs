/*
 * Sets this AudioSource's volume from "Volume-Music", default 1, and removes the AudioSource
 * entirely when the saved volume is 0.
 */
using UnityEngine;

public class SetVolumeMusic : MonoBehaviour {
	void Start(){
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Volume-Music", 1);
        if (PlayerPrefs.GetFloat("Volume-Music", 1) == 0)
        {
            Destroy(GetComponent<AudioSource>());
        }
		}
}
