/*
 * Drives player movement from an on-screen pad. A horizontal drag sets the run input, and a
 * vertical drag jumps above 0.3 or crouches below -0.3. The SorM preference picks either the
 * playercontroller or the playercntroller_M reference in Find_Player and is read again on every
 * call, so it must not change afterwards or the reference that was never set gets used. Press and
 * release claim and free the finger in TouchLogic.instance.fingerClaims.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class AnalogueControllerMovement : TouchLogic
{
	private bool isPressed;

	private playercontroller pc;

	private Transform mytrans;

	private Image bgImg;

	private Image joystickImg;

	private Vector3 inputVector;

	private playercntroller_M pcs;

	private int thisfingerid = 64;

	private void Start()
	{
		// Kept only when the Analogue preference is non-zero.
		if (PlayerPrefs.GetInt("Analogue",0) == 0)
			Destroy(gameObject);
		this.mytrans = base.transform;
		this.bgImg = base.GetComponent<Image>();
		this.joystickImg = base.transform.GetChild(0).GetComponent<Image>();
	}

	public void Find_Player()
	{
		if (PlayerPrefs.GetInt ("SorM", 0) == 0)
			this.pc = GameObject.Find("Player").GetComponentInChildren<playercontroller>();
		else
			this.pcs = GameObject.Find ("Player").GetComponentInChildren<playercntroller_M>();
	}

	private void AnaloguePressed()
	{
        if (!this.isPressed)
		{
            this.thisfingerid = base.currentTouch;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 1;
			this.isPressed = true;
			TouchLogic.inImageAnlogue = true;
			// Applies the touch at once, so a press away from centre moves the player without
			// waiting for a drag.
			this.AnalogueMoved();
		}
	}

        private void TouchEnded()
	{
            if (base.currentTouch == this.thisfingerid && this.isPressed)
		{
			this.isPressed = false;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 0;
            this.inputVector = Vector3.Lerp (this.inputVector, Vector3.zero, 1f);
			this.joystickImg.rectTransform.anchoredPosition = Vector3.Lerp (this.joystickImg.rectTransform.anchoredPosition, Vector3.zero, 1f);
			TouchLogic.inImageAnlogue = false;
			// Release stops running and ends any crouch started by a downward drag.
			if (PlayerPrefs.GetInt("SorM",0) == 0)
				this.pc.startmoving(0f);
			else
				this.pcs.startmoving (0f);
			if (PlayerPrefs.GetInt ("SorM", 0) == 0)
				this.pc.CrouchA (false);
			else
				this.pcs.CrouchA(false);
		}
	}

	private void AnalogueMoved()
	{
		if(this.isPressed)
		{
			Vector2 localPoint;
			if(((base.currentTouch == this.thisfingerid && this.isPressed) && RectTransformUtility.ScreenPointToLocalPointInRectangle(this.bgImg.rectTransform, new Vector2(TouchLogic.position.x, TouchLogic.position.y), null, out localPoint)))
			{
				localPoint.x = localPoint.x / this.bgImg.rectTransform.sizeDelta.x;
				localPoint.y = localPoint.y / this.bgImg.rectTransform.sizeDelta.y;
				// Same mapping as the aim pad: a point at (-50, 50) in a 100 by 100 pad gives (0,
				// 0, 0).
				this.inputVector = new Vector3(localPoint.x * 2f + 1f, 0f, localPoint.y * 2f - 1f);
				this.inputVector = (this.inputVector.magnitude > 1f) ? this.inputVector.normalized : this.inputVector;
				// A strong rightward push snaps toward full speed: (0.9, 0, 0.1) has magnitude
				// about 0.906, and 0.9 / 0.78 exceeds 1, so about 0.994 is passed instead of 0.9.
				if (PlayerPrefs.GetInt ("SorM", 0) == 0)
					this.pc.startmoving(((this.inputVector.x/0.78f) > 1f) ? this.inputVector.normalized.x : this.inputVector.x);
				else
					this.pcs.startmoving(((this.inputVector.x/0.78f) > 1f) ? this.inputVector.normalized.x : this.inputVector.x);
				// Between -0.3 and 0.3 the crouch is released on each move, so easing back toward
				// centre stands the player up.
				if(this.inputVector.z > 0.3f)
				{
					if (PlayerPrefs.GetInt ("SorM", 0) == 0)
						this.pc.Jump();
					else
						this.pcs.Jump();
				} else if(this.inputVector.z < -0.3f)
				{
					if (PlayerPrefs.GetInt ("SorM", 0) == 0)
						this.pc.CrouchA(true);
					else
						this.pcs.CrouchA(true);
				} else
				{
					if (PlayerPrefs.GetInt ("SorM", 0) == 0)
						this.pc.CrouchA(false);
					else
						this.pcs.CrouchA(false);
				}
				this.joystickImg.rectTransform.anchoredPosition = new Vector3(this.inputVector.x * (this.bgImg.rectTransform.sizeDelta.x / 3f), this.inputVector.z * (this.bgImg.rectTransform.sizeDelta.y / 3f), 0f);
			}
		}
	}

	private void TouchedScreen()
	{
	}
}
