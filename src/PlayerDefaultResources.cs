/*
 * Wires a newly spawned networked player into scene objects: the main camera, the on-screen
 * controls, the perk buttons and the weapon-select slots each get a Find_Player or similar call.
 * Start handles a local player on a client that is not the server, or every player instance when
 * the SorM preference is 0. SetDefaut does the same full wiring for a local player that is also
 * the server, and runs only when called. The Analogue preference chooses between button and
 * joystick controls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PlayerDefaultResources : NetworkBehaviour
{

	// Use this for initialization
   public void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved SorM value the else
        // branch runs, which wires fewer objects and does not check isLocalPlayer.
        if (PlayerPrefs.GetInt("SorM") != 0)
        {if (isLocalPlayer&&!isServer)
            {
                //Camera follow
                Camera.main.GetComponent<Camera2DFollow>().Find_Target();
                // Unlike the else branch, this branch also links the stage manager, the player
                // body controller and the sync controller.
                GameObject.FindWithTag("Stage").GetComponent<Stage_Manager>().Find_M_Player();
                transform.FindChild("Player_Body").GetComponent<playercntroller_M>().FindGM();
                GetComponent<Player_SyncController>().SetDefaults();
                //Player default setup
                Transform tra = GameObject.Find("Ui").transform.FindChild("GUI user Controlls").transform;
                // Analogue 0, or no saved value, uses the four buttons; any other value, such as
                // 1, uses the two joystick children instead, and the other set is left unlinked.
                if (PlayerPrefs.GetInt("Analogue") == 0)
                {
                    tra.FindChild("Right_Button").GetComponent<RightButton>().Find_Player();
                    tra.FindChild("Left_Button").GetComponent<LeftButton>().Find_Player();
                    tra.FindChild("Jump_Button").GetComponent<JumpButton>().Find_Player();
                    tra.FindChild("Crouch_Button").GetComponent<CrouchButton>().Find_Player();
                }
                else
                {
                    // The slash path reaches the Movement child under Joystick in one lookup.
                    tra.FindChild("Joystick/Movement").GetComponent<AnalogueControllerMovement>().Find_Player();
                    tra.FindChild("Joystick/Aim").GetComponent<AnalogueControllerAim>().Find_Player();
                }
                // Perks are linked in both control modes, but only on this SorM branch.
                tra.FindChild("Perk_1").GetComponent<Perks_1>().Find_Player();
                tra.FindChild("Perk_2").GetComponent<Perks_2>().Find_Player();
                tra.FindChild("Perk_3").GetComponent<Perks_3>().Find_Player();
                // All six weapon slots carry the same component type and are linked one by one; a
                // missing child makes FindChild return null, so GetComponent throws and later
                // slots are not reached.
                Transform tra2 = GameObject.Find("Canvas").transform.FindChild("Weapon Select").transform;
                tra2.FindChild("Weapon 1").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 2").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 3").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 4").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 5").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 6").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();

            }
        }
        else
        {
            // When SorM is 0 this runs on every player instance, local or not, and repeats the
            // camera and UI linking for each one.
            Camera.main.GetComponent<Camera2DFollow>().Find_Target();
            Transform tra = GameObject.Find("Ui").transform.FindChild("GUI user Controlls").transform;
            if (PlayerPrefs.GetInt("Analogue") == 0)
            {
                tra.FindChild("Right_Button").GetComponent<RightButton>().Find_Player();
                tra.FindChild("Left_Button").GetComponent<LeftButton>().Find_Player();
                tra.FindChild("Jump_Button").GetComponent<JumpButton>().Find_Player();
                tra.FindChild("Crouch_Button").GetComponent<CrouchButton>().Find_Player();
            }
            else
            {
                tra.FindChild("Joystick/Movement").GetComponent<AnalogueControllerMovement>().Find_Player();
                tra.FindChild("Joystick/Aim").GetComponent<AnalogueControllerAim>().Find_Player();
            }
            // Weapon slots are linked here too, but perk buttons are not.
            Transform tra2 = GameObject.Find("Canvas").transform.FindChild("Weapon Select").transform;
            tra2.FindChild("Weapon 1").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
            tra2.FindChild("Weapon 2").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
            tra2.FindChild("Weapon 3").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
            tra2.FindChild("Weapon 4").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
            tra2.FindChild("Weapon 5").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
            tra2.FindChild("Weapon 6").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
        }
    }
    /// <summary>
    /// Mirrors the Start branch for a local player that is also the server, because Start skips
    /// that case; Unity does not call this method by name, so it must be invoked explicitly once
    /// that player exists.
    /// </summary>
    public void SetDefaut()
    {
        if (PlayerPrefs.GetInt("SorM") != 0)
        {
            // With SorM 0 this does nothing, because Start has already done the linking for every
            // instance.
            if (isLocalPlayer && isServer)
            {
                //Camera follow
                Camera.main.GetComponent<Camera2DFollow>().Find_Target();
                GameObject.FindWithTag("Stage").GetComponent<Stage_Manager>().Find_M_Player();
                transform.FindChild("Player_Body").GetComponent<playercntroller_M>().FindGM();
                GetComponent<Player_SyncController>().SetDefaults();
                //Player default setup
                Transform tra = GameObject.Find("Ui").transform.FindChild("GUI user Controlls").transform;
                if (PlayerPrefs.GetInt("Analogue") == 0)
                {
                    tra.FindChild("Right_Button").GetComponent<RightButton>().Find_Player();
                    tra.FindChild("Left_Button").GetComponent<LeftButton>().Find_Player();
                    tra.FindChild("Jump_Button").GetComponent<JumpButton>().Find_Player();
                    tra.FindChild("Crouch_Button").GetComponent<CrouchButton>().Find_Player();
                }
                else
                {
                    tra.FindChild("Joystick/Movement").GetComponent<AnalogueControllerMovement>().Find_Player();
                    tra.FindChild("Joystick/Aim").GetComponent<AnalogueControllerAim>().Find_Player();
                }
                tra.FindChild("Perk_1").GetComponent<Perks_1>().Find_Player();
                tra.FindChild("Perk_2").GetComponent<Perks_2>().Find_Player();
                tra.FindChild("Perk_3").GetComponent<Perks_3>().Find_Player();
                Transform tra2 = GameObject.Find("Canvas").transform.FindChild("Weapon Select").transform;
                tra2.FindChild("Weapon 1").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 2").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 3").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 4").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 5").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();
                tra2.FindChild("Weapon 6").GetComponent<Selected_Weapom_and_back_to_ui_control>().Find_Player();

            }
        }
    }
}
