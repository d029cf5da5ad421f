/*
 * When enabled, sets its Image to sele["mode"] if "SorM" is 0, or else to sele_M["mode_M"]. Both
 * indices default to 0, and an object without an Image is left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Display_selected_mode : MonoBehaviour {
	public Sprite[] sele;
    public Sprite[] sele_M;
    void OnEnable()
    {
        if (GetComponent<Image>()!=null)
        {
            if (PlayerPrefs.GetInt("SorM", 0) == 0)
            {
                GetComponent<Image>().sprite = sele[PlayerPrefs.GetInt("mode", 0)];
            }
            else
            {
                GetComponent<Image>().sprite = sele_M[PlayerPrefs.GetInt("mode_M", 0)];
            }
        }
    }
}
