/*
 * Networked component whose only working step is SetDefaults finding the Game_Manager on the Stage
 * object; its serialization writes nothing and returns false, reporting no changed state.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
public class GameManager_sync : NetworkBehaviour 
{
	Game_Manager gm;
	int personal_no;
	GameObject player;
	// Use this for initialization
	void Start () 
	{
		
	}

	public void SetDefaults()
	{
		gm=GameObject.Find("Stage").GetComponent<Game_Manager>();	
	}
	
	void UNetVersion()
	{

	}
	public override bool OnSerialize (NetworkWriter writer, bool forceAll)
	{
		return false;
	}
	public override void OnDeserialize (NetworkReader reader, bool initialState)
	{
		
	}

}
