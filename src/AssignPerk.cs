/*
 * Fills three perk slots in turn with a picked perk's label and PlayerPrefs id; selecting a slot
 * clears it and makes it the next one filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssignPerk : MonoBehaviour 
{
	int cyclicPerk;
	public void UpdatePerk(int p, string name)
	{
		// cyclicPerk 4 picks child 3 and key Perks_2.
		transform.GetChild(cyclicPerk%3+2).transform.GetChild(0).GetComponent<Text>().text=name;
		switch (cyclicPerk%3)
		{
		case 0:
			PlayerPrefs.SetInt("Perks_1",p);
			break;
		case 1:
			PlayerPrefs.SetInt("Perks_2",p);
			break;
		case 2:
			PlayerPrefs.SetInt("Perks_3",p);
			break;
		}
		cyclicPerk++;
	}
	public void UpdatePerkSelect(int perks)
	{
		cyclicPerk=perks;
		transform.GetChild(cyclicPerk%3+2).transform.GetChild(0).GetComponent<Text>().text=string.Empty;
	}
}
