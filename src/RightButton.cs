/*
 * Shows a move-right button when the Analogue preference is 1. A press calls startmoving(1) on
 * whichever controller the SorM preference selects, claims the finger in
 * TouchLogic.instance.fingerClaims and enlarges the button by 1.4. Only the release of that same
 * finger calls startmoving(0), frees the claim and shrinks the button back. Find_Player must run
 * before a press.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightButton : TouchLogic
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
				this.pc.startmoving (1f);
			else
				this.pcs.startmoving (1f);
			// Remembering the finger lets a second touch on the button be ignored until this one
			// is released.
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
			if (PlayerPrefs.GetInt ("SorM", 0) == 0)
				this.pc.startmoving (0f);
			else
				this.pcs.startmoving(0f);
			this.isPressed = false;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 0;
			this.myscale = this.mytrans.localScale;
			this.myscale.x /= 1.4f;
			this.myscale.y /= 1.4f;
			this.mytrans.localScale = this.myscale;
		}
	}

	private void TouchedScreen()
	{
	}
}
