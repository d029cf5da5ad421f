/*
 * Each frame, fills its Image with the progress of a parent Load_Stage, or failing that a parent
 * Load_Main_Menu.
 */
using UnityEngine;
using UnityEngine.UI;
public class Loading_Screen_Bg : MonoBehaviour {
	void Update () {
	if(GetComponentInParent<Load_Stage> ()!= null) { 
		// Loading progress stops at 0.9 until the scene activates, so dividing by 0.9 scales it to
		// a full bar: 0.45 gives 0.5.
		GetComponent<Image> ().fillAmount =GetComponentInParent<Load_Stage> ().asop.progress*1f/0.9f;
		}else if(GetComponentInParent<Load_Main_Menu> ()!= null) { 
		GetComponent<Image> ().fillAmount =GetComponentInParent<Load_Main_Menu> ().asop.progress*1f/0.9f;
		}
		
		}
}
