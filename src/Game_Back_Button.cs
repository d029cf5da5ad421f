/*
 * On every frame Escape is held, this either sets the "Main Menu" bool on the "Ui" Animator (when
 * "SorM" is 0) or calls StopGame on the "NetworkManager" object's NetworkManagerCustom.
 */
using UnityEngine;

public class Game_Back_Button : MonoBehaviour {
	Animator anim;
    void Start()
    {
    anim=   GameObject.Find("Ui").GetComponent<Animator>();
    }
	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
            if (PlayerPrefs.GetInt("SorM",0) == 0)
            {
      anim.SetBool ("Main Menu",true);
            }
            else
            {
                GameObject.Find("NetworkManager").GetComponent<NetworkManagerCustom>().StopGame();
            }
				
		}
	}
}
