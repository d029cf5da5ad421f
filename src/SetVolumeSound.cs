/*
 * Sets this AudioSource's volume from "Volume-Sound" at start, default 1.
 */
using UnityEngine;

public class SetVolumeSound : MonoBehaviour {
	void Start(){
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Volume-Sound", 1);
		}
}
