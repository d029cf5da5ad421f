/*
 * After touching a layer-11 collider the cube drops its Rigidbody2D and counts as placed; only
 * then do box colliders under a parent named Player report entering and leaving through that
 * parent's Player_SyncController, with the inside flag letting only real changes through.
 */
using UnityEngine;

public class Cube_SyncPosition : MonoBehaviour 
{
	LayerMask floor;
	Game_Manager gm;
	Player_SyncController P_Sync;
	bool inside;
	bool placed_well;
	// Use this for initialization
	void Start () 
	{
		// Mask holding only layer 11, tested bit by bit in OnTriggerEnter2D.
		floor=1<<11;
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(((1<<col.gameObject.layer) & floor)!=0)
		{
			Destroy(gameObject.GetComponent<Rigidbody2D>());
			placed_well=true;
		}
		if(col.transform.parent!=null && col.transform.parent.name=="Player" && col is BoxCollider2D && placed_well)
		{
			if(P_Sync==null)
			{
				 P_Sync=col.transform.parent.GetComponent<Player_SyncController>();
			}
			if(!inside)
			{
				inside=true;
				P_Sync.TransmitAccessInOut(true);
			}
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
	
		if(col.transform.parent!=null && col.transform.parent.name=="Player" && col is BoxCollider2D && placed_well)
		{
			if(P_Sync==null)
			{
				P_Sync=col.transform.parent.GetComponent<Player_SyncController>();
			}

			if(inside)
			{
				inside=false;
				P_Sync.TransmitAccessInOut(false);
			}
		}
	}
}
