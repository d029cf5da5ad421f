using UnityEngine;
using UnityEngine.Networking;

public class PlayerName : NetworkBehaviour
{

    // Use this for initialization
    void Start()
    {
       // Other scripts find the local player by this exact name, such as the pickup check in
       // Player_Pick_Weapon.
       if(isLocalPlayer) gameObject.name = "Player";
    }

}
