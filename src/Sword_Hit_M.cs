/*
 * Each frame casts a ray from the sword along its current facing against layer 8 and flags any
 * object named Player with a Player_Health child as sword-hit, storing the owner's personal_no as
 * its lastHit. The facing comes from the animator's cached x scale and this transform's own, with
 * a temporary 180° turn about Y whenever the animator's is not 1.
 */
using UnityEngine;

public class Sword_Hit_M : MonoBehaviour {
	
	int decrease_amount=1;
	Transform mytrans;
	Vector2 artscalecach;
	LayerMask canhurt;
	int p_no;
	float width;
	animatorcontroller myanim;
	
	Google_Play_Manager google;
	/// <summary>
	/// With initial_time starting at 0, the local player's first achievement report comes once
	/// Time.time passes 10 seconds.
	/// </summary>
	float break_time=10f;
	float initial_time;

	playercntroller_M pc;
	
	// Use this for initialization
	void Start () 
	{
		google=GameObject.Find("Google Play Manager").GetComponent<Google_Play_Manager>();
		canhurt=1<<8;
		myanim=this.GetComponentInParent<animatorcontroller>();
		mytrans=this.transform;
		artscalecach=mytrans.localScale;
		// Measured once at Start: a width of 2.5 gives a reach of 2.0 for every ray below.
		width = GetComponent<SpriteRenderer>().bounds.size.x;
		pc=transform.parent.GetComponent<playercntroller_M>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time>initial_time+break_time && pc.localPlayer){
			initial_time=Time.time;
			google.AchievementSword();
		}
		artscalecach=mytrans.localScale;
		
		// Only an exact 1 counts as one way; any other scale value, such as -1, takes the else
		// paths.
		if(myanim.artscalecach.x==1)
		{
			if(artscalecach.x==1)
			{
				// Raycast gates the costlier RaycastAll, which then gathers every layer-8 hit on
				// the same ray.
				if(Physics2D.Raycast(mytrans.position, mytrans.right, width*0.8f, canhurt))
				{
					RaycastHit2D[] hitall=Physics2D.RaycastAll(mytrans.position, mytrans.right, width*0.8f, canhurt);
					for(int i=0; i<hitall.Length; i++)
					{
						if(hitall[i].transform.GetComponentInChildren<Player_Health>()!=null )
						{
							// Hits count only on an object named Player, and only when the sword's
							// grandparent has some other name.
							if(hitall[i].transform.name=="Player" && transform.parent.transform.parent.name!="Player")
							{
								hitall[i].transform.GetComponentInChildren<Player_Health>().player_hit_sword=true;
								// Read on the first hit and cached; a personal_no of 0 makes it
								// read again on later hits.
								if(p_no==0)
								p_no=transform.parent.transform.parent.GetComponent<Player_SyncController>().personal_no;
								hitall[i].transform.GetComponent<Player_SyncController>().lastHit=p_no;
							}
						}
					}
				}
			}else
			if(Physics2D.Raycast(mytrans.position, -mytrans.right, width*0.8f, canhurt))
			{
				RaycastHit2D[] hitall=Physics2D.RaycastAll(mytrans.position, -mytrans.right, width*0.8f, canhurt);
				for(int i=0; i<hitall.Length; i++)
				{
					if(hitall[i].transform.GetComponentInChildren<Player_Health>()!=null )
					{
						if(hitall[i].transform.name=="Player" && transform.parent.transform.parent.name!="Player")
						{
							hitall[i].transform.GetComponentInChildren<Player_Health>().player_hit_sword=true;
							if(p_no==0)
							p_no=transform.parent.transform.parent.GetComponent<Player_SyncController>().personal_no;
							hitall[i].transform.GetComponent<Player_SyncController>().lastHit=p_no;
						}
					}
				}
			}
		}else
		if(artscalecach.x==1)
		{
			Vector2 pos=mytrans.position;
			// The 180° turn about Y mirrors mytrans.right horizontally so the ray follows the
			// flipped facing; the pivot is the sword's own position, so pos stays valid.
			mytrans.RotateAround(mytrans.position,new Vector3(0,1, 0),180);
			if(Physics2D.Raycast(pos, mytrans.right, width*0.8f, canhurt))
			{
				RaycastHit2D[] hitall=Physics2D.RaycastAll(pos, mytrans.right, width*0.8f, canhurt);
				for(int i=0; i<hitall.Length; i++)
				{
					if(hitall[i].transform.GetComponentInChildren<Player_Health>()!=null )
					{
						if(hitall[i].transform.name=="Player" && transform.parent.transform.parent.name!="Player")
						{
							hitall[i].transform.GetComponentInChildren<Player_Health>().player_hit_sword=true;
							if(p_no==0)
							p_no=transform.parent.transform.parent.GetComponent<Player_SyncController>().personal_no;
							hitall[i].transform.GetComponent<Player_SyncController>().lastHit=p_no;
						}
					}
				}
			}
			// Undoes the turn so the sword ends the frame with the orientation it began with.
			mytrans.RotateAround(mytrans.position,new Vector3(0,1, 0),180);
		}else
		{
			Vector2 pos=mytrans.position;
			mytrans.RotateAround(mytrans.position,new Vector3(0,1, 0),180);
			if(Physics2D.Raycast(pos, -mytrans.right, width*0.8f, canhurt))
			{
				RaycastHit2D[] hitall=Physics2D.RaycastAll(pos, -mytrans.right, width*0.8f, canhurt);
				for(int i=0; i<hitall.Length; i++)
				{
					if(hitall[i].transform.GetComponentInChildren<Player_Health>()!=null )
					{
						if(hitall[i].transform.name=="Player" && transform.parent.transform.parent.name!="Player")
						{
							hitall[i].transform.GetComponentInChildren<Player_Health>().player_hit_sword=true;
							if(p_no==0)
							p_no=transform.parent.transform.parent.GetComponent<Player_SyncController>().personal_no;
							hitall[i].transform.GetComponent<Player_SyncController>().lastHit=p_no;
						}
					}
				}
			}
			mytrans.RotateAround(mytrans.position,new Vector3(0,1, 0),180);
		}
		
	}
}
