/*
 * Stores Mode_index as the chosen mode when the finger that pressed this control is lifted, using
 * the same press-and-release finger tracking as the other TouchLogic buttons.
 */
using UnityEngine;

public class Change_Mode : TouchLogic {
	bool isPressed;
	public int Mode_index;
    int thisfingerid = 64;
	void ButtonPressed () {
		if (!isPressed) {
			thisfingerid=currentTouch;
			isPressed = true;
			instance.myTouch[(thisfingerid)] = true;
			}
		
		}
	void TouchEnded () {
		if( currentTouch==thisfingerid && isPressed) { 
			isPressed = false;
            // "SorM" 0 writes "mode", and any other value writes "mode_M". Display_selected_mode
            // reads the same pair.
            if (PlayerPrefs.GetInt("SorM", 0) == 0)
            {
       PlayerPrefs.SetInt("mode",Mode_index);
            }
            else
            {
                PlayerPrefs.SetInt("mode_M", Mode_index);
            }
			instance.myTouch[(thisfingerid)] = false;
			}
		
		}
	void TouchedScreen () {

		}
}
