/*
 * Shows a jump button when the Analogue preference is 1. A press calls Jump once on whichever
 * controller the SorM preference selects, claims the finger in TouchLogic.instance.fingerClaims
 * and enlarges the button by 1.4. Holding does not jump again. The release of the same finger
 * frees the claim and shrinks the button back. Find_Player must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpButton : TouchLogic
{
	private bool isPressed;

	private playercontroller pc;

	private playercntroller_M pcs;

	private Vector2 myscale;

	private Transform mytrans;

	private int thisfingerid = 64;

	private void Start()
	{
		if(PlayerPrefs.GetInt("Analogue",0) == 1)
		Destroy (gameObject);
		this.mytrans = base.transform;
	}

	public void Find_Player()
	{
		if (PlayerPrefs.GetInt ("SorM", 0) == 0)
			this.pc = GameObject.Find("Player").GetComponentInChildren<playercontroller>();
		else
			this.pcs = GameObject.Find ("Player").GetComponentInChildren<playercntroller_M>();
	}

	private void GUIPressed()
	{
		if (!this.isPressed) {
			if (PlayerPrefs.GetInt ("SorM", 0) == 0)
				this.pc.Jump ();
			else
				this.pcs.Jump();
			this.thisfingerid = base.currentTouch;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 1;
			this.myscale = this.mytrans.localScale;
			this.myscale.x *= 1.4f;
			this.myscale.y *= 1.4f;
			this.mytrans.localScale = this.myscale;
			this.isPressed = true;
		}
	}

        private void TouchEnded()
	{
            if (base.currentTouch == this.thisfingerid && this.isPressed)
		{
			this.isPressed = false;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 0;
			this.myscale = this.mytrans.localScale;
			// Dividing by the same 1.4 restores the size captured on press.
			this.myscale.x /= 1.4f;
			this.myscale.y /= 1.4f;
			this.mytrans.localScale = this.myscale;
		}
	}

	private void TouchedScreen()
	{
	}
}
