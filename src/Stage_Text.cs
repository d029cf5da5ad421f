/*
 * When enabled, shows the stage number saved under "Stage" when "SorM" is 0, or under "Stage_M"
 * otherwise, defaulting to 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class Stage_Text : MonoBehaviour {

	void OnEnable() {
        if (PlayerPrefs.GetInt("SorM", 0) == 0)
        {
            GetComponent<Text>().text = "" + PlayerPrefs.GetInt("Stage", 1);
        }
        else
        {
            GetComponent<Text>().text = "" + PlayerPrefs.GetInt("Stage_M", 1);
        }
		}
}
