/*
 * Sets the "Main Menu" bool on the parent Animator when the finger that pressed this control is
 * lifted. A release by any other finger is ignored.
 */
using UnityEngine;

public class Main_Menu : TouchLogic {
	bool isPressed;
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
			instance.myTouch[(thisfingerid)] = false;
			GetComponentInParent<Animator>().SetBool("Main Menu", true);
			}
		
		}
	void TouchedScreen () {

		}
}
