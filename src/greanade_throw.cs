/*
 * Five seconds after it starts the grenade explodes: each local player body within 4 units is
 * knocked away, slowed and damaged less the farther it is, gets the thrower's person_no as
 * lastHit, and a blast prefab shows for 0.4 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
public class greanade_throw : MonoBehaviour 
{
	[HideInInspector]public string Player;
	[HideInInspector]public float explosionPower=5;
	public int person_no;
	float blastRadius=4;
	int decrease_amount=10;
	Collider2D[] hitColliders;
	LayerMask explosionLayers;
	List<GameObject> already_hit;
	public GameObject blast;
	float ini_time;
	float max_time=5f;
		// Use this for initialization
	void Start () 
	{
		explosionLayers=1<<8 | 1<<9 |1<<10 |1<<11;
		ini_time=Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time>ini_time+max_time)
		{
			ExplosionWork(transform.position);
			Destroy(this.gameObject);
			GameObject g;
			g = Instantiate(blast, transform.position,this.transform.rotation);
			Destroy(g,0.4f);
		}
	}
	void ExplosionWork( Vector2 explosionPoint)
	{
		hitColliders=Physics2D.OverlapCircleAll(explosionPoint,blastRadius,explosionLayers);
		already_hit=new List<GameObject>();
		for(int i=0; i<hitColliders.Length; i++)
		{
			float val=Vector2.Distance(hitColliders[i].transform.position,explosionPoint)/blastRadius;
			// already_hit keeps an object with several colliders in the circle from being hit
			// twice; val below 1 also keeps each axis offset under 4.
			if(hitColliders[i].GetComponentInParent<Rigidbody2D>()!=null &&  val<1 && hitColliders[i].GetComponent<Player_Health>()!=null && !already_hit.Contains(hitColliders[i].gameObject) && 
			   hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>()!=null && hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>().isLocalPlayer)
			{
				already_hit.Add(hitColliders[i].gameObject);
				hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>().lastHit=person_no;
				Vector2 dir;
				if(hitColliders[i].transform.position.x-explosionPoint.x>0)
				{
				   // Pushes away from the centre, harder when closer: 1 unit right gives (4−1)×5 =
				   // 15, 1 unit left gives −15, and an offset of exactly 0 pushes left by 20.
				   dir.x=-(hitColliders[i].transform.position.x-explosionPoint.x-blastRadius)*explosionPower;
				}
				else
				{
				   dir.x=-(hitColliders[i].transform.position.x-explosionPoint.x+blastRadius)*explosionPower;					
				}
				if(hitColliders[i].transform.position.y-explosionPoint.y>0)
				{
				   dir.y=-(hitColliders[i].transform.position.y-explosionPoint.y-blastRadius)*explosionPower;
				}
				else
				{
				   // Targets level with or below the centre get a fixed upward explosionPower×2
				   // instead.
				   dir.y=explosionPower*2;					
				}
				if(hitColliders[i].GetComponent<playercntroller_M>()!=null)
				{
					hitColliders[i].GetComponent<playercntroller_M>().set_restruct_movement(0.7f*(1-val));
				}
				else if(hitColliders[i].GetComponent<Enemy_Movement_AI>()!=null)
				{
					hitColliders[i].GetComponent<Enemy_Movement_AI>().set_restruct_movement(0.7f*(1-val));
				}
				// val 0.25 deals (int)(7.5 + 2) = 9; near the edge damage falls to 2.
				hitColliders[i].GetComponent<Player_Health>().Decrease_Health((int)(decrease_amount*(1-val)+2));
				// The knockback replaces the body's velocity rather than adding to it.
				hitColliders[i].GetComponentInParent<Rigidbody2D>().velocity=dir;
			}
		}
	}
}
