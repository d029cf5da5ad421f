/*
 * Button that stays only when at least two of the stored values under Perks_1, Perks_2 and Perks_3
 * exceed 11. Releasing the finger that pressed it passes one of those values to the player's
 * weapon selection and then destroys the button and its label. GUIPressed and TouchEnded share the
 * claimed finger id and the pressed flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perks_2 : TouchLogic 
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
		// True when no two of the three values exceed 11. For example, 12, 5, 13 fails the last
		// clause, so the button is kept.
		if((PlayerPrefs.GetInt("Perks_1",0)<=11 || PlayerPrefs.GetInt("Perks_2",0)<=11) && (PlayerPrefs.GetInt("Perks_2",0)<=11 || PlayerPrefs.GetInt("Perks_3",0)<=11) && (PlayerPrefs.GetInt("Perks_1",0)<=11 || PlayerPrefs.GetInt("Perks_3",0)<=11))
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
			// Marks this finger's slot as claimed; TouchEnded sets it back to 0 on release.
			instance.fingerClaims [thisfingerid] = 1;
			isPressed = true;
		}
	}
	void TouchEnded()
	{
		if (currentTouch == thisfingerid) {
			
			if(isPressed){
					if(GameObject.Find("Player").GetComponent<Weapon_Select_In_Player>()!=null)
					{
						pc = GameObject.Find("Player").GetComponent<Weapon_Select_In_Player>();
					}
				
				// Perks_2 is passed only when both Perks_1 and Perks_2 exceed 10; every other case
				// passes Perks_3.
				if(PlayerPrefs.GetInt("Perks_1",0)>10 && PlayerPrefs.GetInt("Perks_2",0)>10)
				{
					pc.updateWeaponSelect(PlayerPrefs.GetInt("Perks_2",0));
				}
				else if(PlayerPrefs.GetInt("Perks_2",0)>10 && PlayerPrefs.GetInt("Perks_3",0)>10)
				{
					pc.updateWeaponSelect(PlayerPrefs.GetInt("Perks_3",0));
				}
				else{
					pc.updateWeaponSelect(PlayerPrefs.GetInt("Perks_3",0));
				}
				
				
					isPressed = false;
					instance.fingerClaims [thisfingerid] = 0;
					Destroy(txt);
					Destroy(gameObject);
				}
		}
	}
	void TouchedScreen()
	{
	}
}
