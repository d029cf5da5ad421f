using UnityEngine;
/// <summary>
/// Smoke bomb: after 5 seconds it spawns a smoke effect lasting 3.3 seconds.
/// </summary>
public class smoke_bomb : MonoBehaviour 
{

	public GameObject blast;
	float ini_time;
	float max_time=5f;
	// Use this for initialization
	void Start () 
	{
		ini_time=Time.time;
	}
	/// <summary>
	/// The flag stops the smoke from spawning again in the frames before the destroy takes effect.
	/// </summary>
	bool blasted=false;
	// Update is called once per frame
	void Update () 
	{
		if(!blasted && Time.time>ini_time+max_time)
		{
			Destroy(this.gameObject);
			GameObject g;
			g = Instantiate(blast, transform.position,this.transform.rotation);
			Destroy(g,3.3f);
			blasted=true;
		}
	}
}
