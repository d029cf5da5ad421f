using UnityEngine;

/// <summary>
/// Feeds a character's Animator its speed and posture and turns the art (localScale x, kept in
/// artscalecach) to face the way it travels. Weapons read artscalecach for their facing.
/// </summary>
public class animatorcontroller : MonoBehaviour {

	public Vector2 artscalecach;
	Transform mytrans;
	Animator myanim;

	void Awake () {
		mytrans = transform;
		myanim = GetComponent<Animator> ();
		artscalecach = mytrans.localScale;
	}

	// Same rule as animatorController_M: flip only when the speed points against the facing.
	void flipart (float currentspeed) {
		if ((currentspeed < 0 && artscalecach.x == 1) || (currentspeed > 0 && artscalecach.x == -1)) {
			artscalecach.x *= -1;
			Vector3 s = mytrans.localScale;
			s.x = artscalecach.x;
			mytrans.localScale = s;
		}
	}

	public void updatespeed (float currentspeed) {
		myanim.SetFloat ("speed", currentspeed);
		flipart (currentspeed);
	}

	public void updateisgrounded (bool isgrounded) {
		myanim.SetBool ("isgrounded", isgrounded);
	}

	public void updateiscrouching (bool iscrouching) {
		myanim.SetBool ("iscrouching", iscrouching);
	}
}
