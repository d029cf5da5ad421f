/*
 * Keeps the Slider on this GameObject in sync with the "Volume-Sound" preference, loading it at
 * start with a default of 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveSound : MonoBehaviour {

    void Start () {
        GetComponent<Slider>().value = PlayerPrefs.GetFloat ("Volume-Sound",1);
    }
    /// <summary>
    /// Copies the slider's current value into the preference, overwriting the previous value.
    /// </summary>
    public void SoundVolumeChange()
    {
        PlayerPrefs.SetFloat("Volume-Sound", GetComponent<Slider>().value);

    }
}
