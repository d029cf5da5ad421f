/*
 * Sets the "Reload" bool on the parent Animator when the finger that pressed this control is
 * lifted, after clearing that finger's mark in instance.myTouch.
 */
using UnityEngine;

public class Replay : TouchLogic {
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
			GetComponentInParent<Animator>().SetBool("Reload", true);
			}
		
		}
	void TouchedScreen () {

		}
}
