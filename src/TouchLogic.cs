using UnityEngine;

/// <summary>
/// Base of every touch control: each frame it hands the screen touches to its own object as
/// messages. UI controls (a RectTransform) are pressed on their rectangle; other controls (the
/// player's weapons) get the touches that began on no control and that no control claims.
/// </summary>
public class TouchLogic : MonoBehaviour {
	public static TouchLogic instance;
	// The position of the touch being delivered.
	public static Vector2 position;
	public static bool inImageAnlogue;
	public int currentTouch;

	// The claim table is shared by all controls, whichever one is the instance.
	const int Fingers = 10;
	static readonly int[] claims = new int[Fingers];
	static readonly bool[] menuClaims = new bool[Fingers];
	static readonly bool[] onControl = new bool[Fingers];
	public int[] fingerClaims { get { return claims; } }
	public bool[] myTouch { get { return menuClaims; } }

	void Update () {
		if (instance == null)
			instance = this;
		RectTransform rect = transform as RectTransform;
		foreach (Touch t in Input.touches) {
			int id = t.fingerId;
			if (id < 0 || id >= Fingers)
				continue;
			currentTouch = id;
			position = t.position;
			if (t.phase == TouchPhase.Began) {
				onControl[id] = OnAnyControl (t.position);
				// Off every control nothing can claim it yet: drop claims of controls gone while held.
				if (!onControl[id]) {
					claims[id] = 0;
					menuClaims[id] = false;
				}
				if (rect != null && RectTransformUtility.RectangleContainsScreenPoint (rect, t.position)) {
					Send ("ButtonPressed");
					Send ("GUIPressed");
					Send ("AnaloguePressed");
				}
			}
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				// A weapon hears only the end of a touch that it could have aimed with.
				if (rect != null || !onControl[id]) {
					Send ("TouchEnded");
					Send ("ButtonPressEnded");
				}
			} else {
				if (t.phase == TouchPhase.Moved && claims[id] != 0)
					Send ("AnalogueMoved");
				if (!onControl[id] && claims[id] == 0 && !menuClaims[id])
					Send ("TouchedScreen");
			}
		}
	}

	// True when the point lies on the rectangle of any active UI control.
	static bool OnAnyControl (Vector2 p) {
		foreach (TouchLogic c in FindObjectsOfType<TouchLogic> ()) {
			RectTransform r = c.transform as RectTransform;
			if (r != null && RectTransformUtility.RectangleContainsScreenPoint (r, p))
				return true;
		}
		return false;
	}

	void Send (string message) {
		gameObject.SendMessage (message, SendMessageOptions.DontRequireReceiver);
	}
}
