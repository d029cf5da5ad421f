/*
 * When an object carrying a Player_SyncController collides with the mine, it explodes at the first
 * contact point: each local player body within 4 units is knocked away, slowed and damaged less
 * the farther it stands, gets person_no as lastHit, and the blast prefab appears there for 0.4
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;
public class mine : MonoBehaviour 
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
	// Use this for initialization
	void Start () 
	{
		explosionLayers=1<<8 | 1<<9 |1<<10 |1<<11;

	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.GetComponent<Player_SyncController>()!=null)
		{
			// Both the blast centre and the effect use the first contact point, not the mine's own
			// position.
			ExplosionWork(col.contacts[0].point);
			Destroy(this.gameObject);
			GameObject g;
			g = Instantiate(blast, col.contacts[0].point,this.transform.rotation);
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
			// already_hit stops an object being counted twice through several colliders; val below
			// 1 keeps each axis offset under 4, so every push points away from the centre.
			if(hitColliders[i].GetComponentInParent<Rigidbody2D>()!=null &&  val<1 && hitColliders[i].GetComponent<Player_Health>()!=null && !already_hit.Contains(hitColliders[i].gameObject) && 
			   hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>()!=null && hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>().isLocalPlayer)
			{
				already_hit.Add(hitColliders[i].gameObject);
				hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>().lastHit=person_no;
				Vector2 dir;
				if(hitColliders[i].transform.position.x-explosionPoint.x>0)
				{
				   // 2 units right gives (4−2)×5 = 10 and 2 units left gives −10, so the push
				   // grows as the target nears the centre.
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
				   // Targets not above the contact point get a fixed upward speed of
				   // explosionPower×2, 10 by default.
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
				// At val 0.5 the hit deals (int)(5 + 2) = 7 and restricts movement by 0.35.
				hitColliders[i].GetComponent<Player_Health>().Decrease_Health((int)(decrease_amount*(1-val)+2));
				hitColliders[i].GetComponentInParent<Rigidbody2D>().velocity=dir;
			}
			
		}
	}
}
