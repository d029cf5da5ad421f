/*
 * On press, claims the touching finger in fingerClaims; when that finger lifts, hands ui_index and
 * this button's label to the parent AssignPerk and frees the claim.
 */
using UnityEngine;
using UnityEngine.UI;
public class PerksChange : TouchLogic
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
			transform.parent.GetComponent<AssignPerk>().UpdatePerk(ui_index,transform.GetChild(0).GetComponent<Text>().text);
			isPressed=false;
			instance.fingerClaims[thisfingerid]=0;
		}
	}
	void TouchedScreen()
	{
	}	
}
