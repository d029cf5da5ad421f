/*
 * Applies sword damage to objects on layer 8 by casting 2D rays along the blade, at most once
 * every 0.1 seconds. Start caches the parent animatorcontroller, the sprite width and the start
 * time. Each damage pass compares the character's facing with the sword's x scale to choose a ray
 * direction. Every hit object that has a Player_Health in its children loses decrease_amount.
 */
using UnityEngine;

public class SwordHit_E : MonoBehaviour {
	private Transform mytrans;
	private Vector2 artscalecach;
	private LayerMask canhurt;
	private float width;

	private int decrease_amount = 1;
	private float hit_break = 0.1f;
	private float initialtim;
	private animatorcontroller myanim; 
	// Use this for initialization
	void Start () {
		canhurt = 1 << 8;
		myanim = GetComponentInParent<animatorcontroller> ();

		mytrans = transform;
		artscalecach = mytrans.localScale;
		// The sprite width is read once in world units. The reach is 0.8 of it, so a width of 2.5
		// gives 2 units.
		width = gameObject.GetComponent<SpriteRenderer> ().bounds.size.x;
		initialtim = Time.time;
	}

	// Update is called once per frame
	void Update () {
		// The timer resets only when a pass runs. At 60 fps the interval is about six frames, so a
		// target that stays in reach loses about ten health per second.
		if(Time.time > initialtim+hit_break){
			initialtim = Time.time;
			//left right facing
			artscalecach = mytrans.localScale;
			// A value of 1 in the parent's cached scale means the character faces right. The
			// sword's own scale of 1 or -1 then picks the ray along or against mytrans.right.
			if (myanim.artscalecach.x == 1) {//character right facing
				if (artscalecach.x == 1) { //same facing direction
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
					// ori is saved before the half turn about Y. The turn reverses mytrans.right,
					// so the cast direction flips while the start point stays the same.
					mytrans.RotateAround (mytrans.position, new Vector3 (0, 1, 0), 180);
					if (Physics2D.Raycast(ori, mytrans.right, width*0.8f, canhurt)) {
						RaycastHit2D[] hit = Physics2D.RaycastAll (ori, mytrans.right, width * 0.8f, canhurt);
						for (int i = 0; i < hit.Length; i++) {
							if(hit[i].transform.GetComponentInChildren<Player_Health> ()!=null){
								hit[i].transform.GetComponentInChildren<Player_Health> ().Decrease_Health (decrease_amount);
							}
						}
					}
					// This turns the sword back, so it keeps its pose for the next frame.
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
}
