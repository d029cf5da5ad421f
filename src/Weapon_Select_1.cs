/*
 * Tracks one finger's press on a button. When that finger releases, it hides the weapon select
 * panel and, if present, the game controls.
 */
using UnityEngine;

public class Weapon_Select_1 : TouchLogic {
	private bool isPressed;
	private int thisfingerid = 64;
	private string weapon_select_ui;
	private string game_ui_controls;

	// Use this for initialization
	void Start () {
		weapon_select_ui = "Ui/Canvas/Weapon Select";
		game_ui_controls = "Ui/GUI user Controlls";
	}

	void ButtonPressed () {
		if (!isPressed ) {
			thisfingerid = currentTouch;
			isPressed = true;
		}
	}

	void ButtonPressEnded(){
		if (currentTouch == thisfingerid && isPressed) {
			isPressed = false;
			GameObject.Find (weapon_select_ui).SetActive (false);
			// The controls object is looked up again here. When it is missing, only a log line is
			// written.
			if (GameObject.Find (game_ui_controls) != null) {
				GameObject.Find (game_ui_controls).SetActive (false);
			} else {
				Debug.Log ("no ui control");
			}
		}
	}
}
