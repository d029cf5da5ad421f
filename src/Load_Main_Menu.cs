/*
 * When enabled, asynchronously loads the scene named by the string preference "Stage" (default
 * "new") and exposes asop for progress displays.
 */
using UnityEngine;

public class Load_Main_Menu : MonoBehaviour {
	public AsyncOperation asop;
	void OnEnable () {
        asop =  Application.LoadLevelAsync (PlayerPrefs.GetString ("Stage","new"));
		}
}
