/*
 * Removes this object unless SorM is nonzero and Stage_M equals 7.
 */
using UnityEngine;

public class Destroy_If_Not_Snowy : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("Stage_M")!=7 || PlayerPrefs.GetInt("SorM",0)==0)
		{
			Destroy(this.gameObject);
		}
	}
}
