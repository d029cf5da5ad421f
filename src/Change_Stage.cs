/*
 * Saves Mode_index as the selected stage when the finger that pressed this control is lifted. A
 * release by any other finger is ignored.
 */
using UnityEngine;

public class Change_Stage : TouchLogic {
    bool isPressed;
    public int Mode_index;
    int thisfingerid = 64;
    void ButtonPressed()
    {
        if (!isPressed)
        {
            thisfingerid = currentTouch;
            isPressed = true;
            instance.myTouch[(thisfingerid)] = true;
        }

    }
    void TouchEnded()
    {
        if (currentTouch == thisfingerid && isPressed)
        {
            isPressed = false;
            // Only "SorM" 0 writes "Stage"; every other value writes "Stage_M". Stage_Text shows
            // whichever key matches the current "SorM".
            if (PlayerPrefs.GetInt("SorM", 0) == 0)
            {
                PlayerPrefs.SetInt("Stage", Mode_index);
            }
            else
            {
                PlayerPrefs.SetInt("Stage_M", Mode_index);
            }
            
            instance.myTouch[(thisfingerid)] = false;
        }

    }
    void TouchedScreen()
    {

    }
}
