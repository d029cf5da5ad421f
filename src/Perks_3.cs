/*
 * Button that stays only when all three stored values, Perks_1 to Perks_3, exceed 11; otherwise
 * Find_Player destroys it and its label. Releasing the finger that pressed it frees that finger's
 * claim, passes the Perks_3 value to the player's weapon selection and destroys both objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perks_3 : TouchLogic 
{

	private bool isPressed;


	int thisfingerid = 64;

	Weapon_Select_In_Player pc;

	public GameObject txt;

	void Start()
	{
	
	}
	public void Find_Player()
	{
		// A single value of 11 or less is enough to remove the button.
		if(PlayerPrefs.GetInt("Perks_1",0)<=11 || PlayerPrefs.GetInt("Perks_2",0)<=11 || PlayerPrefs.GetInt("Perks_3",0)<=11)
		{
			Destroy(txt);
			Destroy(gameObject);
		}
		else{
			if(GameObject.Find("Player").GetComponent<Weapon_Select_In_Player>()!=null)
			{
				pc = GameObject.Find("Player").GetComponent<Weapon_Select_In_Player>();
			}
		}
	}
	void GUIPressed()
	{
		if (!isPressed) {
			thisfingerid = currentTouch;
			instance.fingerClaims [thisfingerid] = 1;
			isPressed = true;
		}
	}
	void TouchEnded()
	{
		if (currentTouch == thisfingerid) {
			if(isPressed){

			isPressed = false;
			// The claim is released before the player lookup, so it is cleared even if that lookup
			// goes wrong.
			instance.fingerClaims [thisfingerid] = 0;
					if(GameObject.Find("Player").GetComponent<Weapon_Select_In_Player>()!=null)
					{
						pc = GameObject.Find("Player").GetComponent<Weapon_Select_In_Player>();
					}
				
					pc.updateWeaponSelect(PlayerPrefs.GetInt("Perks_3",0));
				
				Destroy(txt);
				Destroy(gameObject);
			}
		}
	}
	void TouchedScreen()
	{
	}
}
