using UnityEngine;

/// <summary>
/// Removed when SorM is nonzero.
/// </summary>
public class DestroyEnemyAIColliders : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		 if(PlayerPrefs.GetInt("SorM",0)!=0)
		 {
		    Destroy(this.gameObject);
		 } 
	}
	
}
