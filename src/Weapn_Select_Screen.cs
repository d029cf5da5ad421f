using UnityEngine;

/// <summary>
/// The weapon button among the controls: on release it opens the weapon-select screen ("Ui"
/// Animator's "Weapon Select" true).
/// </summary>
public class Weapn_Select_Screen : TouchLogic {
	bool isPressed;
	int thisfingerid = 64;

	void GUIPressed () {
		if (!isPressed) {
			thisfingerid = currentTouch; isPressed = true; instance.fingerClaims[thisfingerid] = 1; }
	}

	void TouchEnded () {
		if (currentTouch == thisfingerid && isPressed) {
			isPressed = false; instance.fingerClaims[thisfingerid] = 0;
			GameObject.Find ("Ui").GetComponent<Animator> ().SetBool ("Weapon Select", true);
		}
	}
}
