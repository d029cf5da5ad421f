/*
 * Loads the slider from "Volume-Music" (default 1) at start. MusicVolumeChange writes the slider
 * value back to that preference.
 */
using UnityEngine;
using UnityEngine.UI;
public class SaveMusic : MonoBehaviour {
	void Start(){
	GetComponent<Slider>().value= PlayerPrefs.GetFloat ("Volume-Music", 1);
		}
	public void MusicVolumeChange(){
	PlayerPrefs.SetFloat ("Volume-Music", GetComponent<Slider> ().value);
		}
}
