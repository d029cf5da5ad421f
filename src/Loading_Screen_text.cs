/*
 * Each frame, writes a "Loading - N%" label from a parent Load_Stage's progress, or failing that a
 * parent Load_Main_Menu's.
 */
using UnityEngine;
using UnityEngine.UI;
public class Loading_Screen_text : MonoBehaviour {
	void Update () {
	if(GetComponentInParent<Load_Stage> ()!= null) { 
		// Scaling by 99/0.9 and then truncating caps the label at 99 percent: progress 0.45 gives
		// 49.5, shown as 49.
		GetComponent<Text> ().text = "Loading - "+ (int)(GetComponentInParent<Load_Stage> ().asop.progress*99f/0.9f) + "%";
		}else if(GetComponentInParent<Load_Main_Menu> ()!= null) { 
		GetComponent<Text> ().text = "Loading - " + (int)(GetComponentInParent<Load_Main_Menu> ().asop.progress*99f/0.9f) + "%";
		}
		
		}
}
