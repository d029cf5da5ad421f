/*
 * Five seconds after it starts, the bomb looks for the local player within 4 units, flashes the
 * screen longer the closer they stand, then removes itself and shows the blast prefab for half a
 * second.
 */
using UnityEngine;
using System.Collections.Generic;
public class flash_bomb : MonoBehaviour 
{
	[HideInInspector]public string Player;
	[HideInInspector]public float explosionPower=5;
	float blastRadius=4;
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
			// Destroy only takes effect after this frame, so transform.position is still valid for
			// the Instantiate below.
			Destroy(this.gameObject);
			GameObject g;
			g = Instantiate(blast, transform.position,this.transform.rotation);
			Destroy(g,0.5f);
		}
	}
	void ExplosionWork( Vector2 explosionPoint)
	{
		hitColliders=Physics2D.OverlapCircleAll(explosionPoint,blastRadius,explosionLayers);
		already_hit=new List<GameObject>();
		for(int i=0; i<hitColliders.Length; i++)
		{
			float val=Vector2.Distance(hitColliders[i].transform.position,explosionPoint)/blastRadius;
			if(hitColliders[i].GetComponentInParent<Rigidbody2D>()!=null &&  val<1 && hitColliders[i].GetComponent<Player_Health>()!=null && !already_hit.Contains(hitColliders[i].gameObject) && 
			   hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>()!=null && hitColliders[i].transform.parent.gameObject.GetComponent<Player_SyncController>().isLocalPlayer)
			{
				// One unit away gives val 0.25 and 3.3×0.75 ≈ 2.48; UpdateFlashScreen sets alpha
				// to the seconds left, so the flash fades out over that span.
				GameObject.Find("Ui/Canvas").transform.GetChild(0).GetComponent<UpdateFlashScreen>().setvalue(3.3f*(1-val));
			}
		}
	}
}
