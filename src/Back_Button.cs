/*
 * Steps the "UI" integer on the Animator of the object named "Ui" back one screen per Escape
 * press: 1, 9, 6 and 8 go to 0; 3 and 5 go to 1; 10, 11, 13 and 14 go to 9; 7 goes to 6. Any other
 * value is left unchanged.
 */
using UnityEngine;

public class Back_Button : MonoBehaviour {
	Animator anim;
    void Start()
    {
        anim = GameObject.Find("Ui").GetComponent<Animator>();
    }
    void Update()
    {
        // One press is one step back, however many frames the key is held.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (anim.GetInteger("UI") == 1 || anim.GetInteger("UI") == 9 || anim.GetInteger("UI") == 6||anim.GetInteger("UI") == 8)
            {
                anim.SetInteger("UI", 0);
            }
            else if (anim.GetInteger("UI") == 3 || anim.GetInteger("UI") == 5)
            {
                anim.SetInteger("UI", 1);
            }
            else if (anim.GetInteger("UI") == 11 || anim.GetInteger("UI") == 10||anim.GetInteger("UI")==13||anim.GetInteger("UI")==14)
            {
                anim.SetInteger("UI", 9);
            }
            else if (anim.GetInteger("UI") == 7)
            {
                anim.SetInteger("UI", 6);
            }
            else if (anim.GetInteger("UI") == 2 || anim.GetInteger("UI") == 12)
            {
                // States 2 and 12 have two parents, chosen by "SorM": 0 returns to 1, 1 returns to
                // 9, and any other stored value leaves the state as it is.
                if (PlayerPrefs.GetInt("SorM", 0) == 0)
                    anim.SetInteger("UI", 1);
                else if (PlayerPrefs.GetInt("SorM", 0) == 1)
                    anim.SetInteger("UI", 9);
            }
        }
    }
}
