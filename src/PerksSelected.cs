/*
 * On press, claims the touching finger in fingerClaims; when that finger lifts, has the parent
 * AssignPerk clear slot ui_index and fill it next, then frees the claim.
 */
using UnityEngine;

public class PerksSelected : TouchLogic 
{
	bool isPressed=false;
	int thisfingerid=64;
	public int ui_index;
	void ButtonPressed()
	{
		if(!isPressed)
		{
			thisfingerid=currentTouch;
			isPressed=true;
			instance.fingerClaims[thisfingerid]=1;
		}			
	}
	void TouchEnded()	
	{
		if(currentTouch==thisfingerid && isPressed)
		{
			transform.parent.GetComponent<AssignPerk>().UpdatePerkSelect(ui_index);
			isPressed=false;
			instance.fingerClaims[thisfingerid]=0;
		}
	}
	void TouchedScreen()
	{
	}	
}
