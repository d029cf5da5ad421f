/*
 * A pickup sprite that stops falling when it reaches the floor layer. When a player's box collider
 * touches it, the pickup sets that player's selected weapon, destroys itself and asks the sync
 * controller to relay the destruction.
 */
using UnityEngine;

public class Player_Pick_Weapon : MonoBehaviour {

    LayerMask floor;
    Game_Manager gm;
    Weapon_Select_In_Player P_Sync;
    public Sprite [] weapon_sprite;
    int weapon_on;
    void Start()
    {
        // Only bit 11 is set, so the mask matches layer 11, the floor.
        floor = 1 << 11;
    }
    public void ActualWeapon(int no)
    {
        GetComponent<SpriteRenderer>().sprite = weapon_sprite[no];
        weapon_on = no;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        
        if ((1 << col.gameObject.layer & floor.value) != 0)
        {
            Destroy(gameObject.GetComponent<Rigidbody2D>());
    
        }
        if (col.transform.parent != null)
        {
            if (col.transform.parent.name == "Player")
            {
                if ((col as BoxCollider2D))
                {
                    if (P_Sync == null)
                    {
                        P_Sync = col.transform.parent.GetComponent<Weapon_Select_In_Player>();
                    }
                    // Slots are numbered from 1, so sprite index 2 selects weapon 3.
                    P_Sync.selected_Weapon = weapon_on + 1;
                    P_Sync.updateWeaponSelect();
                    Destroy(gameObject);
                // This still runs because Destroy takes effect at the end of the frame.
                P_Sync.gameObject.GetComponent<Player_SyncController>().TransmitDestroyWeapon();

                }

            }
        }

    }
}
