/*
 * When enabled, sets its Image to the sprite in sele at the index saved under "Analogue", default
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Display_selected_skin : MonoBehaviour
{
    public Sprite[] sele;
    void OnEnable()
    {
        if (GetComponent<Image>() != null)
        {
            GetComponent<Image>().sprite = sele[PlayerPrefs.GetInt("Analogue", 0)];
        }
    }
}
