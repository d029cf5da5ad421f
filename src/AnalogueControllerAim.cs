/*
 * Turns a finger dragged over an on-screen pad into an aim direction for the player's selected
 * weapon. A press claims that finger in the shared TouchLogic.instance.fingerClaims table. Each
 * move by the same finger maps its position to a vector, passes it to the weapon script on the
 * selected child of pc, and fires once the drag leaves the unit circle. Its release frees the
 * claim and recentres the knob. Find_Player must run before any move, since moves read pc.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class AnalogueControllerAim : TouchLogic
{
	private bool isPressed;

	private GameObject pc;

	private Transform mytrans;

	private Image bgImg;

	private Image joystickImg;

	private Vector3 inputVector;

	/// <summary>
	/// While true, moves are ignored; only TouchEnded in this class sets it back to false.
	/// </summary>
	public bool changed;

	private int thisfingerid = 64;

	public int weapon = 2;

	private void Start()
	{
		// The pad is kept only when the Analogue preference is non-zero; Destroy takes effect
		// after this frame, so the lookups below still run.
		if(PlayerPrefs.GetInt("Analogue",0) == 0)
			Destroy(gameObject);
		this.mytrans = base.transform;
		this.bgImg = base.GetComponent<Image>();
		this.joystickImg = base.transform.GetChild(0).GetComponent<Image>();
	}

	public void Find_Player()
	{
		this.pc = GameObject.Find("Player").transform.GetChild(0).gameObject;
	}

	private void AnaloguePressed()
	{
        if (!this.isPressed)
		{
            this.thisfingerid = base.currentTouch;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 1;
			this.isPressed = true;
			TouchLogic.inImageAnlogue = true;
		}
	}

        private void TouchEnded()
	{
            if (base.currentTouch == this.thisfingerid && this.isPressed)
		{
			this.isPressed = false;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 0;
			// A Lerp with t of 1 returns its target, so the vector and the knob are set straight
			// to zero.
			this.inputVector = Vector3.Lerp (this.inputVector, Vector3.zero, 1f);
			this.joystickImg.rectTransform.anchoredPosition = Vector3.Lerp (this.joystickImg.rectTransform.anchoredPosition, Vector3.zero, 1f);
			TouchLogic.inImageAnlogue = false;
			this.changed = false;
		}
	}

	private void AnalogueMoved()
	{
		if (this.isPressed) {
			Vector2 localPoint;
			if (((base.currentTouch == this.thisfingerid && this.isPressed) && !this.changed) && RectTransformUtility.ScreenPointToLocalPointInRectangle (this.bgImg.rectTransform, new Vector2 (TouchLogic.position.x, TouchLogic.position.y), null, out localPoint)) {
				// Scale the point into fractions of the pad size; with the offsets below, a point
				// at (-50, 50) in a 100 by 100 pad becomes (-0.5, 0.5) and then (0, 0, 0).
				localPoint.x /= this.bgImg.rectTransform.sizeDelta.x;
				localPoint.y /= this.bgImg.rectTransform.sizeDelta.y;
				this.inputVector = new Vector3 ((localPoint.x) * 2f + 1f, 0f, localPoint.y * 2f - 1f);
                    // The selected weapon index is offset by one to give the child index under pc.
                    this.weapon = this.pc.transform.parent.GetComponent<Weapon_Select_In_Player> ().selected_Weapon + 1;
				// Past the unit circle the vector is normalised and the weapon fires: (1.2, 0,
				// 0.9) has magnitude 1.5 and becomes (0.8, 0, 0.6).
				this.inputVector = this.inputVector.magnitude > 1f ? shoootAndNormalise (this.inputVector) : this.inputVector;
				Debug.Log (this.pc.transform.GetChild (weapon).name);

                    // Only the first of these weapon script types found on the child receives the
                    // aim; a child with none of them is left alone.
                    if (this.pc.transform.GetChild (weapon).GetComponent<ShootBullet> () != null) {
                            this.pc.transform.GetChild (weapon).GetComponent<ShootBullet> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                    } else if (this.pc.transform.GetChild (weapon).GetComponent<ShootBullet_M> () != null) {
                            this.pc.transform.GetChild (weapon).GetComponent<ShootBullet_M> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                    } else if (this.pc.transform.GetChild (weapon).GetComponent<Throw_Perks> () != null) {
                            this.pc.transform.GetChild (weapon).GetComponent<Throw_Perks> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                    } else if (this.pc.transform.GetChild (weapon).GetComponent<SwordMove> () != null) {
                        this.pc.transform.GetChild (weapon).GetComponent<SwordMove> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                    } else if (this.pc.transform.GetChild (weapon).GetComponent<SwordMove_M> () != null) {
                            this.pc.transform.GetChild (weapon).GetComponent<SwordMove_M> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                    }
				// Knob travel is a third of the pad size on each axis: in a pad 300 wide, an x of
				// 1 puts the knob 100 units across.
				this.joystickImg.rectTransform.anchoredPosition = new Vector3 (this.inputVector.x * (this.bgImg.rectTransform.sizeDelta.x / 3f), this.inputVector.z * (this.bgImg.rectTransform.sizeDelta.y / 3f), 0f);
			}
		} else {
			return;
		}
	}

	private Vector3 shoootAndNormalise(Vector3 vec)
	{
		// The result is normalised, but the weapon is aimed with the field's raw value, because
		// the caller assigns the result only after this returns.
		Vector3 ret = vec.normalized;
        // Sword scripts are not checked here, so a drag past the circle with a sword selected only
        // normalises.
        if (this.pc.transform.GetChild (weapon).GetComponent<ShootBullet> () != null) {
                this.pc.transform.GetChild (weapon).GetComponent<ShootBullet> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                this.pc.transform.GetChild (weapon).GetComponent<ShootBullet> ().AnalogueShoot ();
        } 
		else if (this.pc.transform.GetChild (weapon).GetComponent<ShootBullet_M> () != null) {
                this.pc.transform.GetChild (weapon).GetComponent<ShootBullet_M> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                this.pc.transform.GetChild (weapon).GetComponent<ShootBullet_M> ().AnalogueShoot ();
        } 
		else if (this.pc.transform.GetChild (weapon).GetComponent<Throw_Perks> () != null) {
                this.pc.transform.GetChild (weapon).GetComponent<Throw_Perks> ().AnalogueTouchedScreen (new Vector2 (this.inputVector.x, this.inputVector.z));
                this.pc.transform.GetChild (weapon).GetComponent<Throw_Perks> ().AnalogueShoot ();
        }
		return ret;
	}

	private void TouchedScreen()
	{
	}
}
