/*
 * Deals sword damage by casting 2D rays along the blade every frame, and calls AchievementSword on
 * the Google_Play_Manager about every ten seconds. Start caches the parent animatorcontroller, the
 * sprite width and the layer mask. Update compares the character's facing (myanim.artscalecach.x)
 * with the sword's own x scale to choose a ray direction, then takes decrease_amount off each hit
 * object that has a Player_Health in its children.
 */
using UnityEngine;

public class SwordHit : MonoBehaviour {
	private Transform mytrans;
	private Vector2 artscalecach;
	private LayerMask canhurt;
	private float width;
	private int decrease_amount = 1;
	private float break_time = 10f;
	private Google_Play_Manager google;
	private animatorcontroller myanim; 
	private float initial_time;
	// Use this for initialization
	void Start () {
	    
		google = GameObject.Find ("Google Play Manager").GetComponent<Google_Play_Manager> ();
		// Only colliders on layer 10 are hit by the casts.
		canhurt = 1 << 10;
		myanim = GetComponentInParent<animatorcontroller> ();

		mytrans = transform;
		artscalecach = mytrans.localScale;
		// The width is read once, in world units. Rays reach 0.8 of it, so a width of 2 gives a
		// 1.6 unit reach. Later scale changes don't alter it.
		width = gameObject.GetComponent<SpriteRenderer> ().bounds.size.x;
	}

	// Update is called once per frame
	void Update () {
		// initial_time starts at 0, so the first achievement call comes once Time.time passes 10,
		// then once per 10-second window.
		if(Time.time > initial_time+break_time){
			initial_time = Time.time;
			google.AchievementSword ();
		}

		//left right facing
		artscalecach = mytrans.localScale;
		if (myanim.artscalecach.x == 1) {//character right faedcing
			if (artscalecach.x == 1) { //same facing direction
				// The single Raycast is a quick test. RaycastAll then returns every collider on
				// the ray, so several targets can be hurt in one frame, and again on each frame
				// they stay in reach.
				if (Physics2D.Raycast (mytrans.position, mytrans.right, width * 0.8f, canhurt)) {
					RaycastHit2D[] hit = Physics2D.RaycastAll (mytrans.position, mytrans.right, width * 0.8f, canhurt);
					for (int i = 0; i < hit.Length; i++) {
						if(hit[i].transform.GetComponentInChildren<Player_Health> ()!=null){
							hit[i].transform.GetComponentInChildren<Player_Health> ().Decrease_Health (decrease_amount);
						}
					}
				}
			} else if (Physics2D.Raycast(mytrans.position, -mytrans.right, width*0.8f, canhurt)) {
				RaycastHit2D[] hit = Physics2D.RaycastAll (mytrans.position, -mytrans.right, width * 0.8f, canhurt);
				for (int i = 0; i < hit.Length; i++) {
					if(hit[i].transform.GetComponentInChildren<Player_Health> ()!=null){
						hit[i].transform.GetComponentInChildren<Player_Health> ().Decrease_Health (decrease_amount);
					}
				}
			}
		} else {//character facing left
			if (artscalecach.x == 1) { //char facing left aiming right
				Vector2 ori = mytrans.position;
				// A half turn about Y reverses mytrans.right, so the cast runs opposite to the
				// unturned direction. The turn is about the sword's own position.
				mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180);
				if (Physics2D.Raycast(ori, mytrans.right, width*0.8f, canhurt)) {
					RaycastHit2D[] hit = Physics2D.RaycastAll (ori, mytrans.right, width * 0.8f, canhurt);
					for (int i = 0; i < hit.Length; i++) {
						if(hit[i].transform.GetComponentInChildren<Player_Health> ()!=null){
							hit[i].transform.GetComponentInChildren<Player_Health> ().Decrease_Health (decrease_amount);
						}
					}
				}
				// The second half turn restores the rotation from before the cast.
				mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180);
			} else {//char facing left aiming left
				Vector2 ori = mytrans.position;
				mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180);
				if (Physics2D.Raycast(ori, -mytrans.right, width*0.8f, canhurt)) {
					RaycastHit2D[] hit = Physics2D.RaycastAll (ori, -mytrans.right, width * 0.8f, canhurt);
					for (int i = 0; i < hit.Length; i++) {
						if(hit[i].transform.GetComponentInChildren<Player_Health> ()!=null){
							hit[i].transform.GetComponentInChildren<Player_Health> ().Decrease_Health (decrease_amount);
						}
					}
				}
				mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180);
			} 

		}
	}
}
