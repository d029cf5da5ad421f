/*
 * Points the sword toward a held touch or an analogue stick vector and plays its sound while
 * aiming. Each aim sets the sword's x scale to 1 or -1, depending on whether the target lies in
 * front of or behind the character. It then builds a rotation that keeps only the z part of a look
 * rotation.
 */
using UnityEngine;

public class SwordMove : TouchLogic {
	private bool isPressed;
	private Camera cam;
	private float halfscreenwidth;
	private Transform mytrans;
	/// <summary>
	/// This is the finger currently aiming. It is replaced with currentTouch when a press is taken.
	/// </summary>
	private int thisfingerid = 64;
	private Vector2 artscalecach;
	private animatorcontroller myanim; 
	private int ana_or_butt;
	
	private AudioSource As;

	// Use this for initialization
	void Start () {
		As = GetComponent<AudioSource> ();
		ana_or_butt = PlayerPrefs.GetInt ("Analogue", 0);

		cam = Camera.main;
		ana_or_butt = 0; 
		// The half width uses integer division, so 1081 pixels gives 540.
		halfscreenwidth = cam.pixelWidth / 2;
		myanim = GetComponentInParent<animatorcontroller> ();

		mytrans = transform;
		artscalecach = mytrans.localScale;
	}

	//continue pressing
	void TouchedScreen () {
		// A new press is taken only while no finger is held. After that, only the same finger
		// keeps steering.
		if (!isPressed || (currentTouch == thisfingerid && isPressed)) {
			if (ana_or_butt == 0) {
				if (!As.isPlaying) {
					As.Play ();
				}
				Vector3 position, direction;
				Quaternion newRotation;
				Ray ray = Camera.main.ScreenPointToRay (TouchLogic.position);
				position = ray.origin;
				position.z = 0;
				direction = position - mytrans.position;
				direction.z = 0;
				newRotation = Quaternion.LookRotation (direction);
				// A touch past the middle, behind the character, flips the sword. For example,
				// with a width of 1080, x = 800 and the character facing -1 give a scale of -1.
				if ((TouchLogic.position.x > halfscreenwidth && myanim.artscalecach.x == -1) ||(TouchLogic.position.x < halfscreenwidth && myanim.artscalecach.x == 1)) {
					artscalecach.x = -1;
					mytrans.localScale = artscalecach;
					// The look rotation's x component is moved into z, with its sign set by the
					// flip, and x and y are then cleared.
					newRotation.z = newRotation.x;
				} else {
					artscalecach.x = 1;
					mytrans.localScale = artscalecach;
					newRotation.z = -newRotation.x;
				}
				newRotation.x = newRotation.y = 0;
				mytrans.rotation = newRotation;

				thisfingerid = currentTouch;
				isPressed = true;
			}
		}
	}

	public void AnalogueTouchedScreen (Vector2 value) {
		if (!As.isPlaying) {
			As.Play ();
		}

		Vector3 direction;
		Quaternion newRotation;
		direction = value - Vector2.zero;
		direction.z = 0;
		newRotation = Quaternion.LookRotation (direction);
		// The stick value is measured from the origin. When x is exactly 0, the else branch sets
		// the scale to 1.
		if ((value.x >0f && myanim.artscalecach.x == -1) ||(value.x <0f && myanim.artscalecach.x == 1)) {
			artscalecach.x = -1;
			mytrans.localScale = artscalecach;
			newRotation.z = newRotation.x;
		} else {
			artscalecach.x = 1;
			mytrans.localScale = artscalecach;
			newRotation.z = -newRotation.x;
		}
		newRotation.x = newRotation.y = 0;
		mytrans.rotation = newRotation;
	}
	//called once upon release
	void TouchEnded(){
		// Only the finger that started aiming can release it.
		if (currentTouch == thisfingerid && isPressed && ana_or_butt == 0) {
			isPressed = false;
		}
	}
}
