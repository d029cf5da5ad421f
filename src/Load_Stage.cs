/*
 * When enabled, destroys the "NetworkManager" object, then asynchronously loads the scene "Stage"
 * and exposes asop for progress displays.
 */
using UnityEngine;

public class Load_Stage : MonoBehaviour {
	public AsyncOperation asop;
	void OnEnable () {
        Destroy(GameObject.Find("NetworkManager"));
		asop =  Application.LoadLevelAsync ("Stage");	
        }
}
