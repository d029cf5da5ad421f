using UnityEngine;

/// <summary>
/// A "Weapon N" button of the weapon-select screen: on release it puts weapon_index in use on the
/// player and goes back to the controls ("Ui" Animator's "Weapon Select" false).
/// </summary>
public class Selected_Weapom_and_back_to_ui_control : TouchLogic {
	bool isPressed;
	int thisfingerid = 64;
	public int weapon_index;
	Weapon_Select_In_Player pc;

	public void Find_Player () {
		pc = GameObject.Find ("Player").GetComponent<Weapon_Select_In_Player> ();
	}

	void ButtonPressed () {
		if (!isPressed) {
			thisfingerid = currentTouch; isPressed = true; instance.fingerClaims[thisfingerid] = 1; }
	}

	void TouchEnded () {
		if (currentTouch == thisfingerid && isPressed) {
			isPressed = false; instance.fingerClaims[thisfingerid] = 0;
			if (pc == null)
				Find_Player ();
			pc.selected_Weapon = weapon_index;
			pc.updateWeaponSelect ();
			GameObject.Find ("Ui").GetComponent<Animator> ().SetBool ("Weapon Select", false);
		}
	}
}
