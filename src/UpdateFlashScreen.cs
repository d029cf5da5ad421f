using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the flash overlay: alpha equals the seconds left until the set end time.
/// </summary>
public class UpdateFlashScreen : MonoBehaviour 
{
	float val;
	public void setvalue(float value)
	{
		// The end time is stored as absolute time; for example, value 2 at time 10 gives alpha 2
		// (clamped to 1) falling to 0 at time 12.
		val=value+Time.time;
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Color co;
		float x=val-Time.time;

		// Once time passes the end, the alpha is left at its last value and not forced to zero.
		if(x>0)
		{

		   co=GetComponent<Image>().color;
			co.a=x;
			GetComponent<Image>().color=co;
		}	
				
	}
}
