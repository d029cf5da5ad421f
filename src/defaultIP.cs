using UnityEngine;
using UnityEngine.UI;

public class defaultIP : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the saved host address, using the same default that JoinGame uses.
		GetComponent<Text> ().text = PlayerPrefs.GetString ("Host_IP", "192.168.43.1");
	}
}
